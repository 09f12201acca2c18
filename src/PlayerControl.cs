/*
 * Drives the player character and shares its state through GameManager flags and the Player_P
 * stats. Update starts a status-effect coroutine whenever GameManager holds a nonzero timer or
 * level for an effect that is neither blocked nor already running. It also checks for death and
 * keeps jump presses for the physics step. FixedUpdate casts probe rays, cancels gravity along
 * slopes and tests three ground layers, then applies jump, squat, capped horizontal movement and
 * facing. Enemies hurt the player through TakeDamage, which uses a level-based reduction and a
 * repeat-hit window that Start sets.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl player_ctrl;
    private GameManager GM;
    private UIManager UI_M;
    private Language_UI L_UI;
    public SpriteRenderer[] Specify_Color;
    public hurt_Canvas hurt_Obj;
    public heal_Canvas heal_Obj;
    /// <summary>
    /// Indexed by effect: 0 dragging, 1 freezing, 2 burning, 3 poisoning, 4 bleeding. Five entries
    /// are needed.
    /// </summary>
    public ParticleSystem[] DeBuff_Status;
    [HideInInspector]
    public bool facingRight = true;
    [HideInInspector]
    public bool jump;
    // A jump press on a frame that ran no fixed step, kept by Update for the next step; fixedFrame is the last frame
    // a fixed step ran, so a frame's press is taken once.
    private bool jumpPress;
    private int fixedFrame;
    [HideInInspector]
    public bool squat;
    /// <summary>
    /// Seconds after an accepted hit during which TakeDamage ignores further hits.
    /// </summary>
    private float repeatDamagePeriod = 1f;
    private float hurtMinus;
    private float lastHitTime;
    private AudioSource SEAudioSource;
    public AudioClip[] ouchClips;
    public AudioClip deathClips;
    public AudioClip[] jumpClips;
    public AudioClip[] taunts;
    /// <summary>
    /// Taunt plays only when a roll in 0–100 exceeds this value, so raising it makes taunts rarer.
    /// </summary>
    public float tauntProbability = 50f;
    public float tauntDelay = 1f;
    private int tauntIndex;
    public Transform groundCheck;
    private bool grounded;
    private bool enemiesunder;
    private bool InFloor;
    public float HangTime;
    private Rigidbody2D R2D;
    private Animator anim;
    private Transform atk_mod;
    private GameObject stage_music;
    private AudioSource music_audio;
    [Tooltip("射線長度,太短會碰不到斜坡,太長會太早碰到")]
    [Range(0f, 5f)]
    public float rayLength;
    [Tooltip("設定射線能作用的物理圖層")]
    public LayerMask hit_Layer;
    private Vector3 Slope_L;
    private Vector3 Slope_R;
    private Vector3 Slope_U;
    private Vector3 Slope_D;
    private RaycastHit2D hit_U;
    private RaycastHit2D hit_D;
    private RaycastHit2D hit_L;
    private RaycastHit2D hit_R;

    void Awake()
    {
        player_ctrl = this;
    }

    void Start()
    {
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();
        UI_M = UIManager.UI_instance;
        L_UI = UIManager.UI_instance.GetComponent<Language_UI>();
        R2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        atk_mod = gameObject.transform.GetChild(0);
        stage_music = UI_M.stage_music.gameObject;
        music_audio = stage_music.GetComponent<AudioSource>();
        anim.SetInteger("Lv", GM.Player_P.player_LV);
        ColorPart(gameObject);
        // Level 20 gives a 1-second window and level 10 half a second.
        repeatDamagePeriod = GM.Player_P.player_LV * 0.05f;
        //依等級減少受到的傷害
        if (GM.Player_P.player_LV <= 10)
        {
            hurtMinus = 0.9f;
        }
        else if (GM.Player_P.player_LV > 10 && GM.Player_P.player_LV <= 20)
        {
            hurtMinus = 0.8f;
        }
        else if (GM.Player_P.player_LV > 20 && GM.Player_P.player_LV <= 30)
        {
            hurtMinus = 0.7f;
        }
        else if (GM.Player_P.player_LV > 30 && GM.Player_P.player_LV <= 40)
        {
            hurtMinus = 0.6f;
        }
        else if (GM.Player_P.player_LV > 40)
        {
            hurtMinus = 0.5f;
        }
    }

    //擊退
    IEnumerator DeBuff_Knockback()
    {
        // Clearing both the flag and the time stops Update from starting this again. Any time
        // written during the wait is discarded.
        yield return new WaitForSeconds(GM.Knockback_Time);
        GM.Knockback = false;
        GM.Knockback_Time = 0f;
    }

    //拖慢
    IEnumerator DeBuff_Dragging()
    {
        // Drag stays at 100 for a fixed 6 seconds; Dragging_Time only triggers the effect and does
        // not set its length.
        R2D.drag = 100f;
        ParticleSystem.MainModule main = DeBuff_Status[0].main;
        // A particle system's duration can only be changed while it is stopped, hence the
        // isPlaying check.
        if (!DeBuff_Status[0].isPlaying)
        {
            main.duration = 6f;
        }
        DeBuff_Status[0].Play();
        yield return new WaitForSeconds(6f);
        R2D.drag = 0f;
        GM.Dragging_Time = 0f;
        GM.Dragging = false;
    }

    //冰凍
    IEnumerator DeBuff_Freezing()
    {
        // Disabling this component stops Update and FixedUpdate, so there is no movement, jumping,
        // new effect or death check while frozen. The coroutine itself keeps running.
        enabled = false;
        R2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        ParticleSystem.MainModule main = DeBuff_Status[1].main;
        main.startLifetime = GM.Freez_Time;
        DeBuff_Status[1].Play();
        yield return new WaitForSeconds(GM.Freez_Time);
        enabled = true;
        R2D.constraints = RigidbodyConstraints2D.FreezeRotation;
        GM.Freez_Time = 0f;
        GM.Freezing = false;
    }

    //燃燒
    IEnumerator DeBuff_Burning()
    {
        // Ticks at once, then every second for 4 + Burning_Time seconds. Each tick reads Fire_LV
        // anew, so raising it mid-burn raises later ticks.
        InvokeRepeating("Hp_Minus_Loop_Burning", 0f, 1f);
        DeBuff_Status[2].Play();
        yield return new WaitForSeconds(4f + GM.Burning_Time);
        CancelInvoke("Hp_Minus_Loop_Burning");
        yield return new WaitForSeconds(1f);
        GM.Burning_Time = 0f;
        GM.Fire_LV = 0;
        GM.Burning = false;
    }

    void Hp_Minus_Loop_Burning()
    {
        hurt_Obj.HUD_Burning(GM.Fire_LV);
        GM.Player_P.player_HpNow -= GM.Fire_LV;
    }

    //中毒
    IEnumerator DeBuff_Poisoning()
    {
        InvokeRepeating("Hp_Minus_Loop_Poisoning", 0f, 2f);
        DeBuff_Status[3].Play();
        yield return new WaitForSeconds(8f + GM.Poisoning_Time);
        CancelInvoke("Hp_Minus_Loop_Poisoning");
        yield return new WaitForSeconds(2f);
        GM.Poisoning_Time = 0f;
        GM.Poison_LV = 0;
        GM.Poisoning = false;
    }

    void Hp_Minus_Loop_Poisoning()
    {
        // Each 2-second tick removes a share of max HP by level: 2%, 4% or 6%. For example, 500
        // max HP at level 2 loses 20 HP per tick. Other levels deal nothing.
        if (GM.Poison_LV == 1)
        {
            GM.Player_P.player_HpNow -= GM.Player_P.player_HpMax * 0.02f;
            hurt_Obj.HUD_Poisoning(GM.Player_P.player_HpMax * 0.02f);
        }
        else if (GM.Poison_LV == 2)
        {
            GM.Player_P.player_HpNow -= GM.Player_P.player_HpMax * 0.04f;
            hurt_Obj.HUD_Poisoning(GM.Player_P.player_HpMax * 0.04f);
        }
        else if (GM.Poison_LV == 3)
        {
            GM.Player_P.player_HpNow -= GM.Player_P.player_HpMax * 0.06f;
            hurt_Obj.HUD_Poisoning(GM.Player_P.player_HpMax * 0.06f);
        }
    }

    //流血
    IEnumerator DeBuff_Bleeding()
    {
        // The first tick comes after 0.5 s, then one every 0.25 s until 2 + Bleeding_Time seconds.
        // Each tick takes Bleeding_LV HP; with no extra time that is six or seven ticks.
        InvokeRepeating("Hp_Minus_Loop_Bleeding", 0.5f, 0.25f);
        ParticleSystem.MainModule main = DeBuff_Status[4].main;
        if (!DeBuff_Status[4].isPlaying)
        {
            main.duration = 2f + GM.Bleeding_Time;
        }
        DeBuff_Status[4].Play();
        yield return new WaitForSeconds(2f + GM.Bleeding_Time);
        CancelInvoke("Hp_Minus_Loop_Bleeding");
        GM.Bleeding_Time = 0f;
        GM.Bleeding_LV = 0;
        GM.Bleeding = false;
    }

    void Hp_Minus_Loop_Bleeding()
    {
        GM.Player_P.player_HpNow -= GM.Bleeding_LV;
        hurt_Obj.HUD_Bleeding(GM.Bleeding_LV);
    }

    void Update()
    {
        // Setting the running flag before starting the coroutine keeps the next frame from
        // starting a second one.
        if (!GM.No_Knockback && !GM.Knockback && GM.Knockback_Time != 0f)
        {
            GM.Knockback = true;
            StartCoroutine(DeBuff_Knockback());
        }
        if (!GM.No_Dragging && !GM.Dragging && GM.Dragging_Time != 0f)
        {
            GM.Dragging = true;
            StartCoroutine(DeBuff_Dragging());
        }
        if (!GM.No_Freezing && !GM.Freezing && GM.Freez_Time != 0f)
        {
            GM.Freezing = true;
            StartCoroutine(DeBuff_Freezing());
        }
        if (!GM.No_Burning && !GM.Burning && GM.Fire_LV != 0)
        {
            GM.Burning = true;
            StartCoroutine(DeBuff_Burning());
        }
        if (!GM.No_Poisoning && !GM.Poisoning && GM.Poison_LV != 0)
        {
            GM.Poisoning = true;
            StartCoroutine(DeBuff_Poisoning());
        }
        if (!GM.No_Bleeding && !GM.Bleeding && GM.Bleeding_LV != 0)
        {
            GM.Bleeding = true;
            StartCoroutine(DeBuff_Bleeding());
        }
        HpToZeroToDie();
        // A jump press on a frame that ran no fixed step is kept for the next step.
        if (fixedFrame != Time.frameCount && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Keypad0) || Input.GetButtonDown("A")))
        {
            jumpPress = true;
        }
    }

    //四方向射線
    void Ray_one()
    {
        hit_D = Physics2D.Raycast(transform.position, Vector2.down, rayLength, hit_Layer);
        hit_U = Physics2D.Raycast(transform.position, Vector2.up, rayLength, hit_Layer);
        hit_R = Physics2D.Raycast(transform.position, Vector2.right, rayLength, hit_Layer);
        hit_L = Physics2D.Raycast(transform.position, Vector2.left, rayLength, hit_Layer);
        Debug.DrawRay(transform.position, Vector2.down * rayLength, Color.red);
        Debug.DrawRay(transform.position, Vector2.up * rayLength, Color.blue);
        Debug.DrawRay(transform.position, Vector2.right * rayLength, Color.green);
        Debug.DrawRay(transform.position, Vector2.left * rayLength, Color.yellow);
    }

    void FixedUpdate()
    {
        Ray_one();
        //斜坡上抵消重力
        if (hit_D.collider != null && hit_D.normal.x != 0f)
        {
            // n(g·n) − g is minus the part of gravity along the surface, so this force removes the
            // pull down the slope. A normal with zero x is flat ground and is skipped. Because it
            // is applied as a force, it cancels exactly only when mass times gravity scale is 1.
            R2D.AddForce(hit_D.normal * Vector2.Dot(Physics2D.gravity, hit_D.normal) - Physics2D.gravity);
        }
        // h is the smoothed axis and drives movement and facing. v is unsmoothed, and squat only
        // reacts when it is exactly -1 or 0.
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxisRaw("Vertical");
        if (h != 0f)
        {
            GM.Moving = true;
        }
        else
        {
            GM.Moving = false;
        }
        anim.SetFloat("Speed", Mathf.Abs(h));
        // Three linecasts from the pivot to groundCheck, one per layer. Standing on an enemy or on
        // a floor also counts as landed.
        grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
        enemiesunder = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Enemies"));
        InFloor = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Floor"));
        if (grounded || InFloor || enemiesunder)
        {
            HangTime = 0f;
        }
        else
        {
            HangTime += Time.deltaTime;
        }

        //跳躍
        // The frame's first fixed step takes the press; a press from a frame with no step waits in jumpPress.
        bool jumpDown = jumpPress || fixedFrame != Time.frameCount && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Keypad0) || Input.GetButtonDown("A"));
        jumpPress = false;
        fixedFrame = Time.frameCount;
        // Jumping from ground needs HangTime at 0, while enemies or floor underfoot allow a jump
        // directly. Because jump is public, a true value set elsewhere also fires here without a
        // ground check; it is cleared after one use.
        if (jumpDown && grounded && HangTime == 0f)
        {
            jump = true;
        }
        else if (jumpDown && enemiesunder)
        {
            jump = true;
        }
        else if (jumpDown && InFloor)
        {
            jump = true;
        }
        if (jump)
        {
            anim.SetBool("Jump", true);
            SEAudioSource.clip = jumpClips[0];
            SEAudioSource.Play();
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, GM.Player_P.player_Jump + GM.Buff_Jump + GM.temp_Jump));
            jump = false;
        }

        //蹲下
        if (HangTime == 0f)
        {
            anim.SetBool("Jump", false);
            if (v == -1f)
            {
                anim.SetBool("Squat", true);
                anim.SetBool("Standing", false);
                squat = true;
                atk_mod.localPosition = new Vector2(1.2f, -1.2f);
            }
            if (v == 0f)
            {
                anim.SetBool("Squat", false);
                anim.SetBool("Standing", true);
                squat = false;
                atk_mod.localPosition = new Vector2(1f, 0f);
            }
        }
        else
        {
            anim.SetBool("Jump", true);
        }

        //移動
        if (!squat)
        {
            // Force is added only while speed in the input direction is below the cap (base + buff
            // + temp), and speed is then clamped to the cap. With cap 5, velocity 5 and h = 1, 5
            // is not below 5, so no force is added. With h = -1 the product is -5, so reversing
            // always gets force.
            if (h * GetComponent<Rigidbody2D>().velocity.x < GM.Player_P.player_Move_Speed + GM.Buff_Move_Speed + GM.temp_Move_Speed)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.right * h * (GM.Player_P.player_Move_Force + GM.Buff_Move_Force + GM.temp_Move_Force));
            }
            if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > GM.Player_P.player_Move_Speed + GM.Buff_Move_Speed + GM.temp_Move_Speed)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(GetComponent<Rigidbody2D>().velocity.x) * (GM.Player_P.player_Move_Speed + GM.Buff_Move_Speed + GM.temp_Move_Speed), GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        else
        {
            // Squatting uses a 0.02 cap instead, so the player barely creeps.
            if (h * GetComponent<Rigidbody2D>().velocity.x < 0.02f)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.right * h * (GM.Player_P.player_Move_Force + GM.Buff_Move_Force + GM.temp_Move_Force));
            }
            if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > 0.02f)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(GetComponent<Rigidbody2D>().velocity.x) * 0.02f, GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        if (h > 0f && !facingRight)
        {
            Flip();
        }
        else if (h < 0f && facingRight)
        {
            Flip();
        }
    }

    public IEnumerator DieAinm()
    {
        stage_music.GetComponent<UI_music>().GSuse_AudioToClos(music_audio);
        yield return new WaitForSeconds(1f);
        UI_M.GamePaused = true;
        UI_M.Game_Status = UIManager.G_Status.Lose;
        UI_M.UiObject[13].SetActive(true);
        UI_M.UI_Status();
        if (GM.Player_P.DeathCount >= 1)
        {
            L_UI.Message_Player_Lose();
        }
    }

    /// <summary>
    /// Runs each frame from Update. Disabling this component stops further calls, so DeathCount
    /// rises once per death. The Die check keeps the death sound from repeating. The lose sequence
    /// is skipped if the stage is already won.
    /// </summary>
    void HpToZeroToDie()
    {
        if (GM.Player_P.player_HpNow <= 0f)
        {
            GM.Player_P.DeathCount++;
            if (!anim.GetBool("Die"))
            {
                SEAudioSource.clip = deathClips;
                SEAudioSource.Play();
            }
            anim.SetBool("Die", true);
            GetComponent<PlayerControl>().enabled = false;
            R2D.drag = 0f;
            GetComponentInChildren<PlayerAttackMOD>().enabled = false;
            EventSystem.current.SetSelectedGameObject(null);
            if (UI_M.Game_Status != UIManager.G_Status.Win)
            {
                StartCoroutine(DieAinm());
            }
        }
    }

    public void TakeDamage(float enemy_ATK_f)
    {
        // Hits within repeatDamagePeriod of the last accepted one, or after death, are ignored. At
        // level 20 a 50-point hit costs 40 HP, and any other hit in the next second does nothing.
        if (Time.time > lastHitTime + repeatDamagePeriod && GM.Player_P.player_HpNow > 0f)
        {
            GM.Player_P.player_HpNow -= enemy_ATK_f * hurtMinus;
            lastHitTime = Time.time;
        }
    }

    void Flip()
    {
        // facingRight must match the sign of the body's x scale. The hurt and heal canvases are
        // flipped alongside it, and two calls restore everything.
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1f;
        transform.localScale = theScale;
        Vector2 healScale = heal_Obj.transform.localScale;
        healScale.x *= -1f;
        heal_Obj.transform.localScale = healScale;
        Vector2 hurtScale = hurt_Obj.transform.localScale;
        hurtScale.x *= -1f;
        hurt_Obj.transform.localScale = hurtScale;
    }

    public void ColorPart(GameObject obj)
    {
        // Every child sprite turns dark grey first. The two Specify_Color renderers are painted
        // red afterwards, so they override the grey even if they are among the children.
        foreach (SpriteRenderer sr in obj.GetComponentsInChildren<SpriteRenderer>())
        {
            sr.color = new Color32(51, 51, 51, 255);
        }
        Specify_Color[0].color = new Color(1f, 0f, 0f, 1f);
        Specify_Color[1].color = new Color(1f, 0f, 0f, 1f);
    }

    public IEnumerator Taunt()
    {
        if (Random.Range(0f, 100f) > tauntProbability)
        {
            yield return new WaitForSeconds(tauntDelay);
            // The clip plays only if the source is silent after the delay, so a taunt never cuts
            // off another sound.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                tauntIndex = TauntRandom();
                GetComponent<AudioSource>().clip = taunts[tauntIndex];
                GetComponent<AudioSource>().Play();
            }
        }
    }

    int TauntRandom()
    {
        // Rerolls until the index differs from the last taunt when there are two or more clips;
        // with one clip it returns 0. The caller needs at least one clip.
        int i = Random.Range(0, taunts.Length);
        if (i == tauntIndex && taunts.Length > 1)
        {
            return TauntRandom();
        }
        return i;
    }
}
