/*
 * Gives an obstacle hit points scaled by its level. It takes meteor damage from particles, and it
 * falls away when HP reaches zero or, if TimingDestroy is set, after a delay. Start scales the
 * values, and SetCollider makes the root collider solid after 0.2 s. Update calls Death once,
 * guarded by the dead flag.
 */
using System.Collections;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    GameManager GM;
    public AudioClip deathClips;
    AudioSource SEAudioSource;
    public int LV_int;
    public float HP_f;
    public float HP_Max;
    private bool dead;
    public hurt_Canvas hurt_Obj;
    public heal_Canvas heal_Obj;
    public bool TimingDestroy;
    public float StartDestroyTiming;
    private float Local_Lv_Multiple = 1;
    Collider2D col;
    void Start()
    {
        PlayerControl.player_ctrl.ColorPart(gameObject);
        GM = GameManager.instance;
        SEAudioSource = GetComponent<AudioSource>();
        col = transform.root.GetComponent<Collider2D>();
        StartCoroutine(SetCollider());
        // Level 0 multiplies by 1, so HP keeps its inspector value, and the destroy delay is not
        // scaled.
        if (LV_int == 0)
        {
            HP_f *= Local_Lv_Multiple;
            HP_Max *= Local_Lv_Multiple;
        }
        // Levels 1 to 5 also stretch the destroy delay: HP 100 and a delay of 4 with an LV_2x of
        // 1.5 become 150 and 6. Levels above 5 keep the inspector values.
        if (LV_int == 1)
        {
            HP_f *= GM.LV_1x;
            HP_Max *= GM.LV_1x;
            StartDestroyTiming *= GM.LV_1x;
        }
        else if (LV_int == 2)
        {
            HP_f *= GM.LV_2x;
            HP_Max *= GM.LV_2x;
            StartDestroyTiming *= GM.LV_2x;
        }
        else if (LV_int == 3)
        {
            HP_f *= GM.LV_3x;
            HP_Max *= GM.LV_3x;
            StartDestroyTiming *= GM.LV_3x;
        }
        else if (LV_int == 4)
        {
            HP_f *= GM.LV_4x;
            HP_Max *= GM.LV_4x;
            StartDestroyTiming *= GM.LV_4x;
        }
        else if (LV_int == 5)
        {
            HP_f *= GM.LV_5x;
            HP_Max *= GM.LV_5x;
            StartDestroyTiming *= GM.LV_5x;
        }
        if (TimingDestroy)
        {
            StartCoroutine(DestroyStart());
        }
    }
    void Update()
    {
        // Overheal is clamped before the death check.
        if (HP_f > HP_Max)
        {
            HP_f = HP_Max;
        }
        // The dead flag makes Death run only once, even while HP stays at or below zero.
        if (HP_f <= 0 && !dead)
        {
            Death();
        }
    }
    void OnParticleCollision(GameObject other)
    {
        if (other.name == "MeteorShower")
        {
            // Only the particle system named MeteorShower does damage, computed as (attack + buff)
            // times player level plus 160: attack 10, buff 2 and level 3 give 196.
            HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * GM.Player_P.player_LV + 160f;
            hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * GM.Player_P.player_LV + 160f);
            print("粒子=" + other.name);
        }
    }
    IEnumerator SetCollider()
    {
        // Real time, so the 0.2 s delay does not change with the game's time scale.
        yield return new WaitForSecondsRealtime(0.2f);
        col.isTrigger = false;
    }
    /// <summary>
    /// Timed collapse uses the same fall as Death. Setting dead here stops Death from running
    /// later, and an obstacle already fallen by Death does not collapse again.
    /// </summary>
    IEnumerator DestroyStart()
    {
        yield return new WaitForSeconds(StartDestroyTiming);
        if (dead) yield break;
        GetComponent<Rigidbody2D>().gravityScale = 10;
        col.isTrigger = true;  // 取消觸碰事件
        dead = true;
        SEAudioSource.clip = deathClips;
        SEAudioSource.Play();
    }
    void Death()
    {
        dead = true;
        // Unlike DestroyStart, Death turns every Collider2D on this object into a trigger, and it
        // zeroes drag so the fall is not slowed.
        foreach (Collider2D eachCol in GetComponents<Collider2D>())
            eachCol.isTrigger = true;  // 取消觸碰事件
        SEAudioSource.clip = deathClips;
        SEAudioSource.Play();
        GetComponent<Rigidbody2D>().gravityScale = 10;
        gameObject.GetComponent<Rigidbody2D>().drag = 0;
    }
}
