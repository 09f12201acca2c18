/*
 * Fires the black-hole area skill. Each frame it advances a cooldown and tints slot C's buff image
 * to show whether the skill is ready. When the head skill is AoeBlackHole and an attack button is
 * pressed while up is held, it charges MP, can turn that MP into HP, spawns BlackHoleObject with
 * this caster's level, shakes the camera and counts the use. Start must run first, because it
 * caches the GameManager, audio source, root Animator, slot image and camera that Update reads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Audio;
public class AOE_BlackHole : MonoBehaviour
{
    GameManager GM;
    private Animator root_anim;
    public AudioClip se_ShotSound;    //音樂(射擊聲)
    public AudioClip se_LackMp;    //音效(魔力不足)
    private AudioSource SEAudioSource;
    public GameObject BlackHoleObject;    //主角區域技能
    private int Local_LV;
    private float Local_Lv_Multiple;
    private Image buff_image_AB;    //自身的圖片生成
    private float Skill_CdTime = 4.0f;
    /// <summary>
    /// Seconds since the last cast. Start sets it to Skill_CdTime only for buff 10 or 12, so the
    /// skill is ready at once; otherwise it starts at 0 and the first cast waits 4 seconds.
    /// </summary>
    private float Skill_Cd;    //自身的技能時間 
    private GameObject mainCamera;
    // Use this for initialization
    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();      //音效物件
        root_anim = transform.root.GetComponent<Animator>();
        
        // The cooldown shows on slot C's image. Level setup only runs when the equipped buff
        // number is 10 or 12; otherwise Local_LV and the multiplier stay unset.
        buff_image_AB = UIManager.UI_instance.buff_C;
        if (GM.Buff_C_NO == 10 || GM.Buff_C_NO == 12)
        {
            Local_LV = GM.Buff_C_LV;
            LV_Multiple();      //傷害等級
            Skill_Cd = Skill_CdTime;    //自身的技能時間 
        }
        mainCamera = GameObject.FindWithTag("MainCamera");
    }

    
    //技能乘法
    void LV_Multiple()
    {
        // Levels 1 to 5 pick the matching GameManager factor. Any other level leaves the
        // multiplier unchanged, which is 0 if it was never set.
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
        // The timer grows even while the pointer is over UI, so time spent there still counts
        // toward the cooldown.
        Skill_Cd += Time.deltaTime;
        float Get_Ver = Input.GetAxisRaw("Vertical");
        // While the pointer is over a UI element, nothing else runs: no casting and no change to
        // the slot tint.
        if (!EventSystem.current.IsPointerOverGameObject())
        {     //游戲中會運行如滑鼠指在UI面板裡甚至關閉了也會運作
            if (Skill_Cd >= Skill_CdTime)
            {
                buff_image_AB.color = new Color(255 / 255f, 80 / 255f, 0 / 255f, 255 / 255f);
                // && binds tighter than ||, so each alternative needs its button pressed this
                // frame together with a raw vertical axis of at least 1. A button without up held
                // does nothing.
                if (GameManager.instance.HeadSkill == GameManager.AttackSkill.AoeBlackHole && (Input.GetButtonDown("X") && Get_Ver >= 1 || Input.GetButtonDown("Y") && Get_Ver >= 1 || Input.GetButtonDown("Mouse_L") && Get_Ver >= 1 || Input.GetButtonDown("Mouse_R") && Get_Ver >= 1))
                {
                    // With MpMax of 500 or more, the cast costs a flat 300 MP. Below that it costs
                    // 30% of MpMax, so MpMax 400 costs 120. Both branches then run the same cast
                    // steps.
                    if (GM.Player_P.player_MpMax >= 500)
                    {
                        if (GM.Player_P.player_MpNow >= 300)
                        {
                            GM.Player_P.player_MpNow -= 300 ;   //發射扣除魔力
                            // HP rises by the MP spent times three factors. For example, 300 × 1 ×
                            // 1 × 0.1 adds 30 HP straight into HpNow.
                            if (GM.minusMP_plusHP != 0)
                            {
                                GM.Player_P.player_HpNow += 300 * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;  //魔力換血
                            }
                            root_anim.SetTrigger("Attack_Up");
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            Instantiate(BlackHoleObject, transform.position, transform.rotation).GetComponent<BlackHole>().Local_LV = Local_LV;
                            Skill_Cd = 0;   //CD開始
                            mainCamera.gameObject.GetComponent<CameraFollow>().max_shakeAmount = 0.5f;
                            mainCamera.gameObject.GetComponent<CameraFollow>().shakeDuration = 3.5f;
                            GM.UseSkill_in_stage += 1; //技能使用次數
                            GM.Aoe_Skill_5 += 1; //技能使用次數
                        }
                        else
                        {
                            // Without enough MP only the warning sound plays. The cooldown is not
                            // reset, so the next valid press tries again.
                            SEAudioSource.clip = se_LackMp;
                            SEAudioSource.Play();
                        }
                    }
                    else
                    {
                        if (GameManager.instance.Player_P.player_MpNow >= GameManager.instance.Player_P.player_MpMax * 0.3f)
                        {
                            GM.Player_P.player_MpNow -= GM.Player_P.player_MpMax * 0.3f;   //發射扣除魔力
                            if (GM.minusMP_plusHP != 0)
                            {
                                GM.Player_P.player_HpNow += GM.Player_P.player_MpMax * 0.3f * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;  //魔力換血
                            }
                            root_anim.SetTrigger("Attack_Up");
                            SEAudioSource.clip = se_ShotSound;
                            SEAudioSource.Play();
                            Instantiate(BlackHoleObject, transform.position, transform.rotation).GetComponent<BlackHole>().Local_LV = Local_LV;
                            Skill_Cd = 0;   //CD開始
                            mainCamera.gameObject.GetComponent<CameraFollow>().max_shakeAmount = 0.5f;
                            mainCamera.gameObject.GetComponent<CameraFollow>().shakeDuration = 3.5f;
                            GM.UseSkill_in_stage += 1; //技能使用次數
                            GM.Aoe_Skill_5 += 1; //技能使用次數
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
                // During cooldown the slot image is dimmed to half-transparent grey.
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
    }
}
