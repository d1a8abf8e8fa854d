/*
 * Breaks after enough hard hits from a Player-tagged body. Each hit faster than
 * _minimalDestroySpeed advances to the next entry of _stateSprites. The hit that would pass the
 * last entry sends the mechanic action, spawns the optional effect and destroys the whole game
 * object. With three sprites, sprite 0 shows at start, hits one and two show sprites 1 and 2, and
 * hit three breaks the box. With no sprites, the first hard hit breaks it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class BreakableSpriteBox : MechanicBase
{
    #region Inspector

    /// <summary>
    /// When a collision occurs, the minimum velocity required to destroy the box.
    /// </summary>
    [SerializeField]
    private int _minimalDestroySpeed = 1;


    /// <summary>
    /// Sprites array on box destruction
    /// </summary>
    [SerializeField]
    private Sprite[] _stateSprites = new Sprite[] { };

    [SerializeField]
    private MechanicType type = MechanicType.BreakBox;
    #endregion

    [SerializeField]
    private GameObject effect;

    private int _hitCount;
    private SpriteRenderer spriteRend;

    private void Start()
    {
        spriteRend = GetComponent<SpriteRenderer>();
        _hitCount = 0;
        SetSprite(0);
    }

    private void SetSprite(int index)
    {
        if (spriteRend != null && _stateSprites != null && _stateSprites.Length > index)
        { spriteRend.sprite = _stateSprites[index]; }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!collision.gameObject.tag.Equals("Player")) return;
        // The comparison is strict, so at the default of 1 a hit at exactly speed 1 is not
        // counted.
        if (collision.relativeVelocity.magnitude > _minimalDestroySpeed)
        {
            ++_hitCount;
            if (_stateSprites != null && _hitCount < _stateSprites.Length)
            {
                SetSprite(_hitCount);
            }
            else
            {
                SendAction(type);
                if (effect != null)
                    Instantiate(effect, transform.position, Quaternion.identity);
                Destroy(this.gameObject);
            }
        }

    }
}
