/*
 * Collectible. A Player-tagged object entering the trigger sends Star, spawns the optional effect
 * here and destroys the item. Update starts the Animation once the level has run longer than
 * _startDelay seconds.
 */
using UnityEngine;


[RequireComponent(typeof(Animation))]
public class Food : MechanicBase
{
    [SerializeField]
    private bool _useRandomStartDelay = true;
    [SerializeField]
    private float _startDelay;
    [SerializeField]
    private GameObject effect;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            SendAction(MechanicType.Star);
            AddEffect();
            Destroy(gameObject);
        }
    }

    bool _animationStarted;

    void Start()
    {
        if (_useRandomStartDelay)
        {
            // A random delay between 0 and 1 second keeps items from animating in step.
            _startDelay = UnityEngine.Random.value;
        }
        _animationStarted = false;
    }

    void Update()
    {
        if (!_animationStarted && Time.timeSinceLevelLoad > _startDelay)
        {
            _animationStarted = true;
            animation.Play();
        }
    }

    void AddEffect()
    {
        if (effect != null)
        {
            GameObject.Instantiate(effect, transform.position, Quaternion.identity);

        }
    }
}
