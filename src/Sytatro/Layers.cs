/*
 * Names the project's physics layer indices and builds bit masks from them; Mask(Debrises, Player)
 * sets bits 11 and 12, giving 6144.
 */
using UnityEngine;

namespace Sytatro
{
	static class Layers 
	{
		internal static readonly int GUI = 8;
		internal static readonly int TransparentWalls = 10;
		internal static readonly int Debrises = 11;
		internal static readonly int Player = 12;
		
		internal static int Mask(params int[] values)
		{
			int returnValue = 0;
			foreach (int val in values)
			{
				// Masking with 31 keeps the shift within an int's 32 bits.
				returnValue |= 1 << (val & 31);
			}
			return returnValue;
		}
		
	}
}
