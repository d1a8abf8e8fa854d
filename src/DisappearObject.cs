/*
 * Fades out and removes the object after the player has hit it count times. The last counted hit
 * starts a coroutine that waits time seconds, lowers the sprite's alpha in twenty steps spread
 * over dissappearTime, then destroys the game object.
 */
using UnityEngine;
using System.Collections;

public class DisappearObject : MonoBehaviour
{
    #region Inspector
    [SerializeField]
    private int count = 1;

    [SerializeField]
    private float time = 2;

    [SerializeField]
    private float dissappearTime = 2;
    #endregion

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Checking count first stops counting at zero, so the coroutine starts only once.
        if (count > 0 && collision.gameObject.tag.Equals("Player"))
        {
            count--;
            if (count == 0)
            {
                StartCoroutine("DissappearCoroutine");
            }
        }
    }

    IEnumerator DissappearCoroutine()
    {
        yield return new WaitForSeconds(time);
        var renderer = GetComponent<SpriteRenderer>();
        int stepCount = 20;
        float stepDelta = dissappearTime / stepCount;
        // Example: alpha 1 and dissappearTime 2 give steps of 0.05 alpha every 0.1 seconds, ending
        // at 0 after the twentieth step.
        float alphaDelta = renderer.color.a / stepCount;
        var color = renderer.color;
        while (stepCount > 0)
        {
            color.a = Mathf.Max(0, renderer.color.a - alphaDelta);
            renderer.color = color;
            yield return new WaitForSeconds(stepDelta);
            stepCount--;
        }
        Destroy(gameObject);
    }
}
