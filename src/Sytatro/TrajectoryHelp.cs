/*
 * Drives the trajectory preview with a serialized body and force: enabling starts targeting,
 * disabling ends it, and each frame recomputes the path.
 */
using UnityEngine;

namespace Sytatro
{
	public class TrajectoryHelp : TrajectoryBase
	{
		[SerializeField, Header("Help parameters")] private Rigidbody2D body = null;
		[SerializeField] private Vector2 force = Vector2.zero;

		private void OnEnable()
		{
			StateUpdate(PlayerState.Static, PlayerState.Targeting);
		}

		private void OnDisable()
		{
			StateUpdate(PlayerState.Targeting, PlayerState.Static);
		}

		private void Update()
		{
			UpdatePoints(body, force, 0);
		}
	}
}
