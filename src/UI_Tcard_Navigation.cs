/*
 * Links each T card button left and right to the nearest filled slots in UI_focus.focus_Tcard. The
 * links are rebuilt on select, enable and disable so that neighbours keep up as cards appear or
 * vanish. Selecting a card also records it in GameManager.temp_obj and refreshes the princess room
 * when its canvas is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Tcard_Navigation : MonoBehaviour, ISelectHandler
{
    UIManager UI_M;
    public int No_;
    UI_focus UIfocus;
    private Button this_button;

    Navigation nav_this;

    private void Awake()
    {
        UI_M = UIManager.UI_instance;
        this_button = GetComponent<Button>();
        UIfocus = UIManager.UI_instance.GetComponent<UI_focus>();
    }

    public void OnSelect(BaseEventData eventData)
    {
        UIfocus.Check_T_D_card_activeSelf();

        Update_Navigation();

        if (eventData.selectedObject.name != ">>" && eventData.selectedObject.name != "<<")
        {
            GameManager.instance.temp_obj = eventData.selectedObject;
        }

        if (UIfocus.Room_Canvas.activeSelf)
        {
            UIfocus.P_Zone.P_Room = true;
            UIfocus.P_Zone.Princess_Room();
        }
    }

    /// <summary>
    /// Awake runs before OnEnable, so UIfocus is already set here.
    /// </summary>
    private void OnEnable()
    {
        UIfocus.Check_T_D_card_activeSelf();
        Update_Navigation();
    }

    private void OnDisable()
    {
        UIfocus.Check_T_D_card_activeSelf();
        Update_Navigation();
    }

    void Update_Navigation()
    {
        nav_this = this_button.navigation;

        for (int i = 0; i < UIfocus.focus_Tcard.Length; i++)
        {
            // Last match wins: the nearest filled slot above No_. For No_ 5 the right link is
            // never rebuilt and keeps its earlier value.
            for (int n = UIfocus.focus_Tcard.Length - 1; n > 0; n--)
            {
                if (No_ == 5)
                {
                    break;
                }

                if (i == No_ && n > No_ && UIfocus.Tcard_obj[n] != null)
                {
                    nav_this.selectOnRight = UIfocus.focus_Tcard[n];
                    this_button.navigation = nav_this;
                }
            }
            // Last match wins: the nearest filled slot below No_. For No_ 8 the left link is never
            // rebuilt.
            for (int n = 0; n < UIfocus.focus_Tcard.Length; n++)
            {
                if(No_ == 8)
                {
                    break;
                }

                if (i == No_ && n < No_ && UIfocus.Tcard_obj[n] != null)
                {
                    nav_this.selectOnLeft = UIfocus.focus_Tcard[n];
                    this_button.navigation = nav_this;
                }
            }
        }
    }
}
