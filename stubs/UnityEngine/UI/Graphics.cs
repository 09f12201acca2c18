// Stand-in for UnityEngine.UI's graphics: Graphic (color, raycastTarget), Image (sprite, fillAmount) and Text (text, fontSize). Nothing is drawn; the values are kept.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = System.Math.Min(System.Math.Max(value, 0f), 1f); } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        /// <summary>Null is kept as "", as Unity's Text does.</summary>
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
    }
}
