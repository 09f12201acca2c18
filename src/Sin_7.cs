/*
 * Damage zone that hurts enemies and obstacles inside it about every half second. Start fixes
 * attack power and knockback from the Ranged7DeadlySins reference. OnTriggerStay2D keeps a timer
 * per collider in HourMeter and applies damage, knockback and combo each time a timer passes 0.5
 * s.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sin_7 : MonoBehaviour
{
    private GameManager GM;
    private PlayerControl P_script;
    public float ATK_f;
    private float ATK_Force_f;
    public Ranged7DeadlySins R7DS;

    private float NotContinuous_time = 0.5f;
    private Dictionary<Collider2D, float> HourMeter = new Dictionary<Collider2D, float>();

    void Start()
    {
        GM = GameManager.instance;
        P_script = transform.root.GetComponent<PlayerControl>();
        // Set once at start from the combo count and level: combo 4 at level 2 gives 1 + 4 + 2 =
        // 7, and later combo changes do not alter it.
        ATK_f = 1 + R7DS.combo_count_now + R7DS.Local_LV;
        ATK_Force_f = R7DS.ATK_Force_f;
    }

    void AnimaUse_ObjectOff()
    {
        // Turning off the parent deactivates this object as well, which ends its trigger
        // callbacks.
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // OnTriggerStay2D runs per collider, so each overlapping collider keeps its own timer and
        // every target is hit each 0.5 s it stays.
        HourMeter.TryGetValue(col, out float stayed);
        // TryGetValue gives 0 for a new collider, so the first hit comes only after half a second
        // of overlap, not on entry. Entries stay after a collider leaves, so its time carries over
        // if it comes back.
        HourMeter[col] = stayed + Time.deltaTime;
        if (HourMeter[col] > NotContinuous_time)
        {
            HourMeter[col] = 0;

            if (col.tag == "Obstacle")
            {
                col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;
                col.gameObject.GetComponent<Obstacle>().hurt_Obj.HUD_damage(ATK_f);

                UIManager.UI_instance.addCombo();
                if (UIManager.UI_instance.is_combo == false)
                {
                    UIManager.UI_instance.ComboCount_time_f = 0;  // call combo on star thing.
                    UIManager.UI_instance.Combo_Time();
                }
            }

            else if (col.tag == "Enemy" || col.tag == "Obstacle_E")
            {
                Enemy enemy_scr = col.gameObject.GetComponent<Enemy>();
                if (col.GetComponent<Rigidbody2D>().gravityScale == 1)
                {
                    Addaforce(col.transform);
                    enemy_scr.Knockback_Time = ATK_Force_f * 0.01f;// player currently knock back time.
                }

                // The backstab check here compares the player's facing, not this object's.
                if (P_script.facingRight == enemy_scr.SEEK_right) // back stab discribe
                {
                    enemy_scr.HP_f -= ATK_f * GM.Backstab;
                    enemy_scr.hurt_Obj.HUD_damage(ATK_f * GM.Backstab);
                }
                else
                {
                    enemy_scr.HP_f -= ATK_f;
                    enemy_scr.hurt_Obj.HUD_damage(ATK_f);
                }
                UIManager.UI_instance.addCombo();
                if (UIManager.UI_instance.is_combo == false)
                {
                    UIManager.UI_instance.ComboCount_time_f = 0;  // call combo on star thing.
                    UIManager.UI_instance.Combo_Time();
                }
            }
        }
    }

    void Addaforce(Transform AttackTarget)
    {
        // No lift is added here; the push points straight away from this object and grows with
        // distance.
        Vector3 forceVector = (AttackTarget.transform.position - transform.position);

        AttackTarget.GetComponent<Rigidbody2D>().AddForce(forceVector * ATK_Force_f);
    }
}
