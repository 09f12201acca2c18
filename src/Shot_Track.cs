/*
 * Fires a straight projectile when a fire button is pressed while up is held and the head slot
 * holds the eye-laser skill. Start binds the cooldown icon to slot C. Update checks the 4-second
 * cooldown, takes mana and calls Right_Left. Right_Left resets the cooldown and spawns the
 * projectile, which moves at the fixed ShotTrackSpeed in the facing direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Shot_Track : MonoBehaviour
{
    private GameManager GM;
    private PlayerControl P_script;
    private Animator root_anim, attack_anim;
    public Rigidbody2D ShotTrackObject;
    public float ShotTrackSpeed;
    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;
    private AudioSource SEAudioSource;
    private int Local_LV;
    /// <summary>
    /// Has no initializer, so it stays 0 unless LV_Multiple matches a level from 1 to 5.
    /// </summary>
    private float Local_Lv_Multiple;
    private Image buff_image_AB;
    /// <summary>
    /// 4-second cooldown, counted from the last shot.
    /// </summary>
    private float Skill_CdTime = 4f;
    private float Skill_Cd;

    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // The cooldown shows on slot C's image. Only slot C is checked; if it does not hold skill
        // 4 or 12, the level is not read and Skill_Cd starts at 0.
        buff_image_AB = UIManager.UI_instance.buff_C;
        if (GM.Buff_C_NO == 4 || GM.Buff_C_NO == 12)
        {
            Local_LV = GM.Buff_C_LV;
            LV_Multiple();
            Skill_Cd = Skill_CdTime;
        }
    }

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

    void Update()
    {
        // Runs every frame, so a one-frame button press is never missed; deltaTime is the frame's time.
        Skill_Cd += Time.deltaTime;

        float Ver = Input.GetAxisRaw("Vertical");
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (Skill_Cd >= Skill_CdTime)
            {
                // Orange marks the skill as ready; the grey below marks it as cooling down.
                buff_image_AB.color = new Color(1f, 0.3137255f, 0f, 1f);
                if (GM.HeadSkill == GameManager.AttackSkill.AoeEyeLaser)
                {
                    // Ver >= 1 needs the vertical input fully up during the press. Any of the four
                    // buttons fires, and && binds before ||.
                    if (Input.GetButtonDown("X") && Ver >= 1 || Input.GetButtonDown("Y") && Ver >= 1 || Input.GetButtonDown("Mouse_L") && Ver >= 1 || Input.GetButtonDown("Mouse_R") && Ver >= 1)
                    {
                        // The cost depends on max mana: at 500 or more it is a flat 300, otherwise
                        // it is 30% of max, so a max of 400 costs 120.
                        if (GM.Player_P.player_MpMax >= 500)
                        {
                            if (GM.Player_P.player_MpNow >= 300)
                            {
                                GM.Player_P.player_MpNow -= 300;
                                if (GM.minusMP_plusHP != 0)
                                {
                                    // The health gain scales the base 300 by the mana-use factors
                                    // and the exchange rate, while the mana taken above is the
                                    // plain 300.
                                    GM.Player_P.player_HpNow += 300 * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
                                }

                                // The shot animation runs on this object's own Animator, not on
                                // the player's.
                                attack_anim.SetTrigger("Shoot");
                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                Right_Left();
                                GM.UseSkill_in_stage++;
                                // Counts uses of this skill as well as the overall skill total.
                                GM.Aoe_Skill_2++;
                            }
                            else
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
                        }
                        else
                        {
                            if (GM.Player_P.player_MpNow >= GM.Player_P.player_MpMax * 0.3f)
                            {
                                GM.Player_P.player_MpNow -= GM.Player_P.player_MpMax * 0.3f;
                                if (GM.minusMP_plusHP != 0)
                                {
                                    GM.Player_P.player_HpNow += GM.Player_P.player_MpMax * 0.3f * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
                                }
                                attack_anim.SetTrigger("Shoot");
                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                Right_Left();
                                GM.UseSkill_in_stage++;
                                GM.Aoe_Skill_2++;
                            }
                            else
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                            }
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

    void Right_Left()
    {
        // Resetting the counter here starts the 4-second wait.
        Skill_Cd = 0;
        if (P_script.facingRight)
        {
            // When facing left, the copy is turned 180 degrees about Y and the X velocity is
            // flipped; the speed comes from the inspector and has no charge.
            Rigidbody2D ShotTrackObjectInstance = Instantiate(ShotTrackObject, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            ShotTrackObjectInstance.velocity = new Vector2(ShotTrackSpeed, 0);
        }
        else
        {
            Rigidbody2D ShotTrackObjectInstance = Instantiate(ShotTrackObject, transform.position, Quaternion.Euler(new Vector3(0, 180, 0)));
            ShotTrackObjectInstance.velocity = new Vector2(-ShotTrackSpeed, 0);
        }
    }
}
