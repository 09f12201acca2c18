/*
 * Rewires a level-up button's left and right navigation while the game is in the LevelUp state,
 * both on start and each time the button is selected, so pad movement skips targets that are
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.Utility;
public class LvUpButton_Navigation : MonoBehaviour, ISelectHandler
{
    UI_focus UIfocus;

    Button this_button;

    Navigation nav_this;
    private void Start()
    {
    

        this_button = GetComponent<Button>();

        UIfocus = UIManager.UI_instance.GetComponent<UI_focus>();

        Update_Navigation();
    }
    public void OnSelect(BaseEventData eventData)
    {
        Update_Navigation();
    }
    void Update_Navigation()
    {
        // Navigation is a struct, so it is copied, edited and assigned back; editing the copy
        // alone would not change the button.
        nav_this = this_button.navigation;

        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
        {
           
            // A hidden stronghold button is replaced by the right toggle, and a hidden soul button
            // by the left toggle.
            if (UIfocus.focus_Lv_Stronghold.gameObject.activeInHierarchy)
            {
                nav_this.selectOnRight = UIfocus.focus_Lv_Stronghold;
            }
            else
            {
                nav_this.selectOnRight = UIfocus.focus_Toggle_R1;
            }

            if (UIfocus.focus_Lv_Soul.gameObject.activeInHierarchy)
            {
                nav_this.selectOnLeft = UIfocus.focus_Lv_Soul;
            }
            else
            {
                nav_this.selectOnLeft = UIfocus.focus_Toggle_L1;
            }

            this_button.navigation = nav_this;
        }

       


    }
}
