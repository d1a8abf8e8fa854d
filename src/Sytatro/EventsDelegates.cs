/*
 * Holds a shared delegate type for callbacks taking no arguments and returning nothing.
 */
using UnityEngine;

namespace Sytatro {
	public static class EventsDelegates {
		public delegate void NoParamDelegate();
	}
}
