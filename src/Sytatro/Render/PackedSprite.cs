/*
 * Draws one atlas sprite as a tinted unit quad inside a PackedRender batch. Setting the atlas,
 * sprite name or colour marks the transform changed, so the batch refills this element's buffer.
 * PrepareSpriteInfo looks up the sprite's UV rect and records the atlas material as LastMaterial.
 * Material is read from the atlas each time, so PackedRender can compare it with LastMaterial to
 * see when the sprite has changed material.
 */
using UnityEngine;

namespace Sytatro.Render
{
    [ExecuteInEditMode]
    public class PackedSprite : PackedRenderElementBase
    {
        [SerializeField]
        private Atlas _atlas;
        [SerializeField]
        private string _spriteName;
        private Material _lastMaterial;
        private AtlasSpriteInfo _spriteInfo;

        [SerializeField]
        private Color _color = Color.white;

        public Atlas Atlas
        {
            get { return _atlas; }
            set
            {
                _atlas = value;
                CachedTransform.hasChanged = true;
                PrepareSpriteInfo();
            }
        }

        public string SpriteName
        {
            get { return _spriteName; }
            set
            {
                _spriteName = value;
                CachedTransform.hasChanged = true;
                PrepareSpriteInfo();
            }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                CachedTransform.hasChanged = true;
            }
        }

        private void Start()
        {
            PrepareSpriteInfo();
        }

        private void OnValidate()
        {
            // Refreshes the lookup after the inspector edits a field. It does not mark the
            // transform changed.
            PrepareSpriteInfo();
        }

        private void PrepareSpriteInfo()
        {
            // With no atlas, _lastMaterial keeps the old material while Material returns null.
            // PackedRender then sees the two differ and rebuilds the old buffer, which drops this
            // quad.
            if (_atlas != null)
            {
                _lastMaterial = _atlas.AtlasMaterial;
                _spriteInfo = _atlas.GetSpriteTextureInfo(_spriteName);
            }
            else
            {
                _spriteInfo = null;
            }
        }

        internal override Material LastMaterial
        {
            get { return _lastMaterial; }
        }

        /// <summary>
        /// Null until an atlas has been prepared once, and while there is no atlas; otherwise it
        /// reads the current atlas material.
        /// </summary>
        internal override Material Material
        {
            get
            {
                if (_lastMaterial == null || _atlas == null)
                    return null;
                return _atlas.AtlasMaterial;
            }
        }

        internal override void FillBuffer(OptimizedList<Vector3> verts, OptimizedList<Vector2> uvs, OptimizedList<Color> colors)
        {
            // Without sprite info no vertices are added, but the changed flag is still cleared.
            if (_spriteInfo != null)
            {
                var cachedTransform = CachedTransform;
                float hw = 0.5f;
                // Corners lie at ±0.5 in local space, so the transform's scale sets the sprite's
                // size. The order is bottom-left, bottom-right, top-left, top-right, which matches
                // the buffer's index pattern of 0,2,1 and 1,2,3.
                verts.Add(cachedTransform.TransformPoint(new Vector3(-hw, -hw, 0f)));
                verts.Add(cachedTransform.TransformPoint(new Vector3(hw, -hw, 0f)));
                verts.Add(cachedTransform.TransformPoint(new Vector3(-hw, hw, 0f)));
                verts.Add(cachedTransform.TransformPoint(new Vector3(hw, hw, 0f)));


                var rect = _spriteInfo.UVs;
                uvs.Add(new Vector2(rect.xMin, rect.yMin));
                uvs.Add(new Vector2(rect.xMax, rect.yMin));
                uvs.Add(new Vector2(rect.xMin, rect.yMax));
                uvs.Add(new Vector2(rect.xMax, rect.yMax));

                colors.Add(_color);
                colors.Add(_color);
                colors.Add(_color);
                colors.Add(_color);
            }   

            ResetChanged();
        }
    }
}
