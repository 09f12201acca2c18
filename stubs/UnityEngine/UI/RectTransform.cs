// Stand-in for UnityEngine.RectTransform: anchors, pivot and sizeDelta kept; rect and anchoredPosition computed from them, the parent's rect and localPosition.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }

        [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);

        Rect ParentRect { get { var p = parent as RectTransform; return p != null ? p.rect : new Rect(0f, 0f, 0f, 0f); } }

        // Where the pivot sits, in the parent's local space, when anchoredPosition is zero.
        Vector2 AnchorReference
        {
            get
            {
                Rect r = ParentRect;
                return new Vector2(r.x + r.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
                                   r.y + r.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
            }
        }

        /// <summary>The pivot's position relative to the anchor reference point (kept through localPosition).</summary>
        public Vector2 anchoredPosition
        {
            get { Vector2 a = AnchorReference; Vector3 lp = localPosition; return new Vector2(lp.x - a.x, lp.y - a.y); }
            set { Vector2 a = AnchorReference; localPosition = new Vector3(a.x + value.x, a.y + value.y, localPosition.z); }
        }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        // Changing anchors or pivot keeps anchoredPosition, as in Unity.
        public Vector2 anchorMin { get { return m_AnchorMin; } set { Vector2 ap = anchoredPosition; m_AnchorMin = value; anchoredPosition = ap; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { Vector2 ap = anchoredPosition; m_AnchorMax = value; anchoredPosition = ap; } }
        public Vector2 pivot { get { return m_Pivot; } set { Vector2 ap = anchoredPosition; m_Pivot = value; anchoredPosition = ap; } }

        /// <summary>In local space around the pivot: size = parent size * (anchorMax - anchorMin) + sizeDelta.</summary>
        public Rect rect
        {
            get
            {
                Rect p = ParentRect;
                float w = p.width * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
                float h = p.height * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
                return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
            }
        }

        /// <summary>Makes rect's size on that axis equal size, keeping the anchors.</summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Rect p = ParentRect;
            float parentSize = i == 0 ? p.width : p.height;
            Vector2 sd = m_SizeDelta;
            sd[i] = size - parentSize * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = sd;
        }

        /// <summary>Anchors to one edge of the parent on that axis, inset from it, with the given size.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int i = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool far = edge == Edge.Top || edge == Edge.Right;
            Vector2 ap = anchoredPosition;
            m_AnchorMin[i] = far ? 1f : 0f;
            m_AnchorMax[i] = far ? 1f : 0f;
            m_SizeDelta[i] = size;
            ap[i] = far ? -inset - size * (1f - m_Pivot[i]) : inset + size * m_Pivot[i];
            anchoredPosition = ap;
        }
    }
}
