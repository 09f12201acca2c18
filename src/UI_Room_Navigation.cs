/*
 * Builds left and right navigation for a room button from UI_focus.focus_Room. The links skip
 * empty slots, where Room_obj is null. No_ is this button's index, and it is rebuilt on each
 * select after UI_focus refreshes which rooms are active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Room_Navigation : MonoBehaviour, ISelectHandler
{
    UIManager UI_M;
    public int No_;
    UI_focus UIfocus;
    private Button this_button;

    Navigation nav_this;

    private void Start()
    {
        UI_M = UIManager.UI_instance;
        this_button = GetComponent<Button>();
        UIfocus = UIManager.UI_instance.GetComponent<UI_focus>();
    }

    public void OnSelect(BaseEventData eventData)
    {
        UIfocus.Check_P_Room_activeSelf();

        Update_Navigation();
    }

    void Update_Navigation()
    {
        nav_this = this_button.navigation;

        // Only the pass where i == No_ changes anything.
        for (int i = 0; i < UIfocus.focus_Room.Length; i++)
        {
            // Scans downward, so the last match, and therefore the one that wins, is the nearest
            // filled slot to the right. For example, with No_ 2 and filled slots 0, 1, 4 and 5,
            // right becomes slot 4.
            for (int n = UIfocus.focus_Room.Length - 1; n > 0; n--)
            {
                if (i == No_ && n > No_ && UIfocus.Room_obj[n] != null)
                {
                    nav_this.selectOnRight = UIfocus.focus_Room[n];
                    this_button.navigation = nav_this;
                }
            }
            // Scans upward, so the nearest filled slot to the left wins; in the example above that
            // is slot 1. If no slot matches, the old link stays.
            for (int n = 0; n < UIfocus.focus_Room.Length; n++)
            {
                if (i == No_ && n < No_ && UIfocus.Room_obj[n] != null)
                {
                    nav_this.selectOnLeft = UIfocus.focus_Room[n];
                    this_button.navigation = nav_this;
                }
            }
        }
    }
}
