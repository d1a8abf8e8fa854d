/*
 * Base for the quads that PackedRender batches. It exposes the current and previous material, and
 * it uses the transform's hasChanged flag as its dirty mark; the flag is cleared when the element
 * fills a buffer. An override of FillBuffer has to call ResetChanged, or the element stays changed
 * and is rebuilt every frame.
 */
using UnityEngine;

namespace Sytatro.Render
{
    public abstract class PackedRenderElementBase : XBehaviour
    {
        internal virtual void FillBuffer(OptimizedList<Vector3> verts, OptimizedList<Vector2> uvs, OptimizedList<Color> colors)
        {
            ResetChanged();
        }

        protected void ResetChanged()
        {
            CachedTransform.hasChanged = false;
        }

        internal abstract Material LastMaterial { get; }
        internal abstract Material Material { get; }

        internal bool IsChanged
        {
            get { return CachedTransform.hasChanged; }
        }
    }
}
