/*
 * Charges and throws a rock for the player when the catapult skill sits in the main-hand or
 * off-hand slot. Start finds the buff slot that holds this skill (number 8 or 12) and reads from
 * it a level multiplier and the slot's icon. Each frame, Update grows a charge while that slot's
 * button is held and draws the charge on a gauge. On release it pays the mana cost and starts
 * ShotBulletTime. That coroutine turns the charge into launch speed before its first wait, so
 * Update must start it before clearing the charge, and it restarts the one-second cooldown that
 * greys the icon and blocks input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ranged_Catapult : MonoBehaviour
{
    GameManager GM;
    PlayerControl P_script;
    Animator root_anim;
    Animator attack_anim;
    public Rigidbody2D ShotTrackObject;
    public float ShotTrackSpeed_x;
    public float ShotTrackSpeed_y;
    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;
    AudioSource SEAudioSource;

    public float ATK_Force_f;

    private int Local_LV;
    public Image ThrowForce_png;
    Image buff_image_AB;
    /// <summary>
    /// Charge counted in frames: it rises by one per frame while the button is held, so how fast it
    /// grows depends on frame rate. It is cleared on release, when up is held, when mana runs
    /// short, or while the pointer is over UI. Both hands share it.
    /// </summary>
    private float ThrowForce;
    /// <summary>
    /// Stays 1 unless the slot level is 1 to 5, because LV_Multiple handles only those levels.
    /// </summary>
    private float Local_Lv_Multiple = 1;
    private float Skill_CdTime = 1f;
    /// <summary>
    /// Seconds since the last throw; input is accepted again once this reaches Skill_CdTime.
    /// </summary>
    private float Skill_Cd;

    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = this.GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = this.GetComponent<Animator>();

        // The first matching slot wins, so if both slots qualify, slot A's level and icon are
        // used.
        if (GM.Buff_A_NO == 8 || GM.Buff_A_NO == 12 )
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }
        else if (GM.Buff_B_NO == 8 || GM.Buff_B_NO == 12 )
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }
        // Starting at the full cooldown lets the first throw happen without waiting.
        Skill_Cd = Skill_CdTime;
    }

    /// <summary>
    /// Maps the slot level to the game manager's multiplier for that level; any other level leaves
    /// the value at its default of 1.
    /// </summary>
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
        Skill_Cd += Time.deltaTime;
        // The gauge fills over 100 frames of charge: a charge of 45 gives 45/10/10 = 0.45.
        ThrowForce_png.fillAmount = (ThrowForce / 10) / 10;
        // Color.Lerp clamps its factor, so the gauge runs from blue at zero charge to red at 100
        // and stays red beyond that.
        ThrowForce_png.color = Color.Lerp(Color.red, Color.blue, 1f - ThrowForce * 0.01f);

        // A positive vertical axis (up held) cancels charging and suppresses the throw on release.
        float get_up_BtnY = Input.GetAxisRaw("Vertical");

        // While the pointer is over a UI element, clicks are not treated as attacks and the charge
        // is dropped.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() == false)
        {
            if (Skill_Cd < Skill_CdTime)
            {
                // A grey, half-transparent icon marks the cooldown; no attack input is read until
                // the cooldown ends.
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
            else
            {
                buff_image_AB.color = new Color(1f, 80f / 255f, 0f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.RangedCatapult)
                {
                    if (Input.GetButton("X") || Input.GetButton("Mouse_L"))
                    {
                        // The main-hand cost uses slot A's mana value; the same product is checked
                        // again and deducted on release.
                        if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                        {
                            if (get_up_BtnY <= 0)
                            {
                                ThrowForce += 1;
                            }
                            else
                            {
                                ThrowForce = 0;
                            }
                        }
                        else
                        {
                            // In combo mode, holding with too little mana neither charges nor
                            // resets; otherwise the charge is dropped.
                            if (UIManager.UI_instance.is_combo == false)
                            {
                                ThrowForce = 0;
                                // Plays the warning only if it is not already playing, so holding
                                // the button does not restart it every frame.
                                if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                                {
                                    SEAudioSource.clip = se_LackMp;
                                    SEAudioSource.Play();
                                }
                            }
                        }
                    }
                    // && binds tighter than ||, so each button's release counts only when up is
                    // not held.
                    if (Input.GetButtonUp("X") && get_up_BtnY <= 0 || Input.GetButtonUp("Mouse_L") && get_up_BtnY <= 0)
                    {
                        // In combo mode the throw fires with no mana check and no cost.
                        if (UIManager.UI_instance.is_combo == false)
                        {
                            if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                            {
                                GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;

                                if (GM.minusMP_plusHP != 0)
                                {
                                    // Returns health in proportion to the mana spent: a cost of 20
                                    // with minusMP_plusHP at 0.5 restores 10.
                                    GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                                }
                                // The coroutine reads ThrowForce before its first yield, and that
                                // part runs inside this call, so the reset on the next line must
                                // come after it.
                                StartCoroutine(ShotBulletTime());
                                ThrowForce = 0;
                                GM.UseSkill_in_stage += 1;
                            }
                            else
                            {
                                ThrowForce = 0;
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                        else
                        {
                            StartCoroutine(ShotBulletTime());
                            ThrowForce = 0;
                            GM.UseSkill_in_stage += 1;
                        }
                    }
                }
                // The off-hand path mirrors the main hand, using Y or the right mouse button and
                // slot B's mana value. If both hands hold this skill, they share one charge.
                if (GM.OffHandSkill == GameManager.AttackSkill.RangedCatapult)
                {
                    if (Input.GetButton("Y") || Input.GetButton("Mouse_R"))
                    {
                        if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                        {
                            if (get_up_BtnY <= 0)
                            {
                                ThrowForce += 1;
                            }
                            else
                            {
                                ThrowForce = 0;
                            }
                        }
                        else
                        {
                            if (UIManager.UI_instance.is_combo == false)
                            {
                                ThrowForce = 0;
                                if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                                {
                                    SEAudioSource.clip = se_LackMp;
                                    SEAudioSource.Play();
                                }
                            }
                        }
                    }
                    if (Input.GetButtonUp("Y") && get_up_BtnY <= 0 || Input.GetButtonUp("Mouse_R") && get_up_BtnY <= 0)
                    {
                        if (UIManager.UI_instance.is_combo == false)
                        {
                            if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                            {

                                GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                                if (GM.minusMP_plusHP != 0)
                                {
                                    GM.Player_P.player_HpNow += GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp * GM.minusMP_plusHP;
                                }
                                StartCoroutine(ShotBulletTime());
                                ThrowForce = 0;
                                GM.UseSkill_in_stage += 1;
                            }
                            else
                            {
                                ThrowForce = 0;
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                        else
                        {
                            StartCoroutine(ShotBulletTime());
                            ThrowForce = 0;
                            GM.UseSkill_in_stage += 1;
                        }
                    }
                }
            }
        }
        else
        {
            ThrowForce = 0;
        }

    }

    IEnumerator ShotBulletTime()
    {
        Skill_Cd = 0;
        // Speed grows by one unit per ten frames of charge, equally on both axes: a charge of 45
        // gives 5.5 for x and 5.5 for y, a 45-degree throw of varying strength.
        ShotTrackSpeed_x = 1 + (ThrowForce / 10);
        ShotTrackSpeed_y = 1 + (ThrowForce / 10);

        // Caps both axes at 10, which is reached from a charge of 90.
        if (ShotTrackSpeed_x > 10)
        {
            ShotTrackSpeed_x = 10;
            ShotTrackSpeed_y = 10;
        }

        root_anim.SetTrigger("Attack_Up");


        // The delay lets the up-attack animation play before the rock appears.
        yield return new WaitForSeconds(0.3f);
        SEAudioSource.clip = se_ShotSound;
        SEAudioSource.Play();
        if (P_script.facingRight)
        {
            Rigidbody2D Shot;

            // Spawns the rock one unit above this object.
            Shot = Instantiate(ShotTrackObject, new Vector2(this.transform.position.x, this.transform.position.y + 1), Quaternion.Euler(new Vector3(0, 0, 0)));

            Shot.velocity = new Vector2(ShotTrackSpeed_x, ShotTrackSpeed_y);

            Catapult_Rock Shot_script = Shot.GetComponent<Catapult_Rock>();

            // Damage adds slot A's or slot B's attack, scaled by the level multiplier, only when
            // that slot holds number 8. With number 12 in the slot, ATK_f is not set here and
            // keeps the rock's own value. Example: attack 10, buff 2, slot attack 5 and multiplier
            // 1.5 give 19.5.
            if (GM.Buff_A_NO == 8)
            {
                Shot_script.ATK_f = (GM.Player_P.player_Attack + GM.Buff_Attack + GM.Buff_A_ATK * Local_Lv_Multiple);
            }
            else if (GM.Buff_B_NO == 8)
            {
                Shot_script.ATK_f = (GM.Player_P.player_Attack + GM.Buff_Attack + GM.Buff_B_ATK * Local_Lv_Multiple);
            }

            Shot_script.ATK_Force_f = ATK_Force_f;
            Shot_script.facingRight = P_script.facingRight;
        }
        else
        {
            Rigidbody2D Shot;

            // Facing left, the rock is turned 180 degrees about Y and its horizontal velocity is
            // negated.
            Shot = Instantiate(ShotTrackObject, new Vector2(this.transform.position.x, this.transform.position.y + 1), Quaternion.Euler(new Vector3(0, 180, 0)));

            Shot.velocity = new Vector2(-ShotTrackSpeed_x, ShotTrackSpeed_y);

            Catapult_Rock Shot_script = Shot.GetComponent<Catapult_Rock>();

            if (GM.Buff_A_NO == 8)
            {
                Shot_script.ATK_f = (GM.Player_P.player_Attack + GM.Buff_Attack + GM.Buff_A_ATK * Local_Lv_Multiple);
            }
            else if (GM.Buff_B_NO == 8)
            {
                Shot_script.ATK_f = (GM.Player_P.player_Attack + GM.Buff_Attack + GM.Buff_B_ATK * Local_Lv_Multiple);
            }

            Shot_script.ATK_Force_f = ATK_Force_f;
            Shot_script.facingRight = P_script.facingRight;
        }

        // Clears the charge again once the rock is out, so the gauge shows empty.
        ThrowForce = 0;
    }

}
