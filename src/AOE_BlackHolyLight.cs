/*
 * Runs a cast-on-press area skill from an object under the player, with the cooldown shown on the
 * buff slot C image. Start must run before Update because it caches the GameManager, the root
 * Animator and the UI image. Each frame Update adds to the cooldown and tints the image orange
 * when ready or grey while cooling. When the head skill is AoeBlackHolyLight and a button is
 * pressed with up held, it charges MP, may add HP, plays the cast animation and sound, and spawns
 * HealObject. Every successful cast resets the cooldown and bumps GameManager's counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class AOE_BlackHolyLight : MonoBehaviour
{
    //取得方法
    private GameManager GM;
    private PlayerControl P_script;
    Animator root_anim;

    //預置物件
    public GameObject HealObject;
    //音效
    public AudioClip se_ShotSound, se_LackMp;
    AudioSource SEAudioSource;

    /// <summary>
    /// Stays 1 when Start skips level setup or when the level is outside 1 to 5, because
    /// LV_Multiple then assigns nothing.
    /// </summary>
    private float Local_Lv_Multiple = 1; //玩家權限變數
    private int Local_LV;
    /// <summary>
    /// Seconds that must pass after a cast before the next one.
    /// </summary>
    private float Skill_CdTime = 2; //玩家權限變數

    //動態輸入參數
    Image buff_image_AB;
    /// <summary>
    /// Seconds since the last cast. If the slot check in Start fails it starts at 0, so the first
    /// cast waits the full 2 seconds.
    /// </summary>
    float Skill_Cd;

    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();

        /***取得父組件***/
        P_script = transform.root.GetComponent<PlayerControl>();
        //動畫設定
        root_anim = transform.root.GetComponent<Animator>();

        // The cooldown shows on slot C's image. Level setup runs only when the buff C slot number
        // is 6 or 12. The cooldown then starts full, so the skill is ready at once and the
        // indicator lights on the first frame.
        buff_image_AB = UIManager.UI_instance.buff_C;
        if (GM.Buff_C_NO == 6 || GM.Buff_C_NO == 12)
        {
            Local_LV = GM.Buff_C_LV;

            LV_Multiple();

            Skill_Cd = Skill_CdTime;      
        }
    }
    /// <summary>
    /// Maps Local_LV 1 to 5 onto GameManager's matching LV_nx multiplier; any other level leaves
    /// the current value.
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
        // Runs every frame, so a one-frame button press is never missed; Time.deltaTime is the
        // frame's time, so the cooldown counts in seconds of game time.
        Skill_Cd += Time.deltaTime;
        // Every cast test below needs this raw axis to be at least 1, so up must be fully held.
        float Get_Ver = Input.GetAxisRaw("Vertical");

        // While the pointer is over a UI element the whole block is skipped, so the indicator
        // colour is not updated and no cast fires.
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (Skill_Cd >= Skill_CdTime)
            {
                // Ready colour: opaque orange (red 1, green 80/255 ≈ 0.31, blue 0).
                buff_image_AB.color = new Color(1f, 80f / 255, 0f, 1f);

                if (GM.HeadSkill == GameManager.AttackSkill.AoeBlackHolyLight)
                {
                    // GetButtonDown is true only on the press frame, so holding a button casts
                    // once. Each of the four buttons needs up held at that moment.
                    if ((Input.GetButtonDown("X") && Get_Ver >= 1) || (Input.GetButtonDown("Y") && Get_Ver >= 1) || (Input.GetButtonDown("Mouse_L") && Get_Ver >= 1) || (Input.GetButtonDown("Mouse_R") && Get_Ver >= 1))
                    {
                        // MP cost: a pool of at least 500 pays a flat 300, and a smaller pool pays
                        // 30% of its maximum. For example, a max of 400 costs 120, and a max of
                        // 500 costs 300.
                        if (GM.Player_P.player_MpMax >= 500)
                        {
                            if (GM.Player_P.player_MpNow >= 300)
                            {
                                GM.Player_P.player_MpNow -= 300;
                                //HP回血判斷
                                if (GM.minusMP_plusHP != 0)
                                {
                                    // The HP gain is the MP cost times three GameManager factors.
                                    // For example, with factors 1, 1 and 0.5, a 300 MP cast adds
                                    // 150 HP.
                                    GM.Player_P.player_HpNow += 300 * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
                                }
                                root_anim.SetTrigger("Attack_Up"); //觸發動畫
                                                                   //放招拉
                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                // Spawned at this object's current position and rotation, so it
                                // appears where the player is at the cast.
                                Instantiate(HealObject, transform.position, transform.rotation);

                                // Reset only after a paid cast, so the next frame shows the grey
                                // cooling colour.
                                Skill_Cd = 0;
                                GM.UseSkill_in_stage += 1;

                                //完成台詞判斷用
                                GM.Aoe_Skill_3 += 1;
                            }
                            else
                            {
                                // With too little MP, only the warning sound plays. The cooldown
                                // and the counters are not touched, so the player can press again
                                // at once.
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
                                root_anim.SetTrigger("Attack_Up"); //觸發動畫
                                                                   //放招拉
                                SEAudioSource.clip = se_ShotSound;
                                SEAudioSource.Play();
                                Instantiate(HealObject, transform.position, transform.rotation);

                                Skill_Cd = 0;
                                GM.UseSkill_in_stage += 1;

                                //完成台詞判斷用
                                GM.Aoe_Skill_3 += 1;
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
                // Cooling colour: half-transparent grey.
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
    }
}
