/*
 * Lets the player charge and throw a swirl projectile with the main-hand or off-hand attack
 * button. Start finds which buff slot, A or B, holds skill 7 or 12, and takes that slot's level
 * and icon. While a button is held, Update raises the charge once per frame. On release it pays
 * mana and starts ShotBulletTime. That coroutine turns the charge into launch speed, waits for the
 * attack animation, and spawns the projectile in the facing direction. Both hands share one charge
 * value and one cooldown, and ShotBulletTime resets the cooldown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Ranged_Swirl : MonoBehaviour
{
    private GameManager GM;
    private PlayerControl P_script;
    private Animator root_anim, attack_anim;
    public Rigidbody2D ShotTrackObject;
    public float ShotTrackSpeed;
    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;
    private AudioSource SEAudioSource;
    public float ATK_Force_f;
    /// <summary>
    /// Level of the matched buff slot, passed to each spawned projectile; it stays 0 if neither
    /// slot A nor slot B holds skill 7 or 12.
    /// </summary>
    private int Local_LV;
    public Image ThrowForce_png;
    private Image buff_image_AB;
    private float Local_Lv_Multiple = 1;
    /// <summary>
    /// Charge counter that rises by 1 per frame while a button is held; the gauge reads it on a 0
    /// to 100 scale, while launch speed stops growing at 90.
    /// </summary>
    private float ThrowForce;

    private float Skill_CdTime = 1f;
    private float Skill_Cd;

    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // Slot A is checked first, so if both slots hold a matching skill, slot A's level and icon
        // are used.
        if (GM.Buff_A_NO == 7 || GM.Buff_A_NO == 12)
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }

        else if (GM.Buff_B_NO == 7 || GM.Buff_B_NO == 12)
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }
        // Starting the counter at the full cooldown makes the skill usable from the first frame.
        Skill_Cd = Skill_CdTime;
    }

    /// <summary>
    /// Maps levels 1 to 5 to the GameManager multipliers; any other level leaves Local_Lv_Multiple
    /// at its initial 1.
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
        // The gauge shows the charge out of 100, so a charge of 50 gives a fillAmount of 0.5. It
        // is drawn before this frame's input is read, so it lags by one frame.
        ThrowForce_png.fillAmount = ThrowForce / 10 / 10;
        // The blend weight is 1 - charge/100, so an empty gauge is blue and turns red as the
        // charge nears 100; at 50 it is halfway between.
        ThrowForce_png.color = Color.Lerp(Color.red, Color.blue, 1 - ThrowForce * 0.01f);

        // The raw axis has no smoothing; a value above 0 means up is held, which cancels charging
        // and blocks the release shot.
        float Ver = Input.GetAxisRaw("Vertical");

        // While the pointer is over a UI element, no skill input is read and the charge drops to
        // 0.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (Skill_Cd >= Skill_CdTime)
            {
                buff_image_AB.color = new Color(1f, 0.3137255f, 0f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.RangedSwirl)
                {
                    if (Input.GetButton("X") || Input.GetButton("Mouse_L"))
                    {
                        // The cost is slot A's mana value times the global mana-use factor times
                        // the main-hand factor; the same product is checked, taken and used for
                        // healing below.
                        if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                        {
                            if (Ver <= 0)
                            {
                                // The charge grows one step per frame, so its rate depends on the
                                // frame rate: at 60 fps, a one-second hold gives 60.
                                ThrowForce++;
                            }
                            else
                            {
                                ThrowForce = 0;
                            }
                        }
                        else
                        {
                            // During a combo, holding the button with too little mana is ignored
                            // and the charge is kept, because the release below fires without a
                            // mana check in that state.
                            if (UIManager.UI_instance.is_combo == false)
                            {
                                ThrowForce = 0;
                                // The clip check keeps the warning sound from restarting every
                                // frame while the button stays held.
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
                    if (Input.GetButtonUp("X") && Ver <= 0 || Input.GetButtonUp("Mouse_L") && Ver <= 0)
                    {
                        if (UIManager.UI_instance.is_combo == false)
                        {
                            if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                            {
                                GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                                // When the exchange rate is not zero, part of the spent mana comes
                                // back as health: a cost of 20 at a rate of 0.5 restores 10.
                                if (GM.minusMP_plusHP != 0)
                                {
                                    GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                                }

                                // StartCoroutine runs the coroutine up to its first yield at once,
                                // so the coroutine reads the charge before the next line clears
                                // it.
                                StartCoroutine(ShotBulletTime());
                                ThrowForce = 0;
                                GM.UseSkill_in_stage++;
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
                            // During a combo, the shot costs no mana and restores no health.
                            StartCoroutine(ShotBulletTime());
                            ThrowForce = 0;
                            GM.UseSkill_in_stage++;
                        }
                    }

                }
                // Follows the same flow as the main hand, using slot B's mana value, the off-hand
                // factor and the Y or right mouse button. This is not an else, so both blocks run
                // when the skill is on both hands.
                if (GM.OffHandSkill == GameManager.AttackSkill.RangedSwirl)
                {
                    if (Input.GetButton("Y") || Input.GetButton("Mouse_R"))
                    {
                        if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                        {
                            if (Ver <= 0)
                            {
                                ThrowForce++;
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

                    if (Input.GetButtonUp("Y") && Ver <= 0 || Input.GetButtonUp("Mouse_R") && Ver <= 0)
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
                                GM.UseSkill_in_stage++;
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
                            GM.UseSkill_in_stage++;
                        }
                    }
                }
            }
            else
            {
                // The greyed icon shows that the skill is cooling down.
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }

        }
        else
        {
            ThrowForce = 0;
        }
    }

    /// <summary>
    /// Sets the cooldown at once, then fires after a 0.4 s delay for the attack animation. Speed is
    /// 1 + charge/10, capped at 10: a charge of 45 gives 5.5, and a charge of 90 or more gives 10.
    /// </summary>
    IEnumerator ShotBulletTime()
    {
        Skill_Cd = 0;
        ShotTrackSpeed = 1 + ThrowForce / 10;
        if (ShotTrackSpeed > 10)
        {
            ShotTrackSpeed = 10;
        }
        root_anim.SetTrigger("Attack_Down");
        yield return new WaitForSeconds(0.4f);
        SEAudioSource.clip = se_ShotSound;
        SEAudioSource.Play();

        // Facing is read after the delay, so turning during the wind-up changes the throw
        // direction. The left-facing copy is turned 180 degrees about Y and given a negative X
        // velocity.
        if (P_script.facingRight)
        {
            Rigidbody2D ShotTrackObjectInstance = Instantiate(ShotTrackObject, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            ShotTrackObjectInstance.velocity = new Vector2(ShotTrackSpeed, 0);
            Swirl Shot_script = ShotTrackObjectInstance.GetComponent<Swirl>();
            // The projectile gets its buff level and facing from this component.
            Shot_script.Local_LV = Local_LV;
            Shot_script.facingRight = P_script.facingRight;
        }
        else
        {
            Rigidbody2D ShotTrackObjectInstance = Instantiate(ShotTrackObject, transform.position, Quaternion.Euler(new Vector3(0, 180, 0)));
            ShotTrackObjectInstance.velocity = new Vector2(-ShotTrackSpeed, 0);
            Swirl Shot_script = ShotTrackObjectInstance.GetComponent<Swirl>();
            Shot_script.Local_LV = Local_LV;
            Shot_script.facingRight = P_script.facingRight;
        }
        ThrowForce = 0;
    }



}
