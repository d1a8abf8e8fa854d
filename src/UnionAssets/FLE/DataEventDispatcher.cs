/*
 * Declares a handler type that receives one CEvent argument and returns nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction( CEvent e );
}
