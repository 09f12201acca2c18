/*
 * Drives gamepad focus for the menus and card screens through Unity's EventSystem selection. Each
 * frame Update reads the trigger, bumper and right-stick axes. When nothing is selected and no key
 * went down, it picks a default control through focus_check. It also rewrites the navigation links
 * of whichever corner toggle is selected, so its up, left, right and down targets match the
 * current UIManager status and which page arrows are visible. The corner toggles and their hint
 * images serve controller play; in Playing the bumpers step through the bottom card row instead.
 * Card lookups read Tcard_obj and Dcard_obj, snapshots of which cards were active when
 * Check_T_D_card_activeSelf last ran, so it has to run again after cards are shown or hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement; 
public class UI_focus : MonoBehaviour
{
    /// <summary>
    /// Cached from UIManager.UI_instance in Awake; Update reads controller use and status through
    /// this copy, so it holds whatever instance existed when Awake ran.
    /// </summary>
    private UIManager UI_M;
    #region Public Fields
    //主頁面 Button
    public Button focus_Start, focus_Delete, focus_Warning_NO;
    public Button focus_To_title;

    //兩個選單中的按鈕
    public Button focus_Stronghold, focus_Lv_Soul, focus_Lv, focus_Lv_Stronghold, focus_Secret_Room, focus_Cage;
    public Button focus_CutScenes;

    //遊戲結束及暫停時的按鈕
    public Button Win_ComeBack, Lose_ComeBack, Pause_ComeBack;

    //遊戲開始前的卡片左右兩個箭頭(ʘ o ʘ)
    public Button focus_R_arrow, focus_L_arrow;

    //備戰室的房間按鈕
    public Button[] focus_Room;
    public GameObject[] Room_obj;

    ///遊戲中的卡牌(Playing)
    public Button[] focus_Tcard, focus_Dcard;
    public GameObject[] Tcard_obj, Dcard_obj;
    /// <summary>
    /// Index of the first inactive card at or after index 1 in each snapshot, or -1 when every card
    /// from index 1 on was active.
    /// </summary>
    public int Tcard_active, Dcard_active;


    //退回 or 進 其他 按鈕的變數
    public int LB_Next_RB, Next_Max;
    private Navigation[] nav_top, nav_down;

    // toggle
    public Toggle focus_US;
    public Toggle focus_Toggle_L1, focus_Toggle_L2, focus_Toggle_R1, focus_Toggle_R2;


    //退回 or 進 其他 提示
    public Image Toggle_L1_LB, Toggle_R1_RB, Toggle_L2_LT, Toggle_R2_RT;
    private Navigation nav_Toggle_L1, nav_Toggle_L2, nav_Toggle_R1, nav_Toggle_R2;

    //暫時在這邊 設定關來關卡頁面用
    public GameObject Windows_Warning;
    public GameObject LvUp_canvas;
    public GameObject Stage_canvas;
    public GameObject Option_canvas;
    public GameObject Room_Canvas;
    #endregion

    #region Private Fields
    private Button Story_Message_Windows;
    private float LT, RT, hr, vr;
    public Scrollbar Top_bar;
    public Princess_Zone P_Zone;
    #endregion

    #region Unity Methods
    /// <summary>
    /// Sizes the snapshot arrays to match the serialized button arrays before taking the first card
    /// snapshot; Room_obj stays all null until Check_P_Room_activeSelf runs.
    /// </summary>
    void Awake()
    {
        UI_M = UIManager.UI_instance;
        Tcard_obj = new GameObject[focus_Tcard.Length];
        Dcard_obj = new GameObject[focus_Dcard.Length];
        nav_top = new Navigation[focus_Tcard.Length];
        nav_down = new Navigation[focus_Dcard.Length];

        Room_obj = new GameObject[focus_Room.Length];

        Check_T_D_card_activeSelf();
    }

    /// <summary>
    /// Records each card's GameObject when the card is active itself and null otherwise; activeSelf
    /// ignores parents, so a card under a hidden parent still counts as active.
    /// </summary>
    public void Check_T_D_card_activeSelf()
    {
        for (int i = 0; i < focus_Tcard.Length; i++)
        {
            if (focus_Tcard[i].gameObject.activeSelf == true)
            {
                Tcard_obj[i] = focus_Tcard[i].gameObject;
            }
            else
            {
                Tcard_obj[i] = null;
            }
        }

        for (int i = 0; i < focus_Dcard.Length; i++)
        {
            if (focus_Dcard[i].gameObject.activeSelf == true)
            {
                Dcard_obj[i] = focus_Dcard[i].gameObject;
            }
            else
            {
                Dcard_obj[i] = null;
            }
        }

        // The search starts at index 1, so slot 0 never counts. Example: top cards 0 to 3 active
        // and card 4 hidden gives 4; all cards active gives -1.
        Tcard_active = System.Array.IndexOf(Tcard_obj, null, 1);
        Dcard_active = System.Array.IndexOf(Dcard_obj, null, 1);
    }

    /// <summary>
    /// Same active-or-null snapshot as the card method, for the room buttons.
    /// </summary>
    public void Check_P_Room_activeSelf()
    {
        for (int i = 0; i < focus_Room.Length; i++)
        {
            if (focus_Room[i].gameObject.activeSelf == true)
            {
                Room_obj[i] = focus_Room[i].gameObject;
            }
            else
            {
                Room_obj[i] = null;
            }
        }


    }

    #endregion

    #region  Toggle의 Navigation 編輯方式
    /// <summary>
    /// Rebuilds L1's up and right links: up goes to the left page arrow when it is visible,
    /// otherwise to the first top card; right depends on the screen. Statuses other than the four
    /// listed leave the right link as it was.
    /// </summary>
    public void Navigation_Toggle_L1()
    {
        // Navigation is a struct, so it is copied out, changed and assigned back to the toggle;
        // changing the copy alone would not reach the toggle.
        nav_Toggle_L1 = focus_Toggle_L1.navigation;

        #region Playing時 能往上走的位置
        if (focus_L_arrow.gameObject.activeInHierarchy == true)
        {
            nav_Toggle_L1.selectOnUp = focus_L_arrow;
            focus_Toggle_L1.navigation = nav_Toggle_L1;
        }
        else
        {
            nav_Toggle_L1.selectOnUp = focus_Tcard[0];
            focus_Toggle_L1.navigation = nav_Toggle_L1;
        }
        #endregion

        #region 依頁面 能往右走的位置

        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
        {
            nav_Toggle_L1.selectOnRight = focus_Toggle_R1;
            focus_Toggle_L1.navigation = nav_Toggle_L1;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
        {
            nav_Toggle_L1.selectOnRight = focus_Lv;
            focus_Toggle_L1.navigation = nav_Toggle_L1;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
        {
            nav_Toggle_L1.selectOnRight = focus_US;
            focus_Toggle_L1.navigation = nav_Toggle_L1;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.StageSelect)
        {
            nav_Toggle_L1.selectOnRight = focus_Stronghold;
            focus_Toggle_L1.navigation = nav_Toggle_L1;
        }
        #endregion

    }

    /// <summary>
    /// L2 gets right and down links per screen: down leads to the first bottom card in Readying and
    /// LevelUp, to the title button in Option and to L1 in StageSelect. Other statuses change
    /// nothing.
    /// </summary>
    public void Navigation_Toggle_L2()
    {
        nav_Toggle_L2 = focus_Toggle_L2.navigation;

        #region 依頁面 能往右 和 往下 走的位置

        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
        {
            nav_Toggle_L2.selectOnRight = focus_Toggle_R2;
            nav_Toggle_L2.selectOnDown = focus_Dcard[0];
            focus_Toggle_L2.navigation = nav_Toggle_L2;
        }
        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
        {
            nav_Toggle_L2.selectOnRight = focus_Lv;
            nav_Toggle_L2.selectOnDown = focus_Dcard[0];
            focus_Toggle_L2.navigation = nav_Toggle_L2;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
        {
            nav_Toggle_L2.selectOnRight = focus_US;
            nav_Toggle_L2.selectOnDown = focus_To_title;
            focus_Toggle_L2.navigation = nav_Toggle_L2;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.StageSelect)
        {
            nav_Toggle_L2.selectOnRight = focus_Stronghold;
            nav_Toggle_L2.selectOnDown = focus_Toggle_L1;
            focus_Toggle_L2.navigation = nav_Toggle_L2;
        }
        #endregion
    }

    /// <summary>
    /// R1's up target follows the arrows the same way L1's does, but picks the rightmost active top
    /// card in a range. The left link follows the screen as it does for L1.
    /// </summary>
    public void Navigation_Toggle_R1()
    {
        nav_Toggle_R1 = focus_Toggle_R1.navigation;

        #region 依頁面 能往上 和 往左 走的位置
        // The right arrow takes priority; the card scans below run only when it is hidden.
        if (focus_R_arrow.gameObject.activeInHierarchy == true)
        {
            nav_Toggle_R1.selectOnUp = focus_R_arrow;
            focus_Toggle_R1.navigation = nav_Toggle_R1;
        }
        else if (focus_L_arrow.gameObject.activeInHierarchy == true)
        {
            // With the right arrow hidden and the left arrow visible, the scan runs from the last
            // card down to index 8 and takes the highest one still in the snapshot. If none
            // qualifies, the previous up link stays.
            for (int i = focus_Tcard.Length - 1; i > 7; i--)
            {
                if (Tcard_obj[i] != null)
                {
                    nav_Toggle_R1.selectOnUp = focus_Tcard[i];
                    focus_Toggle_R1.navigation = nav_Toggle_R1;
                    break;
                }
            }
        }
        else
        {
            // With both arrows hidden, only indices 5 down to 2 are scanned. Example: card 5
            // hidden and card 4 active makes card 4 the up target; indices 0 and 1 are never
            // chosen here.
            for (int i = 5; i > 1; i--)
            {
                if (Tcard_obj[i] != null)
                {
                    nav_Toggle_R1.selectOnUp = focus_Tcard[i];
                    focus_Toggle_R1.navigation = nav_Toggle_R1;
                    break;
                }
            }

        }



        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
        {
            nav_Toggle_R1.selectOnLeft = focus_Toggle_L1;
            focus_Toggle_R1.navigation = nav_Toggle_R1;
        }
        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
        {
            nav_Toggle_R1.selectOnLeft = focus_Lv;
            focus_Toggle_R1.navigation = nav_Toggle_R1;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
        {
            nav_Toggle_R1.selectOnLeft = focus_US;
            focus_Toggle_R1.navigation = nav_Toggle_R1;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.StageSelect)
        {
            nav_Toggle_R1.selectOnLeft = focus_Stronghold;
            focus_Toggle_R1.navigation = nav_Toggle_R1;
        }
        #endregion


    }

    /// <summary>
    /// R2 mirrors L2 with left links in place of right ones; in StageSelect its down link leads to
    /// R1.
    /// </summary>
    public void Navigation_Toggle_R2()
    {
        nav_Toggle_R2 = focus_Toggle_R2.navigation;

        #region 依頁面 能往左 和 往下 走的位置
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
        {
            nav_Toggle_R2.selectOnLeft = focus_Toggle_L2;
            nav_Toggle_R2.selectOnDown = focus_Dcard[0];
            focus_Toggle_R2.navigation = nav_Toggle_R2;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
        {
            nav_Toggle_R2.selectOnLeft = focus_Lv;
            nav_Toggle_R2.selectOnDown = focus_Dcard[0];
            focus_Toggle_R2.navigation = nav_Toggle_R2;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
        {
            nav_Toggle_R2.selectOnLeft = focus_US;
            nav_Toggle_R2.selectOnDown = focus_To_title;
            focus_Toggle_R2.navigation = nav_Toggle_R2;
        }

        else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.StageSelect)
        {
            nav_Toggle_R2.selectOnLeft = focus_Stronghold;
            nav_Toggle_R2.selectOnDown = focus_Toggle_R1;
            focus_Toggle_R2.navigation = nav_Toggle_R2;
        }
        #endregion
    }

    #endregion


    void Update()
    {
        // Axes are read every frame before any branch, so the helper methods below always see this
        // frame's values.
        LT = Input.GetAxis("LT");
        RT = Input.GetAxis("RT");

        hr = Input.GetAxis("Horizontal_Right");
        vr = Input.GetAxis("Vertical_Right");

        // The default is chosen only for controller play, and not on a frame when a key or button
        // goes down. On any later frame with nothing selected focus_check runs again, so a lost
        // selection is restored each frame.
        if (!Input.anyKeyDown && EventSystem.current.currentSelectedGameObject == null && UI_M.Player_Use_Controller == true)
        {
            focus_check();
        }
        // Only the selected toggle has its links rebuilt, and that happens every frame, so status
        // changes and arrow visibility reach its navigation without a separate call.
        if (EventSystem.current.currentSelectedGameObject == focus_Toggle_L1.gameObject)
        {
            Navigation_Toggle_L1();
        }
        else if (EventSystem.current.currentSelectedGameObject == focus_Toggle_L2.gameObject)
        {
            Navigation_Toggle_L2();
        }
        else if (EventSystem.current.currentSelectedGameObject == focus_Toggle_R1.gameObject)
        {
            Navigation_Toggle_R1();
        }
        else if (EventSystem.current.currentSelectedGameObject == focus_Toggle_R2.gameObject)
        {
            Navigation_Toggle_R2();
        }

        // The bumper and trigger hint images show only for controller play and are hidden again as
        // soon as it stops.
        if (UI_M.Player_Use_Controller == true)
        {
            Toggle_L1_LB.enabled = true;
            Toggle_R1_RB.enabled = true;
            Toggle_L2_LT.enabled = true;
            Toggle_R2_RT.enabled = true;
            // Trigger and bumper shortcuts act in the four menu statuses, and only while their
            // target toggles are in the active hierarchy.
            if (UI_M.Game_Status == UIManager.G_Status.Readying || UI_M.Game_Status == UIManager.G_Status.LevelUp || UI_M.Game_Status == UIManager.G_Status.StageSelect || UI_M.Game_Status == UIManager.G_Status.Option)
            {
                if (focus_Toggle_L1.gameObject.activeInHierarchy == true)
                {
                    Use_LT_RT();
                }
                if (focus_Toggle_L2.gameObject.activeInHierarchy == true)
                {
                    Use_LB_RB();
                }

                // Right-stick paging needs the Readying status and a View_port that is both active
                // and enabled.
                if (UI_M.Game_Status == UIManager.G_Status.Readying && UI_M.View_port.gameObject.activeSelf == true && UI_M.View_port.enabled == true)
                {
                    Use_RS_hr();
                }
            }
            else if (UI_M.Game_Status == UIManager.G_Status.Playing)
            {
                Playing_Use_LB_RB();
            }
        }
        else
        {
            Toggle_L1_LB.enabled = false;
            Toggle_R1_RB.enabled = false;
            Toggle_L2_LT.enabled = false;
            Toggle_R2_RT.enabled = false;
        }
    }

    /// <summary>
    /// A trigger past 0.05 selects its toggle on every frame it stays held; with both triggers
    /// held, R1 is selected last and keeps focus.
    /// </summary>
    private void Use_LT_RT()
    {
        if (Mathf.Abs(LT) > 0.05f)
        {
            focus_Toggle_L1.Select();
        }
        if (Mathf.Abs(RT) > 0.05f)
        {
            focus_Toggle_R1.Select();
        }
    }

    /// <summary>
    /// Bumpers act only on the frame they are pressed, unlike the analog triggers.
    /// </summary>
    private void Use_LB_RB()
    {
        if (Input.GetButtonDown("LB"))
        {
            focus_Toggle_L2.Select();
        }
        if (Input.GetButtonDown("RB"))
        {
            focus_Toggle_R2.Select();
        }
    }


    /// <summary>
    /// Pushing the right stick past 0.25 either way turns the page: right sets Top_bar to 1 and
    /// calls the left arrow's PageView, left sets it to 0 and calls the right arrow's. Between
    /// -0.25 and 0.25 nothing happens, and a held stick repeats the call each frame.
    /// </summary>
    private void Use_RS_hr()
    {
        if (Mathf.Abs(hr) != 0)
        {
            if (hr > 0.25f)
            {
                Top_bar.value = 1;
                focus_L_arrow.gameObject.GetComponent<PageView>().RS_use_LLL();
            }
            else if (hr < -0.25f)
            {
                Top_bar.value = 0;
                focus_R_arrow.gameObject.GetComponent<PageView>().RS_use_RRR();
            }
        }
    }

    private void Playing_Use_LB_RB()
    {
        // The range ends just before the first inactive card in the snapshot. Example:
        // Dcard_active 3 gives Next_Max 2, so LB from 0 wraps to 2 and RB from 2 wraps to 0; with
        // Dcard_active -1 every card is in range.
        if (Dcard_active != -1)
        {
            Next_Max = Dcard_active - 1;
        }
        else
        {
            Next_Max = Dcard_obj.Length - 1;
        }

        if (Input.GetButtonDown("LB"))
        {

            if (LB_Next_RB != -1)
            {
                if (LB_Next_RB > 0)
                {
                    LB_Next_RB--;
                }
                else
                {
                    LB_Next_RB = Next_Max;
                }
            }

            // Dcard_obj holds null for cards inactive at the last snapshot; an index landing on such
            // a slot selects nothing.
            if (Dcard_obj[LB_Next_RB] != null && Dcard_obj[LB_Next_RB].activeSelf == true)
            {
                focus_Dcard[LB_Next_RB].Select();
            }

        }
        if (Input.GetButtonDown("RB"))
        {
            if (LB_Next_RB != -1)
            {
                if (LB_Next_RB < Next_Max)
                {
                    LB_Next_RB++;
                }
                else
                {
                    LB_Next_RB = 0;
                }
            }
            if (Dcard_obj[LB_Next_RB] != null && Dcard_obj[LB_Next_RB].activeSelf == true)
            {
                focus_Dcard[LB_Next_RB].Select();
            }
        }
    }

    /// <summary>
    /// For controller play in StageSelect, switching R1 on moves focus into the stage list when its
    /// canvas is shown, and otherwise keeps it on R1.
    /// </summary>
    public void OnButton_Toggle_R1()
    {
        if (focus_Toggle_R1.isOn && UIManager.UI_instance.Game_Status == UIManager.G_Status.StageSelect && UI_M.Player_Use_Controller == true)
        {
            if (Stage_canvas.activeSelf == true)
            {
                focus_Stronghold.Select();
            }
            else
            {
                focus_Toggle_R1.Select();
            }
        }
    }

    /// <summary>
    /// In Option only, focus moves to the No button once the warning window is in the active
    /// hierarchy.
    /// </summary>
    public void Warning_On()
    {
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option && Windows_Warning.activeInHierarchy == true)
        {
            focus_Warning_NO.Select();
        }
    }

    /// <summary>
    /// In Option only, focus returns to the delete button once the warning window has left the
    /// active hierarchy.
    /// </summary>
    public void Warning_Off()
    {
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option && Windows_Warning.activeInHierarchy == false)
        {
            focus_Delete.Select();
        }
    }

    /// <summary>
    /// Chooses the default selection from the active scene's name, then from UIManager's status.
    /// Any scene other than the three named falls to the in-game branch.
    /// </summary>
    public void focus_check()
    {

        // On the title scene, GameTitle focuses the start button, and Option focuses the warning's
        // No button while the window shows or the US toggle otherwise.
        if (SceneManager.GetActiveScene().name == "01_game_title")
        {
            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.GameTitle)
            {
                focus_Start.Select();
            }
            else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
            {
                if (Windows_Warning.activeInHierarchy == false)
                {
                    focus_US.Select();
                }
                else
                {
                    focus_Warning_NO.Select();
                }
            }
        }
        else if (SceneManager.GetActiveScene().name == "02_CutScenes")
        {
            // The message window is looked up by tag on every call. The lookup finds active objects
            // only, so a hidden window gives none and the first card is chosen instead.
            GameObject message_Windows = GameObject.FindGameObjectWithTag("Message_Windows");
            Story_Message_Windows = message_Windows != null ? message_Windows.GetComponent<Button>() : null;
            if (Story_Message_Windows != null && Story_Message_Windows.gameObject.activeInHierarchy)
            {
                Story_Message_Windows.Select();
            }
            else if (Tcard_obj[0] != null && Tcard_obj[0].activeSelf)
            {
                focus_Tcard[0].Select();
            }
        }

        else if (SceneManager.GetActiveScene().name == "03_ready_space")
        {
            // In the ready space each status lands on its own toggle or panel control; statuses
            // not listed select nothing.
            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
            {
                focus_Toggle_L1.Select();
            }
            else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Cutscenes)
            {
                focus_CutScenes.Select();
            }
            else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
            {
                // In Option with the option canvas hidden, focus goes to R2 instead of the panel's
                // controls.
                if (Option_canvas.activeSelf)
                {
                    focus_US.Select();
                    if (Windows_Warning.activeInHierarchy == false)
                    {
                        focus_US.Select();
                    }
                    else
                    {
                        focus_Warning_NO.Select();
                    }
                }
                else
                {
                    focus_Toggle_R2.Select();
                }
            }
            else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.StageSelect)
            {
                // The stage list gets focus while its canvas shows, otherwise R1.
                if (Stage_canvas.activeSelf)
                {
                    focus_Stronghold.Select();
                }
                else
                {
                    focus_Toggle_R1.Select();
                }
            }
            else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
            {
                focus_Toggle_L2.Select();
            }
        }

        else
        {
            // These checks are separate ifs, but each tests a different status, so at most one
            // selection happens per call. The print runs on every Playing call, which is each
            // frame with nothing selected.
            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Playing)
            {
                focus_Dcard[0].Select();
                print("遊戲中畫面");
            }

            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Win)
            {
                Win_ComeBack.Select();
            }

            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Lose)
            {
                if (focus_CutScenes.gameObject.activeInHierarchy == true)
                {
                    focus_CutScenes.Select();
                }
                else
                {
                    Lose_ComeBack.Select();
                }
            }

            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Pausing)
            {
                Pause_ComeBack.Select();
            }

            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Cutscenes)
            {
                focus_CutScenes.Select();
            }
        }
    }


}
