/*
 * Sets up gamepad/keyboard navigation for a row of D cards named "D_card(A)" to "D_card(E)". The
 * links are rebuilt from UI_focus whenever a card is selected, because which neighbours are active
 * changes at run time. Selecting a card also records it in GameManager.temp_obj and refreshes the
 * princess room view if the room canvas is open. Awake needs UIManager.UI_instance to exist
 * already.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_Dcard_Navigation : MonoBehaviour, ISelectHandler
{
    UI_focus UIfocus;
    private Button this_button;
    private Princess_Zone P_Zone;

    Navigation nav_this;

    private void Awake()
    {
        this_button = GetComponent<Button>();
        UIfocus = UIManager.UI_instance.GetComponent<UI_focus>();
        P_Zone = UIfocus.Room_Canvas.GetComponentInParent<Princess_Zone>();

        Update_Navigation();
    }

    private void OnEnable()
    {
        if (UIfocus.Dcard_active != -1)
        {
            // Stores the index just below the active D card. For example, Dcard_active 3 gives
            // LB_Next_RB 2; -1 means none is active, and it falls back to 0.
            UIfocus.LB_Next_RB = UIfocus.Dcard_active - 1;
        }
        else
        {
            UIfocus.LB_Next_RB = 0;
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        UIfocus.Check_T_D_card_activeSelf();

        // The arrow buttons ">>" and "<<" are left out, so temp_obj keeps the last card selected.
        if (eventData.selectedObject.name != ">>" && eventData.selectedObject.name != "<<")
        {
            GameManager.instance.temp_obj = eventData.selectedObject;
        }

        if (UIfocus.Room_Canvas.activeSelf)
        {
            P_Zone.P_Room = true;
            P_Zone.Princess_Room();
        }

        Update_Navigation();
    }

    void Update_Navigation()
    {
        // Navigation is a struct copy, so every change must be written back to
        // this_button.navigation to take effect.
        nav_this = this_button.navigation;

        // In these states the left and right links are cleared and nothing else is rebuilt, so the
        // up and down links keep their earlier values.
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Playing ||
            UIManager.UI_instance.Game_Status == UIManager.G_Status.Cutscenes ||
            UIManager.UI_instance.Game_Status == UIManager.G_Status.Loading)
        {
            nav_this.selectOnLeft = null;
            nav_this.selectOnRight = null;
            this_button.navigation = nav_this;

            return;
        }

        if(UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
        {
            nav_this.selectOnUp = UIfocus.focus_Lv;
            this_button.navigation = nav_this;
        }
        else
        {
            // The left arrow is used only if it is active in the hierarchy; otherwise up goes to
            // the first T card.
            if (UIfocus.focus_L_arrow.gameObject.activeInHierarchy)
            {
                nav_this.selectOnUp = UIfocus.focus_L_arrow;
            }
            else
            {
                nav_this.selectOnUp = UIfocus.focus_Tcard[0];
            }
            this_button.navigation = nav_this;
        }

        // Down goes to the cage button when it is active itself, otherwise to the first T card.
        if (!UIfocus.focus_Cage.gameObject.activeSelf)
        {
            nav_this.selectOnDown = UIfocus.focus_Tcard[0];
            this_button.navigation = nav_this;
        }
        else
        {
            nav_this.selectOnDown = UIfocus.focus_Cage;
            this_button.navigation = nav_this;
        }

        // Cards chain left to right by name. Each card points right to the next card if that card
        // is active, and otherwise to Toggle_R1. Card A's left is Toggle_L1.
        if (this.gameObject.name == "D_card(A)")
        {
            if (!UIfocus.focus_Dcard[1].gameObject.activeSelf)
            {
                nav_this.selectOnLeft = UIfocus.focus_Toggle_L1;
                nav_this.selectOnRight = UIfocus.focus_Toggle_R1;
                this_button.navigation = nav_this;
            }
            else
            {
                nav_this.selectOnLeft = UIfocus.focus_Toggle_L1;
                nav_this.selectOnRight = UIfocus.focus_Dcard[1];
                this_button.navigation = nav_this;
            }
        }

        else if (this.gameObject.name == "D_card(B)")
        {
            if (!UIfocus.focus_Dcard[2].gameObject.activeSelf)
            {
                nav_this.selectOnLeft = UIfocus.focus_Dcard[0];
                nav_this.selectOnRight = UIfocus.focus_Toggle_R1;
                this_button.navigation = nav_this;
            }
            else
            {
                nav_this.selectOnLeft = UIfocus.focus_Dcard[0];
                nav_this.selectOnRight = UIfocus.focus_Dcard[2];
                this_button.navigation = nav_this;
            }
        }

        else if (this.gameObject.name == "D_card(C)")
        {
            if (!UIfocus.focus_Dcard[3].gameObject.activeSelf)
            {
                nav_this.selectOnLeft = UIfocus.focus_Dcard[1];
                nav_this.selectOnRight = UIfocus.focus_Toggle_R1;
                this_button.navigation = nav_this;
            }
            else
            {
                nav_this.selectOnLeft = UIfocus.focus_Dcard[1];
                nav_this.selectOnRight = UIfocus.focus_Dcard[3];
                this_button.navigation = nav_this;
            }
        }

        else if (this.gameObject.name == "D_card(D)")
        {
            if (!UIfocus.focus_Dcard[4].gameObject.activeSelf)
            {
                nav_this.selectOnLeft = UIfocus.focus_Dcard[2];
                nav_this.selectOnRight = UIfocus.focus_Toggle_R1;
                this_button.navigation = nav_this;
            }
            else
            {
                nav_this.selectOnLeft = UIfocus.focus_Dcard[2];
                nav_this.selectOnRight = UIfocus.focus_Dcard[4];
                this_button.navigation = nav_this;
            }

        }

        else if (this.gameObject.name == "D_card(E)")
        {
            nav_this.selectOnLeft = UIfocus.focus_Dcard[3];
            nav_this.selectOnRight = UIfocus.focus_Toggle_R1;
            this_button.navigation = nav_this;
        }
    }
}
