/*
 * Read-only record of one glyph: its character code, position and size, drawing offsets and
 * horizontal advance. The values are filled only by Unity serialization, and nothing here writes
 * them.
 */
using System;
using UnityEngine;

namespace Sytatro.Render
{
	[Serializable]
	public class FontChar
	{
		[SerializeField]
		private int _value;

		[SerializeField]
		private float _x;

		[SerializeField]
		private float _y;

		[SerializeField]
		private float _width;

		[SerializeField]
		private float _height;

		[SerializeField]
		private float _xOffset;

		[SerializeField]
		private float _yOffset;

		[SerializeField]
		private float _xAdvance;

		/// <summary>
		/// Character code that GUIFont uses as the lookup key.
		/// </summary>
		public int Value {
			get { return _value; }
		}

		public float X {
			get { return _x; }
		}

		public float Y {
			get { return _y; }
		}

		public float Width {
			get { return _width; }
		}

		public float Height {
			get { return _height; }
		}

		public float XOffset {
			get { return _xOffset; }
		}

		public float YOffset {
			get { return _yOffset; }
		}

		public float XAdvance {
			get { return _xAdvance; }
		}
	}
}
