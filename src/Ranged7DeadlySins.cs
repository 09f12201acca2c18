/*
 * Fires a single-press ranged skill that cycles through a fixed set of sin objects, activating the
 * next one on each successful cast. Start takes the level from whichever buff slot holds id 10 or
 * 12. Update counts the half-second cooldown and tints the buff icon. On a press of the hand's
 * button it pays mana and activates SinObject at combo_count_now, and addCombo then advances that
 * index and restarts the cooldown. Both hand slots share the counters and the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class Ranged7DeadlySins : MonoBehaviour
{
    GameManager GM;
    PlayerControl P_script;

    //--------------------------------
    // Animation
    Animator root_anim;
    Animator attack_anim;

    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;

    AudioSource SEAudioSource;
    //--------------------------------

    //--------------------------------
    public float ATK_Force_f;

    //--------------------------------
    public int Local_LV;
    /// <summary>
    /// Stays 1.0 when no slot matches or the level is outside 1 to 5.
    /// </summary>
    float Local_Lv_Multiple = 1.0f;

    //--------------------------------
    public int combo_count_max;
    /// <summary>
    /// Index into SinObject for the next cast. It moves together with combo_count_max, which
    /// decides when the cycle wraps.
    /// </summary>
    public int combo_count_now;
    public GameObject[] SinObject;

    Image buff_image_AB;

    //--------------------------------
    float Skill_Cd;
    float Skill_CdTime = 0.5f; // 技能施放冷卻(罪孽狀態update)
    //--------------------------------


    // Start is called before the first frame update
    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();

        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // Buff ids 10 or 12 select the slot, and slot A is checked first. If neither matches,
        // buff_image_AB stays null and the cooldown display in Update dereferences it.
        if (GM.Buff_A_NO == 10 || GM.Buff_A_NO == 12)
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }
        else if (GM.Buff_B_NO == 10 || GM.Buff_B_NO == 12)
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }

        // Skill_Cd counts seconds since the last cast and starts at the full cooldown, so the
        // first cast is available immediately.
        Skill_Cd = Skill_CdTime;
    }

    // 倍率數值
    void LV_Multiple()
    {
        // Levels 1 to 5 pick the matching GameManager multiplier; other levels keep the previous
        // value.
        if (Local_LV == 1)
        {
            Local_Lv_Multiple = GM.LV_1x;
        }
        else if (Local_LV == 2)
        {
            Local_Lv_Multiple = GM.LV_2x;
        }
        else if (Local_LV == 3)
        {
            Local_Lv_Multiple = GM.LV_3x;
        }
        else if (Local_LV == 4)
        {
            Local_Lv_Multiple = GM.LV_4x;
        }
        else if (Local_LV == 5)
        {
            Local_Lv_Multiple = GM.LV_5x;
        }

    }

    void addCombo()
    {
        // Each cast restarts the 0.5 second cooldown.
        Skill_Cd = 0.0f;

        // Starting from 0 and 0, casts activate SinObject[0] through [5] while both counters climb
        // to 6. The seventh cast activates [6], and then both fall back to 0. The array therefore
        // needs at least 7 entries, and the cycle repeats every seven casts.
        if (combo_count_max < 6)
        {
            combo_count_now += 1;
            combo_count_max += 1;
        }
        else
        {
            combo_count_now = 0;
            combo_count_max = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The cooldown is advanced before the UI check, so it keeps running while the pointer is
        // over UI.
        Skill_Cd += Time.deltaTime;

        float VerticalAxis = Input.GetAxisRaw("Vertical");

        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (Skill_Cd >= Skill_CdTime)
            {
                // Orange means ready; the else branch greys the icon out while cooling down.
                buff_image_AB.color = new Color32(255, 80, 0, 255);


                if (GM.MainHandSkill == GameManager.AttackSkill.Ranged7DeadlySins)
                {
                    // A single press, not a hold, casts. With up held on the vertical axis the
                    // press is ignored.
                    if ((Input.GetButtonDown("X") && VerticalAxis <= 0.0f) || (Input.GetButtonDown("Mouse_L") && VerticalAxis <= 0.0f))
                    {
                        // 有COMBO不會有沒魔力值Bug
                        if (!UIManager.UI_instance.is_combo)
                        {
                            // 足夠魔力值
                            if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                            {
                                // 扣除魔力
                                GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                                // 扣魔+回血
                                if (GM.minusMP_plusHP != 0.0f)
                                {
                                    GM.Player_P.player_HpNow += (GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp) * GM.minusMP_plusHP;
                                }


                                // The object is activated before addCombo advances the index, so
                                // the index used is the value before the increment.
                                SinObject[combo_count_now].SetActive(true);
                                addCombo();

                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                root_anim.SetTrigger("Attack_Mid");


                                // 技能使用次數
                                GM.UseSkill_in_stage += 1;
                            }
                            else
                            {
                                // A failed cast plays Attack_Down and the lack-of-mana sound but
                                // leaves the cooldown untouched, so the next press can try again
                                // at once.
                                root_anim.SetTrigger("Attack_Down");
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                        else
                        {
                            // During a combo the cast is free and skips the mana check.
                            SinObject[combo_count_now].SetActive(true);
                            addCombo();

                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            root_anim.SetTrigger("Attack_Mid");


                            // 技能使用次數
                            GM.UseSkill_in_stage += 1;
                        }
                    }
                }

                // ----------//----------//----------

                if (GM.OffHandSkill == GameManager.AttackSkill.Ranged7DeadlySins)
                {
                    // The cooldown check is made once above both hands. If both slots hold this
                    // skill and both buttons are pressed in one frame, two casts happen and the
                    // index advances twice.
                    if ((Input.GetButtonDown("Y") && VerticalAxis <= 0.0f) || (Input.GetButtonDown("Mouse_R") && VerticalAxis <= 0.0f))
                    {
                        // 有COMBO不會有沒魔力值Bug
                        if (!UIManager.UI_instance.is_combo)
                        {
                            // 足夠魔力值
                            if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                            {
                                // 扣除魔力
                                GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                                // 扣魔+回血
                                if (GM.minusMP_plusHP != 0.0f)
                                {
                                    // Spending 10 mana with minusMP_plusHP of 0.5 restores 5 HP.
                                    GM.Player_P.player_HpNow += (GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp) * GM.minusMP_plusHP;
                                }


                                SinObject[combo_count_now].SetActive(true);
                                addCombo();

                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                root_anim.SetTrigger("Attack_Mid");


                                // 技能使用次數
                                GM.UseSkill_in_stage += 1;
                            }
                            else
                            {
                                root_anim.SetTrigger("Attack_Down");
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                        else
                        {
                            SinObject[combo_count_now].SetActive(true);
                            addCombo();

                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            root_anim.SetTrigger("Attack_Mid");


                            // 技能使用次數
                            GM.UseSkill_in_stage += 1;
                        }
                    }
                }
            }
            else
            {
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
    }
}
