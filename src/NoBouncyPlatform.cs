/*
 * Reports a NoBouncyTouch mechanic action whenever an object tagged Player collides with it.
 */
using UnityEngine;

public class NoBouncyPlatform : MechanicBase {
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag.Equals("Player")) {
			SendAction(MechanicType.NoBouncyTouch);
		}
	}
}
