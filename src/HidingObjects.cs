/*
 * Reveals a list of object pairs one after another, waiting deltaTime between them and playing a
 * particle burst at each pair's chosen position; it can also hide them all at once. The static
 * IsVisible setter forwards to the most recently enabled instance and does nothing when none is
 * enabled. Particle systems are reused in round-robin order.
 */
using UnityEngine;
using System.Collections;

public class HidingObjects : MonoBehaviour {

    [System.Serializable]
    public class HidingObjectPair
    {
        enum ParticlePosition
        {
            UseHidingPosition,
            UseShowingPosition
        }

        [SerializeField]
        GameObject hiding;

        [SerializeField]
        GameObject showing;

        [SerializeField]
        ParticlePosition particlePosition;

        /// <summary>
        /// true activates hiding and deactivates showing, and false does the reverse; either object
        /// may be unassigned.
        /// </summary>
        public bool IsVisible {
            set {
                if (hiding != null)
                    hiding.SetActive (value);

                if (showing != null)
                    showing.SetActive (!value);
            }
        }

        public Vector3 Position {
            get {
                return particlePosition == ParticlePosition.UseHidingPosition ? hiding.transform.position : showing.transform.position;
            }
        }

        /// <summary>
        /// Checks only the object that Position would read, so Position is read only when that
        /// object is non-null.
        /// </summary>
        public bool IsEmptyPosition {
            get {
                return particlePosition == ParticlePosition.UseHidingPosition ? hiding == null : showing == null;
            }
        }
    }

    [SerializeField]
    HidingObjectPair[] pairs;

    [SerializeField]
    ParticleSystem[] particles;

    [SerializeField]
    float deltaTime;

    private static HidingObjects i;

    int particleNumber = -1;

    ParticleSystem NextParticleSystem {

        // particleNumber starts at -1, so with three systems the calls return indexes 0, 1, 2, 0
        // and so on.
        get {
            if (particles != null && particles.Length > 0) {
                particleNumber++;
                if (particleNumber >= particles.Length) {
                    particleNumber = 0;
                }

                return particles [particleNumber];
            }

            return null;
        }
    }

    void OnEnable ()
    {
        i = this;
    }

    void OnDisable ()
    {
        i = null;
    }

    public static bool IsVisible {
        set {
            if (i != null) {
                if (value) {
                    i.IsShowingMethod ();
                } else {
                    i.IsHidingMethod ();
                }
            }
        }
    }

    IEnumerator IsVisibleCoroutine ()
    {
        ParticleSystem nextParticleSystem = NextParticleSystem;
        foreach (var pair in pairs) {
            pair.IsVisible = true;

            // A system is used up only when a pair has a position, so pairs without one do not
            // advance the rotation.
            if (nextParticleSystem != null && !pair.IsEmptyPosition) {
                var obj = nextParticleSystem.gameObject;
                nextParticleSystem.Play ();
                obj.transform.position = pair.Position;
                nextParticleSystem = NextParticleSystem;
            }

            yield return new WaitForSeconds (deltaTime);
        }
    }

    [ContextMenu("Show")]
    void IsShowingMethod ()
    {        
        StartCoroutine ("IsVisibleCoroutine");
    }

    [ContextMenu("Hide")]
    void IsHidingMethod ()
    {
        // Stopping by name halts a reveal in progress before everything is hidden, so a pending
        // delayed step cannot show a pair again.
        StopCoroutine ("IsVisibleCoroutine");
        foreach (var pair in pairs) {
            pair.IsVisible = false;
        }
    }
}
