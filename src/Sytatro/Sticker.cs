/*
 * Marks a sticky surface with a crawl speed, caches its collider at Start, and detaches the player
 * when contact with it ends.
 */
using UnityEngine;

namespace Sytatro
{
    public class Sticker :XBehaviour
    {
        [SerializeField]
        float _crawlSpeed;

        internal Collider2D Collider { get; private set; }
        internal float CrawlSpeed
        {
            get { return _crawlSpeed; }
        }

        void Start()
        {
            Collider = collider2D;
        }

        void OnCollisionExit2D(Collision2D otherCollider)
        {
            Player player = Player.Instance;
            Player collidedPlayer = otherCollider.gameObject.GetComponent<Player>();
            // Acts only for the singleton player and only while this is its current sticker; with
            // a crawl speed of zero or below, the player stays attached after leaving.
            if (collidedPlayer == player && player.CurrentSticker == this)
            {
                // если фиксированная скорость при передвижении по площадке, то отцепить игрока
                if (_crawlSpeed > 0f)
                {
                    player.ResetSticker(true);
                }
            }
        }
    }
}
