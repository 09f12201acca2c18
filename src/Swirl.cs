/*
 * Short-lived damage area that lasts two seconds. It sets its per-hit damage from its level once
 * at start, then hits each enemy or obstacle it overlaps on a repeating timer and adds to the UI
 * combo. Local_LV and facingRight are public, so they must be set before Start runs for the level
 * to take effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class Swirl : MonoBehaviour {
    GameManager GM;
    public bool facingRight;
    [HideInInspector]
    public int Local_LV = 0;
    [HideInInspector]
    public float ATK_Force_f = 0f;
    [HideInInspector]
    float ATK_f = 1f;
    /// <summary>
    /// Seconds a collider must stay inside before its next hit.
    /// </summary>
    float NotContinuous_time = 0.25f;
    Dictionary<Collider2D, float> HourMeter = new Dictionary<Collider2D, float>();

    private void Start()
    {
        GM = GameManager.instance;
        LV_Multiple();
        Destroy(this.gameObject, 2f);
    }

    /// <summary>
    /// Damage is a base value per level times GameManager's multiplier for that level, so level 2
    /// gives 20 × LV_2x. Level 0 gives a flat 10, and any level above 5 keeps the initial 1.
    /// </summary>
    void LV_Multiple()
    {
        if(Local_LV == 0)
        {
            ATK_f = 10f;
        }
        else if(Local_LV == 1)
        {
            ATK_f = 15f;
            ATK_f *= GM.LV_1x;
        }
        else if(Local_LV == 2)
        {
            ATK_f = 20f;
            ATK_f *= GM.LV_2x;
        }
        else if(Local_LV == 3)
        {
            ATK_f = 25f;
            ATK_f *= GM.LV_3x;
        }
        else if(Local_LV == 4)
        {
            ATK_f = 30f;
            ATK_f *= GM.LV_4x;
        }
        else if(Local_LV == 5)
        {
            ATK_f = 50f;
            ATK_f *= GM.LV_5x;
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // Each collider inside keeps its own timer, so every target is hit each 0.25 s it stays.
        HourMeter.TryGetValue(col, out float stayed);
        HourMeter[col] = stayed + Time.deltaTime;

        if (HourMeter[col] > NotContinuous_time)
        {
            // Resetting to zero instead of subtracting allows at most one hit per check, so a
            // target takes at most four hits a second.
            HourMeter[col] = 0f;

            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
            {
                // When the swirl faces the same way the enemy is seeking, the hit is multiplied by
                // GameManager's Backstab factor.
                if(facingRight == col.gameObject.GetComponent<Enemy>().SEEK_right)
                {
                    col.gameObject.GetComponent<Enemy>().HP_f -= ATK_f * GM.Backstab;
                    col.gameObject.GetComponent<Enemy>().hurt_Obj.HUD_damage(ATK_f * GM.Backstab);
                }
                else
                {
                    col.gameObject.GetComponent<Enemy>().HP_f -= ATK_f;
                    col.gameObject.GetComponent<Enemy>().hurt_Obj.HUD_damage(ATK_f);
                }

                UIManager.UI_instance.addCombo();
                // The combo timer resets and restarts only when no combo is running.
                if (!UIManager.UI_instance.is_combo)
                {
                    UIManager.UI_instance.ComboCount_time_f = 0f;
                    UIManager.UI_instance.Combo_Time();
                }

            }
            else if (col.gameObject.tag == "Obstacle")
            {
                col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;
                col.gameObject.GetComponent<Obstacle>().hurt_Obj.HUD_damage(ATK_f);

                UIManager.UI_instance.addCombo();
                if (!UIManager.UI_instance.is_combo)
                {
                    UIManager.UI_instance.ComboCount_time_f = 0f;
                    UIManager.UI_instance.Combo_Time();
                }
            }
        }

    }

    void Addaforce(Transform AttackTarget)
    {
        Vector3 direction = AttackTarget.position - this.transform.position;
        AttackTarget.GetComponent<Rigidbody2D>().AddForce(direction * ATK_Force_f);
    }

}
