/*
 * Drifts a set of UI images horizontally across a canvas and wraps them back to the left edge.
 * Start randomizes each image's speed, start position and visibility. Update moves all of them
 * every frame. The static helpers place a RectTransform against a parent edge or at a local point
 * while keeping its current size.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ImageMove : MonoBehaviour
{
    public RectTransform canvas_obj;
    public RectTransform[] m_RectTransform;

    public float[] speed;

    public float[] m_XAxis;
    public float[] m_YAxis;
    public float[] Probability;

    int i;
    // Use this for initialization
    void Start()
    {
        canvas_obj = canvas_obj.GetComponent<RectTransform>();

        // The speed, m_XAxis, m_YAxis and Probability arrays must be at least as long as
        // m_RectTransform, or indexing throws.
        for (i = 0; i < m_RectTransform.Length; i++)
        {
            speed[i] = Random.Range(0.001f, 0.01f);

            m_RectTransform[i] = m_RectTransform[i].GetComponent<RectTransform>();

            // A random start x and y within the given bounds.
            m_XAxis[i] = Random.Range(1000f, -3000f);
            m_YAxis[i] = Random.Range(400f, -650f);

            Probability[i] = Random.Range(0f, 100f);

            // A value in 0–100 above 50 shows the image, so about half of them appear. The others
            // are not shown here but still have their positions updated.
            if (Probability[i] > 50)
            {
                m_RectTransform[i].gameObject.SetActive(true);
            }
        }        
    }

    // Update is called once per frame
    void Update()
    {
        MoveInLimitZone();
    }

    private void MoveInLimitZone()
    {
        for (int i = 0; i < m_RectTransform.Length; i++)
        {
            // Each step is speed times the frame's seconds, so the drift is steady: speed 0.005
            // moves 0.005 per second.
            m_XAxis[i] += speed[i] * Time.deltaTime;
            m_RectTransform[i].anchoredPosition = new Vector2(m_XAxis[i], m_YAxis[i]);

            // After passing x 960 the image jumps back to -960. The new x is applied on the next
            // frame.
            if (m_RectTransform[i].anchoredPosition.x >= 960f)
            {
                m_XAxis[i] = -960f;
            }
        }
    }

    /// <summary>
    /// Keeps the current rect size while setting the left inset and bottom inset from the parent.
    /// The two calls handle one axis each.
    /// </summary>
    public static void LeftBottom(RectTransform rt, float left, float bottom)
    {
        var sizeDelta = rt.rect.size;
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, left, sizeDelta.x);
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, bottom, sizeDelta.y);
    }

    
    public static void LeftTop(RectTransform rt, float left, float top)
    {
        var sizeDelta = rt.rect.size;
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, left, sizeDelta.x);
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, top, sizeDelta.y);
    }

    public static void RightBottom(RectTransform rt, float right, float bottom)
    {
        var sizeDelta = rt.rect.size;
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, right, sizeDelta.x);
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, bottom, sizeDelta.y);
    }

    public static void RightTop(RectTransform rt, float right, float top)
    {
        var sizeDelta = rt.rect.size;
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, right, sizeDelta.x);
        rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, top, sizeDelta.y);
    }

    /// <summary>
    /// Reapplies the current size along the existing anchors, then sets localPosition, which is
    /// relative to the parent's pivot rather than the anchors.
    /// </summary>
    public static void Center(RectTransform rt, float x, float y)
    {
        var sizeDelta = rt.rect.size;
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sizeDelta.x);
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeDelta.y);
        rt.localPosition = new Vector2(x,y);
    }


}
