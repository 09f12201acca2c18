/*
 * Turns the player into a bat swarm for a time set by the skill level, clearing debuffs and
 * disabling the player's capsule collider until it ends. Start finds which buff slot, A or B,
 * holds skill 4 or 12 and takes its level, from which LV_Multiple sets the vanish time. Update
 * starts BatSplitTime on a fresh press when the cooldown and mana allow. The cooldown counts from
 * the cast and covers both the vanish time and a further 3 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Special_BatSplit : MonoBehaviour
{
    private GameManager GM;
    private PlayerControl P_script;
    private Animator root_anim, attack_anim;
    public AudioClip se_ShotSound,se_EndSound,se_LackMp;
    private AudioSource SEAudioSource;
    private int Local_LV;
    private float Local_Lv_Multiple = 1;

    private float Skill_CdTime = 3f;
    public ParticleSystem par_top,par_down;
    private Image buff_image_AB;
    private float Skill_Cd;

    /// <summary>
    /// Vanish length in seconds; it stays 0 if neither slot A nor slot B matches, because
    /// LV_Multiple is not called then.
    /// </summary>
    private float Disappear_Time;

    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // Slot A is checked first, so it wins if both slots hold a matching skill.
        if (GM.Buff_A_NO == 4 || GM.Buff_A_NO == 12)
        {
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }

        else if (GM.Buff_B_NO == 4 || GM.Buff_B_NO == 12)
        {
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }

        // Starting the counter full makes the skill ready at once.
        Skill_Cd = Skill_CdTime + Disappear_Time;
    }

    /// <summary>
    /// Maps level to vanish time: level 0 gives 1 s, then 1.5, 2, 2.5 and 3 s, up to 4 s at level
    /// 5. Levels 1 to 5 also pick the GameManager multiplier.
    /// </summary>
    void LV_Multiple()
    {
        if (Local_LV == 0)
        {
            Disappear_Time = 1f;
        }
        else if (Local_LV == 1)
        {
            Local_Lv_Multiple = GM.LV_1x;
            Disappear_Time = 1.5f;
        }
        else if (Local_LV == 2)
        {
            Local_Lv_Multiple = GM.LV_2x;
            Disappear_Time = 2f;
        }
        else if (Local_LV == 3)
        {
            Local_Lv_Multiple = GM.LV_3x;
            Disappear_Time = 2.5f;
        }
        else if (Local_LV == 4)
        {
            Local_Lv_Multiple = GM.LV_4x;
            Disappear_Time = 3f;
        }
        else if (Local_LV == 5)
        {
            Local_Lv_Multiple = GM.LV_5x;
            Disappear_Time = 4f;
        }
    }
        
    void Update()
    {
        Skill_Cd += Time.deltaTime;

        float Ver = Input.GetAxisRaw("Vertical");
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            // The ready threshold is 3 s plus the vanish time: at level 3, that is 5.5 s after the
            // cast, or about 2.8 s after the player reappears.
            if (Skill_Cd >= Skill_CdTime + Disappear_Time)
            {
                buff_image_AB.color = new Color(1f, 0.3137255f, 0f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.SpecialBatSplit)
                {
                    // Fires only on the press frame, and not while up is held.
                    if (Input.GetButtonDown("X") && Ver <= 0 || Input.GetButtonDown("Mouse_L") && Ver <= 0)
                    {
                        if (GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp)
                        {
                            // The coroutine resets Skill_Cd only after its first yield, but mana
                            // is taken in this same frame, so a second cast cannot happen before
                            // the reset.
                            StartCoroutine(BatSplitTime());
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                            if (GM.minusMP_plusHP != 0)
                            {
                                GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            GM.UseSkill_in_stage++;
                        }
                        else
                        {
                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                    }
                }
                // The off hand uses slot B's mana value and factor. This is a separate if, so a
                // skill on both hands can respond to either button.
                if (GM.OffHandSkill == GameManager.AttackSkill.SpecialBatSplit)
                {
                    if (Input.GetButtonDown("Y") && Ver <= 0 || Input.GetButtonDown("Mouse_R") && Ver <= 0)
                    {
                        if (GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp)
                        {
                            StartCoroutine(BatSplitTime());
                            GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                            if (GM.minusMP_plusHP != 0)
                            {
                                GM.Player_P.player_HpNow += GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            GM.UseSkill_in_stage++;
                        }
                        else
                        {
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
    }

    IEnumerator BatSplitTime()
    {
        // Resetting before the first yield starts the cooldown in the cast frame.
        Skill_Cd = 0;
        yield return new WaitForSeconds(0.01f);
        // Clears drag, freeze and burn from the player: their timers, their flags, and the status
        // particle systems at index 0, 1 and 2.
        GM.Dragging_Time = 0;
        GM.Freez_Time = 0;
        GM.Fire_LV = 0;
        GameManager.instance.Dragging = false;
        P_script.DeBuff_Status[0].Stop();
        GameManager.instance.Freezing = false;
        P_script.DeBuff_Status[1].Stop();
        GameManager.instance.Burning = false;
        P_script.DeBuff_Status[2].Stop();
        // Drag is set to 0 and is not restored at the end.
        root_anim.GetComponent<Rigidbody2D>().drag = 0f;
        par_down.Play();
        root_anim.SetBool("BatSplit", true);
        // For the vanish time, the player falls at half gravity with the capsule collider off.
        root_anim.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
        root_anim.GetComponent<CapsuleCollider2D>().enabled = false;
        yield return new WaitForSeconds(Disappear_Time);
        // The end effect and sound play 0.2 s before the player is restored.
        par_top.Play();
        SEAudioSource.clip = se_EndSound;
        SEAudioSource.Play();
        yield return new WaitForSeconds(0.2f);
        root_anim.SetBool("BatSplit", false);
        // Gravity goes back to 1, not to the value it had before the cast.
        root_anim.GetComponent<Rigidbody2D>().gravityScale = 1;
        root_anim.GetComponent<CapsuleCollider2D>().enabled = true;
    }
}
