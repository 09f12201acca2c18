/*
 * Drives an enemy's attacks and heals on a fixed-step timer. Each physics step FixedUpdate adds to
 * time_f; when the Enemy on the root reports attacking or healing and ATK_Speed_f has passed, it
 * resets the timer and starts one coroutine chosen by AtkType. Every coroutine raises an Animator
 * bool, waits half the interval and lowers it. It then draws a hit from BulletsPool, clones a
 * prefab, or configures Flight_object directly. Get_E_script gives each hit its stats and ailment
 * settings, a Trajectory aims projectiles at the target or at MaxRange_object, and E_hhh sets up
 * heals. Start must run before FixedUpdate, because both use the Enemy and Animator it caches.
 */
using UnityEngine;
using System.Collections;

public class Enemy_attackMOD : MonoBehaviour {

    [Header("**怪物屬性設定**")]
    [Tooltip("射程目標位置設定")]
    public Transform MaxRange_object;
    [Tooltip("飛行道具(或技能)預置物件.")]
    public GameObject Flight_object;
    [Tooltip("飛行道具(或技能)預置物件.")]
    public Rigidbody2D R2D_Flight_object;
    [Tooltip("攻擊音效.")]
    public AudioClip SE_Clips;
    /// <summary>
    /// Shared by every single-hit coroutine; a routine that needs its own hit after a wait copies
    /// it to a local first, as Heal_FX does.
    /// </summary>
    private GameObject HitInstance;
    /// <summary>
    /// Five slots: Boss_004 fills all five in one attack, Boss_003 only the first three. Slots keep
    /// their objects between attacks.
    /// </summary>
    private GameObject[] HitInstance_s = new GameObject[5];

    [Header("--飛行屬性設定--")]
    [Tooltip("旋轉力.")]
    public float Add_Torque;
    [Tooltip("飛行X軸速度.")]
    public float speed_x;
    [Tooltip("飛行Y軸速度.")]
    public float speed_y;

    [Header("****治療位移設定****")]
    public float pos_x;
    public float pos_y;

    private Enemy Enemy_script;// 角色腳本

    [Tooltip("角色動畫參數.")]
    private Animator root_anim;

    private AudioSource root_audio;// 角色音效

    /// <summary>
    /// Shared by every mode, so in the hybrid heal modes an attack and a heal wait on the same
    /// interval.
    /// </summary>
    private float time_f; // 計時器.

    [Header("**異常狀態**")]
    [Header("--擊退--")]
    [Tooltip("---擊退時間---在0~3秒為佳.")]
    public float Knockback_Time;
    [Header("--拖曳--")]
    [Tooltip("---拖曳時間---在0~3秒為佳.")]
    public float Dragging_Time;
    [Header("--冰凍--")]
    [Tooltip("---冰凍時間---在0~3秒為佳.")]
    public float Freez_Time;

    [Header("--異常傷害--")]
    [Header("--灼燒--")]
    [Tooltip("---灼燒時間---在1~5秒為佳.")]
    public float Burning_Time;
    [Header("--中毒--")]
    [Tooltip("---中毒時間---在1~5秒為佳.")]
    public float Poisoning_Time;
    [Header("--流血--")]
    [Tooltip("---流血時間---在1~5秒為佳.")]
    public float Bleeding_Time;    
    [Header("--傷害程度 1~3--")]
    [Tooltip("---灼燒程度 1~3---數字越高傷害越高.")]
    public int Fire_LV;
    [Tooltip("---中毒程度 1~3---數字越高傷害越高.")]
    public int Poison_LV;
    [Tooltip("---流血程度 1~3---數字越高傷害越高.")]
    public int Bleeding_LV;

    private int Random_i;

    private void Start()
    {
        // The integer Random.Range excludes its upper bound, so this is 13 to 23; the same value
        // goes with every sound this enemy plays.
        Random_i = Random.Range(13, 24);

        // The Animator, AudioSource and Enemy come from the hierarchy root, so this component can
        // sit on a child while hit positions still use this child's own transform.
        root_anim = transform.root.gameObject.GetComponent<Animator>();

        root_audio = transform.root.gameObject.GetComponent<AudioSource>();

        Enemy_script = transform.root.GetComponent<Enemy>();
    }

