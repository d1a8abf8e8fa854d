using UnityEngine;
using System.Collections.Generic;

namespace Sytatro.Render
{
	/// <summary>
	/// A sprite atlas asset: one material over the packed texture, and the named sprites inside it.
	/// </summary>
	public class Atlas : ScriptableObject
	{
		[SerializeField]
		private Material _atlasMaterial;

		[SerializeField]
		private List<AtlasSpriteInfo> _sprites = new List<AtlasSpriteInfo>();

		public Material AtlasMaterial {
			get { return _atlasMaterial; }
		}

		/// <summary>
		/// The sprite with this name, or null when the atlas has none; with a duplicate name the
		/// first one wins.
		/// </summary>
		public AtlasSpriteInfo GetSpriteTextureInfo(string spriteName)
		{
			foreach (var info in _sprites)
			{
				if (info != null && info.Name == spriteName)
					return info;
			}
			return null;
		}
	}
}
