/*
 * Runs a 5-second-cooldown meteor skill that mirrors the black holy light skill, using buff slot C
 * numbers 8 or 12. Start caches the GameManager, the root Animator, the slot C image and the
 * camera found by its MainCamera tag. Update tints the slot image and, on an up-plus-button press
 * while AoeMeteor is the head skill, charges MP, may add HP, and calls Right_Left. Right_Left
 * resets the cooldown, triggers Attack_Down, spawns ShotTrackObject 20 units above the caster
 * facing the player's way, and sets the camera shake values.
 */
using UnityEngine;
using UnityEngine.UI;

public class AOE_Meteor : MonoBehaviour
{
    //取得方法
    private GameManager GM;
    private PlayerControl P_script;
    Animator root_anim;
    Animator attack_anim;
    //預置物件
    public GameObject ShotTrackObject;
    //音效
    public AudioClip se_ShotSound, se_LackMp;
    AudioSource SEAudioSource;

    private int Local_LV;
    /// <summary>
    /// Defaults to 0 here. It keeps that value when Start skips level setup or when the level is
    /// outside 1 to 5.
    /// </summary>
    private float Local_Lv_Multiple;
    /// <summary>
    /// Seconds required between meteor casts.
    /// </summary>
    private float Skill_CdTime = 5; //玩家權限變數

    //動態輸入參數
    Image buff_image_AB;
    /// <summary>
    /// Seconds since the last cast. If the slot number is not 8 or 12 it starts at 0, so the first
    /// cast waits 5 seconds.
    /// </summary>
    float Skill_Cd;

    GameObject mainCamera;

    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();

        /***取得父組件***/
        P_script = transform.root.GetComponent<PlayerControl>();
        //動畫設定
        root_anim = transform.root.GetComponent<Animator>();
        attack_anim = GetComponent<Animator>();

        // The cooldown shows on slot C's image. Level setup runs only when the buff C slot number
        // is 8 or 12. The full cooldown makes the first cast available at once.
        buff_image_AB = UIManager.UI_instance.buff_C;
        if (GM.Buff_C_NO == 8 || GM.Buff_C_NO == 12)
        {
            Local_LV = GM.Buff_C_LV;

            LV_Multiple();

            Skill_Cd = Skill_CdTime;
        }

        // Looked up once. Right_Left reads this camera's CameraFollow on every cast.
        mainCamera = GameObject.FindWithTag("MainCamera");
    }
    /// <summary>
    /// Chooses GameManager's LV_1x to LV_5x multiplier for Local_LV 1 to 5.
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
    void Update()
    {
        Skill_Cd += Time.deltaTime;
        float Get_Ver = Input.GetAxisRaw("Vertical");

        // Clicks on UI elements are ignored here, and the indicator colour is not updated during
        // them.
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (Skill_Cd >= Skill_CdTime)
            {
                buff_image_AB.color = new Color(1f, 80f / 255, 0f, 1f);

                if (GM.HeadSkill == GameManager.AttackSkill.AoeMeteor)
                {
                    // A press, not a hold, of any of the four buttons while the vertical axis is
                    // fully up.
                    if ((Input.GetButtonDown("X") && Get_Ver >= 1) || (Input.GetButtonDown("Y") && Get_Ver >= 1) || (Input.GetButtonDown("Mouse_L") && Get_Ver >= 1) || (Input.GetButtonDown("Mouse_R") && Get_Ver >= 1))
                    {
                        // Same cost rule as the other skills: a flat 300 for pools of 500 or more,
                        // otherwise 30% of the maximum. For example, a max of 300 costs 90.
                        if (GM.Player_P.player_MpMax >= 500)
                        {
                            if (GM.Player_P.player_MpNow >= 300)
                            {
                                GM.Player_P.player_MpNow -= 300;
                                //HP回血判斷
                                if (GM.minusMP_plusHP != 0)
                                {
                                    GM.Player_P.player_HpNow += 300 * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
                                }
                                //放招拉
                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();

                                // The cooldown is reset inside Right_Left, so a cast without
                                // enough MP leaves the skill ready.
                                Right_Left();
                                GM.UseSkill_in_stage += 1;

                                //完成台詞判斷用
                                GM.Aoe_Skill_4 += 1;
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
                                //HP回血判斷
                                if (GM.minusMP_plusHP != 0)
                                {
                                    GM.Player_P.player_HpNow += GM.Player_P.player_MpMax * 0.3f * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
                                }
                                //放招拉
                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();

                                Right_Left();
                                GM.UseSkill_in_stage += 1;

                                //完成台詞判斷用
                                GM.Aoe_Skill_4 += 1;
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
    /// <summary>
    /// Does the visible part of a cast. Update calls it only after MP has been paid.
    /// </summary>
    void Right_Left()
    {
        Skill_Cd = 0;

        root_anim.SetTrigger("Attack_Down"); //觸發動畫

        // Both branches spawn at the same point. Facing left only adds a 180-degree Y rotation,
        // which mirrors the spawned object.
        if (P_script.facingRight)
        {
            Instantiate(ShotTrackObject, new Vector2(transform.position.x, transform.position.y+20), Quaternion.identity);
        }
        else
        {
            Instantiate(ShotTrackObject, new Vector2(transform.position.x, transform.position.y + 20), Quaternion.Euler(0, 180, 0));
        }
        // Values are assigned, not added, so a second cast during a shake sets the same 0.5 amount
        // and 5 duration again.
        mainCamera.gameObject.GetComponent<CameraFollow>().max_shakeAmount = 0.5f;
        mainCamera.gameObject.GetComponent<CameraFollow>().shakeDuration = 5;
    }
    
    
}