    /// <summary>
    /// Spawns nothing itself: it writes the enemy's NO_int and ATK_f into the Define_Range on
    /// Flight_object and lets that component run its own routine.
    /// </summary>
    IEnumerator Boss_001()
    {
        root_anim.SetBool("Attack", true);

        // With ATK_Speed_f 2, the Attack bool stays up for 1 second and the hit comes 1 second
        // after the attack began, halfway to the next one.
        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Attack", false);

        Flight_object.GetComponent<Define_Range>().Boss_NO_int = Enemy_script.NO_int;

        Flight_object.GetComponent<Define_Range>().loc_ATK_f = Enemy_script.ATK_f;

        Flight_object.GetComponent<Define_Range>().Start_Coroutine();
    }

    /// <summary>
    /// Fires three pooled melee hits in a diagonal line, 0.025 seconds apart, each one a unit
    /// further forward and half a unit higher than the last.
    /// </summary>
    IEnumerator Boss_003()
    {
        root_anim.SetBool("Attack", true);

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Attack", false);

        for (int i = 0; i < 3; i++)
        {
            HitInstance_s[i] = BulletsPool.bulletsPoolInstance.GetPooled_E_Melee_One();

            if (HitInstance_s[i] != null)
            {
                HitInstance_s[i].SetActive(true);

                // Facing right the step on x is +i, otherwise -i; for i = 2 facing left the hit
                // lands at x - 2, y + 1.
                if (Enemy_script.SEEK_right == true)
                {
                    HitInstance_s[i].transform.position = new Vector2(gameObject.transform.position.x + i,
                    gameObject.transform.position.y + (i * 0.5f));
                }
                else
                {
                    HitInstance_s[i].transform.position = new Vector2(gameObject.transform.position.x - i,
                    gameObject.transform.position.y + (i * 0.5f));
                }

                HitInstance_s[i].transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));

                // Inside the check, so a hit the pool could not give is skipped.
                Get_E_script(HitInstance_s[i].GetComponent<Enemy_Melee>());
            }

