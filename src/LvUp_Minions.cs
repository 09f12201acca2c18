/*
 * Levels up one minion card held by a drag-and-drop item by spending the player's souls and
 * scaling the card's stats, then refreshes the cell the item sits in and saves card data. After
 * each attempt it marks per-card max-level flags in the GameManager and raises the all-minions
 * flags once cards 1 to 12 all reach that level. Each frame it shows or hides the UP button from
 * the card's level and the player's level. It also lets a controller press A to level up while
 * this button's group is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityEngine.EventSystems;
public class LvUp_Minions : MonoBehaviour
{
    GameManager GM;
    UIManager UI_M;
    //找到換Sprite的
    DragAndDropCell DADC;
    //找到那個小怪的DADI
    DragAndDropItem DADI;

    /// <summary>
    /// Must be set in the Inspector; Start reads the item component and its parent cell from it.
    /// </summary>
    public GameObject DADI_object = null;
    GameObject DADC_object = null;

    public GameObject UP_object;


    public AudioClip[] SE_Clips;

    /// <summary>
    /// Stat multipliers per level step: LV_1x applies on 0 to 1, LV_2x on 1 to 2, and so on up to
    /// LV_5x on 4 to 5.
    /// </summary>
    private float LV_1x = 1.2f;
    private float LV_2x = 1.2f;
    private float LV_3x = 1.2f;

    private float LV_4x = 1.4f;
    private float LV_5x = 1.6f;
    private void Start()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;

        DADI = DADI_object.GetComponent<DragAndDropItem>();

        DADC_object = DADI_object.transform.parent.gameObject;

        // UP starts hidden and Update decides its visibility from the next frame on; LvCheck runs
        // here so the flags reflect levels loaded before any upgrade.
        UP_object.SetActive(false);
        LvCheck();


    }
    /// <summary>
    /// Level n moves to n+1 for LvUpNeedSoul[n] souls and multiplies HP max, MP max, heal, attack
    /// and attack force by that step's factor. Example: an HP max of 100 taken through all five
    /// steps becomes 100 × 1.2 × 1.2 × 1.2 × 1.4 × 1.6 ≈ 387.07. Clip 0 plays on success and clip 1
    /// when souls are short.
    /// </summary>
    public void LvUp()
    {
        // Card number 0 skips the upgrade and LvCheck, but the cell refresh and save below still
        // run.
        if (DADI.card_number != 0)
        {
            // A card at level 5 or above matches none of these branches, so nothing is spent and
            // no sound plays.
            if (DADI.card_LV == 4)
            {
                if (GM.Player_P.SoulCount >= DADI.LvUpNeedSoul[4])
                {
                    GM.Player_P.SoulCount -= DADI.LvUpNeedSoul[4];

                    DADI.card_LV += 1;

                    DADI.card_HPmax = DADI.card_HPmax * LV_5x;
                    DADI.card_MPmax = DADI.card_MPmax * LV_5x;
                    DADI.card_HEAL_f = DADI.card_HEAL_f * LV_5x;
                    DADI.card_ATK = DADI.card_ATK * LV_5x;
                    DADI.card_ATK_Force_f = DADI.card_ATK_Force_f * LV_5x;

                    GetComponent<AudioSource>().clip = SE_Clips[0];
                    GetComponent<AudioSource>().Play();
                }
                else
                {
                    GetComponent<AudioSource>().clip = SE_Clips[1];
                    GetComponent<AudioSource>().Play();
                }
            }
            else if (DADI.card_LV == 3)
            {
                if (GM.Player_P.SoulCount >= DADI.LvUpNeedSoul[3])
                {
                    GM.Player_P.SoulCount -= DADI.LvUpNeedSoul[3];

                    DADI.card_LV += 1;

                    DADI.card_HPmax = DADI.card_HPmax * LV_4x;
                    DADI.card_MPmax = DADI.card_MPmax * LV_4x;
                    DADI.card_HEAL_f = DADI.card_HEAL_f * LV_4x;
                    DADI.card_ATK = DADI.card_ATK * LV_4x;
                    DADI.card_ATK_Force_f = DADI.card_ATK_Force_f * LV_4x;

                    GetComponent<AudioSource>().clip = SE_Clips[0];
                    GetComponent<AudioSource>().Play();
                }
                else
                {
                    GetComponent<AudioSource>().clip = SE_Clips[1];
                    GetComponent<AudioSource>().Play();
                }
            }
            else if (DADI.card_LV == 2)
            {
                if (GM.Player_P.SoulCount >= DADI.LvUpNeedSoul[2])
                {
                    GM.Player_P.SoulCount -= DADI.LvUpNeedSoul[2];

                    DADI.card_LV += 1;

                    DADI.card_HPmax = DADI.card_HPmax * LV_3x;
                    DADI.card_MPmax = DADI.card_MPmax * LV_3x;
                    DADI.card_HEAL_f = DADI.card_HEAL_f * LV_3x;
                    DADI.card_ATK = DADI.card_ATK * LV_3x;
                    DADI.card_ATK_Force_f = DADI.card_ATK_Force_f * LV_3x;

                    GetComponent<AudioSource>().clip = SE_Clips[0];
                    GetComponent<AudioSource>().Play();
                }
                else
                {
                    GetComponent<AudioSource>().clip = SE_Clips[1];
                    GetComponent<AudioSource>().Play();
                }
            }
            else if (DADI.card_LV == 1)
            {
                if (GM.Player_P.SoulCount >= DADI.LvUpNeedSoul[1])
                {
                    GM.Player_P.SoulCount -= DADI.LvUpNeedSoul[1];

                    DADI.card_LV += 1;

                    DADI.card_HPmax = DADI.card_HPmax * LV_2x;
                    DADI.card_MPmax = DADI.card_MPmax * LV_2x;
                    DADI.card_HEAL_f = DADI.card_HEAL_f * LV_2x;
                    DADI.card_ATK = DADI.card_ATK * LV_2x;
                    DADI.card_ATK_Force_f = DADI.card_ATK_Force_f * LV_2x;

                    GetComponent<AudioSource>().clip = SE_Clips[0];
                    GetComponent<AudioSource>().Play();
                }
                else
                {
                    GetComponent<AudioSource>().clip = SE_Clips[1];
                    GetComponent<AudioSource>().Play();
                }
            }
            else if (DADI.card_LV == 0)
            {
                if (GM.Player_P.SoulCount >= DADI.LvUpNeedSoul[0])
                {
                    GM.Player_P.SoulCount -= DADI.LvUpNeedSoul[0];

                    DADI.card_LV += 1;

                    DADI.card_HPmax = DADI.card_HPmax * LV_1x;
                    DADI.card_MPmax = DADI.card_MPmax * LV_1x;
                    DADI.card_HEAL_f = DADI.card_HEAL_f * LV_1x;
                    DADI.card_ATK = DADI.card_ATK * LV_1x;
                    DADI.card_ATK_Force_f = DADI.card_ATK_Force_f * LV_1x;

                    GetComponent<AudioSource>().clip = SE_Clips[0];
                    GetComponent<AudioSource>().Play();
                }
                else
                {
                    GetComponent<AudioSource>().clip = SE_Clips[1];
                    GetComponent<AudioSource>().Play();
                }
            }
            // LvCheck runs after every attempt, so each level a card reaches here sets its flag; a
            // card levelled here up to 5 has already set its level 3 and level 4 flags on earlier
            // calls.
            LvCheck();
        }
        // The cell is taken from the item's current parent on each call, so it follows the item if
        // it has been moved to another cell since Start.
        DADC_object = DADI_object.transform.parent.gameObject;

        DADC = DADC_object.GetComponent<DragAndDropCell>();

        DADC.F_S();
        GameManager.instance.CardDataSave();


    }

    /// <summary>
    /// Lowers only the level number; stats and spent souls stay as they are, and the refresh uses
    /// the cell that LvUp stored, so LvUp must have run first.
    /// </summary>
    public void LvDown()
    {
        DADI.card_LV -= 1;

        DADC.F_S();

        GameManager.instance.CardDataSave();


    }

    void LvCheck()
    {

        // Only the index equal to card_number can match, so this marks at most one card's flag for
        // its current level; card numbers outside 0 to 12 mark nothing.
        for (int i = 0; i < 13; i++)
        {
            
            if (DADI.card_number == i && DADI.card_LV == 3)
            {
                GameManager.instance.Lv_max3[i] = true;
            }
            if (DADI.card_number == i && DADI.card_LV == 4)
            {
                GameManager.instance.Lv_max4[i] = true;
            }
            if(DADI.card_number==i && DADI.card_LV == 5)
            {
                GameManager.instance.Lv_max5[i]=true;
            }

        }

        //1-12都要到LVMAX才算全滿
        if (GM.Lv_max3[1]
            && GM.Lv_max3[2]
            && GM.Lv_max3[3]
            && GM.Lv_max3[4]
            && GM.Lv_max3[5]
            && GM.Lv_max3[6]
            && GM.Lv_max3[7]
            && GM.Lv_max3[8]
            && GM.Lv_max3[9]
             && GM.Lv_max3[10]
            && GM.Lv_max3[11]
            && GM.Lv_max3[12])
        {
            GameManager.instance.minions_All_Lv3 = true;

        }
        // These flags are only ever set to true here, so an all-level flag once raised is never
        // lowered by this method; card 0 is not part of the check.
        if (GM.Lv_max4[1]
            && GM.Lv_max4[2]
            && GM.Lv_max4[3]
            && GM.Lv_max4[4]
            && GM.Lv_max4[5]
            && GM.Lv_max4[6]
            && GM.Lv_max4[7]
            && GM.Lv_max4[8]
            && GM.Lv_max4[9]
             && GM.Lv_max4[10]
            && GM.Lv_max4[11]
            && GM.Lv_max4[12])
        {
            GameManager.instance.minions_All_Lv4 = true;
        }
        if (GM.Lv_max5[1]
            && GM.Lv_max5[2]
            && GM.Lv_max5[3]
            && GM.Lv_max5[4]
            && GM.Lv_max5[5]
            && GM.Lv_max5[6]
            && GM.Lv_max5[7]
            && GM.Lv_max5[8]
            && GM.Lv_max5[9]
             && GM.Lv_max5[10]
            && GM.Lv_max5[11]
            && GM.Lv_max5[12])
        {
            GameManager.instance.minions_All_Lv5 = true;
        }

        // Player data is saved on every call, including the call from Start.
        GameManager.instance.PlayerDataSave(); 



    }


    private void Update()
    {
        if(UI_M.Game_Status == UIManager.G_Status.LevelUp)
        {
            //只有在強化頁籤中15次強化按鈕使用同一個
            if (transform.parent.parent.gameObject == GM.temp_obj)
            {
                // The A press counts only while the shared button under GM.temp_obj holds the
                // EventSystem selection, so other rows ignore it.
                if (EventSystem.current.currentSelectedGameObject == GM.temp_obj)
                {
                    if (UI_M.Player_Use_Controller)
                    {
                        // A works only while UP is shown, so the player-level gate holds for pads too.
                        if (Input.GetButtonDown("A") && UP_object.activeSelf)
                        {
                            LvUp();
                        }
                    }
                }
            }
        }

        if (UI_M.Game_Status == UIManager.G_Status.LevelUp)
        {
            // A card number of 0 leaves UP as it was.
            if (DADI.card_number != 0)
            {
                // Card levels 0 to 2 always show UP, level 3 needs player level 40 to 50, level 4
                // needs player level 50, and level 5 and above hide it. Example: a card at level 3
                // with a player at level 39 hides UP.
                if (DADI.card_LV <= 2)
                {
                    UP_object.SetActive(true);
                }
                else
                {
                    UP_object.SetActive(false);

                    if(DADI.card_LV == 3)
                    {
                        if (GM.Player_P.player_LV >= 40 && GM.Player_P.player_LV <= 50)
                        {
                            UP_object.SetActive(true);
                        }
                        else
                        {
                            UP_object.SetActive(false);
                        }

                    }
                    if (DADI.card_LV == 4)
                    {
                        if (GM.Player_P.player_LV == 50)
                        {
                            UP_object.SetActive(true);
                        }
                        else
                        {
                            UP_object.SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            // Outside LevelUp the button is always hidden.
            UP_object.SetActive(false);
        }


        





    }




}
