/*
 * Keeps a fixed pool of particle systems made from one prefab. On each 2D collision with an object
 * tagged Player, it replays the next pooled system at the first contact point, facing along the
 * contact normal. The index cycles through the pool, so up to maxParticlesCount effects can play
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;
    private int id;
    [SerializeField]
    private int maxParticlesCount = 1;

    private List<ParticleSystem> particles = new List<ParticleSystem>();
    private Vector3 position = Vector3.zero;

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < maxParticlesCount; i++)
        {
            GameObject go = GameObject.Instantiate(prefab);
            go.transform.parent = gameObject.transform;
            particles.Add(go.GetComponent<ParticleSystem>());
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag.Equals("Player"))
        {
            position = coll.contacts[0].point;
            position.z = - 1;

            particles[id].transform.position = position;
            particles[id].Play();
            particles[id].transform.up = coll.contacts[0].normal;

            id += 1;
            // Wraps to 0 so the oldest pooled effect is reused next.
            if (id >= particles.Count)
                id = 0;
        }
    }
}