            yield return new WaitForSeconds(0.025f);
        }
    }

    /// <summary>
    /// Spawns five projectiles in the same frame, stacked one unit apart from this position (y + 0
    /// through y + 4), all aimed at the same end point.
    /// </summary>
    IEnumerator Boss_004()
    {
        root_anim.SetBool("Attack", true);

        if (SE_Clips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        }

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Attack", false);

        for (int i = 0; i < HitInstance_s.Length; i++)
        {
            // Only the first nonzero time chooses the pool, so an enemy with both knockback and
            // burning set fires rock projectiles.
            if (Knockback_Time != 0)
            {
                HitInstance_s[i] = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Rock();
            }
            else if (Dragging_Time != 0)
            {
                HitInstance_s[i] = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Mud();
            }
            else if (Freez_Time != 0)
            {
                HitInstance_s[i] = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Ice();
            }
            else if (Burning_Time != 0)
            {
                HitInstance_s[i] = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Fire();
            }
            else if (Poisoning_Time != 0)
            {
                HitInstance_s[i] = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Poison();
            }
            else if (Bleeding_Time != 0)
            {
                HitInstance_s[i] = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Bleed();
            }

            // If every ailment time is zero, no branch assigns this slot and it keeps the
            // projectile from the previous attack; a slot still empty (the first attack, or a pool
            // that had none free) fires nothing.
            if (HitInstance_s[i] == null) continue;

            HitInstance_s[i].SetActive(true);

            HitInstance_s[i].transform.position = new Vector2(gameObject.transform.position.x,
                gameObject.transform.position.y + i);

            Trajectory trajectory = HitInstance_s[i].GetComponent<Trajectory>();

            trajectory.speed_x = speed_x;

            trajectory.speed_y = speed_y;

            // Turned 180 degrees around z when facing right and 0 otherwise; the Trajectory is
            // also told the facing through Loc_SEEK.
            if (Enemy_script.SEEK_right == true)
            {
                HitInstance_s[i].transform.eulerAngles = new Vector3(0, 0, 180f);
            }
            else
            {
                HitInstance_s[i].transform.eulerAngles = new Vector3(0, 0, 0);
            }

            trajectory.Loc_SEEK = Enemy_script.SEEK_right;

            trajectory.ShotSpeed = speed_x;

            // The trajectory start is this transform itself, not a fixed position taken now.
            trajectory.pointA = gameObject.transform;

            if (Enemy_script.Target_Attack != null)
            {
                trajectory.pointB = Enemy_script.Target_Attack.transform;
            }
            else
            {
                trajectory.pointB = MaxRange_object;
            }

            Get_E_script(HitInstance_s[i].GetComponent<Enemy_Melee>());
        }
    }

    /// <summary>
    /// Clones Flight_object at the target's position, or at MaxRange_object when no target is set,
    /// and passes the enemy's NO_int and ATK_f to its SkyfallObject.
    /// </summary>
    IEnumerator Boss_005()
    {
        root_anim.SetBool("Attack", true);

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Attack", false);

        if (Enemy_script.Target_Attack == null)
        {
            HitInstance = Instantiate(Flight_object, MaxRange_object.position, Quaternion.identity);
        }
        else
        {
            HitInstance = Instantiate(Flight_object, Enemy_script.Target_Attack.transform.position, Quaternion.identity);
        }

        HitInstance.GetComponent<SkyfallObject>().NO_int = Enemy_script.NO_int;

        HitInstance.GetComponent<SkyfallObject>().ATK_f = Enemy_script.ATK_f;
    }

    /// <summary>
    /// Copies combat stats from the Enemy and the ailment settings from this component onto a hit's
    /// Enemy_Melee. Every spawn path calls it last, after the hit is placed.
    /// </summary>
    private void Get_E_script(Enemy_Melee melee_Script)
    {
        melee_Script.SEEK_right = Enemy_script.SEEK_right;

        melee_Script.NO_int = Enemy_script.NO_int;

        melee_Script.ATK_f = Enemy_script.ATK_f;

        melee_Script.ATK_Speed_f = Enemy_script.ATK_Speed_f;

        melee_Script.ATK_Force_f = Enemy_script.ATK_Force_f;

        melee_Script.Zone_Attack = Enemy_script.Zone_Attack;

        // With a zone attack the target is not copied, so the hit's Target_Attack is left as it
        // already was.
        if (Enemy_script.Zone_Attack == false)
        {
            melee_Script.Target_Attack = Enemy_script.Target_Attack;
        }

        melee_Script.Knockback_Time = Knockback_Time;

        melee_Script.Dragging_Time = Dragging_Time;

        melee_Script.Freez_Time = Freez_Time;

        melee_Script.Burning_Time = Burning_Time;

        melee_Script.Poisoning_Time = Poisoning_Time;

        melee_Script.Bleeding_Time = Bleeding_Time;

        melee_Script.Fire_LV = Fire_LV;

        melee_Script.Poison_LV = Poison_LV;

        melee_Script.Bleeding_LV = Bleeding_LV;
    }

    // 近戰攻擊.
    IEnumerator Melee_FX()
    {
        root_anim.SetBool("Attack", true);

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Attack", false);

        HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Melee_One();

        E_mmm();

        // The melee hit stays active for 0.2 seconds and is then deactivated.
        yield return new WaitForSeconds(0.2f);

        if (HitInstance != null)
        {
            HitInstance.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the pooled melee hit at this object's position with a random z rotation from 0 to 360
    /// degrees.
    /// </summary>
    private void E_mmm()
    {
        if (HitInstance != null)
        {
            HitInstance.SetActive(true);

            HitInstance.transform.position = gameObject.transform.position;

            HitInstance.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));

            // Inside the null check, so a null from the pool is skipped.
            Get_E_script(HitInstance.GetComponent<Enemy_Melee>());
        }
    }

    // 遠程攻擊.
    IEnumerator Ranged_FX()
    {
        // Unlike Ranged_R2D_FX, the sound here plays as the attack starts, before the
        // half-interval wait.
        root_anim.SetBool("Attack", true);

        if (SE_Clips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        }

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Attack", false);

        // Same pool choice as Boss_004. If all six times are zero, no branch runs and HitInstance
        // still holds the object from the last spawn, which E_rrr_s then sets up again.
        if (Knockback_Time != 0)
        {
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Rock();
        }
        else if (Dragging_Time != 0)
        {
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Mud();
        }
        else if (Freez_Time != 0)
        {
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Ice();
        }
        else if (Burning_Time != 0)
        {
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Fire();
        }
        else if (Poisoning_Time != 0)
        {
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Poison();
        }
        else if (Bleeding_Time != 0)
        {
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Ranged_Bleed();
        }

        E_rrr_s(); 
    }

    /// <summary>
    /// Places a ranged projectile at this position and sets up its Trajectory like one Boss_004
    /// shot, without the vertical offset.
    /// </summary>
    private void E_rrr_s()
    {
        if (HitInstance != null)
        {
            HitInstance.SetActive(true);

            HitInstance.transform.position = gameObject.transform.position;

            Trajectory trajectory = HitInstance.GetComponent<Trajectory>();

            trajectory.speed_x = speed_x;

            trajectory.speed_y = speed_y;

            if (Enemy_script.SEEK_right == true)
            {
                HitInstance.transform.eulerAngles = new Vector3(0, 0, 180f);
            }
            else
            {
                HitInstance.transform.eulerAngles = new Vector3(0, 0, 0);
            }

            trajectory.Loc_SEEK = Enemy_script.SEEK_right;

            trajectory.ShotSpeed = speed_x;

            trajectory.pointA = gameObject.transform;

            if (Enemy_script.Target_Attack != null)
            {
                trajectory.pointB = Enemy_script.Target_Attack.transform;
            }
            else
            {
                trajectory.pointB = MaxRange_object;
            }

            Get_E_script(HitInstance.GetComponent<Enemy_Melee>());
        }
    }

    // 遠程攻擊_特殊_非抛物線 SP : Special
    IEnumerator Ranged_S_P_FX()
    {
        root_anim.SetBool("Attack", true);

        if (SE_Clips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        }

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Attack", false);

        E_rrr_p();
    }

    /// <summary>
    /// Always clones Flight_object instead of drawing from a pool. Unlike E_rrr_s, it leaves the
    /// clone at identity rotation whichever way the enemy faces.
    /// </summary>
    private void E_rrr_p()
    {
        HitInstance = Instantiate(Flight_object, new Vector2(transform.position.x,
                transform.position.y), Quaternion.identity);

        Trajectory trajectory = HitInstance.GetComponent<Trajectory>();

        trajectory.speed_x = speed_x;

        trajectory.speed_y = speed_y;

        trajectory.ShotSpeed = speed_x;

        trajectory.Loc_SEEK = Enemy_script.SEEK_right;

        trajectory.pointA = gameObject.transform;

        if (Enemy_script.Target_Attack != null)
        {
            trajectory.pointB = Enemy_script.Target_Attack.transform;
        }
        else
        {
            trajectory.pointB = MaxRange_object;
        }

        Get_E_script(HitInstance.GetComponent<Enemy_Melee>());
    }


    IEnumerator Ranged_R2D_FX()
    {
        root_anim.SetBool("Attack", true);

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        // Here the sound comes after the wait, when the knife is thrown.
        if (SE_Clips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        }

        root_anim.SetBool("Attack", false);

        Rigidbody2D Knife;

        // Facing left, the x velocity is negated and the rotation is 0; facing right, it keeps
        // speed_x and is turned 180 degrees. With speed_x 5 and speed_y 3, a left throw gets (-5,
        // 3).
        if (Enemy_script.SEEK_right == false)
        {
            Knife = Instantiate(R2D_Flight_object, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));

            Knife.velocity = new Vector2(-speed_x, speed_y); //set velocity = to whatever you want to make it move up

        }
        else
        {
            Knife = Instantiate(R2D_Flight_object, transform.position, Quaternion.Euler(new Vector3(0, 0, 180f)));

            Knife.velocity = new Vector2(speed_x, speed_y); //set velocity = to whatever you want to make it move up

        }

        Knife.AddTorque(Add_Torque);//add slight rotational force to the thrown knife

        Get_E_script(Knife.GetComponent<Enemy_Melee>());
    }

    // 治療攻擊.
    IEnumerator Heal_FX()
    {
        // Uses the Heal bool instead of Attack. The effect appears after half the interval and
        // stays active one full interval more, so with ATK_Speed_f 2 it shows from 1 s to 3 s
        // after the start.
        root_anim.SetBool("Heal", true);

        if (SE_Clips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        }

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Heal", false);

        HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Heal_One();

        E_hhh();

        // Its own effect is kept here: an attack in a hybrid mode may set HitInstance meanwhile.
        GameObject Heal_Instance = HitInstance;

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f);

        if (Heal_Instance != null)
        {
            Heal_Instance.SetActive(false);
        }
    }

    /// <summary>
    /// Same sequence as Heal_FX, but draws the zone heal effect from the pool.
    /// </summary>
    IEnumerator Heal_Zone_FX()
    {
        root_anim.SetBool("Heal", true);

        if (SE_Clips != null)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        }

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f * 0.5f);

        root_anim.SetBool("Heal", false);

        HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_E_Heal_Zone();

        E_hhh();

        GameObject Heal_Instance = HitInstance;

        yield return new WaitForSeconds(Enemy_script.ATK_Speed_f);

        if (Heal_Instance != null)
        {
            Heal_Instance.SetActive(false);
        }
    }

    /// <summary>
    /// Positions and configures a pooled heal effect before activating it. Infection takes the
    /// enemy's Poisoning state, and Target_Heal is copied only when Zone_Heal is off.
    /// </summary>
    private void E_hhh()
    {
        if (HitInstance != null)
        {
            HitInstance.transform.position = new Vector2(gameObject.transform.position.x + pos_x,
                gameObject.transform.position.y + pos_y);

            // Also inside the null check, so an empty heal pool is skipped.
            Enemy_Heal heal_Script = HitInstance.GetComponent<Enemy_Heal>();

            heal_Script.Infection = Enemy_script.Poisoning;

            heal_Script.HEAL_f = Enemy_script.HEAL_f;

            heal_Script.ATK_Speed_f = Enemy_script.ATK_Speed_f;

            heal_Script.Zone_Heal = Enemy_script.Zone_Heal;

            if (Enemy_script.Zone_Heal == false)
            {
                heal_Script.Target_Heal = Enemy_script.Target_Heal;
            }

            // Shown once set up, so its OnEnable heals this target.
            HitInstance.SetActive(true);
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so time_f grows by one physics
    /// step per call.
    /// </summary>
    void FixedUpdate()
    {
        // 計時器時間增加
        time_f += Time.deltaTime;

        // Boss - 01 攻擊模式.
        if (Enemy_script.AtkType == Enemy.Attack_Status.Boss_01)
        {
            // The timer is reset only when an attack starts. While the enemy is not attacking,
            // time_f keeps growing, so the first attack after that fires at once.
            if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
            {
                // 計時器歸零
                time_f = 0;

                StartCoroutine(Boss_001());
            }
        }
        // Boss - 03 攻擊模式.
        else if (Enemy_script.AtkType == Enemy.Attack_Status.Boss_03)
        {
            if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
            {
                // 計時器歸零
                time_f = 0;

                StartCoroutine(Boss_003());
            }
        }
        // Boss - 04 攻擊模式.
        else if (Enemy_script.AtkType == Enemy.Attack_Status.Boss_04)
        {
            if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
            {
                // 計時器歸零
                time_f = 0;

                StartCoroutine(Boss_004());
            }
        }
        // Boss - 05 攻擊模式.
        else if (Enemy_script.AtkType == Enemy.Attack_Status.Boss_05)
        {
            if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
            {
                // 計時器歸零
                time_f = 0;

                StartCoroutine(Boss_005());
            }
        }
        else if (Enemy_script.AtkType != Enemy.Attack_Status.None)
        {
            // 近戰攻擊模式.
            if (Enemy_script.AtkType == Enemy.Attack_Status.Melee)
            {
                if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
                {
                    // 計時器歸零
                    time_f = 0;

                    StartCoroutine(Melee_FX());
                }
            }
            // 遠程攻擊模式.
            else if (Enemy_script.AtkType == Enemy.Attack_Status.Ranged)
            {
                if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
                {
                    // 計時器歸零
                    time_f = 0;

                    StartCoroutine(Ranged_FX());
                }
            }
            // 遠程特殊攻擊模式.
            else if (Enemy_script.AtkType == Enemy.Attack_Status.Ranged_S_P)
            {
                if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
                {
                    // 計時器歸零
                    time_f = 0;

                    StartCoroutine(Ranged_S_P_FX());
                }
            }
            // 遠程R2D攻擊模式.
            else if (Enemy_script.AtkType == Enemy.Attack_Status.Ranged_R2D)
            {
                if (Enemy_script.attacking == true && time_f >= Enemy_script.ATK_Speed_f)// 攻擊判斷.
                {
                    // 計時器歸零
                    time_f = 0;

                    StartCoroutine(Ranged_R2D_FX());
                }
            }
            // 治療攻擊模式.
            else if (Enemy_script.AtkType == Enemy.Attack_Status.Heal)
            {
                // Heal checks the healing flag with a strict >, so a time_f exactly equal to
                // ATK_Speed_f is not yet enough.
                if (Enemy_script.healing == true && time_f > Enemy_script.ATK_Speed_f)
                {
                    // 計時器歸零
                    time_f = 0;

                    StartCoroutine(Heal_FX());
                }
            }

            else if (Enemy_script.AtkType == Enemy.Attack_Status.Heal_Melee)
            {
                // In hybrid modes, attacking takes priority, and healing is considered only while
                // the enemy is not attacking. Both share time_f, so a heal cannot follow an attack
                // sooner than one interval.
                if (Enemy_script.attacking == true)
                {
                    if (time_f >= Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Melee_FX());
                    }
                }
                else
                {
                    if (Enemy_script.healing == true && time_f > Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Heal_FX());
                    }
                }
            }
            else if (Enemy_script.AtkType == Enemy.Attack_Status.Heal_Ranged)
            {
                if (Enemy_script.attacking == true)
                {
                    if (time_f >= Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Ranged_FX());
                    }
                }
                else
                {
                    if (Enemy_script.healing == true && time_f > Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Heal_FX());
                    }

                }
            }
            else if (Enemy_script.AtkType == Enemy.Attack_Status.Heal_Ranged_S_P)
            {
                if (Enemy_script.attacking == true)
                {
                    if (time_f >= Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Ranged_S_P_FX());
                    }
                }
                else
                {
                    if (Enemy_script.healing == true && time_f > Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Heal_FX());
                    }

                }
            }
            else if (Enemy_script.AtkType == Enemy.Attack_Status.Heal_Ranged_R2D)
            {
                if (Enemy_script.attacking == true)
                {
                    if (time_f >= Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Ranged_R2D_FX());
                    }
                }
                else
                {
                    if (Enemy_script.healing == true && time_f > Enemy_script.ATK_Speed_f)
                    {
                        // 計時器歸零
                        time_f = 0;

                        StartCoroutine(Heal_FX());
                    }

                }
            }
        }
    }
}
