/*
 * Handles the princess cage buttons on the UI. Princess_Room toggles the cage animator's P_Room
 * and Pressed flags once GameManager.Skip_Cage is set; otherwise it shows the cage dialog, and
 * either way it refreshes this button's down-navigation. Each Princess_Room_N checks whether the
 * label text reciprocal[N-1] reads "OPEN". If so, Princess_Room_0 switches the UI to cutscene
 * status and closes the cage before the matching colour message; otherwise an iron-gate push sound
 * plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class Princess_Zone : MonoBehaviour
{
    private GameManager GM;
    private UIManager UI_M;
    private Language_UI L_UI;

    private UI_focus UIfocus;
    public GameObject Cage_Canvas;
    public GameObject Room_Canvas;
    public Button CutScenes_Message;
    public Button Red_Room;

    public bool P_Room = false;
    Animator anim;
    Button this_button;
    Navigation nav_this;
    // Start is called before the first frame update
    void Start()
    {
        // References come from the manager singletons, so those must exist by Start; Language_UI
        // and UI_focus are read from the UIManager's own object.
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        L_UI = UI_M.GetComponent<Language_UI>();
        UIfocus = UI_M.GetComponent<UI_focus>();
        anim = Cage_Canvas.gameObject.GetComponent<Animator>();
        this_button = GetComponent<Button>();

    }
    public void Update_Navigation()
    {//更新方向移動
        // Down-navigation goes to the first card in UI_focus.focus_Tcard while Room_Canvas is
        // visible, and to Red_Room otherwise. Navigation is a struct, so the edited copy must be
        // written back to take effect.
        nav_this = this_button.navigation;
        if (Room_Canvas.activeSelf == true)
        {
            nav_this.selectOnDown = UIfocus.focus_Tcard[0];
            this_button.navigation = nav_this;
        }
        else
        {
            nav_this.selectOnDown = Red_Room;
            this_button.navigation = nav_this;
        }

    }
    public void Princess_Room()
    {//開囚房
        // Until Skip_Cage is true the cage cannot toggle and only the dialog appears; navigation
        // is still refreshed below.
        if (GameManager.instance.Skip_Cage != true)
        {
            L_UI.Message_Dialog_Cage();
        }
        else if (P_Room == true)
        {
            P_Room = false;
            anim.SetBool("P_Room", false);
            anim.SetBool("Pressed", false);

        }
        else if (P_Room == false)
        {
            P_Room = true;
            anim.SetBool("P_Room", true);
            anim.SetBool("Pressed", true);
        }
        Update_Navigation();
    }
    void Princess_Room_0()
    {//觸發囚房
        // Sets cutscene status, moves selection to CutScenes_Message, shows UiObject[15] and calls
        // UI_Status, then closes the cage animation.
        UI_M.Game_Status = UIManager.G_Status.Cutscenes;
        //關閉本身的控制權
        CutScenes_Message.Select();
        UI_M.UiObject[15].SetActive(true);
        UI_M.UI_Status();
        P_Room = false;
        anim.SetBool("P_Room", false);
        // se_action_one acts as a latch: the click sound plays only while the flag is false, and
        // setting it keeps repeat calls silent.
        if (UI_M.se_action_one == false)
        {
            UI_M.se_action_one = true;
            AudioManager.Singleton.PlayAudio("se_Kacha", 0);
        }
    }
    public void Princess_Room_1()
    {//紅囚房
        if (UI_M.reciprocal[0].text == "OPEN")
        {
            Princess_Room_0();
            // Princess_Room_0 has just cleared P_Room, so the red message follows every successful
            // opening.
            if (P_Room == false)
            {
                L_UI.Message_Cage_01_Red();
            }
        }
        else AudioManager.Singleton.PlayAudio("se_Push_IronGate", 0);
    }
    public void Princess_Room_2()
    {//橙囚房
        // Same pattern as Princess_Room_1, one index on; Room_N always reads reciprocal[N-1].
        if (UI_M.reciprocal[1].text == "OPEN")
        {
            Princess_Room_0();
            if (P_Room == false)
            {
                L_UI.Message_Cage_02_Orange();
            }
        }
        else AudioManager.Singleton.PlayAudio("se_Push_IronGate", 0);
    }
    public void Princess_Room_3()
    {//黃囚房
        if (UI_M.reciprocal[2].text == "OPEN")
        {
            Princess_Room_0();
            if (P_Room == false)
            {
                L_UI.Message_Cage_03_Yellow();
            }
        }
        else AudioManager.Singleton.PlayAudio("se_Push_IronGate", 0);
    }
    public void Princess_Room_4()
    {//綠囚房
        if (UI_M.reciprocal[3].text == "OPEN")
        {
            Princess_Room_0();
            if (P_Room == false)
            {
                L_UI.Message_Cage_04_Green();
            }
        }
        else AudioManager.Singleton.PlayAudio("se_Push_IronGate", 0);
    }
    public void Princess_Room_5()
    {//藍囚房
        if (UI_M.reciprocal[4].text == "OPEN")
        {
            Princess_Room_0();
            if (P_Room == false)
            {
                L_UI.Message_Cage_05_Blue();
            }
        }
        else AudioManager.Singleton.PlayAudio("se_Push_IronGate", 0);
    }
    public void Princess_Room_6()
    {
        if (UI_M.reciprocal[5].text == "OPEN")
        {
            Princess_Room_0();
            if (P_Room == false)
            {
                L_UI.Message_Cage_06_Indigo();
            }
        }
        else AudioManager.Singleton.PlayAudio("se_Push_IronGate", 0);
    }
    public void Princess_Room_7()
    {
        // The last cage reads index 6, so reciprocal needs at least seven entries.
        if (UI_M.reciprocal[6].text == "OPEN")
        {
            Princess_Room_0();
            if (P_Room == false)
            {
                L_UI.Message_Cage_07_Violet();
            }
        }
        else AudioManager.Singleton.PlayAudio("se_Push_IronGate", 0);
    }
}
