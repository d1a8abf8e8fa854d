/*
 * Re-raises Unity's 2D collision callbacks for this object as public C# events, so other scripts
 * can react to contacts starting, staying and ending without attaching their own collision script.
 */
using UnityEngine;

public class CollisionDetecter : MonoBehaviour {

	public event System.Action<Collision2D> ActionCollisionStay2D;
	public event System.Action<Collision2D> ActionCollisionEnter2D;
	public event System.Action<Collision2D> ActionCollisionExit2D;


	void OnCollisionStay2D (Collision2D other) {
		if (ActionCollisionStay2D!=null) {
			ActionCollisionStay2D (other);
		}

	}


	void OnCollisionEnter2D (Collision2D other) {
		if (ActionCollisionEnter2D!=null) {
			ActionCollisionEnter2D (other);
		}
	}


	void OnCollisionExit2D (Collision2D other) {
		if (ActionCollisionExit2D!=null) {
			ActionCollisionExit2D (other);
		}
    }

}
