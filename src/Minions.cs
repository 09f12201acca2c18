/*
 * Drives one minion as a Unity component. Trigger callbacks fill AttackList and HealList and
 * switch the three mode flags attacking, healing and moving. Update works out HP_heal, clamps HP_f
 * and starts a debuff coroutine whenever that debuff's trigger value is nonzero, the minion is not
 * immune and the debuff is not already running. FixedUpdate tilts the body to slopes with four
 * raycasts and sets velocity and animator parameters from the mode flags. It also calls Death once
 * when HP_f reaches 0. Awake must cache bodyren, anim and R2D before Start and the other callbacks
 * use them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Minions : MonoBehaviour
{
    #region 定義屬性表符

    /// <summary>
    /// Bounds for the random torque applied in Death, so a dying minion spins at anywhere from -100
    /// to 100.
    /// </summary>
    private float deathSpinMin = -100f;
    private float deathSpinMax = 100f;
    /// <summary>
    /// Within this class only None is tested: FixedUpdate skips wall checks, movement and attack
    /// handling when AtkType is None.
    /// </summary>
    public enum Attack_Status
    {
        None,           //無
        Melee,          //近戰
        Ranged,         //遠程
        Ranged_S_P,     //遠程，延展
        Ranged_R2D,     //遠程，物理
        Heal,           //治療
        Heal_Melee,     //治療，近戰
        Heal_Ranged,        //治療，遠程
        Heal_Ranged_S_P,    //治療，遠程，延展
        Heal_Ranged_R2D     //治療，遠程，物件
    }
    /// <summary>
    /// The debuff tick methods send damage numbers to hurt_Obj, and Flip mirrors both canvases.
    /// </summary>
    public hurt_Canvas hurt_Obj;
    public heal_Canvas heal_Obj;
    /// <summary>
    /// Must hold at least five systems, because the debuff coroutines index 0 through 4 directly.
    /// </summary>
    public ParticleSystem[] DeBuff_Status;    //0:緩速,1:凍結,2:燃燒,3:中毒,4:流血
    /// <summary>
    /// Swapped onto bodyren by FixedUpdate once HP_f drops to 1 or below while still alive.
    /// </summary>
    public Sprite damagedMinions;               // 提示Hp過低的畫面
    /// <summary>
    /// When assigned, Death hides every child renderer and shows only this sprite on bodyren.
    /// </summary>
    public Sprite deadMinions;                  // 提示Minions死去的畫面
    public AudioClip attackClips;           // 攻擊音效
    public AudioClip moveClips;             // 移動的音效
    public AudioClip deathClips;            // 死亡音效
    /// <summary>
    /// Spawned by Death only for NO_int 1 with LV_int of at least 1, and the prefab must carry a
    /// SlimeFly component.
    /// </summary>
    public GameObject LootItem;             // 掉落到的道具prefab
    /// <summary>
    /// Taken from the second child (index 1) in Awake, so the prefab needs at least two children.
    /// </summary>
    private SpriteRenderer bodyren;         // SpriteRenderer元件
    /// <summary>
    /// FixedUpdate tests this point for "Wall" colliders each physics step and flips the minion on
    /// a hit.
    /// </summary>
    public Transform frontCheck;            // 前方圓圈檢查點

    private AudioSource local_SE;           // 聲音源
    private Rigidbody2D R2D;                // 剛體元件
    private Animator anim;                  // 動畫器元件
    //Minions狀態
    public int NO_int;                      //Minions編號
    /// <summary>
    /// Chooses the animator "Lv" value in Start, and also sets how many seconds of freeze immunity
    /// follow a freeze.
    /// </summary>
    public int LV_int;                      //Minions等級

    //Minions數值
    public float HP_f;              //血量
    /// <summary>
    /// HP_f starts at this value in Start and is clamped back down to it in Update.
    /// </summary>
    public float HP_Max;             //最大血量
    /// <summary>
    /// Recomputed every Update as HP_Max - HP_f. Other minions read it in OnTriggerStay2D, and 0
    /// means this one needs no healing.
    /// </summary>
    public float HP_heal;           //醫療傷口
    public float MP_f;              //水晶量
    public float MP_Max;            //最大水晶量
    /// <summary>
    /// Scaled by 0.75 while bleeding and restored from temp_HEAL_f afterwards.
    /// </summary>
    public float HEAL_f;          //被治療量
    public float MOVE_f;         //移動速度
    public float ATK_f;         //攻擊力
    /// <summary>
    /// Cooldown in seconds that FixedUpdate compares with time_f while attacking or healing.
    /// </summary>
    public float ATK_Speed_f;           //攻擊速度
    public float ATK_Force_f;        //攻擊力道
    /// <summary>
    /// Holds the pre-bleeding HEAL_f so DeBuff_Bleeding can restore it when the effect ends.
    /// </summary>
    private float temp_HEAL_f;          //臨時存值
    private float temp_ATK_f;           //臨時存值

    /// <summary>
    /// Any value other than None enables the movement and combat logic in FixedUpdate.
    /// </summary>
    public Attack_Status AtkType;     // 型態
    /// <summary>
    /// When true, an attacking minion keeps walking at MOVE_f instead of stopping.
    /// </summary>
    public bool Move_Attack;    //移動攻擊
    public bool Zone_Attack;    //區域攻擊
    public bool Zone_Heal;      //區域治療

    /// <summary>
    /// Each No_ flag stops Update from starting the matching debuff coroutine. Death sets all of
    /// them, and DeBuff_Freezing sets No_Freezing for a short time.
    /// </summary>
    public bool No_Confused;    //免疫眩暈
    public bool No_Knockback;   //免疫擊飛
    public bool No_Dragging;    //免疫緩速
    public bool No_Freezing;    //免疫凍結
    public bool No_Burning;     //免疫燃燒
    public bool No_Poisoning;   //免疫中毒
    public bool No_Bleeding;    //免疫流血
    //狀態持續時間
    public float Knockback_Time;    //擊飛
    /// <summary>
    /// Acts only as a trigger: DeBuff_Dragging always lasts a fixed 6 seconds, whatever this value
    /// is.
    /// </summary>
    public float Dragging_Time;     //緩速
    public float Freez_Time;        //凍結
    [HideInInspector]
    public float Burning_Time;      //燃燒
    [HideInInspector]
    public float Poisoning_Time;    //中毒
    [HideInInspector]
    public float Bleeding_Time;     //流血

    //狀態等級
    public int Fire_LV; //燃燒
    /// <summary>
    /// Selects the poison tick size: 1 takes 2%, 2 takes 4% and 3 or more takes 6% of HP_Max.
    /// </summary>
    public int Poison_LV;//中毒
    /// <summary>
    /// HP lost on each bleed tick, and a nonzero value starts bleeding.
    /// </summary>
    public int Bleeding_LV;//流血

    //進程倒數用
    public bool moving = true;
    /// <summary>
    /// Update sets each of these to true when it starts the coroutine, and the coroutine sets it
    /// back to false at the end, so one debuff never runs twice at once.
    /// </summary>
    public bool Knockback;
    public bool Dragging;
    public bool Freezing;
    public bool Burning;
    public bool Poisoning;
    public bool Bleeding;
    // 是否會安裝戰鬥狀態,停止移動
    public bool attacking;
    // 是否會安裝治療狀態 停止移動
    public bool healing;
    // 死亡狀態
    public bool dead;
    /// <summary>
    /// Toggled by every Flip call.
    /// </summary>
    [HideInInspector]
    public bool SEEK_left;//左方有敵人
    // 治療目標
    public GameObject Target_Heal;
    // 攻擊目標
    public GameObject Target_Attack;
    // 治療名單與仇恨名單
    public List<GameObject> HealList = new List<GameObject>();
    public List<GameObject> AttackList = new List<GameObject>();

    #region 普攻所用變數

    //計算出隨機下降到幾號道具
    int Random_i;

    /// <summary>
    /// Grows in Update and is reset in FixedUpdate each time it passes ATK_Speed_f.
    /// </summary>
    float time_f;//用於檢查你在那個時間
    /// <summary>
    /// Wander timers used only by the NO_int 12 idle routine in FixedUpdate.
    /// </summary>
    float move_time;//移動時間
    float idle_time;//閒置時間
    float Random_Move;//移動到隨機時間
    float Random_Flip;//跟隨機反轉
    #endregion

    #region 斜面移動所用變數

    // 射線長度,太短會碰不到斜坡,太長會太早碰到
    [Tooltip("射線長度,太短會碰不到斜坡,太長會太早碰到"), Range(0f, 5f)]
    public float rayLength = 0.5f;

    // 設定射線能作用的物理圖層
    [Tooltip("設定射線能作用的物理圖層")]
    public LayerMask hit_Layer;

    private float SlopeAngle_L;
    private float SlopeAngle_R;
    private float SlopeAngle_U;
    private float SlopeAngle_D;
    private Vector3 Slope_L;
    private Vector3 Slope_R;
    private Vector3 Slope_U;
    private Vector3 Slope_D;
    /// <summary>
    /// Kept as fields because Snap_Ground reads hit_U and hit_D left by the latest Ray_one, so
    /// Ray_one must run first in each FixedUpdate.
    /// </summary>
    private RaycastHit2D hit_U;
    private RaycastHit2D hit_D;
    private RaycastHit2D hit_L;
    private RaycastHit2D hit_R;
    #endregion

    #endregion

    /// <summary>
    /// Releases all constraints, sets gravityScale to 10 and clears drag, which is the same physics
    /// state Death leaves behind.
    /// </summary>
    private void OnDisable()
    {
        // 爆炸後技能失效,將剛體進行設定
        R2D.constraints = 0;
        R2D.gravityScale = 10f;
        R2D.drag = 0f;
    }

    /// <summary>
    /// Caches components here so Start and the trigger callbacks can use them.
    /// </summary>
    private void Awake()
    {
        bodyren = transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>();
        //取用此物件的動畫元件
        anim = GetComponent<Animator>();
        R2D = GetComponent<Rigidbody2D>();
        // Initial wander time for the NO_int 12 idle routine, between 5 and 10 seconds.
        Random_Move = Random.Range(5f, 10f);
    }

    private void Start()
    {
        //將數值設定為最大
        HP_f = HP_Max;
        MP_f = MP_Max;
        // LV_int of 1 or below leaves the animator "Lv" untouched, 2 sets it to 2, and any value
        // of 3 or more sets it to 3.
        if (LV_int == 2)
        {
            anim.SetInteger("Lv", 2);
        }
        else if (LV_int >= 3)
        {
            anim.SetInteger("Lv", 3);
        }
        //顏色區域
        ColorPart();
        //計算出隨機下降到幾號道具
        Random_i = Random.Range(25, 30);
        // Passes if either clip is assigned, but only NO_int 7 plays anything, and it plays
        // moveClips, which may be null when only attackClips is set.
        if (attackClips != null || moveClips != null)
        {
            if (NO_int == 7)
            {
                AudioManager.Singleton.LocalPlayAudio(moveClips, Random_i);
            }

        }
    }

  private void OnTriggerEnter2D(Collider2D col)
    {
        //檢查有無碰到邊界
        /*************敵人判斷區域***********/
        if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Obstacle_E" || col.gameObject.tag == "Enemy")
        {
            attacking = true;
            moving = false;
            healing = false;
            //將碰撞到的東西加入到仇恨名單
            GameObject t = col.transform.gameObject;
            if (!AttackList.Contains(t))
            {
                AttackList.Add(t);
                // Uses AttackList[0] rather than the new object, so the first enemy to enter stays
                // the target.
                Target_Attack = AttackList[0];
            }
        }

        /*************友軍判斷區域***********/
        //檢查有無Debuff
        if (col.gameObject.tag == "M_Status")
        {
            //判斷,如果團隊 是 火燒 就生效
            //檢查是隊友
            if (col.gameObject.transform.root.tag == "Minions" && col.gameObject.transform.root.GetComponent<Minions>().Burning)
            {
                Fire_LV = col.gameObject.transform.root.GetComponent<Minions>().Fire_LV;                
            }
            if (col.gameObject.transform.root.tag == "Player" && GameManager.instance.Burning)
            {
                Fire_LV = GameManager.instance.Fire_LV;                
            }
        }       
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // No targeting happens at all while the minion is knocked back or frozen.
        if (!Knockback && !Freezing)
        {//檢查有無碰到邊界
            //檢查有無碰到邊界
            if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Obstacle_E" || col.gameObject.tag == "Enemy")
            {
                //將碰撞到的東西加入到仇恨名單
                GameObject t = col.transform.gameObject;
                if (!AttackList.Contains(t))
                {
                    AttackList.Add(t);//加入到仇恨名單
                    Target_Attack = AttackList[0];//將名單第一個加入到攻擊目標
                }
                if (AttackList.Count > 0)
                {
                    // Unity's overloaded null check treats a destroyed first entry as null, so the
                    // target falls back to the object currently in contact.
                    if (AttackList[0] != null)
                    {
                        //優先攻擊列表第一位敵人
                        Target_Attack = AttackList[0];
                    }
                    else
                    {
                        Target_Attack = col.transform.gameObject;
                    }
                }
                else
                {
                    Target_Attack = col.transform.gameObject;
                }
                //開啟攻擊狀態
                moving = false;
                healing = false;
                attacking = true;
            }
            else if (col.gameObject.tag == "Minions" || col.gameObject.tag == "Obstacle_M")
            {
                var t = col.transform.gameObject;

                //檢查被治療量是否為0,
                if (col.GetComponent<Minions>().HP_heal != 0)
                {
                    //如果沒有被加入過
                    if (!HealList.Contains(t))
                    {
                        HealList.Add(t);//加入到優先治療名單
                        Target_Heal = HealList[0];//將名單第一個加入到治療目標                    
                        //優先治療列表第一位
                        if (HealList.Count > 0)
                        {
                            Target_Heal = HealList[0];
                        }
                        else
                        {
                            Target_Heal = col.transform.gameObject;
                        }
                    }
                    //停止移動開啟治療狀態
                    moving = false;
                    healing = true;
                    attacking = false;
                }
                else
                {
                    //如果治療表存在物件
                    if (HealList.Count > 0)
                    {
                        //移除名單中的此物件,治療名單第一位
                        HealList.Remove(t);
                        if (HealList.Count > 0) { Target_Heal = HealList[0]; }
                    }
                    else if (Target_Attack == null)
                    {
                        //未偵測到治療目標//如果攻擊目標為null,解除攻擊目標
                        Target_Attack = null;
                        //開啟移動//關閉治療//關閉攻擊
                        moving = true;
                        healing = false;
                        attacking = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaving a non-target enemy changes nothing. If the current target leaves, the whole list is
    /// cleared instead of just that entry, and the minion goes back to moving.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        //檢查有無碰到邊界
        if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Obstacle_E" || col.gameObject.tag == "Enemy")
        {
            if (AttackList.Count > 0)
            {
                if (col.transform.gameObject == Target_Attack && AttackList.Contains(Target_Attack))
                {
                    //離開仇恨
                    AttackList.Clear();
                    // This is always true right after Clear, so the reset always runs.
                    if (AttackList.Count == 0)
                    {
                        //如果攻擊目標為null,解除攻擊目標
                        Target_Attack = null;
                        //開啟移動//關閉治療//關閉攻擊
                        moving = true;
                        healing = false;
                        attacking = false;
                    }

                }
            }
            else
            {
                //如果攻擊目標為null,解除攻擊目標
                Target_Attack = null;
                //開啟移動//關閉治療//關閉攻擊
                moving = true;
                healing = false;
                attacking = false;
                AttackList.Clear();
            }
        }
        else if(col.gameObject.tag == "Minions" || col.gameObject.tag == "Obstacle_M")
        {
            // Mirrors the enemy case for allies: the heal list is dropped only when the current
            // heal target leaves.
            if (HealList.Count > 0)
            {
                if (col.transform.gameObject == Target_Heal && HealList.Contains(Target_Heal))
                {
                    //離開仇恨
                    HealList.Clear();
                    if (HealList.Count == 0)
                    {
                        //如果治療目標為null,解除治療目標
                        Target_Heal = null;
                        //開啟移動//關閉治療//關閉攻擊
                        moving = true;
                        healing = false;
                        attacking = false;
                    }
                }
            }
            else
            {
                //如果治療目標為null,解除治療目標
                Target_Heal = null;
                //開啟移動//關閉治療//關閉攻擊
                moving = true;
                healing = false;
                attacking = false;
                HealList.Clear();
            }
        }
    }

    //Debuff時間消耗//拋飛
    IEnumerator DeBuff_Knockback()
    {
        Knockback_Color();
        yield return new WaitForSeconds(Knockback_Time);
        moving = true;
        Knockback_Time = 0;
        Knockback = false;
        Knockback_Color();
    }
    /// <summary>
    /// Applies grey 100 while Knockback is true, otherwise the base 51 tint that ColorPart also
    /// uses. Callers must set the flag before calling.
    /// </summary>
    private void Knockback_Color()
    {
        foreach (SpriteRenderer spriteRenderer in bodyren.GetComponentsInChildren<SpriteRenderer>())
        {
            if (Knockback)
            {
                // Colors every SpriteRenderer under bodyren, including bodyren itself.
                spriteRenderer.color = new Color32(100, 100, 100, 255);
            }
            else
            {
                spriteRenderer.color = new Color32(51, 51, 51, 255);
            }
        }
    }

    //Debuff時間消耗//緩速
    IEnumerator DeBuff_Dragging()
    {
        // A drag of 100 slows the body sharply for the fixed 6 seconds.
        R2D.drag = 100;
        var temp = DeBuff_Status[0].main;
        // Unity rejects changing a particle system's duration while it plays, so the duration is
        // set only when the system is idle.
        if (!DeBuff_Status[0].isPlaying)
        {
            temp.duration = 6;
        }
        DeBuff_Status[0].Play();
        yield return new WaitForSeconds(6);
        R2D.drag = 0;
        Dragging_Time = 0;
        Dragging = false;
    }

    //Debuff時間消耗//凍結
    IEnumerator DeBuff_Freezing()
    {
        // Stops the animator and freezes X position for Freez_Time seconds, and sizes the particle
        // lifetime to match.
        anim.enabled = false;
        R2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        var temp = DeBuff_Status[1].main;
        temp.startLifetime = Freez_Time;
        DeBuff_Status[1].Play();
        yield return new WaitForSeconds(Freez_Time);
        anim.enabled = true;
        R2D.constraints = RigidbodyConstraints2D.FreezeRotation;
        Freez_Time = 0;
        Freezing = false;
        // Grants freeze immunity for LV_int seconds after thawing. For example, LV_int 2 gives 2
        // seconds during which a new Freez_Time is ignored.
        No_Freezing = true;
        moving = true;
        yield return new WaitForSeconds(LV_int);
        No_Freezing = false;
    }
    //Debuff時間消耗//燃燒//每秒-LV
    IEnumerator DeBuff_Burning()
    {
        //按時間進行颳除
        InvokeRepeating(nameof(Hp_Minus_Loop_Burning), 0, 1);
        //開啟特效
        DeBuff_Status[2].Play();
        //時間到的話//取消重複//(基礎時間)
        yield return new WaitForSeconds(4 + Burning_Time);
        CancelInvoke(nameof(Hp_Minus_Loop_Burning));
        //延遲解除異常狀態
        yield return new WaitForSeconds(1);
        Burning_Time = 0;
        Fire_LV = 0;
        Burning = false;

    }
    /// <summary>
    /// Does not clamp HP_f at 0. FixedUpdate calls Death once HP_f is 0 or less.
    /// </summary>
    private void Hp_Minus_Loop_Burning()
    {
        //顯示扣血值
        hurt_Obj.HUD_Burning(Fire_LV);
        //進行扣血
        HP_f -= Fire_LV;
    }
    //Debuff時間消耗//中毒//每兩秒-%傷害
    IEnumerator DeBuff_Poisoning()
    {
        // The pre-poison attack is saved so it can be restored when the effect ends. Example:
        // ATK_f 20 becomes 15 while poisoned, then back to 20.
        temp_ATK_f = ATK_f;
        ATK_f *= 0.75f;
        //按時間進行颳除
        InvokeRepeating(nameof(Hp_Minus_Loop_Poisoning), 0, 2);
        //開啟特效
        DeBuff_Status[3].Play();
        //時間到的話//取消重複//(基礎時間)
        yield return new WaitForSeconds(8 + Poisoning_Time);
        CancelInvoke(nameof(Hp_Minus_Loop_Poisoning));
        //延遲解除異常狀態
        yield return new WaitForSeconds(2);

        Poisoning_Time = 0;
        Poison_LV = 0;
        Poisoning = false;
        ATK_f = temp_ATK_f;
    }
    /// <summary>
    /// Damage scales with HP_Max rather than current HP. For example, HP_Max 200 at Poison_LV 2
    /// loses 8 HP per tick. A level of 0 or below does nothing.
    /// </summary>
    private void Hp_Minus_Loop_Poisoning()
    {
        if (Poison_LV == 1)
        {
            //顯示扣血值
            hurt_Obj.HUD_Poisoning(HP_Max * 0.02f);
            //進行扣血
            HP_f -= (HP_Max * 0.02f);
        }
        else if (Poison_LV == 2)
        {
            //顯示扣血值
            hurt_Obj.HUD_Poisoning(HP_Max * 0.04f);
            //進行扣血
            HP_f -= (HP_Max * 0.04f);
        }
        else if (Poison_LV >= 3)
        {
            //顯示扣血值
            hurt_Obj.HUD_Poisoning(HP_Max * 0.06f);
            //進行扣血
            HP_f -= (HP_Max * 0.06f);
        }
    }
    //Debuff時間消耗//流血//每0.25秒-LV
    IEnumerator DeBuff_Bleeding()
    {
        temp_HEAL_f = HEAL_f;
        HEAL_f *= 0.75f;
        //按時間進行颳除
        InvokeRepeating(nameof(Hp_Minus_Loop_Bleeding), 0.5f, 0.25f);
        var temp = DeBuff_Status[4].main;
        if (!DeBuff_Status[4].isPlaying)
        {
            temp.duration = 2 + Bleeding_Time;//將特效時間延長
        }
        DeBuff_Status[4].Play();
        //時間到的話//取消重複//(基礎時間)
        yield return new WaitForSeconds(2 + Bleeding_Time);
        CancelInvoke(nameof(Hp_Minus_Loop_Bleeding));
        //解除異常狀態
        Bleeding_Time = 0;
        Bleeding_LV = 0;
        Bleeding = false;
        HEAL_f = temp_HEAL_f;
    }
    /// <summary>
    /// Like burning, this subtracts a flat Bleeding_LV per tick with no floor at 0.
    /// </summary>
    private void Hp_Minus_Loop_Bleeding()
    {
        //顯示扣血值
        hurt_Obj.HUD_Bleeding(Bleeding_LV);
        //進行扣血
        HP_f -= Bleeding_LV;
    }

    private void Update()
    {
        time_f += Time.deltaTime;
        // Computed before the clamp below. For example, HP_Max 100 and HP_f 110 give HP_heal -10
        // for that frame.
        HP_heal = HP_Max - HP_f;
        //檢查
        if (HP_f > HP_Max)
        {
            HP_f = HP_Max;
        }
        #region 異常狀態判斷區
        //狀態擊飛開關
        if (!No_Knockback && !Knockback)
        {
            // Each block follows the same pattern: not immune, not already running, trigger value
            // nonzero, then set the flag and start the coroutine.
            if (Knockback_Time != 0)
            {
                Knockback = true;
                StartCoroutine(DeBuff_Knockback());
            }
        }
        //狀態緩速開關
        if (!No_Dragging && !Dragging)
        {
            if (Dragging_Time != 0)
            {
                Dragging = true;
                StartCoroutine(DeBuff_Dragging());
            }
        }
        //狀態凍結開關
        if (!No_Freezing && !Freezing)
        {
            if (Freez_Time != 0)
            {
                Freezing = true;
                StartCoroutine(DeBuff_Freezing());
            }
        }
        //狀態燃燒開關
        if (!No_Burning && !Burning)
        {
            if (Fire_LV != 0)
            {
                Burning = true;
                StartCoroutine(DeBuff_Burning());
            }
        }
        //狀態中毒開關
        if (!No_Poisoning && !Poisoning)
        {
            if (Poison_LV != 0)
            {
                Poisoning = true;
                StartCoroutine(DeBuff_Poisoning());
            }
        }
        //狀態流血開關
        if (!No_Bleeding && !Bleeding)
        {
            if (Bleeding_LV != 0)
            {
                Bleeding = true;
                StartCoroutine(DeBuff_Bleeding());
            }
        }
        #endregion
    }

    #region 計算不同斜面進行相對應的轉向與增減速度
    /// <summary>
    /// Casts four rays of rayLength from the pivot and turns transform.up toward a surface normal
    /// by at most 0.15 radians per call. The maxMagnitudeDelta of 0 keeps the vector's length.
    /// </summary>
    void Ray_one()
    {
        //產生射線，raycast
        hit_D = Physics2D.Raycast(transform.position, Vector2.down, rayLength, hit_Layer);
        SlopeAngle_D = Vector2.Angle(hit_D.normal, Vector2.up);//檢查下方
        hit_U = Physics2D.Raycast(transform.position, Vector2.up, rayLength, hit_Layer);
        SlopeAngle_U = Vector2.Angle(hit_U.normal, Vector2.down);//檢查上方
        hit_R = Physics2D.Raycast(transform.position, Vector2.right, rayLength, hit_Layer);
        SlopeAngle_R = Vector2.Angle(hit_R.normal, Vector2.left);//檢查右方
        hit_L = Physics2D.Raycast(transform.position, Vector2.left, rayLength, hit_Layer);
        SlopeAngle_L = Vector2.Angle(hit_L.normal, Vector2.right);//檢查左方
        //射線反應
        Debug.DrawRay(transform.position, Vector2.down * rayLength, Color.red);//下方
        Debug.DrawRay(transform.position, Vector2.up * rayLength, Color.blue);//上方
        Debug.DrawRay(transform.position, Vector2.right * rayLength, Color.green);//右方
        Debug.DrawRay(transform.position, Vector2.left * rayLength, Color.yellow);//左方
                                                                                  //是否為左方斜坡
        if (hit_L.collider != null && hit_R.collider == null && hit_D.collider != null)
        {
            Slope_L = Vector3.RotateTowards(transform.up, hit_L.normal, 0.15f, 0.0f);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_L);
        }
        //是否為右方斜坡
        else if (hit_L.collider == null && hit_R.collider != null && hit_D.collider != null)
        {
            Slope_R = Vector3.RotateTowards(transform.up, hit_R.normal, 0.15f, 0.0f);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_R);
        }
        //是否為下方地面
        else if (hit_L.collider == null && hit_R.collider == null && hit_D.collider != null)
        {
            Slope_D = Vector3.RotateTowards(transform.up, hit_D.normal, 0.15f, 0.0f);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_D);
        }
        //三方都碰到,依下方地面修正
        else if (hit_L.collider != null && hit_R.collider != null && hit_D.collider != null)
        {
            Slope_D = Vector3.RotateTowards(transform.up, hit_D.normal, 0.15f, 90);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_D);
        }
    }
    /// <summary>
    /// Only runs when gravityScale is 0. It nudges the body down 0.1 when the down ray misses and
    /// up 0.1 when it hits, so the pivot hovers near rayLength above the ground.
    /// </summary>
    void Snap_Ground()
    {
        //如果什麼都沒碰到
        if (hit_U.collider == null && hit_D.collider == null)
        {
            //往下修正
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.1f);
        }
        //如果沒有碰到上方,碰到下方,則
        else if (hit_U.collider == null && hit_D.collider != null && Mathf.Round(hit_D.distance) < 4)
        {
            //往上一點點
        transform.position = new Vector2(transform.position.x, transform.position.y + 0.1f);
        }
    }

    #endregion
    private void FixedUpdate()
    {
        #region 計算不同斜面
        // Ray_one runs first because Snap_Ground depends on the hits it refreshes.
        Ray_one();
        //如果重力為零,進行修正
        if (R2D.gravityScale == 0)
        {
            Snap_Ground();
        }
        #endregion

        //檢查Boshi是否為普攻卡繫
        if (AtkType != Attack_Status.None)
        {

            //檢查前方需要反轉
            foreach (Collider2D col in Physics2D.OverlapPointAll(frontCheck.position, 1))
            {
                if (col.tag == "Wall")
                {
                    Flip();
                    break;
                }
            }
            #region 免疫狀態
            //檢查狀態//如果 沒 有 任 一 異 常 狀 態 時 // 
            if (!Knockback && !Freezing)
            {

                //開啟時間進行計算
                move_time += Time.deltaTime;
                #region 判斷狀態
                if (attacking)
                {//判斷是否為攻擊狀態中移動//冷卻//是否為敵人//
                    // Both branches set the same velocity and animator values. The only difference
                    // is that this one resets time_f, so with ATK_Speed_f 1.5 the timer restarts
                    // about every 1.5 seconds.
                    if (time_f > ATK_Speed_f)//如果
                    {
                        anim.SetBool("Heal", false);
                        //移動狀態中的攻擊敵人
                        if (Move_Attack)
                        {
                            //移動狀態中的攻擊敵人
                            R2D.velocity = new Vector2(transform.localScale.x * MOVE_f, R2D.velocity.y);
                        }
                        else
                        {
                            //非移動狀態中的攻擊敵人
                            R2D.velocity = new Vector2(transform.localScale.x * 0, R2D.velocity.y);
                        }
                        anim.SetFloat("Speed", 0);
                        time_f = 0;
                    }
                    else//否則
                    {
                        anim.SetBool("Heal", false);
                        //移動狀態中的攻擊敵人
                        if (Move_Attack)
                        {
                            //移動狀態中的攻擊敵人
                            R2D.velocity = new Vector2(transform.localScale.x * MOVE_f, R2D.velocity.y);
                        }
                        else
                        {
                            //非移動狀態中的攻擊敵人
                            R2D.velocity = new Vector2(transform.localScale.x * 0, R2D.velocity.y);
                        }
                        anim.SetFloat("Speed", 0);
                    }
                }
                else if (healing)
                {//判斷是否為治療狀態中移動
                    if (time_f > ATK_Speed_f)
                    {
                        anim.SetBool("Attack", false);
                        //治療狀態中停止移動
                        R2D.velocity = new Vector2(transform.localScale.x * 0, R2D.velocity.y);
                        anim.SetFloat("Speed", 0);
                        time_f = 0;
                    }
                    else
                    {
                        anim.SetBool("Attack", false);
                        //治療狀態中停止移動
                        R2D.velocity = new Vector2(transform.localScale.x * 0, R2D.velocity.y);
                        anim.SetFloat("Speed", 0);

                    }
                }
                else if (moving)
                {//判斷是否為移動狀態
                    // NO_int 12 wanders: after walking for Random_Move seconds it stands for 5
                    // seconds, then restarts with a new 5 to 10 second walk and a roughly even
                    // chance to Flip.
                    if(NO_int == 12 && move_time > Random_Move)
                    {
                        anim.SetFloat("Speed", 0);
                        R2D.velocity = new Vector2(transform.localScale.x * 0, R2D.velocity.y);
                        anim.SetBool("Attack", false);
                        anim.SetBool("Heal", false);
                        idle_time += Time.deltaTime;
                        if(idle_time > 5)
                        {
                            R2D.velocity = new Vector2(transform.localScale.x * MOVE_f, R2D.velocity.y);
                            move_time = 0;
                            idle_time = 0;
                            Random_Move = Random.Range(5f, 10f);
                            Random_Flip = Random.Range(0f, 100f);
                            if(Random_Flip > 50)
                            {
                                Flip();
                            }
                        }
                    }
                    else if (anim.GetCurrentAnimatorStateInfo(0).IsTag("hit"))
                    {
                        anim.SetBool("Heal", false);
                        R2D.velocity = new Vector2(transform.localScale.x * 0, R2D.velocity.y);
                        anim.SetFloat("Speed", 0);
                    }
                    else if (anim.GetCurrentAnimatorStateInfo(0).IsTag("healing"))
                    {
                        anim.SetBool("Attack", false);
                        R2D.velocity = new Vector2(transform.localScale.x * 0, R2D.velocity.y);
                        anim.SetFloat("Speed", 0);
                    }
                    else
                    {
                        anim.SetFloat("Speed", MOVE_f);
                        //移動狀態
                        R2D.velocity = new Vector2(transform.localScale.x * MOVE_f, R2D.velocity.y);
                        anim.SetBool("Attack", false);
                        anim.SetBool("Heal", false);
                    }
                }
                #endregion
            }
            else//只要有任一狀態出現時
            {//全部停止
                // Knockback or freeze clears every mode flag, including moving. The debuff
                // coroutines set moving back to true when they end.
                attacking = false;
                anim.SetBool("Attack", false);
                healing = false;
                anim.SetBool("Heal", false);
                moving = false;
                anim.SetFloat("Speed", 0);
            }
            #endregion
        }
        //是否HP過低
        if (HP_f <= 1 && !dead)
        {
            if (damagedMinions != null)
            {
                //角色顯示Hp過低的UI
                bodyren.sprite = damagedMinions;
            }
        }
        if (HP_f <= 0 && !dead)
        {
            Death();
        }

        //死亡後免疫所有狀態
        if (dead)
        {
            // Reapplied on every physics step after death, so new debuff values set on a corpse
            // never start.
            No_Confused = true;
            No_Knockback = true;
            No_Dragging = true;
            No_Freezing = true;
            No_Burning = true;
            No_Poisoning = true;
            No_Bleeding = true;
            R2D.drag = 0;
        }
    }

    // 處置方式
    void Death()
    {
        if (attackClips != null || moveClips != null)
        {
            if (NO_int == 7)
            {
                // Calls AudioManager with a null clip and the same Random_i that Start used for
                // NO_int 7.
                AudioManager.Singleton.LocalPlayAudio(null, Random_i);
            }
        }

        if (NO_int == 12)
        {
            // Only NO_int 12 clears GameManager.instance.SyouMei_One.
            GameManager.instance.SyouMei_One = false;
        }

        if (deadMinions)
        {
            //取消所有身體部件的渲染器,
            foreach (SpriteRenderer Ren in transform.GetComponentsInChildren<SpriteRenderer>())
            {
                Ren.enabled = false;
            }
            //將父物件(死亡檔案檔繪製)
            bodyren.sprite = deadMinions;
            bodyren.enabled = true;
        }
        // Sets the flag on GameManager for every death, regardless of NO_int.
        GameManager.instance.Die_Minions_Bonus = true;
        //死亡狀態
        dead = true;
        //將剛體施加扭轉力道,最小~最大之間的隨機
        R2D.AddTorque(Random.Range(deathSpinMin, deathSpinMax));
        //關閉所有碰撞檔
        foreach (Collider2D col in GetComponents<Collider2D>())
        {
            // Turning colliders into triggers stops solid contact with the world, while trigger
            // callbacks can still fire.
            col.isTrigger = true;
        }
        //開啟死亡聲音
        if (deathClips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(deathClips, NO_int);

        }
        Vector3 Pos = transform.position;
        Pos.y += 0.25f;
        //指定物件
        if (LootItem != null)
        {
            //如果 NPC 編號 NO是1//是//史萊姆//
            //如果 等級 大於等於1
            if (NO_int == 1 && LV_int >= 1)
            {
                //取得物件//保持不旋轉
                GameObject Bear_item = Instantiate(LootItem, transform.position, Quaternion.identity);
                //將數值進行傳遞生成的物件
                Bear_item.GetComponent<SlimeFly>().Local_LV = LV_int;
            }
        }
        
        // Removes all constraints so the torque added above can spin the body, with gravityScale
        // 10 pulling it down.
        R2D.constraints = 0;
        R2D.gravityScale = 10;
        R2D.drag = 0;
        // Hides the third child (index 2), so the prefab needs at least three children.
        transform.GetChild(2).gameObject.SetActive(false);
    }

    //翻轉
    public void Flip()
    {
        Vector3 localScale = transform.localScale;//取得自身的轉向
        localScale.x *= -1;//是否反轉
        transform.localScale = localScale;//將自身物件反轉

        //反轉血條
        Vector2 HP_Scale = heal_Obj.transform.localScale;
        HP_Scale.x *= -1;
        HP_Scale.y *= 1;
        heal_Obj.transform.localScale = HP_Scale;

        //反轉扣血值
        Vector2 AttackHP_Scale = hurt_Obj.transform.localScale;
        AttackHP_Scale.x *= -1;
        AttackHP_Scale.y *= 1;
        hurt_Obj.transform.localScale = AttackHP_Scale;

        //檢查是否SEEK可以反轉,如果 == true,則為左方向,如果 == false,則為右方向
        if (SEEK_left)
        {
            SEEK_left = false;
        }
        else
        {
            SEEK_left = true;
        }
    }
    void ColorPart()
    {
        //身體部件 全部上色
        foreach (var Ren in GetComponentsInChildren<SpriteRenderer>())
        {
            // Applies the base 51 grey tint to every child sprite, the same value Knockback_Color
            // restores after a knockback.
            Ren.color = new Color32(51, 51, 51, 255);
        }
    }
}
