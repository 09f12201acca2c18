/*
 * Drives one card in a drag-and-drop slot grid. It copies the card's stats from the GameManager
 * according to the label of the DragAndDropCell it sits in, and refreshes its MP, level and stat
 * texts every frame. On click it either spends player MP to have Spawner_M spawn a minion or
 * toggles the stat panel. Start must run after the item is parented to a cell, because the cell
 * label picks which GameManager fields are copied. Dragging is tracked through static fields
 * shared by every item, so one floating icon exists at a time and it is cleared on drag end or
 * when any item is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;

public class DragAndDropItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Signature of the static drag events; subscribers receive the item whose drag started or
    /// ended.
    /// </summary>
    public delegate void DragEvent(DragAndDropItem item);
    public static event DragEvent OnItemDragStartEvent;
    public static event DragEvent OnItemDragEndEvent;

    /// <summary>
    /// Singletons and the parent cell are cached in Start. DADC is also re-read from the parent
    /// before most uses, so a card moved to another cell reads that cell's label.
    /// </summary>
    private GameManager GM;
    private UIManager UI_M;
    private DragAndDropCell DADC;

    public Image myimage;
    /// <summary>
    /// Base MP cost of the card. Re_card_data replaces this starting value only when the cell label
    /// matches one of its branches.
    /// </summary>
    public int card_MP_int = 999999;
    public int card_number;
    public int card_LV;
    public float card_HPmax;
    public float card_MPmax;
    public float card_HEAL_f;
    public float card_ATK;
    public float card_ATK_Force_f;
    public float card_MOVE;
    /// <summary>
    /// Soul cost per card level, indexed by card_LV. Array assignment shares the GameManager's
    /// array rather than copying it, so changes to its contents there show here.
    /// </summary>
    public int[] LvUpNeedSoul;

    public Text LV_Text;
    public Text MP_Text;
    public Text Hp_Atk_Move_Text;
    public Sprite minions_Void;
    /// <summary>
    /// Card art indexed by card_number. Start reads it, and the T-slot branches of No_0_void use
    /// index 0 for empty T slots.
    /// </summary>
    public Sprite[] minions_NO;

    /// <summary>
    /// True while the HP/ATK/MOVE panel is shown. Clicks and the controller B button toggle it, and
    /// it is forced false while Playing.
    /// </summary>
    public bool Show_card_Data;

    /// <summary>
    /// Together with GM.X_obj and GM.Y_obj, these flags decide which badge X_Y_action puts on
    /// image_X_Y. They are reset whenever the game leaves Readying.
    /// </summary>
    public bool use_X;
    public bool use_Y;
    public Image image_X_Y;
    public Sprite sprite_X;
    public Sprite sprite_Y;
    public Animator card_animation;


    void Start()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        // The item must sit directly under a DragAndDropCell, because Re_card_data branches on
        // that cell's label right after this.
        DADC = this.transform.parent.gameObject.GetComponent<DragAndDropCell>();
        card_animation = GetComponent<Animator>();

        // myimage is fetched here, replacing any inspector value. The sprite is set after the
        // stats are copied so that card_number picks the art, and the stat panel starts hidden.
        myimage = GetComponent<Image>();
        Re_card_data();
        myimage.sprite = minions_NO[card_number];
        Hp_Atk_Move_Text.transform.gameObject.SetActive(false);


    }

    
    // Update is called once per frame
    void Update()
    {
        // Texts are refreshed every frame in every game state, before the Readying-only badge and
        // controller handling runs.
        Card_Update();


        if (UI_M.Game_Status == UIManager.G_Status.Readying)
        {
            X_Y_action();

            // With a controller, B toggles the stat panel on every card at once, because each item
            // polls the button itself.
            if (UI_M.Player_Use_Controller)
            {
                if (Input.GetButtonDown("B"))
                {
                    if (Show_card_Data)
                    {
                        Show_card_Data = false;
                        Hp_Atk_Move_Text.transform.gameObject.SetActive(false);
                    }
                    else
                    {
                        Show_card_Data = true;
                        Hp_Atk_Move_Text.transform.gameObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            // Outside Readying, the X/Y flags and badge are cleared each frame, so choices made
            // while readying do not carry into play.
            use_X = false;
            use_Y = false;
            image_X_Y.enabled = false;
            image_X_Y.sprite = null;
        }
    }




    /// <summary>
    /// Writes MP_Text, LV_Text and the stat text from the current card values. Card number 0 blanks
    /// all three and hands the art over to No_0_void. Otherwise the level stars are always drawn,
    /// and MP_Text shows either the soul cost of the next level (in the LevelUp state) or the MP
    /// cost.
    /// </summary>
    void Card_Update()
    {
        if (card_number == 0)
        {
            MP_Text.text = "";
            Hp_Atk_Move_Text.text = "";
            LV_Text.text = "";

            No_0_void();
        }
        else
        {
            Show_card_LV();

            if (UI_M.Game_Status == UIManager.G_Status.Playing)
            {
                // Playing always hides the stat panel, even if a click opened it.
                Show_card_Data = false;
                Hp_Atk_Move_Text.transform.gameObject.SetActive(false);
            }

            if (UI_M.Game_Status == UIManager.G_Status.LevelUp)
            {
                // Base cap: card levels 0 to 2 show LvUpNeedSoul at that index, and anything
                // higher shows Lv Max.
                if (card_LV == 0) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[0] + "</color>"; }
                else if (card_LV == 1) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[1] + "</color>"; }
                else if (card_LV == 2) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[2] + "</color>"; }
                else { MP_Text.text = "Lv Max"; }

                // The two later blocks overwrite the text, raising the cap with player level.
                // Example: with player_LV 45 and card_LV 3, the first block writes Lv Max, then
                // this block writes LvUpNeedSoul[3]. At player_LV 50, card_LV 4 shows
                // LvUpNeedSoul[4], and only level 5 or more shows Lv Max.
                if (GM.Player_P.player_LV >= 40 && GM.Player_P.player_LV < 50)
                {
                    if (card_LV == 3) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[3] + "</color>"; }
                    else if (card_LV == 2) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[2] + "</color>"; }
                    else if (card_LV == 1) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[1] + "</color>"; }
                    else if (card_LV == 0) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[0] + "</color>"; }
                    else { MP_Text.text = "Lv Max"; }
                }

                if (GM.Player_P.player_LV == 50)
                {
                    if (card_LV == 4) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[4] + "</color>"; }
                    else if (card_LV == 3) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[3] + "</color>"; }
                    else if (card_LV == 2) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[2] + "</color>"; }
                    else if (card_LV == 1) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[1] + "</color>"; }
                    else if (card_LV == 0) { MP_Text.text = "<color=#FFFFFF>" + LvUpNeedSoul[0] + "</color>"; }
                    else { MP_Text.text = "Lv Max"; }
                }

            }
            else
            {

                // Any MP buff other than 1 shows the buffed cost in orange with one decimal and
                // ignores the slot multiplier. For example, a cost of 30 with a buff of 0.8 shows
                // 24.0.
                if (GM.Buff_MpUse != 1)
                {
                    MP_Text.text = "MP <color=#FFC800>" + (card_MP_int * GM.Buff_MpUse).ToString("f1") + "</color>";
                }
                else
                {

                    // With no buff, the cost is scaled by the multiplier of the equipment slot
                    // named by the cell label and rounded to a whole number: cost 30 in cell A
                    // with MainHandSkill_UseMp 0.5 shows MP 15. Labels other than A–E, such as the
                    // T cells, show the unscaled cost.
                    DADC = this.transform.parent.gameObject.GetComponent<DragAndDropCell>();
                    if (DADC.in_ABCDE == "A")
                    {
                        MP_Text.text = "MP " + (card_MP_int * GM.Buff_MpUse * GM.MainHandSkill_UseMp).ToString("f0");
                    }
                    else if (DADC.in_ABCDE == "B")
                    {
                        MP_Text.text = "MP " + (card_MP_int * GM.Buff_MpUse * GM.OffHandSkill_UseMp).ToString("f0");
                    }
                    else if (DADC.in_ABCDE == "C")
                    {
                        MP_Text.text = "MP " + (card_MP_int * GM.Buff_MpUse * GM.HeadSkill_UseMp).ToString("f0");
                    }
                    else if (DADC.in_ABCDE == "D")
                    {
                        MP_Text.text = "MP " + (card_MP_int * GM.Buff_MpUse * GM.BodySkill_UseMp).ToString("f0");
                    }
                    else if (DADC.in_ABCDE == "E")
                    {
                        MP_Text.text = "MP " + (card_MP_int * GM.Buff_MpUse * GM.LegsSkill_UseMp).ToString("f0");
                    }
                    else
                    {
                        MP_Text.text = "MP " + (card_MP_int * GM.Buff_MpUse).ToString("f0");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places the X or Y badge by comparing the cell's parent object (the item's grandparent) with
    /// GM.X_obj and GM.Y_obj. If it equals only one of them, that badge shows regardless of the
    /// flags. If it equals both, use_X or use_Y picks the badge, and both flags or neither clears
    /// the flags and the badge. If it equals neither, the flags and badge are cleared.
    /// </summary>
    void X_Y_action()
    {
        if (this.transform.parent.parent.gameObject == GM.X_obj)
        {
            if (this.transform.parent.parent.gameObject == GM.Y_obj)
            {
                if (use_X && !use_Y)
                {
                    image_X_Y.enabled = true;
                    image_X_Y.sprite = sprite_X;
                }
                else if (use_Y && !use_X)
                {
                    image_X_Y.enabled = true;
                    image_X_Y.sprite = sprite_Y;
                }
                else
                {
                    use_X = false;
                    use_Y = false;
                    image_X_Y.enabled = false;
                    image_X_Y.sprite = null;
                }
            }
            else
            {
                image_X_Y.enabled = true;
                image_X_Y.sprite = sprite_X;
            }
        }
        else if (this.transform.parent.parent.gameObject == GM.Y_obj)
        {
            image_X_Y.enabled = true;
            image_X_Y.sprite = sprite_Y;
        }
        else
        {
            use_X = false;
            use_Y = false;
            image_X_Y.enabled = false;
            image_X_Y.sprite = null;
        }
    }

    /// <summary>
    /// Sets placeholder art for an empty card, and only during Readying. An A–E cell whose
    /// GM.Buff_*_NO is 0 gets minions_Void, and a T_01–T_12 cell whose GM.T_*_NO is 0 gets
    /// minions_NO[0]. When the matching number is not 0, the sprite is left as it is.
    /// </summary>
    public void No_0_void()
    {
        if (UI_M.Game_Status == UIManager.G_Status.Readying)
        {
            DADC = this.transform.parent.gameObject.GetComponent<DragAndDropCell>();
            if (DADC.in_ABCDE == "A" && GM.Buff_A_NO == 0) { myimage.sprite = minions_Void; }
            if (DADC.in_ABCDE == "B" && GM.Buff_B_NO == 0) { myimage.sprite = minions_Void; }
            if (DADC.in_ABCDE == "C" && GM.Buff_C_NO == 0) { myimage.sprite = minions_Void; }
            if (DADC.in_ABCDE == "D" && GM.Buff_D_NO == 0) { myimage.sprite = minions_Void; }
            if (DADC.in_ABCDE == "E" && GM.Buff_E_NO == 0) { myimage.sprite = minions_Void; }

            if (DADC.in_ABCDE == "T_01" && GM.T_01_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_02" && GM.T_02_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_03" && GM.T_03_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_04" && GM.T_04_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_05" && GM.T_05_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_06" && GM.T_06_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_07" && GM.T_07_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_08" && GM.T_08_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_09" && GM.T_09_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_10" && GM.T_10_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_11" && GM.T_11_NO == 0) { myimage.sprite = minions_NO[0]; }
            if (DADC.in_ABCDE == "T_12" && GM.T_12_NO == 0) { myimage.sprite = minions_NO[0]; }
        }
    }


    /// <summary>
    /// Copies the eight stat fields from the GameManager group named by the cell label: Buff_A–E
    /// for the A–E cells and T_01–T_12 for the T cells. It is called only from Start, so later
    /// GameManager changes to the scalar stats are not picked up by this card. A label that matches
    /// no branch leaves every field at its inspector value.
    /// </summary>
    void Re_card_data()
    {
        if (DADC.in_ABCDE == "A")
        {
            card_ATK = GM.Buff_A_ATK;
            card_ATK_Force_f = GM.Buff_A_ATK_Force_f;
            card_MOVE = GM.Buff_A_MOVE;
            card_HPmax = GM.Buff_A_HPmax;
            card_MPmax = GM.Buff_A_MPmax;
            card_HEAL_f = GM.Buff_A_HEAL_f;
            card_MP_int = GM.Buff_A_MP;
            LvUpNeedSoul = GM.Buff_A_Up;
        }

        if (DADC.in_ABCDE == "B")
        {
            card_ATK = GM.Buff_B_ATK;
            card_ATK_Force_f = GM.Buff_B_ATK_Force_f;
            card_MOVE = GM.Buff_B_MOVE;
            card_HPmax = GM.Buff_B_HPmax;
            card_MPmax = GM.Buff_B_MPmax;
            card_HEAL_f = GM.Buff_B_HEAL_f;
            card_MP_int = GM.Buff_B_MP;
            LvUpNeedSoul = GM.Buff_B_Up;
        }

        if (DADC.in_ABCDE == "C")
        {
            card_ATK = GM.Buff_C_ATK;
            card_ATK_Force_f = GM.Buff_C_ATK_Force_f;
            card_MOVE = GM.Buff_C_MOVE;
            card_HPmax = GM.Buff_C_HPmax;
            card_MPmax = GM.Buff_C_MPmax;
            card_HEAL_f = GM.Buff_C_HEAL_f;
            card_MP_int = GM.Buff_C_MP;
            LvUpNeedSoul = GM.Buff_C_Up;
        }

        if (DADC.in_ABCDE == "D")
        {
            card_ATK = GM.Buff_D_ATK;
            card_ATK_Force_f = GM.Buff_D_ATK_Force_f;
            card_MOVE = GM.Buff_D_MOVE;
            card_HPmax = GM.Buff_D_HPmax;
            card_MPmax = GM.Buff_D_MPmax;
            card_HEAL_f = GM.Buff_D_HEAL_f;
            card_MP_int = GM.Buff_D_MP;
            LvUpNeedSoul = GM.Buff_D_Up;
        }

        if (DADC.in_ABCDE == "E")
        {
            card_ATK = GM.Buff_E_ATK;
            card_ATK_Force_f = GM.Buff_E_ATK_Force_f;
            card_MOVE = GM.Buff_E_MOVE;
            card_HPmax = GM.Buff_E_HPmax;
            card_MPmax = GM.Buff_E_MPmax;
            card_HEAL_f = GM.Buff_E_HEAL_f;
            card_MP_int = GM.Buff_E_MP;
            LvUpNeedSoul = GM.Buff_E_Up;
        }

        if (DADC.in_ABCDE == "T_01")
        {
            card_ATK = GM.T_01_ATK;
            card_ATK_Force_f = GM.T_01_ATK_Force_f;
            card_MOVE = GM.T_01_MOVE;
            card_HPmax = GM.T_01_HPmax;
            card_MPmax = GM.T_01_MPmax;
            card_HEAL_f = GM.T_01_HEAL_f;
            card_MP_int = GM.T_01_MP;
            LvUpNeedSoul = GM.T_01_Up;
        }

        if (DADC.in_ABCDE == "T_02")
        {
            card_ATK = GM.T_02_ATK;
            card_ATK_Force_f = GM.T_02_ATK_Force_f;
            card_MOVE = GM.T_02_MOVE;
            card_HPmax = GM.T_02_HPmax;
            card_MPmax = GM.T_02_MPmax;
            card_HEAL_f = GM.T_02_HEAL_f;
            card_MP_int = GM.T_02_MP;
            LvUpNeedSoul = GM.T_02_Up;
        }

        if (DADC.in_ABCDE == "T_03")
        {
            card_ATK = GM.T_03_ATK;
            card_ATK_Force_f = GM.T_03_ATK_Force_f;
            card_MOVE = GM.T_03_MOVE;
            card_HPmax = GM.T_03_HPmax;
            card_MPmax = GM.T_03_MPmax;
            card_HEAL_f = GM.T_03_HEAL_f;
            card_MP_int = GM.T_03_MP;
            LvUpNeedSoul = GM.T_03_Up;
        }

        if (DADC.in_ABCDE == "T_04")
        {
            card_ATK = GM.T_04_ATK;
            card_ATK_Force_f = GM.T_04_ATK_Force_f;
            card_MOVE = GM.T_04_MOVE;
            card_HPmax = GM.T_04_HPmax;
            card_MPmax = GM.T_04_MPmax;
            card_HEAL_f = GM.T_04_HEAL_f;
            card_MP_int = GM.T_04_MP;
            LvUpNeedSoul = GM.T_04_Up;
        }

        if (DADC.in_ABCDE == "T_05")
        {
            card_ATK = GM.T_05_ATK;
            card_ATK_Force_f = GM.T_05_ATK_Force_f;
            card_MOVE = GM.T_05_MOVE;
            card_HPmax = GM.T_05_HPmax;
            card_MPmax = GM.T_05_MPmax;
            card_HEAL_f = GM.T_05_HEAL_f;
            card_MP_int = GM.T_05_MP;
            LvUpNeedSoul = GM.T_05_Up;
        }

        if (DADC.in_ABCDE == "T_06")
        {
            card_ATK = GM.T_06_ATK;
            card_ATK_Force_f = GM.T_06_ATK_Force_f;
            card_MOVE = GM.T_06_MOVE;
            card_HPmax = GM.T_06_HPmax;
            card_MPmax = GM.T_06_MPmax;
            card_HEAL_f = GM.T_06_HEAL_f;
            card_MP_int = GM.T_06_MP;
            LvUpNeedSoul = GM.T_06_Up;
        }

        if (DADC.in_ABCDE == "T_07")
        {
            card_ATK = GM.T_07_ATK;
            card_ATK_Force_f = GM.T_07_ATK_Force_f;
            card_MOVE = GM.T_07_MOVE;
            card_HPmax = GM.T_07_HPmax;
            card_MPmax = GM.T_07_MPmax;
            card_HEAL_f = GM.T_07_HEAL_f;
            card_MP_int = GM.T_07_MP;
            LvUpNeedSoul = GM.T_07_Up;
        }

        if (DADC.in_ABCDE == "T_08")
        {
            card_ATK = GM.T_08_ATK;
            card_ATK_Force_f = GM.T_08_ATK_Force_f;
            card_MOVE = GM.T_08_MOVE;
            card_HPmax = GM.T_08_HPmax;
            card_MPmax = GM.T_08_MPmax;
            card_HEAL_f = GM.T_08_HEAL_f;
            card_MP_int = GM.T_08_MP;
            LvUpNeedSoul = GM.T_08_Up;
        }

        if (DADC.in_ABCDE == "T_09")
        {
            card_ATK = GM.T_09_ATK;
            card_ATK_Force_f = GM.T_09_ATK_Force_f;
            card_MOVE = GM.T_09_MOVE;
            card_HPmax = GM.T_09_HPmax;
            card_MPmax = GM.T_09_MPmax;
            card_HEAL_f = GM.T_09_HEAL_f;
            card_MP_int = GM.T_09_MP;
            LvUpNeedSoul = GM.T_09_Up;
        }

        if (DADC.in_ABCDE == "T_10")
        {
            card_ATK = GM.T_10_ATK;
            card_ATK_Force_f = GM.T_10_ATK_Force_f;
            card_MOVE = GM.T_10_MOVE;
            card_HPmax = GM.T_10_HPmax;
            card_MPmax = GM.T_10_MPmax;
            card_HEAL_f = GM.T_10_HEAL_f;
            card_MP_int = GM.T_10_MP;
            LvUpNeedSoul = GM.T_10_Up;
        }

        if (DADC.in_ABCDE == "T_11")
        {
            card_ATK = GM.T_11_ATK;
            card_ATK_Force_f = GM.T_11_ATK_Force_f;
            card_MOVE = GM.T_11_MOVE;
            card_HPmax = GM.T_11_HPmax;
            card_MPmax = GM.T_11_MPmax;
            card_HEAL_f = GM.T_11_HEAL_f;
            card_MP_int = GM.T_11_MP;
            LvUpNeedSoul = GM.T_11_Up;
        }

        if (DADC.in_ABCDE == "T_12")
        {
            card_ATK = GM.T_12_ATK;
            card_ATK_Force_f = GM.T_12_ATK_Force_f;
            card_MOVE = GM.T_12_MOVE;
            card_HPmax = GM.T_12_HPmax;
            card_MPmax = GM.T_12_MPmax;
            card_HEAL_f = GM.T_12_HEAL_f;
            card_MP_int = GM.T_12_MP;
            LvUpNeedSoul = GM.T_12_Up;
        }
    }


    /// <summary>
    /// Rebuilds the stat text and the star row. Example: HP 120.4, ATK 12.34 and MOVE 3 give
    /// HP：120, ATK：12.3 and MOVE：3.0 on three lines. Levels 4 and 5 get gold stars with a larger
    /// middle, level 3 gets a larger middle star, and levels outside 0–5 leave LV_Text unchanged.
    /// </summary>
    void Show_card_LV()
    {
        Hp_Atk_Move_Text.text = "HP：" +card_HPmax.ToString("0") + "\n" + "ATK：" + card_ATK.ToString("0.0") + "\n" + "MOVE：" + card_MOVE.ToString("0.0");

        if (card_LV == 5)
        {
            LV_Text.text = "<color=#FFC800>★<size=34>★</size><size=40>★</size><size=34>★</size>★</color>";
        }
        else if (card_LV == 4)
        {
            LV_Text.text = "<color=#FFC800>★<size=34>★★</size>★</color>";
        }
        else if (card_LV == 3)
        {
            LV_Text.text = "★<size=36>★</size>★";
        }
        else if (card_LV == 2)
        {
            LV_Text.text = "★★";
        }
        else if (card_LV == 1)
        {
            LV_Text.text = "★";
        }
        else if (card_LV == 0)
        {
            LV_Text.text = "";
        }
    }

    /// <summary>
    /// Click handler. While Playing, it loads the card's stats into Spawner_M, which is found by
    /// object name on each call. It then spawns through Spawn_m_to_R if the stage has room and the
    /// player can pay. Card 0 never spawns, and card 12 spawns only while GM.SyouMei_One is false.
    /// In other states the click toggles the stat panel.
    /// </summary>
    public void POP_Get_Left()
    {
        if (UI_M.Game_Status == UIManager.G_Status.Playing)
        {
            Spawner_M spawner = GameObject.Find("spawner_M").GetComponent<Spawner_M>();

            // The spawner is filled before the room and MP checks, so its fields change even when
            // no minion is spawned.
            spawner.minionsIndex = card_number;
            spawner.LV_int = card_LV;
            spawner.HP_Max = card_HPmax;
            spawner.MP_Max = card_MPmax;
            spawner.HEAL_f = card_HEAL_f;
            spawner.ATK_f = card_ATK;
            spawner.ATK_Force_f = card_ATK_Force_f;
            spawner.MOVE_f = card_MOVE;

            DADC = this.transform.parent.gameObject.GetComponent<DragAndDropCell>();
            if (GameManager.instance.minions_in_stage < GameManager.instance.minions_total)
            {
                if (card_number == 12 && GameManager.instance.SyouMei_One == false)
                {
                    // The check uses card cost times Buff_MpUse, while MP_HP_use also multiplies
                    // by the slot multiplier. With cost 30, buff 1 and a slot multiplier of 0.5,
                    // the player needs 30 MP but loses 15.
                    if (GM.Player_P.player_MpNow >= card_MP_int * GM.Buff_MpUse)
                    {
                        // The flag is set before spawning, so a later card 12 is refused until
                        // something else resets it.
                        GameManager.instance.SyouMei_One = true;
                        MP_HP_use();
                        spawner.Spawn_m_to_R();
                    }
                }
                else if (card_number != 0 && card_number != 12)
                {
                    if (GM.Player_P.player_MpNow >= card_MP_int * GM.Buff_MpUse)
                    {
                        MP_HP_use();
                        spawner.Spawn_m_to_R();
                    }
                }
            }
        }
        else
        {
            if (Show_card_Data)
            {
                Show_card_Data = false;
                Hp_Atk_Move_Text.transform.gameObject.SetActive(false);
            }
            else
            {
                Show_card_Data = true;
                Hp_Atk_Move_Text.transform.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Same as POP_Get_Left, except the spawn goes through Spawn_m_to_L.
    /// </summary>
    public void POP_Get_Right()
    {
        if (UI_M.Game_Status == UIManager.G_Status.Playing)
        {
            Spawner_M spawner = GameObject.Find("spawner_M").GetComponent<Spawner_M>();

            spawner.minionsIndex = card_number;
            spawner.LV_int = card_LV;
            spawner.HP_Max = card_HPmax;
            spawner.MP_Max = card_MPmax;
            spawner.HEAL_f = card_HEAL_f;
            spawner.ATK_f = card_ATK;
            spawner.ATK_Force_f = card_ATK_Force_f;
            spawner.MOVE_f = card_MOVE;

            DADC = this.transform.parent.gameObject.GetComponent<DragAndDropCell>();
            if (GameManager.instance.minions_in_stage < GameManager.instance.minions_total)
            {
                if (card_number == 12 && GameManager.instance.SyouMei_One == false)
                {
                    if (GM.Player_P.player_MpNow >= card_MP_int * GM.Buff_MpUse)
                    {
                        GameManager.instance.SyouMei_One = true;
                        MP_HP_use();
                        spawner.Spawn_m_to_L();
                    }
                }
                else if (card_number != 0 && card_number != 12)
                {
                    if (GM.Player_P.player_MpNow >= card_MP_int * GM.Buff_MpUse)
                    {
                        MP_HP_use();
                        spawner.Spawn_m_to_L();
                    }
                }
            }
        }
        else
        {
            if (Show_card_Data)
            {
                Show_card_Data = false;
                Hp_Atk_Move_Text.transform.gameObject.SetActive(false);
            }
            else
            {
                Show_card_Data = true;
                Hp_Atk_Move_Text.transform.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Charges the player for a spawn according to the slot of the current cell. It bumps that
    /// slot's click counter and subtracts cost × Buff_MpUse × slot multiplier from player_MpNow. If
    /// GM.minusMP_plusHP is non-zero, it adds that same amount times minusMP_plusHP to
    /// player_HpNow; for example, 15 MP spent with minusMP_plusHP 0.2 restores 3 HP. Labels other
    /// than A–E match no branch, so nothing is charged or counted.
    /// </summary>
    void MP_HP_use()
    {
        if (DADC.in_ABCDE == "A") // MainHandSkill
        {
            GM.MainHand_Click += 1;
            GM.Player_P.player_MpNow -= card_MP_int * GM.Buff_MpUse * GM.MainHandSkill_UseMp;

            if (GM.minusMP_plusHP != 0)
            {
                GM.Player_P.player_HpNow += card_MP_int * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
            }



        }
        else if (DADC.in_ABCDE == "B") // OffHandSkill
        {

            GM.OffHand_Click += 1;
            GM.Player_P.player_MpNow -= card_MP_int * GM.Buff_MpUse * GM.OffHandSkill_UseMp;


            if (GM.minusMP_plusHP != 0)
            {
                GM.Player_P.player_HpNow += card_MP_int * GM.Buff_MpUse * GM.OffHandSkill_UseMp * GM.minusMP_plusHP;
            }
        }
        else if (DADC.in_ABCDE == "C") // HeadSkill
        {

            GM.Head_Click += 1;
            GM.Player_P.player_MpNow -= card_MP_int * GM.Buff_MpUse * GM.HeadSkill_UseMp;


            if (GM.minusMP_plusHP != 0)
            {
                GM.Player_P.player_HpNow += card_MP_int * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
            }


        }
        else if (DADC.in_ABCDE == "D") // BodySkill
        {

            GM.Body_Click += 1;
            GM.Player_P.player_MpNow -= card_MP_int * GM.Buff_MpUse * GM.BodySkill_UseMp;


            if (GM.minusMP_plusHP != 0)
            {
                GM.Player_P.player_HpNow += card_MP_int * GM.Buff_MpUse * GM.BodySkill_UseMp * GM.minusMP_plusHP;
            }

        }
        else if (DADC.in_ABCDE == "E") // LegsSkill
        {

            GM.Legs_Click += 1;
            GM.Player_P.player_MpNow -= card_MP_int * GM.Buff_MpUse * GM.LegsSkill_UseMp;


            if (GM.minusMP_plusHP != 0)
            {
                GM.Player_P.player_HpNow += card_MP_int * GM.Buff_MpUse * GM.LegsSkill_UseMp * GM.minusMP_plusHP;
            }

        }
    }



    /// <summary>
    /// Static drag state shared by every item: one icon, one source cell and one dragged item exist
    /// at a time.
    /// </summary>
    private static string canvasName = "DragAndDropCanvas";
    private static int canvasSortOrder = 100;

    public static GameObject icon;
    public static DragAndDropCell sourceCell;

    private static Canvas canvas;

    public static DragAndDropItem draggedItem;
    /// <summary>
    /// While true, OnBeginDrag does nothing for any item.
    /// </summary>
    public static bool dragDisabled = false;

    /// <summary>
    /// Creates the overlay canvas on the first item to wake, because canvas is static; later items
    /// find it set and skip the creation.
    /// </summary>
    void Awake()
    {
        if (canvas == null)
        {
            GameObject c = new GameObject(canvasName);
            canvas = c.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.sortingOrder = canvasSortOrder;
        }
    }

    /// <summary>
    /// Starts a drag only in the 03_ready_space or 02_CutScenes scene, and only while dragDisabled
    /// is false. It records the source cell and item and builds an Icon object under the UIManager
    /// with the card's current sprite. It then raises OnItemDragStartEvent.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (SceneManager.GetActiveScene().name == "03_ready_space" || SceneManager.GetActiveScene().name == "02_CutScenes")
        {
            if (dragDisabled != true)
            {
                sourceCell = GetCell();
                draggedItem = this;
                icon = new GameObject();

                icon.transform.SetParent(UI_M.transform);
                icon.name = "Icon";
                Image originalImage = this.GetComponent<Image>();
                // Turning raycasts off on both the card and the icon lets pointer events reach the
                // cell under the cursor during the drag; MakeRaycast turns them back on.
                originalImage.raycastTarget = false;

                Image image = icon.AddComponent<Image>();
                image.raycastTarget = false;
                image.sprite = originalImage.sprite;

                RectTransform iconTransform = icon.GetComponent<RectTransform>();
                RectTransform originalTransform = this.GetComponent<RectTransform>();

                iconTransform.pivot = new Vector2(0.5f, 0.5f);
                iconTransform.anchorMin = new Vector2(0.5f, 0.5f);
                iconTransform.anchorMax = new Vector2(0.5f, 0.5f);
                // Centred anchors and pivot with this sizeDelta make the icon exactly the card's
                // rect size, whatever the parent's layout.
                iconTransform.sizeDelta = new Vector2(originalTransform.rect.width, originalTransform.rect.height);

                if (OnItemDragStartEvent != null)
                {
                    OnItemDragStartEvent(this);
                }
            }

        }
     

    }

    public void OnDrag(PointerEventData data)
    {
        if (icon != null)
        {
            // The icon follows the mouse in screen coordinates. If the drag was refused, no icon
            // exists and nothing moves.
            icon.transform.position = Input.mousePosition;
        }
    }

    /// <summary>
    /// The reset runs even when OnBeginDrag refused the drag, so OnItemDragEndEvent is raised in
    /// those cases too.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        ResetConditions();
    }

    /// <summary>
    /// Destroys the icon, raises OnItemDragEndEvent with this item, then clears the shared static
    /// state. Handlers run before draggedItem and sourceCell are cleared, so they can still read
    /// them.
    /// </summary>
    private void ResetConditions()
    {
        if (icon != null)
            Destroy(icon);

        if (OnItemDragEndEvent != null)
        {
            OnItemDragEndEvent(this);
        }

        draggedItem = null;
        icon = null;
        sourceCell = null;
    }

    /// <summary>
    /// Sets whether the card's Image receives pointer raycasts; a card without an Image is left
    /// alone.
    /// </summary>
    public void MakeRaycast(bool condition)
    {
        Image curr_Image = GetComponent<Image>();
        if (curr_Image != null)
        {
            curr_Image.raycastTarget = condition;
        }
    }

    /// <summary>
    /// Searches this object and its parents, unlike the direct-parent lookups used for DADC.
    /// </summary>
    public DragAndDropCell GetCell()
    {
        return GetComponentInParent<DragAndDropCell>();
    }

    /// <summary>
    /// Disabling any item mid-drag also ends the current drag, because the state it clears is
    /// static and shared.
    /// </summary>
    void OnDisable()
    {
        ResetConditions();
    }
}
