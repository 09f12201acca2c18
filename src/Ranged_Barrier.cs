/*
 * Runs a hold-to-charge, release-to-fire ranged skill that launches a horizontal projectile whose
 * speed grows with the charge. Start reads the level from the buff slot holding id 5 or 12. Update
 * accumulates a one-second cooldown and charges the shared ThrowForce while a hand button is held;
 * on release with enough mana it pays the cost and starts ShotBulletTime. That coroutine resets
 * the cooldown and turns the charge into ShotTrackSpeed. After a short wait it spawns a copy of
 * ShotTrackObject moving in the facing direction and hands it the skill level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Ranged_Barrier : MonoBehaviour
{
    GameManager GM;
    PlayerControl P_script;

    //--------------------------------
    // Animation
    Animator root_anim;
    Animator attack_anim;

    /// <summary>
    /// Prefab cloned for each shot. It must carry a Void_Throw component, which receives Local_LV.
    /// </summary>
    public Rigidbody2D ShotTrackObject;
    /// <summary>
    /// Derived in ShotBulletTime as 1 + ThrowForce / 10, capped at 10, and used as the projectile's
    /// horizontal speed.
    /// </summary>
    public float ShotTrackSpeed;

    //--------------------------------
    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;

    AudioSource SEAudioSource;
    //--------------------------------

    //--------------------------------
    int Local_LV;
    /// <summary>
    /// Stays 1.0 when no buff slot matches or the level is outside 1 to 5.
    /// </summary>
    float Local_Lv_Multiple = 1.0f;

    //--------------------------------
    public Image ThrowForce_png;
    //--------------------------------

    Image buff_image_AB;

    /// <summary>
    /// Rises by one per frame while a button is held, so the charge reached depends on frame rate.
    /// </summary>
    float ThrowForce;

    //--------------------------------
    float Skill_Cd;
    float Skill_CdTime = 1.0f; // 技能施放冷卻
    //--------------------------------

    // Start is called before the first frame update
    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();

        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // Slot A wins when both slots hold id 5 or 12. If neither does, buff_image_AB stays unset
        // and Local_LV keeps its default of 0.
        if (GM.Buff_A_NO == 5 || GM.Buff_A_NO == 12)
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }
        else if (GM.Buff_B_NO == 5 || GM.Buff_B_NO == 12)
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }

        // Starting at the full cooldown makes the first shot available at once.
        Skill_Cd = Skill_CdTime;
    }

    // 倍率數值
    void LV_Multiple()
    {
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
        // A charge of 0 to 100 maps to a fill of 0 to 1; at 50 the bar is half full.
        ThrowForce_png.fillAmount = (ThrowForce / 10.0f) / 10.0f;
        // Green at zero charge and red from 100 upward, since Lerp clamps its factor.
        ThrowForce_png.color = Color.Lerp(Color.red, Color.green, 1.0f - ThrowForce * 0.01f);


        // Runs every frame, including over UI, so cooldown time passes even while input is
        // blocked.
        Skill_Cd += Time.deltaTime;
        float VerticalAxis = Input.GetAxisRaw("Vertical");

        if (!EventSystem.current.IsPointerOverGameObject())
        {
            // While cooling down, neither charging nor release is processed. Holding the button
            // then gathers no charge, and a release fires nothing.
            if (Skill_Cd >= Skill_CdTime)
            {
                buff_image_AB.color = new Color32(255, 80, 0, 255);


                if (GM.MainHandSkill == GameManager.AttackSkill.RangedBarrier)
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
                                // With enough mana for the slot A cost and up not held, the charge
                                // grows by one per frame; holding up drops it to zero.
                                ThrowForce++;
                            }
                            else
                            {
                                ThrowForce = 0;
                            }
                        }
                        else
                        {
                            // There is no combo exception here: low mana always clears the charge.
                            ThrowForce = 0.0f;

                            // Avoids restarting the sound every frame while the button stays down.
                            if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                    }

                    // 放開發射
                    if (Input.GetButtonUp("X") && VerticalAxis <= 0.0f || Input.GetButtonUp("Mouse_L") && VerticalAxis <= 0.0f)
                    {
                        // 足夠魔力值
                        if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                        {
                            // 扣除蓄力射擊魔力
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                            // 扣魔+回血
                            if (GM.minusMP_plusHP != 0.0f)
                            {
                                // For example, a cost of 8 with minusMP_plusHP of 0.25 restores 2
                                // HP.
                                GM.Player_P.player_HpNow += (GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp) * GM.minusMP_plusHP;
                            }

                            // 子彈時間
                            StartCoroutine(ShotBulletTime());

                            // The coroutine has already read ThrowForce synchronously before its
                            // first wait, so clearing it here does not change the shot speed.
                            ThrowForce = 0.0f;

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
                }

                //----------//----------//----------

                if (GM.OffHandSkill == GameManager.AttackSkill.RangedBarrier)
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
                                // Same charging on Y or Mouse_R against the slot B cost. If both
                                // slots hold this skill, holding both buttons adds two per frame
                                // to the shared charge.
                                ThrowForce++;
                            }
                            else
                            {
                                ThrowForce = 0;
                            }
                        }
                        else
                        {
                            ThrowForce = 0.0f;

                            if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                    }

                    // 放開發射
                    if (Input.GetButtonUp("Y") && VerticalAxis <= 0.0f || Input.GetButtonUp("Mouse_R") && VerticalAxis <= 0.0f)
                    {
                        // 足夠魔力值
                        if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                        {
                            // 扣除蓄力射擊魔力
                            GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                            // 扣魔+回血
                            if (GM.minusMP_plusHP != 0.0f)
                            {
                                GM.Player_P.player_HpNow += (GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp) * GM.minusMP_plusHP;
                            }


                            // 子彈時間
                            StartCoroutine(ShotBulletTime());

                            // Both hand blocks sit inside one cooldown check. If both slots hold
                            // this skill and both buttons are released in the same frame, two
                            // shots fire.
                            ThrowForce = 0.0f;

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
                }
            }
            else
            {
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
        else
        {
            // Pointing at UI discards the charge, so a press on a UI element cannot build a shot.
            ThrowForce = 0.0f;
        }
    }

    // 子彈射擊時間
    IEnumerator ShotBulletTime()
    {
        // Resetting here, before the wait, starts the cooldown in the same frame as the release
        // and blocks further charging.
        Skill_Cd = 0.0f;
        // A charge of 30 gives speed 4; 90 or more reaches the cap of 10.
        ShotTrackSpeed = 1.0f + ThrowForce / 10.0f;

        if (ShotTrackSpeed > 10.0f)
        {
            ShotTrackSpeed = 10.0f;
        }

        // The speed is fixed at release, but facing is read after this wait.
        yield return new WaitForSeconds(0.01f);

        SEAudioSource.clip = se_ShotSound;
        SEAudioSource.Play();


        root_anim.SetTrigger("Attack_Up");

        if (P_script.facingRight)
        {
            // Facing right spawns with no rotation and positive x velocity. Facing left rotates
            // 180 degrees about y, which mirrors the clone, and negates the velocity.
            Rigidbody2D shotChargeBullet = Instantiate(ShotTrackObject, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            shotChargeBullet.velocity = new Vector2(ShotTrackSpeed, 0);
            // Passes the level, not the multiplier, on to the projectile's Void_Throw.
            shotChargeBullet.GetComponent<Void_Throw>().Local_LV = Local_LV;
        }
        else
        {
            Rigidbody2D shotChargeBullet = Instantiate(ShotTrackObject, transform.position, Quaternion.Euler(new Vector3(0, 180.0f, 0)));
            shotChargeBullet.velocity = new Vector2(-ShotTrackSpeed, 0);
            shotChargeBullet.GetComponent<Void_Throw>().Local_LV = Local_LV;
        }

        ThrowForce = 0.0f;
    }
}
