/*
 * Runs an endless spike cycle. After startTime the thorn appears, and after waitTime the animator
 * and PushEvent fire and the thorn slides along the line. Then particles play, and the thorn snaps
 * back and hides. Enabling starts the cycle from the beginning, and disabling stops it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class Thorn : MonoBehaviour
{
    [SerializeField]
    float startTime = 1f;

    [SerializeField]
    float waitTime = 1f;

    [SerializeField]
    float speed = 3f;

    [SerializeField]
    float deltaTime = 1f;

    [SerializeField]
    Line line;

    [SerializeField]
    GameObject thorn;

    [SerializeField]
    Animator animator;

    [SerializeField]
    UnityEvent PushEvent;

    [SerializeField] ParticleSystem particles;

    Vector3 deltaPos;

    void Awake()
    {
        // Keeps the thorn's initial offset from the line start, so the push path is the line
        // shifted by that offset.
        deltaPos = thorn.transform.position - line.StartPosition;
    }

    void OnEnable()
    {
        StartCoroutine("PushCoroutine");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
    
    IEnumerator PushCoroutine()
    {
        float value = 0;
        while (true) {
            yield return new WaitForSeconds(startTime);

            if (animator != null) {
                animator.SetBool("isOn", false);
            }

            thorn.SetActive(true);

            yield return new WaitForSeconds(waitTime);
            if (animator != null) {
                animator.SetBool("isOn", true);
            }

            if (PushEvent != null) {
                PushEvent.Invoke();
            }

            while (value < 1f) {
                yield return null;

                thorn.transform.position = Vector3.Lerp(line.StartPosition + deltaPos,
                    line.FinishPosition + deltaPos, value);

                // speed is the fraction covered per second, so speed 3 finishes a push in about a
                // third of a second.
                value += Time.deltaTime * speed;
            }

            // end push
            value = 0;
            // particles is not null-checked and must be assigned.
            particles.Play();

            thorn.transform.position = Vector3.Lerp(line.StartPosition + deltaPos,
                line.FinishPosition + deltaPos, value);

            thorn.SetActive(false);
        }
    }
}
