/*
 * Projectile that damages the first enemy or obstacle it touches, then spawns an explosion, adds
 * to the combo and removes itself. If it hits nothing, it is destroyed after 3 seconds. Its
 * damage, knockback and burn level come from its public fields.
 */
using UnityEngine;

public class Shot_Object : MonoBehaviour
{
    private GameManager GM;
    public GameObject explosion;

    [HideInInspector] public bool facingRight = false;
    [HideInInspector] public int Local_LV = 0;
    [HideInInspector] public float ATK_f, ATK_Force_f;

    void Start()
    {
        PlayerControl.player_ctrl.ColorPart(gameObject);

        GM = GameManager.instance;
        Destroy(gameObject, 3);
    }

    void OnExplode()
    {
        Quaternion randRot = Quaternion.Euler(0, 0, Random.Range(0.0f, 360.0f));
        Instantiate(explosion, transform.position, randRot);  // 爆炸粒子

        UIManager.UI_instance.addCombo();
        if (UIManager.UI_instance.is_combo == false)
        {
            UIManager.UI_instance.ComboCount_time_f = 0;  // call combo on star thing.
            UIManager.UI_instance.Combo_Time();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
        {
            Enemy enemy_scr = col.gameObject.GetComponent<Enemy>();

            // A backstab happens when the projectile faces the same way as the enemy, so it
            // strikes from behind; the damage is then multiplied by GM.Backstab.
            if (facingRight == col.gameObject.GetComponent<Enemy>().SEEK_right) // back stab discribe
            {
                enemy_scr.HP_f -= ATK_f * GM.Backstab;
                enemy_scr.hurt_Obj.HUD_damage(ATK_f * GM.Backstab);
            }
            else
            {
                enemy_scr.HP_f -= ATK_f;
                enemy_scr.hurt_Obj.HUD_damage(ATK_f);
            }

            // Level 0 leaves the enemy's burn level unchanged.
            if (Local_LV != 0)
            {
                enemy_scr.Fire_LV = Local_LV;
            }

            // Knockback only applies to targets whose gravity scale is exactly 1. A force of 300
            // gives 3 s of knockback time.
            if (col.GetComponent<Rigidbody2D>().gravityScale == 1)
            {
                Addaforce(col.transform);
                col.gameObject.GetComponent<Enemy>().Knockback_Time = ATK_Force_f * 0.01f;// player currently knock back time.
            }

            OnExplode();
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "Obstacle")
        {
            col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;
            col.gameObject.GetComponent<Obstacle>().hurt_Obj.HUD_damage(ATK_f);

            OnExplode();
            Destroy(gameObject);
        }
    }

    void Addaforce(Transform AttackTarget)
    {
        // Points from this object's root to the target, with one unit of lift. The vector is not
        // normalized, so a farther target is pushed harder.
        Vector3 forceVector = (AttackTarget.transform.position -  transform.root.transform.position) + (Vector3.up * 1f);

        AttackTarget.GetComponent<Rigidbody2D>().AddForce(forceVector * ATK_Force_f);
    }
}
