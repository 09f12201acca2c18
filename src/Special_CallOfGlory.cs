/*
 * Call of Glory skill for the main or off hand, with a 3 s cooldown. Start binds the buff slot,
 * level multiplier and UI icon. Update polls input, spends MP, triggers the "Attack_Up" and
 * "wakeup" animations, records the player's facing and restarts the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Special_CallOfGlory : MonoBehaviour {

    GameManager GM;
    PlayerControl P_script;
    /// <summary>
    /// Copy of the player's facing taken at each successful cast. It changes only then, not when
    /// the player turns afterwards.
    /// </summary>
    public bool facingRight;
    Animator root_anim;
    Animator attack_anim;

    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;
    AudioSource SEAudioSource;

    int Local_LV;
    float Local_Lv_Multiple = 1;
    Image buff_image_AB;
    float Skill_Cd;
    /// <summary>
    /// Start copies this into Skill_Cd, so the skill is ready as soon as it loads.
    /// </summary>
    float Skill_CdTime = 3f;

    void Start()
    {
        GM = GameManager.instance;

        SEAudioSource = GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // Buff numbers 11 and 12 enable this skill; slot A wins when both slots match. If neither
        // matches, buff_image_AB stays null and Update will fail on it.
        if (GM.Buff_A_NO == 11 || GM.Buff_A_NO == 12){
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }else if (GM.Buff_B_NO == 11 || GM.Buff_B_NO == 12){
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }

        Skill_Cd = Skill_CdTime;
    }
    /// <summary>
    /// Levels 1 to 5 select GM.LV_1x to GM.LV_5x; any other level keeps the multiplier at 1.
    /// </summary>
    void LV_Multiple(){
        if (Local_LV == 1){
            Local_Lv_Multiple = GM.LV_1x;
        }else if (Local_LV == 2){
            Local_Lv_Multiple = GM.LV_2x;
        }else if (Local_LV == 3){
            Local_Lv_Multiple = GM.LV_3x;
        }else if (Local_LV == 4){
            Local_Lv_Multiple = GM.LV_4x;
        }else if (Local_LV == 5){
            Local_Lv_Multiple = GM.LV_5x;
        }
    }

    void Update()
    {
        Skill_Cd += Time.deltaTime;
        float key_V = Input.GetAxisRaw("Vertical");
        // Presses over UI elements are ignored, while the cooldown timer keeps running.
        if (EventSystem.current.IsPointerOverGameObject()){
        }else{
            if (Skill_Cd >= Skill_CdTime){
                // The icon is orange when the skill is ready and grey, half transparent, during
                // the 3 s cooldown.
                buff_image_AB.color = new Color (255/255f, 80/255f, 0/255f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.SpecialCallOfGlory){
                    // A press counts only while the vertical axis is not positive, so nothing
                    // fires while up is held.
                    if((Input.GetButtonDown("X") && key_V <= 0)||(Input.GetButtonDown("Mouse_L") && key_V <= 0)){
                        // Cost is Buff_A_MP * Buff_MpUse * MainHandSkill_UseMp; for example 12 *
                        // 0.5 * 1 takes 6 MP. A nonzero minusMP_plusHP turns that cost times its
                        // value into HP.
                        if(GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp){
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                            if(GM.minusMP_plusHP != 0){
                                GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            // AD
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            //动作
                            root_anim.SetTrigger("Attack_Up");
                            attack_anim.SetTrigger("wakeup");

                            facingRight = P_script.facingRight;
                            // Only a successful cast restarts the cooldown; a press without enough
                            // MP plays se_LackMp and leaves the skill ready.
                            Skill_Cd = 0;
                            GM.UseSkill_in_stage ++;

                        }else{
                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                    }
                }
                // Checked independently of the main hand, so with this skill in both hands each
                // button casts separately and each cast overwrites facingRight.
                if (GM.OffHandSkill == GameManager.AttackSkill.SpecialCallOfGlory){
                    if((Input.GetButtonDown("Y") && key_V <= 0)||(Input.GetButtonDown("Mouse_R") && key_V <= 0)){
                        if(GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp){
                            GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                            if(GM.minusMP_plusHP != 0){
                                GM.Player_P.player_HpNow += GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            // AD
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            //动作
                            root_anim.SetTrigger("Attack_Up");
                            attack_anim.SetTrigger("wakeup");

                            facingRight = P_script.facingRight;
                            Skill_Cd = 0;
                            GM.UseSkill_in_stage ++;

                        }else{
                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                    }
                }
            }else{
                buff_image_AB.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
    }
}
