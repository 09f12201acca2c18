/*
 * Poison ball that damages obstacles it touches, and damages and poisons enemies it touches, for
 * as long as it exists. 2.8 s after spawning it creates its explosion and is removed half a second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoisonGasBall : MonoBehaviour {

    GameManager GM;
    public GameObject explosion;
    [HideInInspector] public float ATK_f;
    [HideInInspector] public float ATK_Force_f;

    void Start(){

        PlayerControl.player_ctrl.ColorPart(gameObject);

        GM = GameManager.instance;
        // Attack is taken from the player when the ball starts, overwriting any value assigned
        // before Start.
        ATK_f = GM.Player_P.player_Attack + GM.Buff_Attack;
        
        // 这东西5秒後清零
        Destroy(gameObject, 5f);
        StartCoroutine(PoisonGas_Open());
    }

    IEnumerator PoisonGas_Open(){
        yield return new WaitForSeconds(2.8f);
        Instantiate(explosion, transform.position, transform.rotation);
        GM.Aoe_Skill_1 ++;
        // The earlier of the two Destroy calls takes effect, so the ball is gone about 3.3 s after
        // spawning rather than 5.
        Destroy(gameObject, 0.5f);
    }

    /// <summary>
    /// Uses a solid collision, and the ball is not destroyed on contact, so each new contact deals
    /// ATK_f again and raises Poison_LV by one.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.tag == "Obstacle") {
            col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;
            col.gameObject.transform.Find("hurt_Canvas").GetComponent<hurt_Canvas>().HUD_damage(ATK_f);
        }

        if((col.gameObject.tag == "Enemy") || (col.gameObject.tag == "Obstacle_E")){

            Enemy enemy_scr = col.gameObject.GetComponent<Enemy>();

            // 击退
            if(col.gameObject.GetComponent<Rigidbody2D>().gravityScale == 1){
                Addaforce(col.gameObject.transform);
                enemy_scr.Knockback_Time = ATK_Force_f * 0.01f;
            }

            // 伤害与伤害显示
            enemy_scr.HP_f -= ATK_f ;
            enemy_scr.hurt_Obj.HUD_damage(ATK_f);

            // 毒
            enemy_scr.Poison_LV ++;
            

        }
    }
    void Addaforce(Transform AttackTarget){
        Vector3 forceVector = AttackTarget.position - transform.position;
        AttackTarget.GetComponent<Rigidbody2D>().AddForce(forceVector * ATK_Force_f);
    }
}
