/*
 * Swaps to offSprite when a Player-tagged object hits this sprite. When that object leaves, it
 * destroys each object in destroyObj and then this component, so later contacts do nothing.
 */
using UnityEngine;

[RequireComponent (typeof (SpriteRenderer))]
public class BananaType2 : MonoBehaviour {

    #region Inspector
    [SerializeField]
    private Sprite      offSprite;

    [SerializeField]
    private UnityEngine.Object[]  destroyObj;
    #endregion

    private void OnEnable()
    {
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!collision.gameObject.tag.Equals("Player")) return;

        gameObject.GetComponent<SpriteRenderer>().sprite = offSprite;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (!collision.gameObject.tag.Equals("Player")) return;
        foreach (var item in destroyObj)
        {
            Destroy(item);
        }
        Destroy(this);
    }
}
