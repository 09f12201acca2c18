/*
 * Rock projectile that lives for at most five seconds. On its first trigger contact with an enemy,
 * an enemy obstacle or an obstacle, it deals ATK_f damage, may push the target, adds to the combo
 * UI and removes itself. Start never sets facingRight, ATK_f or ATK_Force_f, so whatever spawns
 * the rock has to assign them.
 */
using UnityEngine;

public class Catapult_Rock : MonoBehaviour {

    GameManager GM;
    public GameObject explosion;
    [HideInInspector] public bool facingRight;
    [HideInInspector] public float ATK_f;
    [HideInInspector] public float ATK_Force_f;

    Quaternion randomRotation;

    void Start()
    {
        GM = GameManager.instance;

        // 这东西5秒後清零
        Destroy(gameObject, 5f);

        // Chosen once per rock, so the explosion it spawns is tilted by a random angle between -20
        // and 20 degrees.
        randomRotation = Quaternion.Euler(0f, 0f, Random.Range(-20f, 20f));
    }

    void OnExplode() {
        Instantiate(explosion, transform.position,randomRotation);

        // 連殺UI
        UIManager.UI_instance.addCombo();
        
        // 连击
        if (!UIManager.UI_instance.is_combo) {
            UIManager.UI_instance.ComboCount_time_f = 0;
            UIManager.UI_instance.Combo_Time();
        }
    }

    void OnTriggerEnter2D (Collider2D col) {

        if((col.gameObject.tag == "Enemy") || (col.gameObject.tag == "Obstacle_E")) {

            Enemy enemy_scr = col.gameObject.GetComponent<Enemy>();

            // When the rock's facingRight equals the enemy's SEEK_right, damage is scaled by
            // GM.Backstab; for example ATK_f 10 with Backstab 2 deals 20.
            if(facingRight == enemy_scr.SEEK_right){
                enemy_scr.HP_f -= ATK_f  * GM.Backstab;
                enemy_scr.hurt_Obj.HUD_damage(ATK_f  * GM.Backstab);
            }else{
                enemy_scr.HP_f -= ATK_f ;
                enemy_scr.hurt_Obj.HUD_damage(ATK_f);
            }

            // 击退
            if(col.GetComponent<Rigidbody2D>().gravityScale == 1){
                Addaforce(col.transform);
                enemy_scr.Knockback_Time = ATK_Force_f * 0.01f;
            }


            OnExplode();
            Destroy(gameObject);

        }else if (col.gameObject.tag == "Obstacle") {
            col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;
            col.gameObject.GetComponent<Obstacle>().hurt_Obj.HUD_damage(ATK_f);
            OnExplode();
            Destroy(gameObject);
        }
    }
    void Addaforce(Transform AttackTarget){
        // The offset is not normalized, so a target farther from the rock's centre receives a
        // larger push.
        Vector3 forceVector = AttackTarget.position - transform.position;
        AttackTarget.GetComponent<Rigidbody2D>().AddForce(forceVector * ATK_Force_f);
    }
}
