/*
 * Plays pooled particle effects where a Player-tagged object hits this collider. Awake creates
 * maxParticlesCount child copies of the prefab. Each hit moves the next copy to the first contact
 * point, turns it along the contact normal and plays it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerEffect : MonoBehaviour {

	[SerializeField]
	private GameObject prefab;
	private int id = 0;
	
	[SerializeField]
	private int maxParticlesCount = 1;
	private List<ParticleSystem> particles = new List<ParticleSystem>();
	Vector3 position = Vector3.zero;
	private void OnCollisionEnter2D(Collision2D coll) {

		if(coll.gameObject.tag.Equals("Player")){
			position = coll.contacts[0].point;
			position.z = -1f;
			particles[id].transform.position = position;
			particles[id].Play();
			
			particles[id].transform.up = coll.contacts[0].normal;
			
			// Round-robin: with 3 systems, hits use 0, 1, 2, 0, so the fourth hit reuses the first
			// system.
			id++;
			if(id >= particles.Count)
				id = 0;
	  }
	}

	private void Awake() {

		for (int i = 0; i < maxParticlesCount; i++) {
			GameObject billBoardObject = (GameObject)Instantiate (prefab);
			billBoardObject.transform.parent = this.gameObject.transform;
			particles.Add(billBoardObject.GetComponent <ParticleSystem> ());
		}
	}

}
