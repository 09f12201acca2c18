using UnityEngine;
using UnityEngine.UI;

public class ScrollbarControl : MonoBehaviour
{
    Scrollbar scrollbar;
    // Start is called before the first frame update
    void Start()
    {
        scrollbar = this.GetComponent<Scrollbar>();
    }
    public void ListScroll(RectTransform list)
    {
        // Maps scrollbar value 0–1 to local x 0–380, so 0.5 places the list at x = 190.
        list.localPosition = new Vector3(scrollbar.value * 380f, list.localPosition.y, list.localPosition.z);
    }
}
