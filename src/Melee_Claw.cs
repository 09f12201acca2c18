/*
 * Claw melee skill that can sit on the main hand (X or left mouse) or the off hand (Y or right
 * mouse). Start reads the buff slots from GameManager to pick the level multiplier and UI icon.
 * Update polls input each frame, spends MP, steps a three-hit animation chain and restarts a short
 * cooldown. OnTriggerEnter2D on the claw's collider applies damage, knockback and combo updates.
 * anim_count is shared between Update and the AnimComboTime coroutine, which restarts the chain
 * once the UI combo ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Melee_Claw : MonoBehaviour {

    GameManager GM;
    PlayerControl P_script;
    Animator root_anim;
    Animator attack_anim;

    public AudioClip se_ShotSound;
    public AudioClip se_LackMp;
    AudioSource SEAudioSource;

    public float ATK_Force_f;

    /// <summary>
    /// Buff level read in Start. Only 1 to 5 change Local_Lv_Multiple; any other value leaves it at
    /// 1.
    /// </summary>
    int Local_LV;
    float Local_Lv_Multiple = 1;
    Image buff_image_AB;
    /// <summary>
    /// Seconds since the last accepted press. It starts equal to Skill_CdTime, so the first press
    /// is accepted at once.
    /// </summary>
    float Skill_Cd;
    /// <summary>
    /// Current step of the hit chain, written to the animator's "Hit" parameter.
    /// </summary>
    int anim_count = 1;
    float Skill_CdTime = 0.05f;

    void Start()
    {
        GM = GameManager.instance;

        SEAudioSource = GetComponent<AudioSource>();
        P_script = transform.root.GetComponent<PlayerControl>();
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // Buff number 2 or 12 enables this skill. Slot A is checked first, so if both slots match,
        // slot A's level and icon are used.
        if (GM.Buff_A_NO == 2 || GM.Buff_A_NO == 12 ){
            Local_LV = GM.Buff_A_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_A;
        }else if (GM.Buff_B_NO == 2 || GM.Buff_B_NO == 12){
            Local_LV = GM.Buff_B_LV;
            LV_Multiple();
            buff_image_AB = UIManager.UI_instance.buff_B;
        }

        Skill_Cd = Skill_CdTime;
    }
    /// <summary>
    /// Maps levels 1 to 5 onto GameManager's multipliers; for example level 3 uses GM.LV_3x.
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

    //连击要求
    public IEnumerator AnimComboTime(){
        // Checked every frame. Once is_combo reads false the chain is zeroed, so the next press
        // sets Hit to 1.
        yield return new WaitWhile(()=>UIManager.UI_instance.is_combo);
        anim_count = 0;
        attack_anim.SetInteger("Hit", anim_count );
    }
    
    void Random_Rotation_Z()
    {
        Skill_Cd = 0;
        // Integer overload of Random.Range, so the angle is a whole degree from 0 to 359 (the
        // maximum is excluded).
        float Rota = Random.Range(0,360);
        transform.localEulerAngles = new Vector3(0f,0f,Rota);
    }

    void Update()
    {
        Skill_Cd += Time.deltaTime;
        float key_V = Input.GetAxisRaw("Vertical");
        // While the pointer is over a UI element, presses are ignored entirely, but Skill_Cd above
        // keeps accumulating.
        if (EventSystem.current.IsPointerOverGameObject()){
        }else{ 
            if (Skill_Cd >= Skill_CdTime){
                // The icon is orange while the skill is ready and grey, half transparent, while it
                // cools down.
                buff_image_AB.color = new Color (255/255f, 80/255f, 0/255f, 1f);
                if (GM.MainHandSkill == GameManager.AttackSkill.MeleeClaw){
                    // A press counts only while the vertical axis is not positive, so nothing
                    // fires while up is held.
                    if((Input.GetButtonDown("X") && key_V <= 0)||(Input.GetButtonDown("Mouse_L") && key_V <= 0)){
                        // Cost is Buff_A_MP * Buff_MpUse * MainHandSkill_UseMp; for example 10 * 1
                        // * 0.5 takes 5 MP. If minusMP_plusHP is nonzero, the player also gains
                        // the cost times that value in HP, so 5 * 0.2 restores 1 HP.
                        if(GM.Player_P.player_MpNow >= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp){
                            GM.Player_P.player_MpNow -= GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp;
                            if(GM.minusMP_plusHP != 0){
                                GM.Player_P.player_HpNow += GM.Buff_A_MP * GM.Buff_MpUse * GM.MainHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            // AD
                            if (!UIManager.UI_instance.is_combo){
                                StartCoroutine(AnimComboTime());
                            }
                            // From a fresh start the chain goes 1 -> 2 -> 3. The else branch then
                            // wraps to 1 without playing the shot sound. After AnimComboTime
                            // zeroes the count, the next press gives 1.
                            if(anim_count < 3){
                                anim_count ++;
                                attack_anim.SetInteger("Hit", anim_count );

                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                //动作
                                root_anim.SetTrigger("Attack_Down");

                                GM.UseSkill_in_stage += 1;
                            }else{
                                anim_count = 1;
                                attack_anim.SetInteger("Hit", anim_count );

                                //动作
                                root_anim.SetTrigger("Attack_Down");

                                GM.UseSkill_in_stage += 1;
                            }
                        }else{
                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                        // Runs after every accepted press, including one that lacked MP, so even a
                        // failed attempt restarts the 0.05 s cooldown.
                        Random_Rotation_Z();
                    }
                }
                // This is a separate if, not an else, so if both hands hold this skill both blocks
                // can fire in one frame.
                if (GM.OffHandSkill == GameManager.AttackSkill.MeleeClaw){
                    if((Input.GetButtonDown("Y") && key_V <= 0)||(Input.GetButtonDown("Mouse_R") && key_V <= 0)){
                        if(GM.Player_P.player_MpNow >= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp){
                            GM.Player_P.player_MpNow -= GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp;
                            if(GM.minusMP_plusHP != 0){
                                GM.Player_P.player_HpNow += GM.Buff_B_MP * GM.Buff_MpUse * GM.OffHandSkill_UseMp * GM.minusMP_plusHP;
                            }
                            // AD
                            if (!UIManager.UI_instance.is_combo){
                                StartCoroutine(AnimComboTime());
                            }
                            if(anim_count < 3){
                                anim_count ++;
                                attack_anim.SetInteger("Hit", anim_count );

                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                //动作
                                root_anim.SetTrigger("Attack_Down");

                                GM.UseSkill_in_stage += 1;
                            }else{
                                anim_count = 1;
                                attack_anim.SetInteger("Hit", anim_count );

                                //动作
                                root_anim.SetTrigger("Attack_Down");

                                GM.UseSkill_in_stage += 1;
                            }
                        }else{
                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                        Random_Rotation_Z();
                    }
                }
            }else{
                buff_image_AB.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
    }
    void OnTriggerEnter2D (Collider2D col) {
        if((col.gameObject.tag == "Enemy") || (col.gameObject.tag == "Obstacle_E")) {

            // Damage is (player_Attack + Buff_Attack) * Local_Lv_Multiple, times GM.Backstab when
            // the player's facing equals the enemy's SEEK_right. For example (10 + 5) * 1.5 =
            // 22.5, or 45 with Backstab 2. Obstacle_E objects are also read through their Enemy
            // component.
            if(P_script.facingRight == col.gameObject.GetComponent<Enemy>().SEEK_right){
                col.gameObject.GetComponent<Enemy>().HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple * GM.Backstab;
                col.gameObject.GetComponent<Enemy>().hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple * GM.Backstab);
            }else{
                col.gameObject.GetComponent<Enemy>().HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple;
                col.gameObject.GetComponent<Enemy>().hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple);
            }
            // Enemies hit by the claw are always pushed here, with no gravityScale check and no
            // Knockback_Time set.
            Addaforce(col.transform);

            // 連殺UI
            UIManager.UI_instance.addCombo();

            // 连击
            if (!UIManager.UI_instance.is_combo) {
                UIManager.UI_instance.ComboCount_time_f = 0;
                UIManager.UI_instance.Combo_Time();
            }

        }else if (col.gameObject.tag == "Obstacle") {
            // Obstacles take the same base damage, without the backstab factor and without
            // knockback.
            col.gameObject.GetComponent<Obstacle>().HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple;
            col.gameObject.GetComponent<Obstacle>().hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple);

            // 連殺UI
            UIManager.UI_instance.addCombo();

            // 连击
            if (!UIManager.UI_instance.is_combo) {
                UIManager.UI_instance.ComboCount_time_f = 0;
                UIManager.UI_instance.Combo_Time();
            }
        }
    }
    void Addaforce(Transform AttackTarget){
        Vector3 forceVector = AttackTarget.position - transform.position;
        AttackTarget.GetComponent<Rigidbody2D>().AddForce(forceVector * ATK_Force_f);
    }
}
