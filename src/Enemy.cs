/*
 * Runs one enemy unit in a 2D Unity scene. Each physics step it casts four rays to tilt toward
 * slopes and, when gravity is off, to nudge itself toward the ground. It then sets velocity and
 * animator parameters from the attacking, healing and moving flags, which the trigger callbacks
 * set as a group while they fill a list of hostile targets and a list of allies with missing
 * health. A status effect starts when a public field such as Knockback_Time, Fire_LV or Poison_LV
 * becomes nonzero: Update starts a coroutine that applies the effect over time and then clears the
 * field and its flag. When health reaches zero, Death awards experience, lets the body spin and
 * fall, and may spawn a grave and loot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Awake and FixedUpdate look up an Animator, a Rigidbody2D and a child "body" with a
/// SpriteRenderer without null checks, so the object must have all three; frontCheck must also be
/// assigned whenever AtkType is not None.
/// </summary>
public class Enemy : MonoBehaviour
{///欲修改骨架，需修改："body", arm_R, Rig_arm_R, wrist_R, eq, arm_L, Rig_arm_L, wrist_L, eq,

    /// <summary>
    /// Fetched from the singletons in Start. ColorPart and Knockback_Color read UI_M, so they
    /// cannot run before Start.
    /// </summary>
    private GameManager GM;
    private UIManager UI_M;
    public hurt_Canvas hurt_Obj;
    public heal_Canvas heal_Obj;
    /// <summary>
    /// Indexed by effect: 0 dragging, 1 freezing, 2 burning, 3 poisoning, 4 bleeding. The array
    /// needs at least five entries before any of these effects can start.
    /// </summary>
    public ParticleSystem[] DeBuff_Status;
    public ParticleSystem FX_Particle;
    private SpriteRenderer hatren, headren, bodyren, eqren_R, eqren_L;
    public Sprite[] EnemyHat, EnemyHead, EnemyBody, EnemyEq_R, EnemyEq_L;
    public Sprite damagedEnemy, deadEnemy;
    public AudioClip attackClips, moveClips, deathClips;
    /// <summary>
    /// Bounds of the random torque that Death applies to make the body spin as it falls.
    /// </summary>
    private float deathSpinMin = -100f, deathSpinMax = 100f;
    /// <summary>
    /// Parallel to GetLootItemProbability. RandomLootItem handles only one to three entries and
    /// does nothing for any other length.
    /// </summary>
    public GameObject[] LootItem;    //only for boss
    /// <summary>
    /// Cumulative thresholds out of 100, not separate chances; see RandomLootItem for a worked
    /// split.
    /// </summary>
    public int[] GetLootItemProbability;    //掉落物品機率
    public GameObject EnemyGrave;   //墓碑用在外部
    public GameObject Pet;
    private AudioSource local_SE;
    [HideInInspector]
    public Rigidbody2D R2D;
    private Animator anim;

    /// <summary>
    /// NO_int equal to 14 selects the shared AudioManager sound path in Start, Death and
    /// Attack_SE_ForAnim.
    /// </summary>
    public int NO_int, LV_int = 1;
    /// <summary>
    /// HP_heal is recomputed each Update as HP_Max minus HP_f, so other units read zero as full
    /// health and any other value as needing a heal.
    /// </summary>
    public float HP_f, HP_Max, HP_heal, MP_f, MP_Max, HEAL_f, MOVE_f, ATK_f, ATK_Speed_f, ATK_Force_f, EXP_f;
    /// <summary>
    /// Copies taken when poison or bleeding starts, written back when the effect ends.
    /// </summary>
    private float temp_HEAL_f, temp_ATK_f;
    public Attack_Status AtkType = Attack_Status.None;
    public bool Move_Attack, Zone_Attack, Zone_Heal;

    /// <summary>
    /// Immunity switches checked in Update before an effect starts. Death sets them all, and
    /// freezing sets No_Freezing for a short immunity after it thaws.
    /// </summary>
    public bool No_Confused, No_Knockback, No_Dragging, No_Freezing, No_Burning, No_Poisoning, No_Bleeding;
    /// <summary>
    /// A nonzero value requests the effect. Knockback_Time and Freez_Time also serve as the
    /// duration, while dragging always lasts six seconds whatever Dragging_Time holds.
    /// </summary>
    public float Knockback_Time, Dragging_Time, Freez_Time;
    [HideInInspector]
    public float Burning_Time, Poisoning_Time, Bleeding_Time;
    /// <summary>
    /// A nonzero level starts the effect, and for burning and bleeding the level is also the damage
    /// dealt per tick.
    /// </summary>
    public int Fire_LV, Poison_LV, Bleeding_LV;

    /// <summary>
    /// moving starts true, so a new unit walks until a trigger callback switches it to attacking or
    /// healing.
    /// </summary>
    public bool Knockback, Dragging, Freezing, Burning, Poisoning, Bleeding, attacking, healing, moving = true, dead;
    [HideInInspector]
    public bool SEEK_right;

    public Transform frontCheck;

    public List<GameObject> HealList = new List<GameObject>();
    public GameObject Target_Heal;
    public List<GameObject> AttackList = new List<GameObject>();
    public GameObject Target_Attack;

    /// <summary>
    /// time_f counts seconds since the last attack or heal cycle reset in FixedUpdate; time_hurt
    /// counts up the 0.25 second interval for Bat_Down damage.
    /// </summary>
    private float time_f, time_hurt;
    /// <summary>
    /// Set once in Start from Random.Range(31, 36), whose integer form excludes the maximum, so it
    /// is 31 to 35. It picks which AudioManager source this unit uses.
    /// </summary>
    private int Random_i;

    public enum Attack_Status
    {
        None, Melee, Ranged, Ranged_S_P, Ranged_R2D, Heal, Heal_Melee, Heal_Ranged, Heal_Ranged_S_P, Heal_Ranged_R2D, Boss_01, Boss_02, Boss_03, Boss_04, Boss_05
    }
    /// <summary>
    /// Leaves the body unconstrained, with gravity scale 10 and no drag, which are the same physics
    /// settings Death applies.
    /// </summary>
    private void OnDisable()
    {
        R2D.constraints = RigidbodyConstraints2D.None;
        R2D.gravityScale = 10f;
        R2D.drag = 0f;
    }
    /// <summary>
    /// bodyren is set here rather than only in RandomPart, so Knockback_Color and the damaged and
    /// dead sprites work even when the unit has no body sprites to randomise.
    /// </summary>
    private void Awake()
    {
        bodyren = transform.Find("body").GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        R2D = GetComponent<Rigidbody2D>();

        if (GetComponent<AudioSource>() != null)
        {
            local_SE = GetComponent<AudioSource>();
        }
        // Handle pet instantiation only if Pet prefab is assigned
        if (Pet != null)
        {
            // The pet spawns 1 unit right and 2.5 units up, and its SpringJoint2D is tied to the
            // root Rigidbody2D so it trails the unit.
            SpringJoint2D pet = Instantiate(Pet, new Vector2(GetComponent<Transform>().position.x + 1f, GetComponent<Transform>().position.y + 2.5f), Quaternion.identity).GetComponent<SpringJoint2D>();
            pet.connectedBody = transform.root.gameObject.GetComponent<Rigidbody2D>();
        }

        // With an AudioSource present this reads UIManager.UI_instance, so that instance must
        // already exist when this Awake runs.
        NotPlaying_Mute();
    }
    void Start()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;

        RandomPart();
        ColorPart();
        // Example: a result of 33 means this unit's attack sound lives in AudioManager source 33.
        Random_i = Random.Range(31, 36);

        if (attackClips != null || moveClips != null)
        {
            // Plays attackClips on source Random_i and stops it at once. After this,
            // Attack_SE_ForAnim and Attack_SE_ForAnim_Off only start and stop that same source.
            if (NO_int == 14)
            {
                AudioManager.Singleton.LocalPlayAudio(attackClips, Random_i);
                AudioManager.Singleton._AudioSourceList[Random_i]._AudioSource.Stop();
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        switch (col.gameObject.tag)
        {
            // Any hostile-tagged contact switches the unit to attacking at once. Target_Attack
            // stays the first entry of the list, so the earliest contact remains the target until
            // the list is cleared.
            case "Obstacle":
            case "Obstacle_M":
            case "Minions":
            case "Player":
                attacking = true; moving = false; healing = false;
                GameObject attackTarget = col.transform.gameObject;
                if (!AttackList.Contains(attackTarget))
                {
                    AttackList.Add(attackTarget);
                    Target_Attack = AttackList[0];
                }
                break;

            case "Enemy":
            case "Obstacle_E":
                // Colliders tagged Enemy or Obstacle_E must carry an Enemy component on the same
                // object, because its HP_heal is read without a check.
                GameObject healTarget = col.transform.gameObject;
                // Enemies at full health are not healed. Instead this one leaves the heal list,
                // or, if none are left and nothing is being attacked, the unit goes back to walking.
                if (col.GetComponent<Enemy>().HP_heal != 0)
                {
                    if (!HealList.Contains(healTarget))
                    {
                        HealList.Add(healTarget);
                        // The list has just gained an entry, so this always picks its first
                        // element.
                        Target_Heal = HealList.Count > 0 ? HealList[0] : col.transform.gameObject;
                    }
                    moving = false; healing = true; attacking = false;
                }
                else if (HealList.Count > 0) { HealList.Remove(healTarget); if (HealList.Count > 0) Target_Heal = HealList[0]; }
                else if (Target_Attack == null) { Target_Attack = null; moving = true; healing = false; attacking = false; }
                break;
        }

        // Touching the status collider of a burning enemy copies that enemy's Fire_LV. Update then
        // starts a burn on this unit too, so fire spreads between units. The Enemy component is
        // looked up on the collider's root.
        if (col.gameObject.tag == "E_Status" && col.gameObject.transform.root.GetComponent<Enemy>().Burning)
        {
            Fire_LV = col.gameObject.transform.root.GetComponent<Enemy>().Fire_LV;
        }
    }
    /// <summary>
    /// Runs every physics step while an overlap lasts, so it re-asserts the mode and rebuilds
    /// targets that OnTriggerExit2D cleared. It changes nothing during knockback or freezing, which
    /// keeps FixedUpdate's cleared flags in place until the effect ends.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (!Knockback && !Freezing)
        {
            if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Obstacle_M" || col.gameObject.tag == "Minions" || col.gameObject.tag == "Player")
            {
                GameObject item = col.transform.gameObject;
                if (!AttackList.Contains(item))
                {
                    AttackList.Add(item);
                    Target_Attack = AttackList[0];
                }   
                // If the first entry has been destroyed, Unity's null comparison is true and the
                // collider being touched becomes the target instead.
                if (AttackList.Count > 0)
                {
                    if (AttackList[0] != null)
                    {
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
                attacking = true; moving = false; healing = false;
            }
            else if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
            {
                GameObject item = col.transform.gameObject;
                // Allies count as heal targets only while HP_heal is nonzero. A full-health ally
                // drops out of the list, and the unit returns to walking only if it has no attack
                // target either.
                if (col.GetComponent<Enemy>().HP_heal != 0)
                {
                    if (!HealList.Contains(item))
                    {
                        HealList.Add(item);
                        Target_Heal = HealList[0];
                        if (HealList.Count > 0)
                        {
                            Target_Heal = HealList[0];
                        }
                        else
                        {
                            Target_Heal = col.transform.gameObject;
                        }
                    }
                    moving = false; healing = true; attacking = false;
                }
                else
                {
                    if (HealList.Count > 0)
                    {
                        HealList.Remove(item);
                        if (HealList.Count > 0) { Target_Heal = HealList[0]; }
                    }
                    else if (Target_Attack == null)
                    {
                        Target_Attack = null;
                        moving = true;
                        healing = false;
                        attacking = false;
                    }
                }
            }
            else if (col == null)
            {
                Target_Attack = null;
                moving = true;
                healing = false;
                attacking = false;
            }
        }
    }

    /// <summary>
    /// When the current target leaves, the whole list is cleared and the unit walks again, even if
    /// other hostiles still overlap; OnTriggerStay2D adds those back on the next physics step. A
    /// non-target leaving leaves the list unchanged.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Obstacle_M" || col.gameObject.tag == "Minions" || col.gameObject.tag == "Player")
        {
            if (AttackList.Count > 0)
            {
                if (col.transform.gameObject == Target_Attack && AttackList.Contains(Target_Attack))
                {
                    AttackList.Clear();
                    if (AttackList.Count == 0)
                    {
                        Target_Attack = null;
                        moving = true;
                        healing = false;
                        attacking = false;
                    }
                }
            }
            else
            {
                Target_Attack = null;
                moving = true;
                healing = false;
                attacking = false;
                AttackList.Clear();
            }
        }
        else if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
        {
            // Mirrors the attack logic: the current heal target leaving clears every heal
            // candidate and resumes walking.
            if (HealList.Count > 0)
            {
                if (col.transform.gameObject == Target_Heal && HealList.Contains(Target_Heal))
                {
                    HealList.Clear();
                    if (HealList.Count == 0)
                    {
                        Target_Heal = null;
                        moving = true;
                        healing = false;
                        attacking = false;
                    }
                }
            }
            else
            {
                Target_Heal = null;
                moving = true;
                healing = false;
                attacking = false;
                HealList.Clear();
            }
        }
    }
    /// <summary>
    /// Update has already set Knockback true, so the first Knockback_Color call paints the body
    /// gray. After Knockback_Time seconds the flag is cleared and the second call restores the
    /// world tint.
    /// </summary>
    IEnumerator DeBuff_Knockback()
    {
        Knockback_Color();
        yield return new WaitForSeconds(Knockback_Time);

        // Only moving is set, and attacking and healing are left unchanged. FixedUpdate cleared
        // all three flags while knocked back, so the unit walks until a trigger callback changes
        // that.
        moving = true;   //Enemy_CD
        Knockback_Time = 0;
        Knockback = false;
        Knockback_Color();
    }
    /// <summary>
    /// Tints only renderers under "body", while ColorPart tints every child. The world-to-colour
    /// mapping must match ColorPart, or a knockback would leave the body a different shade from the
    /// rest.
    /// </summary>
    void Knockback_Color()
    {
        foreach (SpriteRenderer _sr in bodyren.GetComponentsInChildren<SpriteRenderer>())
        {
            if (Knockback)
            {
                _sr.color = new Color32(125, 125, 125, 255);
            }
            else
            {
                if (UI_M.WhatWorld == UIManager.StageWorld.Red)
                {
                    _sr.color = Color.red;
                }
                else if (UI_M.WhatWorld == UIManager.StageWorld.Orange)
                {
                    _sr.color = new Color32(255, 180, 100, 255);
                }
                else if (UI_M.WhatWorld == UIManager.StageWorld.Yellow)
                {
                    _sr.color = Color.yellow;
                }
                else if (UI_M.WhatWorld == UIManager.StageWorld.Green)
                {
                    _sr.color = Color.green;
                }
                else if (UI_M.WhatWorld == UIManager.StageWorld.Blue)
                {
                    _sr.color = Color.blue;
                }
                else if (UI_M.WhatWorld == UIManager.StageWorld.Indigo)
                {
                    _sr.color = new Color32(120, 0, 255, 255);
                }
                else if (UI_M.WhatWorld == UIManager.StageWorld.Violet)
                {
                    _sr.color = new Color32(128, 0, 128, 255);
                }
                else
                {
                    _sr.color = Color.white;
                }

            }
        }
    }
    IEnumerator DeBuff_Dragging()
    {
        // Drag of 100 nearly stops the body. The effect always lasts six seconds, and
        // Dragging_Time only acts as the request in Update.
        R2D.drag = 100f;
        ParticleSystem.MainModule main0 = DeBuff_Status[0].main;
        // Unity does not allow changing the duration of a particle system that is still playing,
        // so the duration is set only when it is idle.
        if (DeBuff_Status[0].isPlaying == false)
        {
            main0.duration = 6;
        }
        DeBuff_Status[0].Play();

        yield return new WaitForSeconds(6f);

        R2D.drag = 0f;
        Dragging_Time = 0;
        Dragging = false;
    }
    IEnumerator DeBuff_Freezing()
    {
        anim.enabled = false;
        // Horizontal motion and rotation are locked but Y stays free, so a frozen unit can still
        // fall.
        R2D.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        ParticleSystem.MainModule main0 = DeBuff_Status[1].main;
        main0.startLifetime = Freez_Time;
        DeBuff_Status[1].Play();

        yield return new WaitForSeconds(Freez_Time);

        anim.enabled = true;
        R2D.constraints = RigidbodyConstraints2D.FreezeRotation;
        Freez_Time = 0;
        Freezing = false;
        // After thawing the unit is immune to freezing for LV_int seconds, for example 3 seconds
        // at level 3, so it cannot be chain-frozen.
        No_Freezing = true;

        moving = true;
        yield return new WaitForSeconds(LV_int);

        No_Freezing = false;
    }
    IEnumerator DeBuff_Burning()
    {
        // One tick per second starting at once. With Burning_Time 0 and Fire_LV 3, ticks land at
        // 0, 1, 2, 3 and perhaps 4 seconds, for about 12 to 15 damage.
        InvokeRepeating("Hp_Minus_Loop_Burning", 0, 1);
        DeBuff_Status[2].Play();
        yield return new WaitForSeconds(4 + Burning_Time);
        CancelInvoke("Hp_Minus_Loop_Burning");

        // Burning stays true for one more second, and Update cannot start a new burn before it is
        // cleared.
        yield return new WaitForSeconds(1);

        Burning_Time = 0;
        Fire_LV = 0;
        Burning = false;
    }
    void Hp_Minus_Loop_Burning()
    {
        // The tick reads Fire_LV each time, so changing the level during a burn changes the damage
        // of the remaining ticks.
        hurt_Obj.HUD_Burning(Fire_LV);
        HP_f -= Fire_LV;
    }
    IEnumerator DeBuff_Poisoning()
    {
        // Attack drops to 75% while poisoned, for example 20 to 15, and the saved value is
        // restored at the end.
        temp_ATK_f = ATK_f;
        ATK_f *= 0.75f;
        // Ticks every 2 seconds over 8 + Poisoning_Time seconds, roughly four or five ticks. At
        // Poison_LV 2 with HP_Max 100, each tick removes 4, about 16 to 20 in total.
        InvokeRepeating("Hp_Minus_Loop_Poisoning", 0, 2);
        DeBuff_Status[3].Play();
        yield return new WaitForSeconds(8 + Poisoning_Time);
        CancelInvoke("Hp_Minus_Loop_Poisoning");
        yield return new WaitForSeconds(2);

        Poisoning_Time = 0;
        Poison_LV = 0;
        Poisoning = false;
        ATK_f = temp_ATK_f;
    }
    void Hp_Minus_Loop_Poisoning()
    {
        // A level of zero or below deals nothing.
        if (Poison_LV == 1)
        {
            hurt_Obj.HUD_Poisoning(HP_Max * 0.02f);
            // The HUD shows the health removed. Each level from 1 to 3 adds another 2% of max
            // health per tick, and any level above 3 counts as 3.
            HP_f -= HP_Max * 0.02f;
        }
        else if (Poison_LV == 2)
        {
            hurt_Obj.HUD_Poisoning(HP_Max * 0.04f);
            HP_f -= HP_Max * 0.04f;
        }
        else if (Poison_LV >= 3)
        {
            hurt_Obj.HUD_Poisoning(HP_Max * 0.06f);
            HP_f -= HP_Max * 0.06f;
        }
    }
    IEnumerator DeBuff_Bleeding()
    {
        // Heal power drops to 75% for the duration and is restored from the saved copy afterward.
        temp_HEAL_f = HEAL_f;
        HEAL_f *= 0.75f;
        // The first tick comes after 0.5 seconds and then one every 0.25 seconds. With
        // Bleeding_Time 0 that is about six or seven ticks before cancellation at 2 seconds, so
        // Bleeding_LV 2 costs about 12 to 14 HP.
        InvokeRepeating("Hp_Minus_Loop_Bleeding", 0.5f, 0.25f);
        ParticleSystem.MainModule main0 = DeBuff_Status[4].main;
        if (DeBuff_Status[4].isPlaying == false)
        {
            main0.duration = 2 + Bleeding_Time;
        }
        DeBuff_Status[4].Play();
        yield return new WaitForSeconds(2 + Bleeding_Time);
        CancelInvoke("Hp_Minus_Loop_Bleeding");

        Bleeding_Time = 0;
        Bleeding_LV = 0;
        Bleeding = false;
        HEAL_f = temp_HEAL_f;
    }
    void Hp_Minus_Loop_Bleeding()
    {
        hurt_Obj.HUD_Bleeding(Bleeding_LV);
        HP_f -= Bleeding_LV;
    }
    void Update()
    {
        NotPlaying_Mute();
        // FixedUpdate compares this against ATK_Speed_f to pace attacks and heals.
        time_f += Time.deltaTime;

        // Example: HP_Max 50 and HP_f 35 give HP_heal 15, which lets allied healers target this
        // unit.
        HP_heal = HP_Max - HP_f;
        if (HP_f > HP_Max)
        {
            HP_f = HP_Max;
        }
        // Each effect starts only when the unit is not immune, the effect is not already running
        // and its request value is nonzero. Requests made while an effect runs start nothing new,
        // and dead units start no effects.
        if (!dead)
        {
            if (!No_Knockback && Knockback == false && Knockback_Time != 0)
            {
                Knockback = true;
                StartCoroutine(DeBuff_Knockback());
            }
            if (!No_Dragging && Dragging == false && Dragging_Time != 0)
            {
                Dragging = true;
                StartCoroutine(DeBuff_Dragging());
            }
            if (!No_Freezing && Freezing == false && Freez_Time != 0)
            {
                Freezing = true;
                StartCoroutine(DeBuff_Freezing());
            }
            if (!No_Burning && Burning == false && Fire_LV != 0)
            {
                Burning = true;
                StartCoroutine(DeBuff_Burning());
            }
            if (!No_Poisoning && Poisoning == false && Poison_LV != 0)
            {
                Poisoning = true;
                StartCoroutine(DeBuff_Poisoning());
            }
            if (!No_Bleeding && Bleeding == false && Bleeding_LV != 0)
            {
                Bleeding = true;
                StartCoroutine(DeBuff_Bleeding());
            }
        }
    }
    [Tooltip("射線長度,太短會碰不到斜坡,太長會太早碰到")]
    [Range(0, 5f)]
    public float rayLength;
    [Tooltip("設定射線能作用的物理圖層")]
    public LayerMask hit_Layer;    //使用 LayerTest 解決之前的 Layer 判定錯誤
    float SlopeAngle_L, SlopeAngle_R, SlopeAngle_U, SlopeAngle_D;
    Vector3 Slope_L, Slope_R, Slope_U, Slope_D;
    RaycastHit2D hit_U, hit_D, hit_L, hit_R;
    /// <summary>
    /// Casts four rays of rayLength on hit_Layer from the centre. With ground below and a wall on
    /// exactly one side, the unit tilts toward that wall's normal; with ground below and walls on
    /// both sides or neither, it tilts toward the ground normal. Without ground below, the rotation
    /// stays as it is.
    /// </summary>
    void Ray_one()
    {//射到實體點
        hit_D = Physics2D.Raycast(transform.position, Vector2.down, rayLength, hit_Layer);
        SlopeAngle_D = Vector2.Angle(hit_D.normal, Vector2.up);//法線與方向兩者之間的角度

        hit_U = Physics2D.Raycast(transform.position, Vector2.up, rayLength, hit_Layer);
        SlopeAngle_U = Vector2.Angle(hit_U.normal, Vector2.down);

        hit_R = Physics2D.Raycast(transform.position, Vector2.right, rayLength, hit_Layer);
        SlopeAngle_R = Vector2.Angle(hit_R.normal, Vector2.left);//法線與方向兩者之間的角度

        hit_L = Physics2D.Raycast(transform.position, Vector2.left, rayLength, hit_Layer);
        SlopeAngle_L = Vector2.Angle(hit_L.normal, Vector2.right);

        Debug.DrawRay(transform.position, Vector2.down * rayLength, Color.red); //1
        Debug.DrawRay(transform.position, Vector2.up * rayLength, Color.blue); //2
        Debug.DrawRay(transform.position, Vector2.right * rayLength, Color.green); //3
        Debug.DrawRay(transform.position, Vector2.left * rayLength, Color.yellow); //4

        if (hit_L.collider != null && hit_R.collider == null && hit_D.collider != null)
        {
            // RotateTowards turns at most 0.015 radians, about 0.86 degrees, per physics step, so
            // settling onto a 30 degree slope takes about 35 steps instead of snapping.
            Slope_L = Vector3.RotateTowards(transform.up, hit_L.normal, 0.015f, 0);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_L);
        }
        else if (hit_L.collider == null && hit_R.collider != null && hit_D.collider != null)
        {
            Slope_R = Vector3.RotateTowards(transform.up, hit_R.normal, 0.015f, 0);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_R);
        }
        else if (hit_L.collider == null && hit_R.collider == null && hit_D.collider != null)
        {
            Slope_D = Vector3.RotateTowards(transform.up, hit_D.normal, 0.015f, 0);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_D);
        }
        else if (hit_L.collider != null && hit_R.collider != null && hit_D.collider != null)
        {
            Slope_D = Vector3.RotateTowards(transform.up, hit_D.normal, 0.015f, 0);
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_D);
        }
    }
    /// <summary>
    /// Moves 0.1 units per physics step and uses only the hits from Ray_one in the same step. With
    /// nothing above or below it sinks. With ground below it rises and with a ceiling above it
    /// lowers, but only while the rounded distance is under 4: ground at 3.4 gives 3 and lifts the
    /// unit, while ground at 3.6 rounds to 4 and leaves it in place.
    /// </summary>
    void Snap_Ground()
    {
        if (hit_U.collider == null && hit_D.collider == null)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.1f);
        }
        else if (hit_U.collider == null && hit_D.collider != null && Mathf.Round(hit_D.distance) < 4)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y + 0.1f);
        }
        else if (hit_U.collider != null && hit_D.collider == null && Mathf.Round(hit_U.distance) < 4)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.1f);
        }
    }
    void FixedUpdate()
    {
        Ray_one();

        // Ground snapping applies only to units with gravity switched off; units with gravity rely
        // on the physics engine.
        if (R2D.gravityScale == 0)
        {
            Snap_Ground();
        }
        if (AtkType != Attack_Status.None)
        {
            // A layer mask of 1 covers only the Default layer, so a Wall collider must sit on that
            // layer to turn the unit. The break keeps it to one flip per step.
            Collider2D[] cols = Physics2D.OverlapPointAll(frontCheck.position, 1);
            foreach (Collider2D c in cols)
            {
                if (c.tag == "Wall")
                {
                    Flip();
                    break;
                }
            }
            if (!Knockback && !Freezing)
            {
                if (attacking)
                {
                    // Both branches set the same velocity and animator values; crossing
                    // ATK_Speed_f only restarts the attack timer.
                    if (time_f > ATK_Speed_f)
                    {
                        anim.SetBool("Heal", false);
                        if (Move_Attack)
                        {
                            // Horizontal velocity is localScale.x times -MOVE_f, so a positive
                            // scale walks left and Flip reverses the direction.
                            R2D.velocity = new Vector2(transform.localScale.x * -MOVE_f, R2D.velocity.y);
                        }
                        else
                        {
                            R2D.velocity = new Vector2(transform.localScale.x * 0f, R2D.velocity.y);
                        }
                        anim.SetFloat("Speed", 0);
                        time_f = 0f;
                    }
                    else
                    {
                        anim.SetBool("Heal", false);
                        if (Move_Attack)
                        {
                            R2D.velocity = new Vector2(transform.localScale.x * -MOVE_f, R2D.velocity.y);
                        }
                        else
                        {
                            R2D.velocity = new Vector2(transform.localScale.x * 0f, R2D.velocity.y);
                        }
                        anim.SetFloat("Speed", 0);
                    }
                }
                else if (healing)
                {
                    if (time_f > ATK_Speed_f)
                    {
                        anim.SetBool("Attack", false);
                        anim.SetFloat("Speed", 0);
                        R2D.velocity = new Vector2(transform.localScale.x * 0f, R2D.velocity.y);
                        time_f = 0;
                    }
                    else
                    {
                        anim.SetBool("Attack", false);
                        anim.SetFloat("Speed", 0);
                        R2D.velocity = new Vector2(transform.localScale.x * 0f, R2D.velocity.y);
                    }
                }
                else if (moving)
                {
                    // A unit that is still in an animator state tagged "hit" or "healing" stands
                    // still, even though it is in walking mode.
                    if (anim.GetCurrentAnimatorStateInfo(0).IsTag("hit"))
                    {
                        anim.SetBool("Heal", false);
                        R2D.velocity = new Vector2(transform.localScale.x * 0f, R2D.velocity.y);
                        anim.SetFloat("Speed", 0);
                    }
                    else if (anim.GetCurrentAnimatorStateInfo(0).IsTag("healing"))
                    {
                        anim.SetBool("Attack", false);
                        R2D.velocity = new Vector2(transform.localScale.x * 0f, R2D.velocity.y);
                        anim.SetFloat("Speed", 0);
                    }
                    else
                    {
                        anim.SetFloat("Speed", MOVE_f);
                        R2D.velocity = new Vector2(transform.localScale.x * -MOVE_f, R2D.velocity.y);
                        anim.SetBool("Attack", false);
                        anim.SetBool("Heal", false);
                    }
                }
            }
            else
            {
                // While knocked back or frozen, all three modes are cleared, so the unit neither
                // attacks, heals nor walks until the effect's coroutine or a trigger callback sets
                // a mode again.
                attacking = false; anim.SetBool("Attack", false);
                healing = false; anim.SetBool("Heal", false);
                moving = false; anim.SetFloat("Speed", 0);
            }
        }

        // At low health (the last point) a living unit switches the body to the damaged sprite.
        if (HP_f <= 1 && !dead && damagedEnemy != null)
        {
            bodyren.sprite = damagedEnemy;
        }
        // The dead flag makes Death run only once, even though HP_f can keep falling below zero.
        if (HP_f <= 0 && !dead)
        {
            Death();
        }
        if (dead)
        {
            // These are re-applied every physics step so no status effect can start on a corpse.
            No_Confused = true;
            No_Knockback = true;
            No_Dragging = true;
            No_Freezing = true;
            No_Burning = true;
            No_Poisoning = true;
            No_Bleeding = true;
            R2D.drag = 0f;
        }
    }
    /// <summary>
    /// Mutes this unit's own AudioSource whenever Camera_Tab_AB is set or the game is not in the
    /// Playing status, and unmutes it otherwise. It runs every frame, so it follows pause changes
    /// at once.
    /// </summary>
    private void NotPlaying_Mute()
    {
        if (local_SE)
        {
            if (UIManager.UI_instance.Camera_Tab_AB)
            {
                local_SE.mute = true;
            }
            else if (UIManager.UI_instance.Game_Status != UIManager.G_Status.Playing)
            {
                local_SE.mute = true;
            }
            else
            {
                local_SE.mute = false;
            }
        }
    }
    void Death()
    {
        if (attackClips != null || moveClips != null)
        {
            // For NO_int 14 this calls AudioManager with no clip for source 31.
            if (NO_int == 14)
            {
                AudioManager.Singleton.LocalPlayAudio(null, 31);
            }
        }
        if (deadEnemy)
        {
            bodyren.sprite = deadEnemy;
            bodyren.enabled = true;
        }
        // Experience is scaled by the global buff: EXP_f 20 with Buff_EXP 1.5 gives the player 30.
        GM.Player_P.player_EXP += EXP_f * GM.Buff_EXP;
        GameManager.instance.Kill_Enemy_Bonus = true;
        dead = true;
        R2D.AddTorque(Random.Range(deathSpinMin, deathSpinMax));
        if (deathClips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(deathClips, 24);  //ForAnim
        }
        if (GetComponent<SpringJoint2D>() != null)
        {
            GetComponent<SpringJoint2D>().enabled = false;
        }
        // Turning every collider into a trigger, together with gravity 10 and the random torque,
        // lets the body spin and fall through the ground instead of resting on it.
        foreach (Collider2D eachCol in GetComponents<Collider2D>())
        { eachCol.isTrigger = true;}
        R2D.constraints = RigidbodyConstraints2D.None;
        R2D.gravityScale = 10f;
        R2D.drag = 0f;
        if (EnemyGrave)
            Instantiate(EnemyGrave, transform.position, Quaternion.identity);   //墓碑用在外部
        // An empty array has length 0, which RandomLootItem ignores, so units without loot pass
        // through harmlessly.
        if (LootItem != null)
        {
            RandomLootItem();
        }
        transform.GetChild(0).gameObject.SetActive(false);    //EnemySL.
    }
    /// <summary>
    /// Mirrors the whole unit by negating its X scale. The heal and hurt canvases are negated as
    /// well, which cancels the parent's flip if they are its children, so their display stays
    /// readable.
    /// </summary>
    public void Flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

        Vector2 heal_Scale = heal_Obj.transform.localScale;
        heal_Scale.x *= -1;
        heal_Scale.y *= 1;
        heal_Obj.transform.localScale = heal_Scale;

        Vector2 hurt_Scale = hurt_Obj.transform.localScale;
        hurt_Scale.x *= -1;
        hurt_Scale.y *= 1;
        hurt_Obj.transform.localScale = hurt_Scale;

        if (SEEK_right)
        {
            SEEK_right = false;
        }
        else
        {
            SEEK_right = true;
        }
    }
    /// <summary>
    /// Tints every child SpriteRenderer by the current stage world and falls back to white for any
    /// other value. It overwrites any knockback gray that is showing.
    /// </summary>
    public void ColorPart()
    {
        foreach (SpriteRenderer _sr in GetComponentsInChildren<SpriteRenderer>())
        {
            if (UI_M.WhatWorld == UIManager.StageWorld.Red)
            {
                _sr.color = Color.red;
            }
            else if (UI_M.WhatWorld == UIManager.StageWorld.Orange)
            {
                _sr.color = new Color32(255, 180, 100, 255);
            }
            else if (UI_M.WhatWorld == UIManager.StageWorld.Yellow)
            {
                _sr.color = Color.yellow;
            }
            else if (UI_M.WhatWorld == UIManager.StageWorld.Green)
            {
                _sr.color = Color.green;
            }
            else if (UI_M.WhatWorld == UIManager.StageWorld.Blue)
            {
                _sr.color = Color.blue;
            }
            else if (UI_M.WhatWorld == UIManager.StageWorld.Indigo)
            {
                _sr.color = new Color32(120, 0, 255, 255);
            }
            else if (UI_M.WhatWorld == UIManager.StageWorld.Violet)
            {
                _sr.color = new Color32(128, 0, 128, 255);
            }
            else
            {
                _sr.color = Color.white;
            }
        }
    }
    void FX_Particle_Play()
    {
        if (FX_Particle != null)
            FX_Particle.Play();
    }
    /// <summary>
    /// Starts this unit's own AudioSource unless it is already playing, so repeated calls do not
    /// restart the sound. It requires an AudioSource component, since local_SE is used without a
    /// check.
    /// </summary>
    void Boss_Attack_SE_ForAnim()
    {
        if (!local_SE.isPlaying)
        {
            local_SE.Play();
        }
    }
    /// <summary>
    /// Uses the source picked in Start and loaded there. It plays only for NO_int 14 and only when
    /// the source is not already sounding.
    /// </summary>
    void Attack_SE_ForAnim()
    {
        if (attackClips != null || moveClips != null)
        {//for bullet implement's clip, which is on AudioManager.
            if (NO_int == 14)
            {
                if (!AudioManager.Singleton._AudioSourceList[Random_i]._AudioSource.isPlaying)
                {
                    AudioManager.Singleton._AudioSourceList[Random_i]._AudioSource.Play();
                }
            }
        }
    }
    /// <summary>
    /// Stops source Random_i whatever NO_int is.
    /// </summary>
    void Attack_SE_ForAnim_Off()
    {
        AudioManager.Singleton._AudioSourceList[Random_i]._AudioSource.Stop();
    }
    /// <summary>
    /// Draws 0 to 99 and compares it with the cumulative thresholds. With thresholds 30 and 70 for
    /// two items, 0 to 29 drops the first, 30 to 69 the second and 70 to 99 nothing. The drop
    /// appears 1.5 units above the unit. GetLootItemProbability needs at least as many entries as
    /// LootItem.
    /// </summary>
    void RandomLootItem()//only for boss
    {
        Vector3 loot = transform.position;
        loot.y += 1.5f;

        int randomValue = UnityEngine.Random.Range(0, 100);

        if (LootItem.Length == 1)//如果Boss只有一種物品掉落清單時
        {
            //只有一種物品掉落
            if (randomValue < GetLootItemProbability[0])
            {
                Instantiate(LootItem[0], loot, Quaternion.identity);
            }
        }
        else if (LootItem.Length == 2)//如果Boss只有二種物品掉落清單時
        {
            //只有二種物品掉落
            if (randomValue < GetLootItemProbability[0])
            {
                Instantiate(LootItem[0], loot, Quaternion.identity);
            }
            else if (randomValue >= GetLootItemProbability[0] && randomValue < GetLootItemProbability[1])
            {
                Instantiate(LootItem[1], loot, Quaternion.identity);
            }
        }
        else if (LootItem.Length == 3)//如果Boss只有三種物品掉落清單時
        {
            //只有三種物品掉落
            if (randomValue < GetLootItemProbability[0])
            {
                Instantiate(LootItem[0], loot, Quaternion.identity);
            }
            else if (randomValue >= GetLootItemProbability[0] && randomValue < GetLootItemProbability[1])
            {
                Instantiate(LootItem[1], loot, Quaternion.identity);
            }
            else if (randomValue >= GetLootItemProbability[1] && randomValue < GetLootItemProbability[2])
            {
                Instantiate(LootItem[2], loot, Quaternion.identity);
            }
        }

    }
    /// <summary>
    /// Each non-empty sprite array gets one uniformly random entry, and an empty array keeps the
    /// prefab's sprite. The child paths are fixed, so renaming the rig requires changing them here
    /// as well.
    /// </summary>
    void RandomPart()
    {
        if (AtkType != Attack_Status.None)
        {
            if (EnemyHat.Length != 0)
            {
                hatren = transform.Find("body/head/hat").GetComponent<SpriteRenderer>();
                int part_i = Random.Range(0, EnemyHat.Length);
                hatren.sprite = EnemyHat[part_i];
            }

            if (EnemyHead.Length != 0)
            {
                headren = transform.Find("body/head").GetComponent<SpriteRenderer>();
                int part_i = Random.Range(0, EnemyHead.Length);
                headren.sprite = EnemyHead[part_i];
            }

            if (EnemyBody.Length != 0)
            {
                bodyren = transform.Find("body").GetComponent<SpriteRenderer>();
                int part_i = Random.Range(0, EnemyBody.Length);
                bodyren.sprite = EnemyBody[part_i];
            }

            if (EnemyEq_R.Length != 0)
            {
                eqren_R = transform.Find("body/arm_R/wrist_R/eq").GetComponent<SpriteRenderer>();
                int part_i = Random.Range(0, EnemyEq_R.Length);
                eqren_R.sprite = EnemyEq_R[part_i];
            }
            if (EnemyEq_L.Length != 0)
            {
                eqren_L = transform.Find("body/arm_L/wrist_L/eq").GetComponent<SpriteRenderer>();
                int part_i = Random.Range(0, EnemyEq_L.Length);
                eqren_L.sprite = EnemyEq_L[part_i];
            }
        }
    }
    /// <summary>
    /// Particle sources are recognised by their GameObject name, so renaming these prefabs or
    /// objects stops the effect.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        if (other.name == "Particle_PoisonGas(Clone)")
        {
            // Gas always sets level 1 and overwrites any higher poison level already set.
            Poison_LV = 1;
        }
        if (other.name == "Bat_Down")
        {
            // Time.deltaTime is added per collision message, so damage of 1 lands once the total
            // passes 0.25.
            time_hurt += Time.deltaTime;
            if (time_hurt > 0.25f)
            {
                HP_f -= 1;
                hurt_Obj.HUD_damage(1);
                time_hurt = 0f;
            }
        }
        if (other.name == "MeteorShower")
        {
            // Example: player attack 10, buff 2 and level 4 give 12 × 2 + 120 = 144, and this
            // amount is removed for every collision message.
            HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * (GM.Player_P.player_LV * 0.5f) + 120f;
            hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * (GM.Player_P.player_LV * 0.5f) + 120f);
        }
    }
}
