/*
 * Charges and fires a slime projectile straight ahead when the slime skill sits in the main-hand
 * or off-hand slot. Start takes the level and icon of the buff slot holding number 1 or 12. Update
 * grows a charge while the slot's button is held and, on release with enough mana, pays the cost
 * and starts ShotBulletTime. That coroutine turns the charge into speed before its first wait,
 * plays the animation, and hands the slot level to the spawned object. It also zeroes the
 * cooldown, which greys the icon and blocks input for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ranged_Slime : MonoBehaviour {

    GameManager GM;
    PlayerControl P_script;
    Animator root_anim;
    Animator attack_anim;
    public Rigidbody2D ShotTrackObject;
    public float ShotTrackSpeed;
    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;
    AudioSource SEAudioSource;

    private int Local_LV;
    public Image ThrowForce_png;
    Image buff_image_AB;
    /// <summary>
    /// Charge counted in frames, one per held frame. It is cleared on release, when up is held,
    /// when mana is short, and while the pointer is over UI.
    /// </summary>
    private float ThrowForce;
    private float Local_Lv_Multiple = 1;
    private float Skill_CdTime = 1f;
    private float Skill_Cd;

    void Start () {
        GM = GameManager.instance;
        SEAudioSource = this.GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = this.GetComponent<Animator>();

        // Slot A takes priority when both slots qualify.
        if (GM.Buff_A_NO == 1 || GM.Buff_A_NO == 12 )
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }
        else if (GM.Buff_B_NO == 1 || GM.Buff_B_NO == 12 )
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }
        // Begins off cooldown so the first shot is immediate.
        Skill_Cd = Skill_CdTime;
    }

    /// <summary>
    /// Levels outside 1 to 5 leave the multiplier at 1.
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


    void Update () {
        Skill_Cd += Time.deltaTime;
        // The gauge is full at a charge of 100; a charge of 20 gives 0.2, and the colour runs from
        // blue to red as it fills.
        ThrowForce_png.fillAmount = (ThrowForce / 10) / 10;
        ThrowForce_png.color = Color.Lerp(Color.red, Color.blue, 1f - ThrowForce * 0.01f);

        // Holding up cancels charging and blocks the shot on release.
        float get_up_BtnY = Input.GetAxisRaw("Vertical");

        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() == false)
        {
            if (Skill_Cd < Skill_CdTime)
            {
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
            else
            {
                buff_image_AB.color = new Color(1f, 80f / 255f, 0f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.RangedSlime)
                {
                    if (Input.GetButton("X") || Input.GetButton("Mouse_L"))
                    {
                        // Mana is required here in every mode. A hold with too little mana drops
                        // the charge and starts the warning only when it is not already playing.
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
                            ThrowForce = 0;
                            if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                    }
                    // && binds tighter than ||, so a release counts only when up is not held.
                    if (Input.GetButtonUp("X") && get_up_BtnY <= 0 || Input.GetButtonUp("Mouse_L") && get_up_BtnY <= 0)
                    {
                        if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                        {
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;

                            if (GM.minusMP_plusHP != 0)
                            {
                                GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            
                            // Must come before the charge reset: the coroutine reads ThrowForce
                            // before its first yield, and that part runs within this call.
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
                }
                // The off-hand path uses Y or the right mouse button and slot B's mana value. With
                // both hands on this skill, the charge is shared.
                if (GM.OffHandSkill == GameManager.AttackSkill.RangedSlime)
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
                            ThrowForce = 0;
                            if (SEAudioSource.clip != se_LackMp || !SEAudioSource.isPlaying)
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                            
                    }
                    if (Input.GetButtonUp("Y") && get_up_BtnY <= 0 || Input.GetButtonUp("Mouse_R") && get_up_BtnY <= 0)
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
        // One unit of speed per ten frames of charge: a charge of 35 gives 4.5, because float
        // division keeps the fraction.
        ShotTrackSpeed = 1 + ThrowForce / 10;
        // Capped at 10, which is reached from a charge of 90; the inspector value of
        // ShotTrackSpeed is always replaced here.
        if (ShotTrackSpeed > 10)
        {
            ShotTrackSpeed = 10;
        }

        root_anim.SetTrigger("Attack_Down");
        // A short delay lets the down-attack animation play before the slime is spawned.
        yield return new WaitForSeconds(0.4f);
        SEAudioSource.clip = se_ShotSound;
        SEAudioSource.Play();
        if (P_script.facingRight)
        {
            Rigidbody2D Shot;

            Shot = Instantiate(ShotTrackObject, this.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));

            Shot.velocity = new Vector2(ShotTrackSpeed, 0);


            SlimeFly Shot_script = Shot.GetComponent<SlimeFly>();


            // The slime receives only the slot level; no damage value is set here.
            Shot_script.Local_LV = Local_LV;

        }
        else
        {
            Rigidbody2D Shot;

            // Facing left rotates the shot 180 degrees about Y and reverses its horizontal speed.
            Shot = Instantiate(ShotTrackObject, this.transform.position, Quaternion.Euler(new Vector3(0, 180, 0)));

            Shot.velocity = new Vector2(-ShotTrackSpeed, 0);


            SlimeFly Shot_script = Shot.GetComponent<SlimeFly>();


            Shot_script.Local_LV = Local_LV;
        }
        // Clears the charge again after the shot.
        ThrowForce = 0;

    }
}
