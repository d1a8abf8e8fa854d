/*
 * Declares a handler type taking no arguments and returning nothing.
 */
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction();
}
