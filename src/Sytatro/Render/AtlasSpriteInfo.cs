using System;
using UnityEngine;

namespace Sytatro.Render
{
	/// <summary>
	/// One sprite of an Atlas: its name and its rectangle in the texture, in UV units (0..1).
	/// </summary>
	[Serializable]
	public class AtlasSpriteInfo
	{
		[SerializeField]
		private string _name;

		[SerializeField]
		private Rect _uvs;

		internal string Name {
			get { return _name; }
		}

		public Rect UVs {
			get { return _uvs; }
		}
	}
}
