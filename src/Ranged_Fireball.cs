/*
 * Charges and launches a horizontal fireball whose size and damage grow with how long the attack
 * button was held, when the fireball skill sits in the main-hand or off-hand slot. Start takes the
 * level and icon of the buff slot holding number 3 or 12. Update builds the charge and shows it on
 * a gauge. On release it pays the mana cost, plays the sound and animation at once, and starts
 * Ranged_Attack_FX. That coroutine copies the capped charge into temp_ATK_f before waiting, so
 * Update can clear the charge right after starting it, and it restarts the one-second cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ranged_Fireball : MonoBehaviour {

    GameManager GM;
    PlayerControl P_script;
    Animator root_anim;
    Animator attack_anim;
    public Rigidbody2D ShotTrackObject;
    public float ShotTrackSpeed;
    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;
    AudioSource SEAudioSource;

    public float ATK_Force_f;

    private int Local_LV;
    public Image ThrowForce_png;
    Image buff_image_AB;
    /// <summary>
    /// Charge counted in frames, growing by one per held frame. Only the first 100 show on the
    /// gauge, and at most 300 count toward the shot.
    /// </summary>
    public float ThrowForce;
    private float Local_Lv_Multiple = 1;
    private float Skill_CdTime = 1f;
    private float Skill_Cd;

    /// <summary>
    /// Charge captured at release and capped at 300. It is used after the coroutine's wait and
    /// cleared once the shot is made.
    /// </summary>
    private float temp_ATK_f;

    void Start () {
        GM = GameManager.instance;
        SEAudioSource = this.GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = this.GetComponent<Animator>();

        // Slot A is checked first, so it wins when both slots qualify.
        if (GM.Buff_A_NO == 3 || GM.Buff_A_NO == 12 )
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }
        else if(GM.Buff_B_NO == 3 || GM.Buff_B_NO == 12 )
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }
        // Starts ready so the first shot needs no wait.
        Skill_Cd = Skill_CdTime;
    }

    /// <summary>
    /// Only levels 1 to 5 change the multiplier; any other level keeps it at 1.
    /// </summary>
    void LV_Multiple()
    {
        if (Local_LV == 1)
        {
            Local_Lv_Multiple = GM.LV_1x;
        }
        else if(Local_LV == 2)
        {
            Local_Lv_Multiple = GM.LV_2x;
        }
        else if(Local_LV == 3)
        {
            Local_Lv_Multiple = GM.LV_3x;
        }
        else if(Local_LV == 4)
        {
            Local_Lv_Multiple = GM.LV_4x;
        }
        else if(Local_LV == 5)
        {
            Local_Lv_Multiple = GM.LV_5x;
        }

    }

    // Update is called once per frame


    void Update () {
        Skill_Cd += Time.deltaTime;
        // Fill reaches 1 at a charge of 100: a charge of 30 gives 0.3.
        ThrowForce_png.fillAmount = (ThrowForce / 10) / 10;
        ThrowForce_png.color = Color.Lerp(Color.red, Color.blue, 1f -  ThrowForce * 0.01f);

        float get_up_BtnY = Input.GetAxisRaw("Vertical");

        // Input is skipped while the pointer is over a UI element, and the charge is left as it
        // is.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() == false)
        {
            // Each shot zeroes Skill_Cd, so the icon greys and input stops for one second.
            if (Skill_Cd < Skill_CdTime)
            {
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
            else
            {
                buff_image_AB.color = new Color(1f, 80f / 255f, 0f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.RangedFireball)
                {
                    if (Input.GetButton("X") || Input.GetButton("Mouse_L"))
                    {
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
                            // In combo mode, a main-hand hold with too little mana is ignored.
                            // Otherwise the charge is dropped and the warning plays, without
                            // restarting while it is already playing.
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
                    // The release fires only when up is not held, since && binds tighter than ||.
                    // Mana is always checked here, including in combo mode.
                    if (Input.GetButtonUp("X") && get_up_BtnY <= 0 || Input.GetButtonUp("Mouse_L") && get_up_BtnY <= 0)
                    {

                        if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                        {
                            // Started before ThrowForce is cleared: the coroutine copies the
                            // charge before its first yield, and that part runs inside this call.
                            StartCoroutine(Ranged_Attack_FX());
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                            if (GM.minusMP_plusHP != 0)
                            {
                                // When minusMP_plusHP is nonzero, heals by the mana spent times
                                // that factor.
                                GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();

                            root_anim.SetTrigger("Attack_Mid");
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
                if (GM.OffHandSkill == GameManager.AttackSkill.RangedFireball)
                {
                    // The off-hand uses Y or the right mouse button and slot B's mana value. Its
                    // short-mana warning plays regardless of combo mode.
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
                            StartCoroutine(Ranged_Attack_FX());
                            GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                            if (GM.minusMP_plusHP != 0)
                            {
                                GM.Player_P.player_HpNow += GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            root_anim.SetTrigger("Attack_Mid");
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

    }

    IEnumerator Ranged_Attack_FX()
    {
        Skill_Cd = 0;

        // Caps the charge at 300: a charge of 450 becomes 300.
        if(ThrowForce <= 300)
        {
            temp_ATK_f = ThrowForce;
        }
        else
        {
            temp_ATK_f = 300;
        }
        
        // The sound and animation already started in Update; the fireball appears half a second
        // later.
        yield return new WaitForSeconds(0.5f);
        if (P_script.facingRight)
        {
            Rigidbody2D Shot;

            Shot = Instantiate(ShotTrackObject, this.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));

            Shot.velocity = new Vector2(ShotTrackSpeed, 0);

            // Size grows with charge: 150 gives a scale of 2.5 and the cap of 300 gives 4, while Z
            // stays 1.
            Shot.gameObject.transform.localScale = new Vector3(1 + (temp_ATK_f * 0.01f), 1 + (temp_ATK_f * 0.01f), 1);

            Shot_Object Shot_script = Shot.GetComponent<Shot_Object>();
            // Damage is the sum of player level, player attack, buff attack and the charge scaled
            // by the level multiplier. Level 3, attack 10, buff 2, charge 100 and multiplier 1.5
            // give 165.
            Shot_script.ATK_f = GM.Player_P.player_LV + GM.Player_P.player_Attack + GM.Buff_Attack + (temp_ATK_f * Local_Lv_Multiple);

            Shot_script.Local_LV = Local_LV;

            Shot_script.ATK_Force_f = ATK_Force_f;

            Shot_script.facingRight = P_script.facingRight;


        }
        else
        {
            Rigidbody2D Shot;

            // Facing left flips the shot 180 degrees about Y and reverses its speed.
            Shot = Instantiate(ShotTrackObject, this.transform.position, Quaternion.Euler(new Vector3(0, 180, 0)));

            Shot.velocity = new Vector2(-ShotTrackSpeed, 0);

            Shot.gameObject.transform.localScale = new Vector3(1 + (temp_ATK_f * 0.01f), 1 + (temp_ATK_f * 0.01f), 1);

            Shot_Object Shot_script = Shot.GetComponent<Shot_Object>();
            Shot_script.ATK_f = GM.Player_P.player_LV + GM.Player_P.player_Attack + GM.Buff_Attack + (temp_ATK_f * Local_Lv_Multiple);

            Shot_script.Local_LV = Local_LV;

            Shot_script.ATK_Force_f = ATK_Force_f;

            Shot_script.facingRight = P_script.facingRight;

        }

        temp_ATK_f = 0;

    }

}
