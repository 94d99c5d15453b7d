/*
 * Outlines a UI graphic by drawing eight copies of its mesh at offsets around it, all tinted with
 * one effect color. ModifyMesh takes the triangle vertex stream out of the VertexHelper,
 * ModifyVertices runs ApplyShadow once per offset, and the enlarged list replaces the mesh. The
 * setters for color, distance and the alpha flag mark the vertices dirty, which makes the mesh
 * rebuild.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/NicerOutline", 15)]
    public class NicerOutline : BaseMeshEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        [SerializeField]
        private bool m_UseGraphicAlpha = true;


        public Color effectColor
        {
            get { return m_EffectColor; }
            set
            {
                m_EffectColor = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                // Each component is clamped to the range -600 to 600, so (700, -900) is stored as
                // (600, -600). An unchanged value returns before the vertices are marked dirty.
                if (value.x > 600)
                    value.x = 600;
                if (value.x < -600)
                    value.x = -600;
                if (value.y > 600)
                    value.y = 600;
                if (value.y < -600)
                    value.y = -600;

                if (m_EffectDistance == value)
                    return;

                m_EffectDistance = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public bool useGraphicAlpha
        {
            get { return m_UseGraphicAlpha; }
            set
            {
                m_UseGraphicAlpha = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// For each index in [start, end), the untouched vertex is appended to the list and the
        /// vertex at i is rewritten as the shifted, tinted copy. The originals therefore move to
        /// the tail of the list, and the next pass uses that tail as its range.
        /// </summary>
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            // Instead of indexing this 2 times, why don't we make two CanvasRenderers?
            // Because it won't batch if we do that.
            var neededCapacity = verts.Count * 2;
            if (verts.Capacity < neededCapacity)
                verts.Capacity = neededCapacity;
            for (int i = start; i < end; ++i)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);

                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var newColor = color;
                if (m_UseGraphicAlpha)
                    newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
                vt.color = newColor;
                verts[i] = vt;
            }            
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);


            ModifyVertices(verts);


            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }

        public void ModifyVertices(List<UIVertex> verts)
        {
            // Checked again because this method is public and can be called without going through
            // ModifyMesh.
            if (!IsActive())
                return;

            Text text = GetComponent<Text>();
            float scaleFactor = 1;

            // With best fit, the offsets shrink with the font size that is actually used. A used
            // size of 20 with a maximum of 41 gives 20 / 40 = 0.5. Without a Text or without best
            // fit, the factor stays 1.
            if (text && text.resizeTextForBestFit)
            {
                scaleFactor = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
            }

            float horizontalOffset = effectDistance.x * scaleFactor;
            float verticalOffset = effectDistance.y * scaleFactor;

            // Each pass works on the block the previous pass appended, so N vertices grow to 9N:
            // eight shadow blocks first and the originals last, which draws them on top. The
            // offsets cover the four diagonals, then right and left, then the two vertical
            // directions.
            var start = 0;
            var end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, horizontalOffset, verticalOffset);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, horizontalOffset, -verticalOffset);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -horizontalOffset, verticalOffset);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -horizontalOffset, -verticalOffset);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, horizontalOffset, 0);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -horizontalOffset, 0);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, 0, verticalOffset);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, 0, -verticalOffset);
        }
    }
}
