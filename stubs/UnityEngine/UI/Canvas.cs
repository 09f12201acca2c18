// Stand-in for UnityEngine.Canvas: keeps its render mode and sorting order (no rendering).
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [SerializeField] RenderMode m_RenderMode;
        [SerializeField] int m_SortingOrder;
        public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
    }
}
