/*
 * Drives a minion's attacks and heals. FixedUpdate counts time, and when the root Minions
 * component reports attacking or healing and its ATK_Speed_f interval has passed, it starts one
 * coroutine chosen by the minion's AtkType. Each coroutine sets an Animator flag, plays the sound
 * and waits half the interval. It then fetches a pooled hit or heal object, or instantiates a
 * projectile. The M_ helpers and the R2D path place that object and copy onto its Minion_Melee or
 * Minion_Heal the minion's current stats and target, plus this component's effect times and
 * levels. HitInstance is one field shared by all coroutines and holds the latest object fetched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static PlayerControl;
using Random = UnityEngine.Random;
public class Minions_attackMOD : MonoBehaviour
{
    /// <summary>
    /// Fallback end point for arced shots when the minion has no Target_Attack.
    /// </summary>
    public Transform MaxRange_object;
    /// <summary>
    /// Prefab copied fresh for each Ranged_S_P shot; M_rrr_p reads a Trajectory and a Minion_Melee
    /// from the copy.
    /// </summary>
    public GameObject Flight_object;
    /// <summary>
    /// Prefab for Ranged_R2D shots; each clone is launched by velocity and torque instead of by
    /// Trajectory.
    /// </summary>
    public Rigidbody2D R2D_Flight_object;
    public AudioClip SE_Clips;
    /// <summary>
    /// Latest object fetched or instantiated by any coroutine; the M_ helpers read it right after
    /// it is set.
    /// </summary>
    private GameObject HitInstance;
    public float Add_Torque;
    /// <summary>
    /// Trajectory speeds for arced shots, and launch velocity for R2D shots, where speed_x is
    /// negated when the minion faces left.
    /// </summary>
    public float speed_x;
    public float speed_y;
    /// <summary>
    /// Offset from the root minion's position where the heal object is placed.
    /// </summary>
    public float pos_x;
    public float pos_y;
    private Minions Minions_script;
    private Animator root_anim;
    private AudioSource root_audio;
    /// <summary>
    /// Seconds since the last action started; it is reset to 0 only when a coroutine is started.
    /// </summary>
    private float time_f;
    /// <summary>
    /// Copied onto every hit; in Ranged_FX the first non-zero one also picks the kind of
    /// projectile.
    /// </summary>
    public float Knockback_Time;
    public float Dragging_Time;
    public float Freez_Time;
    public float Burning_Time;
    public float Poisoning_Time;
    public float Bleeding_Time;
    /// <summary>
    /// Start may overwrite these levels for some minion numbers from level 3 on.
    /// </summary>
    public int Fire_LV;
    public int Poison_LV;
    public int Bleeding_LV;
    /// <summary>
    /// Integer from 1 to 11, since Random.Range excludes the int upper bound; picked once and
    /// passed with every sound this minion plays.
    /// </summary>
    int Random_i;
    void Start()
    {
        Random_i = Random.Range(1, 12);
        // Animator, AudioSource and Minions are all read from the hierarchy root, so this
        // component can sit on a child object.
        root_anim = transform.root.gameObject.GetComponent<Animator>();
        root_audio = transform.root.gameObject.GetComponent<AudioSource>();
        Minions_script = transform.root.GetComponent<Minions>();
        // Below level 3 the inspector levels stay. From level 3, minion numbers 2, 3, 7, 8 and 10
        // get fixed levels, e.g. NO_int 2 at level 4 sets Poison_LV to 30 and leaves Fire_LV and
        // Bleeding_LV as they were.
        if (Minions_script.LV_int >= 3)
        {
            if (Minions_script.NO_int == 2)
                Poison_LV = 30;
            if (Minions_script.NO_int == 3)
                Fire_LV      = 15;
            if (Minions_script.NO_int == 7)
                Bleeding_LV  = 10;
            if (Minions_script.NO_int == 8)
                Poison_LV    = 15;
            if (Minions_script.NO_int == 10)
                Bleeding_LV  = 5;
        }
    }
    /// <summary>
    /// The windup is half the attack interval: with ATK_Speed_f 1.2 the Attack flag stays on for
    /// 0.6 s, then the hit appears and is set inactive again 0.2 s later.
    /// </summary>
    IEnumerator Melee_One_FX()
    {
        root_anim.SetBool("Attack", true);
        if (SE_Clips != null)
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        yield return new WaitForSeconds     (Minions_script.ATK_Speed_f * 0.5f);
        root_anim.SetBool("Attack", false);
        HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Melee_One();
        M_mmm();

        yield return new WaitForSeconds(0.2f);
        if (HitInstance != null)
        {
            HitInstance.SetActive(false);
        }
    }
    /// <summary>
    /// Same timing as Melee_One_FX, but it fetches the double-hit pooled object.
    /// </summary>
    IEnumerator Melee_Double_FX()
    {
        root_anim.SetBool("Attack", true);
        if (SE_Clips != null)
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i    );
        yield return new WaitForSeconds(Minions_script.ATK_Speed_f * 0.5f);
        root_anim.SetBool("Attack", false);
        HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Melee_Double();
        M_mmm();

        yield return new WaitForSeconds(0.2f);
        if (HitInstance != null)
        {
            HitInstance.SetActive(false);
        }
    }
    /// <summary>
    /// Puts the fetched hit on this object with a random spin from 0 to 360 degrees, then copies
    /// the stats the hit will apply.
    /// </summary>
    void M_mmm()
    {
        if (HitInstance != null)
        {
            HitInstance.SetActive(true);
            HitInstance.transform.position = this.gameObject.transform.position;
            HitInstance.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
            // Inside the check, so a hit the pool could not give is skipped.
            Minion_Melee M_melee_Script = HitInstance.GetComponent<Minion_Melee>();
            M_melee_Script.SEEK_left          = Minions_script.SEEK_left      ;
            M_melee_Script.NO_int             = Minions_script.NO_int         ;
            M_melee_Script.ATK_f              = Minions_script.ATK_f          ;
            M_melee_Script.ATK_Speed_f        = Minions_script.ATK_Speed_f    ;
            M_melee_Script.ATK_Force_f        = Minions_script.ATK_Force_f    ;
            M_melee_Script.Zone_Attack        = Minions_script.Zone_Attack      ;
            // With Zone_Attack on, Target_Attack is not written, so the pooled hit keeps whatever
            // target it held before.
            if (Minions_script.Zone_Attack == false)
                M_melee_Script.Target_Attack = Minions_script.Target_Attack;
            M_melee_Script.Knockback_Time     = Knockback_Time                ;
            M_melee_Script.Dragging_Time      = Dragging_Time                 ;
            M_melee_Script.Freez_Time         = Freez_Time                    ;
            M_melee_Script.Burning_Time       = Burning_Time                  ;
            M_melee_Script.Poisoning_Time     = Poisoning_Time                ;
            M_melee_Script.Bleeding_Time      = Bleeding_Time                 ;
            M_melee_Script.Fire_LV            = Fire_LV                       ;
            M_melee_Script.Poison_LV          = Poison_LV                     ;
            M_melee_Script.Bleeding_LV        = Bleeding_LV                   ;
        }
    }
    /// <summary>
    /// Picks the projectile from the first non-zero effect time. The order is knockback, dragging,
    /// freeze, burning, poisoning, bleeding, so an earlier effect wins when several are set; with
    /// none set it is the rock.
    /// </summary>
    IEnumerator Ranged_FX()
    {
        root_anim.SetBool("Attack", true);
        if (SE_Clips != null)
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        yield return new WaitForSeconds(Minions_script.ATK_Speed_f * 0.5f);
        root_anim.SetBool("Attack", false);
        // If every effect time is zero, the plain rock is thrown.
        if(Knockback_Time != 0)
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Ranged_Rock();
        else if (Dragging_Time != 0)
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Ranged_Mud();
        else if (Freez_Time != 0)
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Ranged_Ice();
        else if (Burning_Time != 0)
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Ranged_Fire();
        else if (Poisoning_Time != 0)
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Ranged_Poison();
        else if (Bleeding_Time != 0)
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Ranged_Bleed();
        else
            HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Ranged_Rock();

        M_rrr_s();
    }
    /// <summary>
    /// Sets up a pooled arced shot: it starts at this object, faces 180 degrees when the minion
    /// looks left, and heads for the target or, with none, for MaxRange_object.
    /// </summary>
    void M_rrr_s()
    {
        if (HitInstance != null)
        {
            HitInstance.SetActive(true);
            HitInstance.transform.position = this.gameObject.transform.position;

            Trajectory trajectory = HitInstance.GetComponent<Trajectory>();
            trajectory.speed_x = speed_x;
            trajectory.speed_y = speed_y;
            if (Minions_script.SEEK_left == true)
            {
                HitInstance.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            else
            {
                HitInstance.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            trajectory.Loc_SEEK = Minions_script.SEEK_left;
            // speed_x also serves as ShotSpeed, so changing it alters both values.
            trajectory.ShotSpeed = speed_x;
            // pointA and pointB are live Transform references, not copied positions.
            trajectory.pointA = this.gameObject.transform;
            if (Minions_script.Target_Attack != null)
                trajectory.pointB = Minions_script.Target_Attack.transform;
            else
                trajectory.pointB = MaxRange_object;
            // Inside the check, so a shot the pool could not give is skipped.
            Minion_Melee M_melee_Script = HitInstance.GetComponent<Minion_Melee>();
            M_melee_Script.SEEK_left   = Minions_script.SEEK_left;
            M_melee_Script.NO_int      = Minions_script.NO_int;
            M_melee_Script.ATK_f       = Minions_script.ATK_f;
            M_melee_Script.ATK_Speed_f = Minions_script.ATK_Speed_f;
            M_melee_Script.ATK_Force_f = Minions_script.ATK_Force_f;
            M_melee_Script.Zone_Attack = Minions_script.Zone_Attack;
            if (Minions_script.Zone_Attack == false)
                M_melee_Script.Target_Attack = Minions_script.Target_Attack;
            M_melee_Script.Knockback_Time = Knockback_Time;
            M_melee_Script.Dragging_Time = Dragging_Time;
            M_melee_Script.Freez_Time = Freez_Time;
            M_melee_Script.Burning_Time = Burning_Time;
            M_melee_Script.Poisoning_Time = Poisoning_Time;
            M_melee_Script.Bleeding_Time = Bleeding_Time;
            M_melee_Script.Fire_LV = Fire_LV;
            M_melee_Script.Poison_LV = Poison_LV;
            M_melee_Script.Bleeding_LV = Bleeding_LV;
        }
    }
    /// <summary>
    /// Instantiates a new physics shot each time instead of using the pool. With speed_x 6 and
    /// speed_y 2 the velocity is (6, 2) when facing right, or (-6, 2) with a 180 degree turn when
    /// facing left. Add_Torque is applied once, as a spin.
    /// </summary>
    IEnumerator Ranged_R2D_FX()
    {
        root_anim.SetBool("Attack", true);
        if (SE_Clips != null)
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        yield return new WaitForSeconds(Minions_script.ATK_Speed_f * 0.5f);
        root_anim.SetBool("Attack", false);
        Rigidbody2D bullet;
        if (Minions_script.SEEK_left == false)
        {
            bullet = Instantiate(R2D_Flight_object, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            bullet.velocity = new Vector2(speed_x, speed_y);
        }
        else
        {
            bullet = Instantiate(R2D_Flight_object, transform.position, Quaternion.Euler(new Vector3(0, 0, 180)));
            bullet.velocity = new Vector2(-speed_x, speed_y);
        }
        bullet.AddTorque(Add_Torque);
        // Stats are copied after launch; the shot gets the same fields as the pooled hits.
        Minion_Melee M_melee_Script = bullet.GetComponent<Minion_Melee>();
        M_melee_Script.SEEK_left   = Minions_script.SEEK_left;
        M_melee_Script.NO_int      = Minions_script.NO_int;
        M_melee_Script.ATK_f       = Minions_script.ATK_f;
        M_melee_Script.ATK_Speed_f = Minions_script.ATK_Speed_f;
        M_melee_Script.ATK_Force_f = Minions_script.ATK_Force_f;
        M_melee_Script.Zone_Attack = Minions_script.Zone_Attack;
        if (Minions_script.Zone_Attack == false)
            M_melee_Script.Target_Attack = Minions_script.Target_Attack;
        M_melee_Script.Knockback_Time = Knockback_Time;
        M_melee_Script.Dragging_Time = Dragging_Time;
        M_melee_Script.Freez_Time = Freez_Time;
        M_melee_Script.Burning_Time = Burning_Time;
        M_melee_Script.Poisoning_Time = Poisoning_Time;
        M_melee_Script.Bleeding_Time = Bleeding_Time;
        M_melee_Script.Fire_LV = Fire_LV;
        M_melee_Script.Poison_LV = Poison_LV;
        M_melee_Script.Bleeding_LV = Bleeding_LV;
    }
    IEnumerator Ranged_S_P_FX()
    {
        root_anim.SetBool("Attack", true);
        if (SE_Clips != null)
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        yield return new WaitForSeconds(Minions_script.ATK_Speed_f * 0.5f);
        root_anim.SetBool("Attack", false);
        M_rrr_p();
    }
    /// <summary>
    /// Like M_rrr_s but on a fresh copy of Flight_object. Its rotation stays identity whichever way
    /// the minion faces, and direction reaches it only through Loc_SEEK.
    /// </summary>
    void M_rrr_p()
    {
        HitInstance = Instantiate(Flight_object, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
        Trajectory trajectory = HitInstance.GetComponent<Trajectory>();
        trajectory.speed_x = speed_x;
        trajectory.speed_y = speed_y;
        trajectory.ShotSpeed = speed_x;
        trajectory.Loc_SEEK = Minions_script.SEEK_left;
        trajectory.pointA = this.gameObject.transform;
        if (Minions_script.Target_Attack != null)
            trajectory.pointB = Minions_script.Target_Attack.transform;
        else
            trajectory.pointB = MaxRange_object;
        Minion_Melee M_melee_Script = HitInstance.GetComponent<Minion_Melee>();
        M_melee_Script.SEEK_left = Minions_script.SEEK_left;
        M_melee_Script.NO_int = Minions_script.NO_int;
        M_melee_Script.ATK_f = Minions_script.ATK_f;
        M_melee_Script.ATK_Speed_f = Minions_script.ATK_Speed_f;
        M_melee_Script.ATK_Force_f = Minions_script.ATK_Force_f;
        M_melee_Script.Zone_Attack = Minions_script.Zone_Attack;
        if (Minions_script.Zone_Attack == false)
            M_melee_Script.Target_Attack = Minions_script.Target_Attack;
        M_melee_Script.Knockback_Time = Knockback_Time;
        M_melee_Script.Dragging_Time = Dragging_Time;
        M_melee_Script.Freez_Time = Freez_Time;
        M_melee_Script.Burning_Time = Burning_Time;
        M_melee_Script.Poisoning_Time = Poisoning_Time;
        M_melee_Script.Bleeding_Time = Bleeding_Time;
        M_melee_Script.Fire_LV = Fire_LV;
        M_melee_Script.Poison_LV = Poison_LV;
        M_melee_Script.Bleeding_LV = Bleeding_LV;
    }
    /// <summary>
    /// Uses the Heal flag. The heal object stays up for a second half interval instead of 0.2 s:
    /// with ATK_Speed_f 2 it appears after 1 s and is set inactive 1 s later.
    /// </summary>
    IEnumerator Heal_FX()
    {
        root_anim.SetBool("Heal", true);
        if (SE_Clips != null)
            AudioManager.Singleton.LocalPlayAudio(SE_Clips, Random_i);
        yield return new WaitForSeconds(Minions_script.ATK_Speed_f * 0.5f);
        root_anim.SetBool("Heal", false);

        HitInstance = BulletsPool.bulletsPoolInstance.GetPooled_M_Heal_One();
        M_hhh();

        yield return new WaitForSeconds(Minions_script.ATK_Speed_f * 0.5f);
        if (HitInstance != null)
        {
            HitInstance.SetActive(false);
        }
    }
    void M_hhh()
    {
        if(HitInstance != null)
        {
            // Placed relative to the root minion, not to this object: a minion at (2, 1) with
            // pos_x 0 and pos_y 1.5 puts it at (2, 2.5). z becomes 0 because the value is a
            // Vector2.
            HitInstance.transform.position = new Vector2(this.Minions_script.gameObject.transform.position.x + pos_x, this.Minions_script.gameObject.transform.position.y + pos_y);
            // Inside the check, so a heal the pool could not give is skipped.
            Minion_Heal Minions_Heal_script = HitInstance.GetComponent<Minion_Heal>();
            Minions_Heal_script.Infection      = Minions_script.Poisoning;
            Minions_Heal_script.HEAL_f         = Minions_script.HEAL_f;
            Minions_Heal_script.ATK_Speed_f    = Minions_script.ATK_Speed_f;
            Minions_Heal_script.Zone_Heal      = Minions_script.Zone_Heal;
            // As with attacks, a zone heal leaves the pooled object's previous Target_Heal
            // untouched.
            if (Minions_script.Zone_Heal == false)
                Minions_Heal_script.Target_Heal = Minions_script.Target_Heal;
            // Shown once set up, so its OnEnable heals this target.
            HitInstance.SetActive(true);
        }
    }
    /// <summary>
    /// Time.deltaTime read inside FixedUpdate gives the fixed step, so the timer advances once per
    /// physics step. The timer also runs while idle, so a minion that starts attacking after a long
    /// pause fires on the next step.
    /// </summary>
    void FixedUpdate()
    {
        time_f += Time.deltaTime;
        if (Minions_script.AtkType == Minions.Attack_Status.Melee)
        {
            if (Minions_script.attacking == true)
            {
                // Melee fires at >= and every other mode at >, so on an exact match melee fires
                // one step sooner.
                if (time_f >= Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    // NO_int 12 is the only minion number that uses the double hit.
                    if (Minions_script.NO_int == 12)
                        StartCoroutine(Melee_Double_FX());
                    else
                        StartCoroutine(Melee_One_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Ranged)
        {
            if (Minions_script.attacking == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Ranged_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Ranged_S_P)
        {
            if (Minions_script.attacking == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Ranged_S_P_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Ranged_R2D)
        {
            if (Minions_script.attacking == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Ranged_R2D_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Heal)
        {
            if (Minions_script.healing == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Heal_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Heal_Melee)
        {
            // Hybrid modes check attacking first, so healing runs only while the minion is not
            // attacking. Both share one timer, so a heal and an attack never start within the same
            // interval.
            if (Minions_script.attacking == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Melee_One_FX());
                }
            }
            else if (Minions_script.healing == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Heal_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Heal_Ranged)
        {
            if (Minions_script.attacking == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Ranged_FX());
                }
            }
            else if (Minions_script.healing == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Heal_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Heal_Ranged_S_P)
        {
            if (Minions_script.attacking == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Ranged_S_P_FX());
                }
            }
            else if (Minions_script.healing == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Heal_FX());
                }
            }
        }
        else if (Minions_script.AtkType == Minions.Attack_Status.Heal_Ranged_R2D)
        {
            if (Minions_script.attacking == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Ranged_R2D_FX());
                }
            }
            else if (Minions_script.healing == true)
            {
                if (time_f > Minions_script.ATK_Speed_f)
                {
                    time_f = 0;
                    StartCoroutine(Heal_FX());
                }
            }
        }
    }
}
