/*
 * Drives the level-up screen. It turns player EXP into player levels, spends souls to raise the
 * stronghold level and its minion cap, and trades EXP for souls at 1000 to 1. Costs are looked up
 * by the current level in the Inspector arrays LvNeedEXP and UpNeedSoul and shown in two Texts,
 * which read MAX once no step is left. A stronghold upgrade starts a coroutine that flashes, waits
 * for the particles, updates the minion count and shows a message, which Off_Message_Obj later
 * hides. Success, failure and close sounds use SE_Clips 0, 1 and 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class LvUp_Player : MonoBehaviour
{
    GameManager GM;
    UIManager UI_M;
    UI_focus UIfocus;

    /// <summary>
    /// Player洗掉之後的FLASH
    /// </summary>
    public Animator Flash_FX;
    Image Flash_FX_image;
    public GameObject Message_Obj;
    public GameObject Mask_Obj;
    public GameObject Secret_Obj;
    /// <summary>
    /// 更新Minion上限_text
    /// </summary>
    public Text Minions_info;

    /// <summary>
    /// 升級LVEXP所需
    /// </summary>
    public int[] LvNeedEXP;
    public Text LvNeed_EXP;

    /// <summary>
    /// 城堡升級萊莢所需
    /// </summary>
    public int[] UpNeedSoul;
    public Text UpNeed_Soul;

    public ParticleSystem[] Particle_Obj;

    public GameObject StrongholdUpObject;
    public GameObject ExpToSoulObject;

    public AudioClip[] SE_Clips;
    /// <summary>
    /// Awake also reveals panels the player has already earned: the EXP-to-soul panel from player
    /// level 5, the stronghold panel from level 10, and the secret object from stronghold level 9
    /// unless the secret room was skipped.
    /// </summary>
    private void Awake()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        UIfocus = UIManager.UI_instance.GetComponent<UI_focus>();

        Flash_FX_image = Flash_FX.gameObject.GetComponent<Image>();

        EXPtoLV_Text();
        SOULtoStronghold_Text();

        if (GM.Player_P.player_LV >= 5)
        {


            ExpToSoulObject.SetActive(true);
        }

        if (GM.Player_P.player_LV >= 10)
        {


            StrongholdUpObject.SetActive(true);
        }

        if (GM.Stronghold_LV >= 9 && GameManager.instance.Skip_Secret_Room==false)
        {
            
            Secret_Obj.SetActive(true);
        }
        


    }

    /// <summary>
    /// During Readying or LevelUp, past stronghold level 9 with the secret room skipped, the cost
    /// text is refreshed, since at level 9 it reads MAX only while the room is not skipped.
    /// </summary>
    private void OnDisable()
    {
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying || UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
        {
            if (GM.Stronghold_LV >= 9 && GM.Skip_Secret_Room == true)
            {
                SOULtoStronghold_Text();
            }
        }
        
    }


    /// <summary>
    /// Works as a direct lookup: MAX at the level cap, otherwise LvNeedEXP at the player's level; a
    /// level of 50 or more that is below the cap leaves the text unchanged.
    /// </summary>
    private void EXPtoLV_Text()
    {
        for (int i = 0; i < 50; i++)
        {
            if (GM.Player_P.player_LV == GM.Player_P.player_LVMax)
            {
                LvNeed_EXP.text = "MAX";
            }
            else if (GM.Player_P.player_LV==i)
            {
                LvNeed_EXP.text = LvNeedEXP[i].ToString();
            }
        }


    }



    /// <summary>
    /// Shared by EXPtoLV and SOULtoStronghold to allow one level step and one sound per call.
    /// </summary>
    bool run_one;
    public void EXPtoLV()
    {
        run_one = false;
        // After a level-up, the next index equals the new level; run_one stops a second level in
        // the same call, while the text still updates to the new level's cost. Example: level 4
        // with enough EXP becomes 5, and at i = 5 only LvNeed_EXP changes. At the cap no index
        // matches, so nothing happens.
        for (int i = 0; i< GM.Player_P.player_LVMax; i++)
        {
            if (GM.Player_P.player_LV == i)
            {
                LvNeed_EXP.text = LvNeedEXP[i].ToString();

                if (GM.Player_P.player_EXP >= LvNeedEXP[i] && !run_one)
                {
                    run_one = true;

                    //玩家LVUP
                    GM.Player_P.player_EXP -= LvNeedEXP[i];

                    AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], 0);
                    Particle_Obj[0].GetComponent<ParticleSystem>().Play();

                    GM.Player_P.player_LV += 1;
                    GM.Player_P.player_HpMax += 10;
                    GM.Player_P.player_MpMax += 10;
                    GM.Player_P.player_Attack += 2;
                    GM.Player_P.player_Heal += 5;

                    // Regen rises by 0.1 per level and by 1.1 on every fifth level, so going from
                    // level 1 to 5 adds 0.1 + 0.1 + 0.1 + 1.1 = 1.4 to each.
                    if (GM.Player_P.player_LV%5==0)
                    {
                        GM.HpSecPlus += 1.1f;
                        GM.MpSecPlus += 1.1f;
                    }
                    else
                    {

                        GM.HpSecPlus += 0.1f;
                        GM.MpSecPlus += 0.1f;
                    }

                    GM.PlayerDataSave();

                    EXPtoLV_Text();


                    // Levels 5 and 10 match the unlock levels used in Awake; the panel just earned
                    // is handed to UI_CardAddFX.
                    if(GM.Player_P.player_LV == 5)
                    {
                        UIManager.UI_instance.UI_CardAddFX(ExpToSoulObject);
                    }
                    else if(GM.Player_P.player_LV == 10)
                    {
                        UIManager.UI_instance.UI_CardAddFX(StrongholdUpObject);
                    }
       
                }
                else if (GM.Player_P.player_EXP < LvNeedEXP[i] && !run_one)
                {
                    run_one = true;
                    AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], 0);

                }
            }
        }



    }

    //改成9為最大 STRONGHOLD MAX
    void SOULtoStronghold_Text()
    {
        for (int i = 0; i < UpNeedSoul.Length; i++)
        {
            if (GM.Stronghold_LV == 9 && GM.Skip_Secret_Room==false)
            {
                UpNeed_Soul.text = "MAX";
            }
            else if (GM.Stronghold_LV == UpNeedSoul.Length)
            {
                UpNeed_Soul.text = "MAX";
            }
            else if (GM.Stronghold_LV == i && GM.Stronghold_LV< UpNeedSoul.Length)
            {
                UpNeed_Soul.text = UpNeedSoul[i].ToString();
            }
        }

        
    }



    /// <summary>
    /// Below level 9 the cost loop runs, while exactly level 9 upgrades only once the secret room
    /// has been skipped, at a cost of UpNeedSoul[9]. At level 9 without the skip, or above 9,
    /// nothing happens and no sound plays.
    /// </summary>
    public void SOULtoStronghold()
    {
        if(GM.Stronghold_LV == 9 && GameManager.instance.Skip_Secret_Room == true)
        {
            run_one = false;

            SOULtoStronghold_Text();


            // run_one was just cleared, so this test comes down to the soul check; too few souls
            // on this path plays no failure sound.
            if (GM.Player_P.SoulCount >= UpNeedSoul[GM.Stronghold_LV] && !run_one)
            {
                run_one = true;
                //城堡LVUP
                GM.Player_P.SoulCount -= UpNeedSoul[GM.Stronghold_LV];

                GM.Stronghold_LV += 1;


                AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], 0);

                Particle_Obj[1].GetComponent<ParticleSystem>().Play();



                StartCoroutine(Message_Obj_Down());

                return;
            }
        }
        else if (GM.Stronghold_LV < 9)
        {
            run_one = false;
            // As in EXPtoLV, run_one keeps the loop to one upgrade, even though the next index
            // then matches the raised level.
            for (int i = 0; i < UpNeedSoul.Length; i++)
            {
                if (GM.Stronghold_LV == i)
                {
                    UpNeed_Soul.text = UpNeedSoul[i].ToString();

                    if (GM.Player_P.SoulCount >= UpNeedSoul[i] && !run_one)
                    {
                        run_one = true;

                        //城堡LVUP
                        GM.Player_P.SoulCount -= UpNeedSoul[i];

                        GM.Stronghold_LV += 1;

                        AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], 0);

                        Particle_Obj[1].GetComponent<ParticleSystem>().Play();


                        SOULtoStronghold_Text();

                        // The new level sets the minion cap to 20 + 5 × level, from 25 at level 1
                        // to 60 at level 8; reaching 9 shows the secret object instead and leaves
                        // the cap alone.
                        if (GM.Stronghold_LV == 1)
                        {
                            GM.minions_total = 25;
                        }
                        else if (GM.Stronghold_LV == 2)
                        {
                            GM.minions_total = 30;
                        }
                        else if (GM.Stronghold_LV == 3)
                        {
                            GM.minions_total = 35;
                        }
                        else if (GM.Stronghold_LV == 4)
                        {
                            GM.minions_total = 40;
                        }
                        else if (GM.Stronghold_LV == 5)
                        {
                            GM.minions_total = 45;
                        }
                        else if (GM.Stronghold_LV == 6)
                        {
                            GM.minions_total = 50;
                        }
                        else if (GM.Stronghold_LV == 7)
                        {
                            GM.minions_total = 55;
                        }
                        else if (GM.Stronghold_LV == 8)
                        {
                            GM.minions_total = 60;
                        }
                        else if (GM.Stronghold_LV == 9)
                        {
                            Secret_Obj.SetActive(true);
                        }

                        StartCoroutine(Message_Obj_Down());
                    }
                    else if (GM.Player_P.SoulCount < UpNeedSoul[i] && !run_one)
                    {
                        run_one = true;
                  
                        AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], 0);
                    }
                        
                    }
            }
        }

    }

    /// <summary>
    /// Runs after a stronghold upgrade: it shows the first message child, moves the mask on screen
    /// and restarts the flash in a fixed dark blue. A frame later it refreshes the cost text, then
    /// waits for the stronghold particles to stop before it updates the minion count, shows and
    /// selects the message and saves.
    /// </summary>
    IEnumerator Message_Obj_Down()
    {
        Message_Obj.transform.GetChild(0).gameObject.SetActive(true);
        Message_Obj.transform.GetChild(1).gameObject.SetActive(false);

        Mask_Obj.gameObject.transform.localPosition = new Vector2(0, 0);

        Flash_FX_image.enabled = true;
        Flash_FX_image.color = new Color32(0, 0, 128, 255);

        Flash_FX.enabled = true;

        Flash_FX.SetTrigger("Flash");

        yield return null;

        SOULtoStronghold_Text();


        // Particle_Obj[1] is the effect both upgrade paths start just before this coroutine, so
        // the message waits for it to finish.
        yield return new WaitWhile(() => Particle_Obj[1].isPlaying==true);

        Minions_info.text = GM.minions_in_stage + "/" + GM.minions_total;

        //越級時所開啟的物件須重新讀取LANGUAGE
        UIManager.UI_instance.GetComponent<Language_UI>().UI_AllText();



        Message_Obj.gameObject.transform.localPosition = new Vector2(0, 0);

        // Selecting the message button puts controller focus on it.
        Message_Obj.GetComponent<Button>().Select();
        GM.PlayerDataSave();


        yield break;

    }

    /// <summary>
    /// Hides the mask and message by moving them to y = 3000 rather than deactivating them, undoing
    /// the positions set in Message_Obj_Down. It then returns controller focus to the stronghold
    /// button in LevelUp, or to focus_Cage otherwise.
    /// </summary>
    public void Off_Message_Obj()
    {
        Mask_Obj.gameObject.transform.localPosition = new Vector2(0, 3000);
        Message_Obj.gameObject.transform.localPosition = new Vector2(0, 3000);

        Message_Obj.transform.GetChild(0).gameObject.SetActive(false);
        Message_Obj.transform.GetChild(1).gameObject.SetActive(false);


        AudioManager.Singleton.LocalPlayAudio(SE_Clips[2], 0);

        if (UIManager.UI_instance.Player_Use_Controller)
        {
            if (UIManager.UI_instance.Game_Status == UIManager.G_Status.LevelUp)
            {
                UIfocus.focus_Lv_Stronghold.Select();
            }
            else
            {
                UIManager.UI_instance.GetComponent<UI_focus>().focus_Cage.Select();
            }
        }
    }




    /// <summary>
    /// All three exchanges use 1000 EXP per soul; the soul limits 999, 989 and 899 keep the total
    /// at or below 999, for example 988 + 10 = 998. At the limit nothing happens and no sound
    /// plays.
    /// </summary>
    public void EXPtoSOUL_1()
    {
        if (GM.Player_P.SoulCount < 999)
        {

            if (GM.Player_P.player_EXP >= 1000)
            {
                GM.Player_P.player_EXP -= 1000;
                GM.Player_P.SoulCount += 1;
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], 0);
                Particle_Obj[2].GetComponent<ParticleSystem>().Play();

                return;
            }
            else
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], 0);
            }
        }
    }

    public void EXPtoSOUL_10()
    {
        if (GM.Player_P.SoulCount < 989)
        {
            if (GM.Player_P.player_EXP >= 10000)
            {
                GM.Player_P.player_EXP -= 10000;
                GM.Player_P.SoulCount += 10;
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], 0);
                Particle_Obj[2].GetComponent<ParticleSystem>().Play();

                return;
            }
            else
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], 0);
            }
        }
    }

    public void EXPtoSOUL_100()
    {
        if (GM.Player_P.SoulCount < 899)
        {
            if (GM.Player_P.player_EXP >= 100000)
            {
                GM.Player_P.player_EXP -= 100000;
                GM.Player_P.SoulCount += 100;
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], 0);
                Particle_Obj[2].GetComponent<ParticleSystem>().Play();

                return;
            }
            else
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], 0);
            }
        }
    }
}
