/*
 * Moves a paged UI panel to a set x position and shows the left or right page arrow from where the
 * panel sits, moving the EventSystem selection to whichever arrow stays active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class PageView : MonoBehaviour
{

    public RectTransform UI_Target;

    public GameObject button_L;
    public GameObject button_R;

    public Button LLL;
    public Button RRR;

    public float MoveTo;

    private void Update()
    {
        //FORCE
        if (UI_Target.localPosition.x > -770)
        {
            button_L.SetActive(false);
            button_R.SetActive(true);
        }

        if (UI_Target.localPosition.x <=-770 && UI_Target.localPosition.x > -1140)
        {
            button_L.SetActive(true);
            button_R.SetActive(true);
        }

        //Minion
        if (UI_Target.localPosition.x <= -1140)
        {
            button_L.SetActive(true);
            button_R.SetActive(false);
        }


    }

    public void GotoPos()
    {


        UI_Target.localPosition = new Vector2(MoveTo, 0);


        // The arrow that was showing decides which one swaps in; Update then resets both arrows
        // from the new position on the next frame.
        if (button_L.activeSelf == true)
        {
            button_L.SetActive(false);
            button_R.SetActive(true);

            AudioManager.Singleton.PlayAudio("se_FlipPage_L", 0);


            // Selection moves to the arrow left active, so focus never stays on the arrow just
            // hidden.
            EventSystem.current.SetSelectedGameObject(button_R);
            RRR.Select();
        }
        else
        {
            button_R.SetActive(false);
            button_L.SetActive(true);

            AudioManager.Singleton.PlayAudio("se_FlipPage_R", 0);


            EventSystem.current.SetSelectedGameObject(button_L);
            LLL.Select();
        }
    }

    public void RS_use_LLL()
    {
        AudioManager.Singleton.PlayAudio("se_FlipPage_L", 0);

        EventSystem.current.SetSelectedGameObject(button_L);
        LLL.Select();
    }
    public void RS_use_RRR()
    {
        AudioManager.Singleton.PlayAudio("se_FlipPage_L", 0);

        EventSystem.current.SetSelectedGameObject(button_R);
        RRR.Select();
    }

  
}
