/*
 * Builds a text mesh from a bitmap GUIFont once, in Start, with one quad per character placed left
 * to right. Sizes are scaled so that one font line is _fontMultiplier units tall. The chosen
 * alignments shift the start point, and the quads are textured with the font material. If the
 * font, its material or its main texture is missing, no mesh is built. CreateMesh is called only
 * from Start, so later field changes do not rebuild the text.
 */
using UnityEngine;
namespace Sytatro.Render
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]

    public class TextRender : MonoBehaviour
    {
        enum HorizontalAlignment
        {
            Left, 
            Center, 
            Right
        }
        enum VerticalAlignment
        {
            Top,
            Middle,
            BaseLine,
            HalfBaseLine,
            Bottom
        }
        [SerializeField]
        private HorizontalAlignment _horizontalAlignment;
        [SerializeField]
        private VerticalAlignment _verticalAlignment = VerticalAlignment.BaseLine;
        [SerializeField]
        private string _text = string.Empty;
        [SerializeField]
        private Color _color = Color.white;
        [SerializeField]
        private GUIFont _font;
        [SerializeField]
        private float _fontMultiplier = 1f;

        private void Awake()
        {
                
        }

        // Use this for initialization
        void Start()
        {
            CreateMesh();
        }

        private void CreateMesh()
        {
            if (_font != null 
                && _font.FontMaterial != null
                && _font.FontMaterial.mainTexture != null)
            {
                int charsCount = _text.Length;
                var vertexes = new Vector3[charsCount * 4];
                var colors = new Color[charsCount * 4];
                var indexes = new int[charsCount * 6];
                var uvs = new Vector2[charsCount * 4];

                // Наносим символы, последовательно увеличивая позицию Pos.X;
                float fontSizeMultiplier = 1f / _font.LineHeight * _fontMultiplier;
                Vector2 textSize = _font.MeasureString(_text) * fontSizeMultiplier;
                float x = 0f;
                // x is where the pen starts. For Center, text 4 units wide starts at -2, so it
                // ends at +2.
                switch (_horizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        x = 0;
                        break;
                    case HorizontalAlignment.Center:
                        x = -textSize.x / 2f;
                        break;
                    case HorizontalAlignment.Right:
                        x = -textSize.x;
                        break;
                }

                float y = 0;
                // y is the top of the line, and glyphs grow downward from it. Top puts the line
                // top at the origin, and Bottom starts one text height higher so the text ends at
                // the origin. BaseLine puts the origin the font's BaseLine distance below the line
                // top.
                switch (_verticalAlignment)
                {
                    case VerticalAlignment.Top:
                        y = 0;
                        break;
                    case VerticalAlignment.Bottom:
                        y = textSize.y;
                        break;
                    case VerticalAlignment.Middle:
                        y = textSize.y / 2f;
                        break;
                    case VerticalAlignment.BaseLine:
                        y = _font.BaseLine * fontSizeMultiplier ;
                        break;
                    case VerticalAlignment.HalfBaseLine:
                        y = (_font.BaseLine * fontSizeMultiplier) / 2f;
                        break;
                }



                float w = _font.FontMaterial.mainTexture.width;
                float h = _font.FontMaterial.mainTexture.height;

                for (int i = 0; i < charsCount; i++)
                {
                    int vertexIndex = i * 4;
                    int indexesIndex = i * 6;

                    // A character the font lacks returns null. It only advances the pen by
                    // SpaceWidth, and its quad stays all zeros, so it has no area.
                    var ch = _font[_text[i]];

                    if (ch != null)
                    {
                        // Corners are top-left, top-right, bottom-right, bottom-left, offset by
                        // the glyph's XOffset and YOffset. They form triangles 0,2,1 and 0,3,2.
                        vertexes[vertexIndex] = new Vector3(x + ch.XOffset * fontSizeMultiplier, y - ch.YOffset * fontSizeMultiplier, 0);
                        vertexes[vertexIndex + 1] = vertexes[vertexIndex];
                        vertexes[vertexIndex + 1].x += ch.Width * fontSizeMultiplier;
                        vertexes[vertexIndex + 2] = vertexes[vertexIndex + 1];
                        vertexes[vertexIndex + 2].y -= ch.Height * fontSizeMultiplier;
                        vertexes[vertexIndex + 3] = vertexes[vertexIndex];
                        vertexes[vertexIndex + 3].y -= ch.Height * fontSizeMultiplier;

                        indexes[indexesIndex] = vertexIndex;
                        indexes[indexesIndex + 1] = vertexIndex + 2;
                        indexes[indexesIndex + 2] = vertexIndex + 1;
                        indexes[indexesIndex + 3] = vertexIndex;
                        indexes[indexesIndex + 4] = vertexIndex + 3;
                        indexes[indexesIndex + 5] = vertexIndex + 2;

                        // The font measures Y from the top of the texture, while UV v runs from
                        // the bottom, so v is 1 minus the ratio. Example: Y of 0 on a 256-pixel
                        // texture gives v = 1.
                        uvs[vertexIndex] = new Vector2(ch.X / w, 1f - ch.Y / h);
                        uvs[vertexIndex + 1] = new Vector2((ch.X + ch.Width) / w, 1f - ch.Y / h);
                        uvs[vertexIndex + 2] = new Vector2((ch.X + ch.Width) / w, 1f - (ch.Y + ch.Height) / h);
                        uvs[vertexIndex + 3] = new Vector2(ch.X / w, 1f - (ch.Y + ch.Height) / h);

                        colors[vertexIndex] = colors[vertexIndex + 1] = colors[vertexIndex + 2] = colors[vertexIndex + 3] = _color;

                        // The pen moves by XAdvance, which can differ from the glyph's drawn
                        // width.
                        x += ch.XAdvance * fontSizeMultiplier;
                    }
                    else
                    {
                        x += _font.SpaceWidth * fontSizeMultiplier;
                    }
                }

                var mesh = new Mesh();
                mesh.MarkDynamic();
                mesh.vertices = vertexes;
                mesh.uv = uvs;
                mesh.colors = colors;
                mesh.triangles = indexes;
                mesh.RecalculateBounds();

                var meshFilter = GetComponent<MeshFilter>();
                meshFilter.mesh = mesh;

                var meshRenderer = GetComponent<MeshRenderer>();
                meshRenderer.material = _font.FontMaterial;


            }

        }
    }
}
