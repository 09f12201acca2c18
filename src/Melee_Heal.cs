/*
 * Heal skill for the main or off hand. Update waits for the cooldown, polls input, spends MP,
 * plays the cast animations and starts Start_Heal, which restarts the cooldown immediately and
 * adds HP one second later. Start picks the buff slot, level multiplier and UI icon from
 * GameManager, checking slot A before slot B.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Melee_Heal : MonoBehaviour {

    GameManager GM;
    PlayerControl P_script;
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
    /// Set in the Inspector. Start copies it into Skill_Cd, so the first cast is available at once.
    /// </summary>
    public float Skill_CdTime;

    void Start()
    {
        GM = GameManager.instance;

        SEAudioSource = GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // Buff number 6 or 12 enables this skill; slot A takes precedence when both match.
        if (GM.Buff_A_NO == 6 || GM.Buff_A_NO == 12 ){
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }else if (GM.Buff_B_NO == 6 || GM.Buff_B_NO == 12){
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
                buff_image_AB.color = new Color (255/255f, 80/255f, 0/255f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.MeleeHeal){
                    if((Input.GetButtonDown("X") && key_V <= 0)||(Input.GetButtonDown("Mouse_L") && key_V <= 0)){
                        // Cost is Buff_A_MP * Buff_MpUse * MainHandSkill_UseMp; for example 8 * 1
                        // * 1 takes 8 MP. When minusMP_plusHP is nonzero, that cost times
                        // minusMP_plusHP is added to HP.
                        if(GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp){
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                            if(GM.minusMP_plusHP != 0){
                                GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            // AD
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            //动作
                            root_anim.SetTrigger("Attack_Mid");
                            attack_anim.SetTrigger("heal");

                            // The cooldown reset lives in Start_Heal, so only a successful cast
                            // restarts it. A press without enough MP plays se_LackMp and leaves
                            // the skill ready.
                            StartCoroutine(Start_Heal());
                            GM.UseSkill_in_stage ++;
                        }else{
                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                    }
                }
                // Checked independently of the main hand, so if both hands hold this skill, each
                // button casts its own heal.
                if (GM.OffHandSkill == GameManager.AttackSkill.MeleeHeal){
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
                            root_anim.SetTrigger("Attack_Mid");
                            attack_anim.SetTrigger("heal");

                            StartCoroutine(Start_Heal());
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
    IEnumerator Start_Heal(){
        // Runs synchronously inside StartCoroutine, before the first yield, so Update sees the
        // cooldown restarted from the next frame on.
        Skill_Cd = 0;
        yield return new WaitForSeconds(1f);
        // Only player_Heal is scaled by the level; temp_Heal is added flat. For example 20 * 1.5 +
        // 5 = 35 HP, and the HUD shows the same amount.
        GM.Player_P.player_HpNow += GM.Player_P.player_Heal * Local_Lv_Multiple + GM.temp_Heal;
        P_script.heal_Obj.HUD_heal(GM.Player_P.player_Heal * Local_Lv_Multiple + GM.temp_Heal);
    }
}
