/*
 * Font asset that keeps its glyphs in a serialized list and builds a code-to-glyph map from it in
 * OnEnable. Glyph lookups and string measurement read only that map. Validate must run again after
 * the list changes, or the old mapping stays in use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Sytatro.Render
{
	public class GUIFont : ScriptableObject
	{
		[SerializeField]
		private Material _fontMaterial;

		[SerializeField]
		private float _lineHeight;

		[SerializeField]
		private float _baseLine;

		[SerializeField]
		private List<FontChar> _chars = new List<FontChar>();

		[SerializeField]
		private float _spaceWidth = 1;

		private Dictionary<int, FontChar> _mappedChars = new Dictionary<int, FontChar>(); 

		internal float LineHeight {
			get { return _lineHeight; }
		}

		internal float BaseLine {
			get { return _baseLine; }
		}

		internal float SpaceWidth {
			get { return _spaceWidth; }
		}

		internal Material FontMaterisl {
			get { return _fontMaterial; }
		}

		void OnEnable()
		{
			Validate();
		}

		internal bool Validated {
			// True for an empty font or once the map has entries; a filled list with an empty map
			// means Validate has not run.
			get { return _chars.Count == 0 || _mappedChars.Count != 0; }
		}

		public int CharsCount {
			get { return _chars.Count; }
		}


		public void Validate ()
		{
			_mappedChars.Clear();
			foreach (var fontChar in _chars) {
				// Indexer assignment means that when two glyphs share a code, the later one wins
				// instead of throwing.
				_mappedChars[fontChar.Value] = fontChar;
			}
		}

		public FontChar this[char value]
		{
			get
			{
				FontChar fontChar = null;
				if (_mappedChars.TryGetValue(value, out fontChar)) return fontChar;

				return null;
			}
		}

		public IEnumerable<FontChar> Chars
		{
			get { return _mappedChars.Values; }
		}

		/// <summary>
		/// Width is the sum of the glyph advances, using the space width for any character without
		/// a glyph, including a newline. Height is always one line. Example: advances 5 and 7 plus
		/// one unknown character with space width 1 give (13, lineHeight).
		/// </summary>
		internal Vector2 MeasureString (string text)
		{
			var result = new Vector2(0, _lineHeight);
			foreach (var character in text)
			{
				var fontChar = this[character];
				if (fontChar == null)
				{
					result.x += _spaceWidth;
					continue;
				}

				result.x += fontChar.XAdvance;
			}

			return result;
		}

		public Material FontMaterial
		{
			get
			{
				return _fontMaterial;
			}
		}

		
	}
}
