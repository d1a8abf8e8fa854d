/*
 * Fires the animator's isOn trigger every periodTime seconds while the component is enabled, and
 * restarts the timer on each enable.
 */
using UnityEngine;
using System.Collections;

public class Glove : MonoBehaviour
{
    [SerializeField] float periodTime = 1f;

    [SerializeField] float speed = 3f;

    [SerializeField]
    Animator animator;

    void OnEnable()
    {
        StartCoroutine("OnCoroutine");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
    
    IEnumerator OnCoroutine()
    {
        while (true) {
            yield return new WaitForSeconds(periodTime);

            if (animator != null) {
                animator.SetTrigger("isOn");
            }
        }
    }
}
