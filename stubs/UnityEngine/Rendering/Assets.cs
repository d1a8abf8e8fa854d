// Stand-in for the Unity engine (UnityEngine.dll): Material, Shader, Texture, Texture2D, Sprite. Blank placeholders that keep what is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();

        // Every name gives a named placeholder, the same one each time.
        public static Shader Find(string name)
        {
            Shader s;
            if (!_found.TryGetValue(name, out s)) _found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; name = ""; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            _textures = new Dictionary<string, Texture>(source._textures);
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string propertyName, Color value) { _colors[propertyName] = value; }
        // A colour never set reads as white, the usual shader default.
        public Color GetColor(string propertyName) { Color c; return _colors.TryGetValue(propertyName, out c) ? c : new Color(1f, 1f, 1f, 1f); }
        public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float f; return _floats.TryGetValue(propertyName, out f) ? f : 0f; }
        public void SetTexture(string propertyName, Texture value) { _textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { Texture t; return _textures.TryGetValue(propertyName, out t) ? t : null; }
    }

    public class Texture : Object
    {
        protected int _width, _height;
        public virtual int width { get { return _width; } }
        public virtual int height { get { return _height; } }
    }

    // A blank texture: it has a size and a name, no pixels.
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { _width = width; _height = height; name = ""; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Bounds bounds { get; private set; }

        // pivot is relative to rect (0..1); bounds are in world units, pixelsPerUnit pixels to a unit.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            float w = rect.width / pixelsPerUnit, h = rect.height / pixelsPerUnit;
            return new Sprite
            {
                texture = texture, rect = rect, name = "",
                bounds = new Bounds(new Vector3((0.5f - pivot.x) * w, (0.5f - pivot.y) * h, 0f), new Vector3(w, h, 0f)),
            };
        }

        // Stand-in only (not Unity's API): a blank 100x100 sprite (one unit) with a name, for missing art.
        public static Sprite Placeholder(string name)
        {
            var s = Create(new Texture2D(100, 100) { name = name }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }
}
