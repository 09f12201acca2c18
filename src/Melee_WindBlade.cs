/*
 * Runs a hold-to-charge, release-to-strike melee skill for whichever hand slot has it equipped,
 * and damages anything tagged as an enemy or obstacle that enters this object's trigger. Start
 * picks the level multiplier from the matching buff slot. Update grows the shared ThrowForce each
 * frame while the button is held; on release it pays mana, fires the attack animations and starts
 * ShotBulletTime, which turns the charge into ShotTrackSpeed. OnTriggerEnter2D scales damage by
 * the same multiplier, pushes enemies with Addaforce and feeds the UI combo counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Melee_WindBlade : MonoBehaviour
{
    GameManager GM;
    PlayerControl P_script;

    //--------------------------------
    // Animation
    Animator root_anim;
    /// <summary>
    /// Taken from the parent object, unlike root_anim, which comes from the top of the hierarchy.
    /// </summary>
    Animator attack_anim;

    /// <summary>
    /// Set by ShotBulletTime from the charge at release, ranging from 1 up to a cap of 10.
    /// </summary>
    public float ShotTrackSpeed;

    //--------------------------------
    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;

    AudioSource SEAudioSource;
    //--------------------------------

    //--------------------------------
    public float ATK_Force_f;

    //--------------------------------
    int Local_LV;
    /// <summary>
    /// Stays 1.0 when neither buff slot holds this skill or the slot level is outside 1 to 5, so
    /// damage is then unscaled.
    /// </summary>
    float Local_Lv_Multiple = 1.0f;

    //--------------------------------
    public Image ThrowForce_png;
    //--------------------------------

    Image buff_image_AB;

    /// <summary>
    /// Charge counter shared by both hand slots. It rises by one per frame while a button is held,
    /// so the charge reached depends on frame rate. It drops to zero on firing, on pressing up or
    /// on lack of mana.
    /// </summary>
    float ThrowForce;

    //--------------------------------
    float Skill_Cd;
    float Skill_CdTime; // 技能施放冷卻
    //--------------------------------


    // Start is called before the first frame update
    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();

        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = transform.parent.gameObject.GetComponent<Animator>();

        // Slot A is checked first, so if both slots hold id 9 or 12 the level comes from slot A.
        if (GM.Buff_A_NO == 9 || GM.Buff_A_NO == 12)
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }
        else if (GM.Buff_B_NO == 9 || GM.Buff_B_NO == 12)
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }

        Skill_Cd = Skill_CdTime;
    }

    // 倍率數值
    void LV_Multiple()
    {
        // Maps level 1 to 5 onto the GameManager multipliers; any other level leaves
        // Local_Lv_Multiple unchanged.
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
    // Update is called once per frame
    void Update()
    {
        // Dividing twice by ten maps a charge of 0 to 100 onto 0 to 1. A charge of 50 gives a
        // half-filled bar, and the Image clamps anything over 100 to full.
        ThrowForce_png.fillAmount = (ThrowForce / 10.0f) / 10.0f;
        // Lerp clamps its factor, so the bar is blue at zero charge, blends toward red as the
        // charge rises and stays red from 100 upward.
        ThrowForce_png.color = Color.Lerp(Color.red, Color.blue, 1.0f - ThrowForce * 0.01f);


        // Read once per frame so charging and releasing use the same reading. Any positive value,
        // meaning up is held, cancels charging and blocks release.
        float VerticalAxis = Input.GetAxisRaw("Vertical");

        // While the pointer is over a UI element all input, including release, is ignored, but the
        // charge is kept rather than cleared.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (GM.MainHandSkill == GameManager.AttackSkill.MeleeWindBlade)
            {
                // 長按蓄力
                if (Input.GetButton("X") || Input.GetButton("Mouse_L"))
                {
                    // 足夠魔力值
                    if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                    {
                        // 蓄力值
                        if (VerticalAxis <= 0.0f)
                        {
                            // The cost is Buff_A_MP times Buff_MpUse times MainHandSkill_UseMp.
                            // With enough mana and up not held, the charge grows by one per frame.
                            ThrowForce++;
                        }
                        else
                        {
                            ThrowForce = 0;
                        }
                    }
                    else
                    {
                        // Without mana the charge is dropped only outside a combo. During a combo
                        // it is neither grown nor cleared, since release then fires without a mana
                        // check.
                        if (!UIManager.UI_instance.is_combo)
                        {
                            ThrowForce = 0.0f;

                            // Restarts the lack-of-mana sound only when it is not already playing,
                            // so holding the button does not retrigger it every frame.
                            if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                        
                    }
                }

                // 放開發射
                if (Input.GetButtonUp("X") && VerticalAxis <= 0.0f || Input.GetButtonUp("Mouse_L") && VerticalAxis <= 0.0f)
                {
                    // 有COMBO不會有沒魔力值Bug
                    if (!UIManager.UI_instance.is_combo)
                    {
                        // 足夠魔力值
                        if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                        {
                            // 扣除蓄力射擊魔力
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                            // 扣魔+回血
                            if (GM.minusMP_plusHP != 0.0f)
                            {
                                // Refunds health in proportion to the mana spent: a cost of 10
                                // with minusMP_plusHP of 0.5 adds 5 HP.
                                GM.Player_P.player_HpNow += (GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp) * GM.minusMP_plusHP;
                            }


                            // 子彈時間
                            StartCoroutine(ShotBulletTime());


                            root_anim.SetTrigger("Attack_Down");
                            attack_anim.SetTrigger("fight");
                            // The coroutine has already run up to its first wait and read
                            // ThrowForce into ShotTrackSpeed, which is why the charge is cleared
                            // only after starting it.
                            ThrowForce = 0.0f;
                            Skill_Cd = 0.0f;


                            // 技能使用次數
                            GM.UseSkill_in_stage += 1;
                        }
                        else
                        {
                            // Releasing without enough mana outside a combo clears the charge and
                            // plays the lack-of-mana sound unconditionally, unlike the held-button
                            // case.
                            ThrowForce = 0.0f;

                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                    }
                    else
                    {
                        // 子彈時間
                        StartCoroutine(ShotBulletTime());


                        // During a combo the strike fires with no mana check and no mana spent,
                        // and otherwise follows the same steps as the paid branch.
                        root_anim.SetTrigger("Attack_Down");
                        attack_anim.SetTrigger("fight");
                        ThrowForce = 0.0f;
                        Skill_Cd = 0.0f;


                        // 技能使用次數
                        GM.UseSkill_in_stage += 1;
                    }

                }
            }

            //----------//----------//----------

            if (GM.OffHandSkill == GameManager.AttackSkill.MeleeWindBlade)
            {
                // 長按蓄力
                if (Input.GetButton("Y") || Input.GetButton("Mouse_R"))
                {
                    // 足夠魔力值
                    if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                    {
                        // 蓄力值
                        if (VerticalAxis <= 0.0f)
                        {
                            // Same charging as the main hand, but on Y or Mouse_R against the slot
                            // B cost. ThrowForce is shared, so when both slots hold this skill,
                            // holding both buttons adds two per frame.
                            ThrowForce++;
                        }
                        else
                        {
                            ThrowForce = 0;
                        }
                    }
                    else
                    {
                        if (!UIManager.UI_instance.is_combo)
                        {
                            ThrowForce = 0.0f;

                            if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                    }
                }

                // 放開發射
                if (Input.GetButtonUp("Y") && VerticalAxis <= 0.0f || Input.GetButtonUp("Mouse_R") && VerticalAxis <= 0.0f)
                {
                    // 有COMBO不會有沒魔力值Bug
                    if (!UIManager.UI_instance.is_combo)
                    {
                        // 足夠魔力值
                        if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                        {
                            // 扣除蓄力射擊魔力
                            GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                            // 扣魔+回血
                            if (GM.minusMP_plusHP != 0.0f)
                            {
                                // Slot B mirror of the main-hand payment. If both slots hold this
                                // skill and both buttons are released in one frame, the strike
                                // fires twice.
                                GM.Player_P.player_HpNow += (GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp) * GM.minusMP_plusHP;
                            }



                            // 子彈時間
                            StartCoroutine(ShotBulletTime());


                            root_anim.SetTrigger("Attack_Down");
                            attack_anim.SetTrigger("fight");
                            ThrowForce = 0.0f;
                            Skill_Cd = 0.0f;

                            // 技能使用次數
                            GM.UseSkill_in_stage += 1;
                        }
                        else
                        {
                            ThrowForce = 0.0f;

                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                    }
                    else
                    {
                        // 子彈時間
                        StartCoroutine(ShotBulletTime());


                        root_anim.SetTrigger("Attack_Down");
                        attack_anim.SetTrigger("fight");
                        ThrowForce = 0.0f;
                        Skill_Cd = 0.0f;

                        // 技能使用次數
                        GM.UseSkill_in_stage += 1;
                    }  
                }
            }
        }
    }

    // 觸碰敵人、破壞物：造成傷害
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Objects tagged Obstacle_E go through the Enemy path too, so they must carry an Enemy
        // component.
        if (col.gameObject.tag == ("Enemy") || col.gameObject.tag == ("Obstacle_E"))
        {
            if (P_script.facingRight == col.gameObject.GetComponent<Enemy>().SEEK_right) // 如果正面打到背面
            {
                // With attack 10, Buff_Attack 2 and a multiplier of 1.5 the hit is 18; with
                // Backstab 2 it becomes 36.
                col.gameObject.GetComponent<Enemy>().HP_f -= ((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple) * GM.Backstab; // 用來判定時做為減少Hp的數值
                col.gameObject.GetComponent<Enemy>().hurt_Obj.HUD_damage(((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple) * GM.Backstab); // 顯示一次扣了多少Hp
            }
            else // 背對或斜向
            {
                col.gameObject.GetComponent<Enemy>().HP_f -= ((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple); // 用來判定時做為減少Hp的數值
                col.gameObject.GetComponent<Enemy>().hurt_Obj.HUD_damage(((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple)); // 顯示一次扣了多少Hp
            }

            // 加上推離力道
            Addaforce(col.transform);

            // 計算combo使其增加舞台時間
            UIManager.UI_instance.addCombo();

            // addCombo runs before this check, and the combo timer is reset and restarted only
            // when no combo is active yet.
            if (!UIManager.UI_instance.is_combo)
            {
                UIManager.UI_instance.ComboCount_time_f = 0;
                UIManager.UI_instance.Combo_Time();
            }
        }
        else if (col.gameObject.tag == ("Obstacle"))
        {
            // Plain obstacles take the base damage with no backstab factor and are not pushed.
            col.gameObject.GetComponent<Obstacle>().HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple; // 用來判定時做為減少Hp的數值

            col.gameObject.GetComponent<Obstacle>().hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple); // 顯示一次扣了多少Hp


            // 計算combo使其增加舞台時間
            UIManager.UI_instance.addCombo();

            if (!UIManager.UI_instance.is_combo)
            {
                UIManager.UI_instance.ComboCount_time_f = 0;
                UIManager.UI_instance.Combo_Time();
            }
        }
    }

    // 攻擊時推離敵人
    void Addaforce(Transform AttackTarget)
    {
        // The direction is not normalized, so the push grows with distance. A target 2 units to
        // the right at the same height gets (2, 1) times ATK_Force_f, tilted upward by the added
        // unit.
        Vector3 force = AttackTarget.position - transform.root.transform.position + new Vector3(0, 1.0f, 0);
        // The target must have a Rigidbody2D; the Vector3 is narrowed to a Vector2, dropping z.
        AttackTarget.GetComponent<Rigidbody2D>().AddForce(force * ATK_Force_f);
    }

    // 子彈射擊時間
    IEnumerator ShotBulletTime()
    {
        // Runs synchronously up to the wait, so it reads the charge before Update clears it. A
        // charge of 40 gives 5, and 90 or more hits the cap of 10.
        ShotTrackSpeed = 1.0f + ThrowForce / 10.0f;

        if (ShotTrackSpeed > 10.0f)
        {
            ShotTrackSpeed = 10.0f;
        }


        root_anim.SetTrigger("Attack_Down");
        // The shot sound plays 0.4 seconds after the strike starts.
        yield return new WaitForSeconds(0.4f);

        SEAudioSource.clip = se_ShotSound;
        SEAudioSource.Play();

        // Clears any charge gathered during the wait, since nothing gates charging while the
        // coroutine runs.
        ThrowForce = 0.0f;
    }
}
