/*
 * Batches child elements into one mesh per material. The element list is gathered in Awake,
 * including inactive children, and sorted by z. Each LateUpdate finds elements whose transform
 * changed and collects the buffers for their current material and, when the material switched,
 * their previous one. Each collected buffer is cleared, refilled from every element that now uses
 * its material in z order, and finished. Buffers are separate GameObjects created on demand.
 * OnDisable destroys them, and OnEnable marks every element changed so that the next LateUpdate
 * rebuilds them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sytatro.Render
{
    [ExecuteInEditMode]
    public class PackedRender : XBehaviour
    {
        private List<PackedRenderElementBase> _elements = new List<PackedRenderElementBase>();
        private List<PackedRenderBuffer> _buffers = new List<PackedRenderBuffer>();

        private void Awake()
        {
            PreapreWidgetList();
        }

        private void RedrawElements(bool withResort)
        {
            // Gathers the elements again and forgets every buffer, so buffers are then looked up
            // or created afresh.
            if (withResort)
            {
                PreapreWidgetList();
                _buffers.Clear();
            }

            var changedBuffers = new List<PackedRenderBuffer>();

            foreach (var element in _elements)
            {
                if (element.IsChanged)
                {
                    if (element.Material != null)
                    {
                        var renderBuffer = GetBuffer(element.Material);
                        // Keeps each buffer in the list only once, so it is started, filled and
                        // finished once per pass.
                        if (changedBuffers.IndexOf(renderBuffer) < 0)
                        {
                            changedBuffers.Add(renderBuffer);
                            renderBuffer.StartUpdate();
                        }
                    }

                    // An element that moved to another material must also leave its old buffer, so
                    // that buffer is rebuilt without the element's quad.
                    if (element.LastMaterial != null && element.Material != element.LastMaterial)
                    {
                        var lastRenderBuffer = GetBuffer(element.LastMaterial);
                        if (changedBuffers.IndexOf(lastRenderBuffer) < 0)
                        {
                            changedBuffers.Add(lastRenderBuffer);
                            lastRenderBuffer.StartUpdate();
                        }
                    }
                }
            }

            // The sort runs only when a buffer is to be rebuilt, so passes with no changes do no
            // sorting.
            if (changedBuffers.Count > 0)
            {
                _elements.Sort(SortWidgetsFunc);
            }

            // A cleared buffer has to take back every element with its material, including
            // unchanged ones. The break puts each element into only the first matching buffer.
            foreach (var element in _elements)
                foreach (var buffer in changedBuffers)
                {
                    if (element.Material == buffer.Material)
                    {
                        buffer.UpdateElement(element);
                        break;
                    }
                }

            foreach (var buffer in changedBuffers)
            {
                buffer.FinishUpdate();
            }
        }

        private void PreapreWidgetList()
        {
            _elements = new List<PackedRenderElementBase>(GetComponentsInChildren<PackedRenderElementBase>(true));
            _elements.Sort(SortWidgetsFunc);
        }

        private void LateUpdate()
        {
            RedrawElements(false);
        }

        private PackedRenderBuffer GetBuffer(Material material)
        {
            // Linear search by material. On first use a buffer GameObject named "Render_" plus the
            // material name is created.
            var renderBuffer = _buffers.Find((x) => x.Material == material);
            if (renderBuffer == null)
            {
                var goBuffer = new GameObject("Render_" + material.name);
                renderBuffer = goBuffer.AddComponent<PackedRenderBuffer>();
                // SetupRenderer must run before the Material setter, because the setter writes to
                // the renderer it finds or adds.
                renderBuffer.SetupRenderer();
                renderBuffer.Material = material;
                _buffers.Add(renderBuffer);
            }
            return renderBuffer;
        }

        /// <summary>
        /// Orders by descending world z, so larger z comes first. Equal z returns 0, and List.Sort
        /// is not stable, so the order of elements at equal z can vary.
        /// </summary>
        private int SortWidgetsFunc(PackedRenderElementBase w1, PackedRenderElementBase w2)
        {
            if (w1.CachedTransform.position.z > w2.CachedTransform.position.z)
                return -1;
            else
                if (w1.CachedTransform.position.z < w2.CachedTransform.position.z)
                    return 1;

            return 0;
        }

        private void OnEnable()
        {
            // Buffers that OnDisable destroyed are built again, with every element in them.
            foreach (var element in _elements)
                element.CachedTransform.hasChanged = true;
        }

        private void OnDisable()
        {
            foreach (var buffer in _buffers)
            {
                // Unity's null check also skips buffers whose objects are already destroyed.
                if (buffer != null)
                {
                    Utils.DestroyObject(buffer.gameObject);
                }
            }
            _buffers.Clear();
        }
    }
}
