/*
 * Runs a charge-and-throw gas skill on buff slot C (numbers 2 or 12) with a 5-second cooldown.
 * While AoePoisonGas is the head skill, holding a button with up held raises ThrowForce by 1 each
 * frame, and ThrowForce_png shows the charge. Releasing with up still held pays MP and starts
 * ShotBulletTime, which launches ShotTrackObject faster the longer the charge. Any button release,
 * too little MP while charging, or a pointer over UI clears the charge. Start must run first to
 * cache the GameManager, animators, audio and slot image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AoePoisonGas : MonoBehaviour
{
    //取得方法
    private GameManager GM;
    private PlayerControl P_script;
    Animator root_anim;
    Animator attack_anim;
    //預置物件
    public Rigidbody2D ShotTrackObject;
    /// <summary>
    /// Overwritten by ShotBulletTime on every throw, so inspector values have no lasting effect.
    /// </summary>
    public float ShotTrackSpeed_x, ShotTrackSpeed_y;
    //音效
    public AudioClip se_ShotSound, se_LackMp;
    AudioSource SEAudioSource;

    private float Local_Lv_Multiple = 1; //玩家權限變數
    private int Local_LV;
    private float Skill_CdTime = 5; //玩家權限變數

    public Image ThrowForce_png;
    Image buff_image_AB;
    /// <summary>
    /// Frames of charge. It rises by 1 per frame, so the charge speed depends on frame rate.
    /// </summary>
    float ThrowForce;
    float Skill_Cd;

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
        // is 2 or 12.
        buff_image_AB = UIManager.UI_instance.buff_C;
        if (GM.Buff_C_NO == 2 || GM.Buff_C_NO == 12)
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
        Skill_Cd += Time.deltaTime;
        // Fill is ThrowForce / 100, so the bar is full after 100 frames; Unity's Image clamps
        // fillAmount to 0..1.
        ThrowForce_png.fillAmount = ThrowForce / 10 / 10; //下方Buff量
        // The Lerp factor is 1 - ThrowForce / 100, so zero charge gives blue and 100 or more gives
        // red.
        ThrowForce_png.color = Color.Lerp(Color.red, Color.blue, (1 - ThrowForce * 0.01f));//讓槽從紅到藍
        float Get_Ver = Input.GetAxisRaw("Vertical");

        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (Skill_Cd >= Skill_CdTime)
            {
                buff_image_AB.color = new Color(1f, 80f / 255, 0f, 1f);

                if (GM.HeadSkill == GameManager.AttackSkill.AoePoisonGas)
                {
                    // GetButton is true on every frame a button is held, which makes this the
                    // charging branch.
                    if ((Input.GetButton("X") && Get_Ver >= 1) || (Input.GetButton("Y") && Get_Ver >= 1) || (Input.GetButton("Mouse_L") && Get_Ver >= 1) || (Input.GetButton("Mouse_R") && Get_Ver >= 1))
                    { //長按累積蓄力值
                        // Pools of 500 or more charge freely. Smaller pools need 20% of the
                        // maximum in hand, or the warning sound plays and the charge clears on
                        // every held frame.
                        if (GM.Player_P.player_MpMax >= 500)
                        {
                            if (Get_Ver >= 1)
                                ThrowForce += 1;
                            else
                                ThrowForce = 0;
                        }
                        else
                        {
                            if (GM.Player_P.player_MpNow >= GM.Player_P.player_MpMax * 0.2f)
                            {
                                if (Get_Ver >= 1)
                                    ThrowForce += 1;
                                else
                                    ThrowForce = 0;
                            }
                            else
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                                ThrowForce = 0;
                            }
                        }
                    }
                    // Release frame with up still held: this is the throw.
                    if ((Input.GetButtonUp("X") && Get_Ver >= 1) || (Input.GetButtonUp("Y") && Get_Ver >= 1) || (Input.GetButtonUp("Mouse_L") && Get_Ver >= 1) || (Input.GetButtonUp("Mouse_R") && Get_Ver >= 1))
                    {
                        if (GM.Player_P.player_MpMax >= 500)
                        {
                            // Cost is a flat 100 for pools of 500 or more, otherwise 20% of the
                            // maximum. For example, a max of 400 costs 80.
                            if (GM.Player_P.player_MpNow >= 100)
                            {
                                GM.Player_P.player_MpNow -= 100;
                                //HP回血判斷
                                if (GM.minusMP_plusHP != 0)
                                {
                                    GM.Player_P.player_HpNow += 100 * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
                                }
                                // StartCoroutine runs ShotBulletTime up to its first yield at
                                // once, so the cooldown reset and the speed are taken from the
                                // charge before the next line clears it.
                                StartCoroutine("ShotBulletTime");
                                ThrowForce = 0;

                                GM.UseSkill_in_stage += 1;
                            }
                            else
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                                ThrowForce = 0;
                            }
                        }
                        else
                        {
                            if (GM.Player_P.player_MpNow >= GM.Player_P.player_MpMax * 0.2f)
                            {
                                GM.Player_P.player_MpNow -= GM.Player_P.player_MpMax * 0.2f;
                                //HP回血判斷
                                if (GM.minusMP_plusHP != 0)
                                {
                                    GM.Player_P.player_HpNow += GM.Player_P.player_MpMax * 0.2f * GM.Buff_MpUse * GM.HeadSkill_UseMp * GM.minusMP_plusHP;
                                }
                                StartCoroutine("ShotBulletTime");
                                ThrowForce = 0;

                                GM.UseSkill_in_stage += 1;
                            }
                            else
                            {
                                SEAudioSource.clip = se_LackMp;
                                SEAudioSource.Play();
                                ThrowForce = 0;
                            }
                        }
                    }
                    // Any release clears the charge, including one made without up held, which
                    // throws nothing.
                    if (Input.GetButtonUp("X") || Input.GetButtonUp("Y") || Input.GetButtonUp("Mouse_L") || Input.GetButtonUp("Mouse_R"))
                    {
                        ThrowForce = 0;
                    }
                }
            }
            else
            {
                buff_image_AB.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
        else
        {
            // Moving onto UI drops a partly built charge.
            ThrowForce = 0;
        }
    }
    /// <summary>
    /// Resets the cooldown at once, so Update's readiness gate closes on the same frame. It then
    /// throws after a short delay.
    /// </summary>
    IEnumerator ShotBulletTime()
    {
        Skill_Cd = 0;
        // Both speeds are 1 + ThrowForce / 10 and are capped at 10. For example, a charge of 50
        // gives 6, and any charge of 90 or more gives 10.
        ShotTrackSpeed_x = 1f + ThrowForce / 10;
        ShotTrackSpeed_y = 1f + ThrowForce / 10;
        if (ShotTrackSpeed_x > 10)
        {
            ShotTrackSpeed_x = 10;
            ShotTrackSpeed_y = 10;
        }
        root_anim.SetTrigger("Attack_Up"); //觸發動畫
        // Real-time delay, unaffected by Time.timeScale, between the animation trigger and the
        // projectile.
        yield return new WaitForSecondsRealtime(0.3f);
        SEAudioSource.clip = se_ShotSound;
        SEAudioSource.Play();
        if (P_script.facingRight)
        {
            // Spawned one unit above. Facing left mirrors the rotation and negates the X velocity.
            Rigidbody2D shotTrack = Instantiate(ShotTrackObject, new Vector2(transform.position.x, transform.position.y + 1), Quaternion.Euler(new Vector3(0, 0, 0)));
            shotTrack.velocity = new Vector2(ShotTrackSpeed_x, ShotTrackSpeed_y);
        }
        else
        {
            Rigidbody2D shotTrack = Instantiate(ShotTrackObject, new Vector2(transform.position.x, transform.position.y + 1), Quaternion.Euler(new Vector3(0, 180, 0)));
            shotTrack.velocity = new Vector2(-ShotTrackSpeed_x, ShotTrackSpeed_y);
        }
        // Cleared again after the delay in case charging resumed during it.
        ThrowForce = 0;
    }
}
