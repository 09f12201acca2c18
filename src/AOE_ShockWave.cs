/*
 * Short-lived wave object, destroyed after 2 seconds, whose first child gets a random Z spin at
 * Start. Each collision with an Enemy or Obstacle_E object deals player attack plus buff, times
 * player level, shows the number and pushes the target. An Obstacle takes the same amount plus 40
 * without a push. Both cases add a combo and start the combo timer if none is running.
 */
using UnityEngine;

public class AOE_ShockWave : MonoBehaviour
{
    //取得方法
    private GameManager GM;
    public float hurtForce = 200f; //參數
    
    void Start()
    {
        GM = GameManager.instance;

        transform.GetChild(0).gameObject.GetComponent<Transform>().transform.Rotate(0, 0, Random.Range(0f, 360f));
        
        Destroy(gameObject, 2);
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
        {
            Enemy Auron_HP = col.gameObject.GetComponent<Enemy>();

            // For example, attack 10, buff 5 and level 3 deal 45 here. An Obstacle would take 85.
            Auron_HP.HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * GM.Player_P.player_LV;
            Auron_HP.hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * GM.Player_P.player_LV);

            Addaforce(col.transform);

            //combo
            
            UIManager.UI_instance.addCombo();
            
            // The timer is restarted only when no combo is active, so hits during a combo keep its
            // running time.
            if (UIManager.UI_instance.is_combo == false)
            {
                UIManager.UI_instance.ComboCount_time_f = 0;
                UIManager.UI_instance.Combo_Time();
            }
        }
        else if (col.gameObject.tag == "Obstacle") 
        {
            Obstacle Auron_Boss_HP = col.gameObject.GetComponent<Obstacle>();

            Auron_Boss_HP.HP_f -= (GM.Player_P.player_Attack + GM.Buff_Attack) * GM.Player_P.player_LV + 40;

            col.gameObject.transform.Find("hurt_Canvas").GetComponent<hurt_Canvas>().HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * GM.Player_P.player_LV + 40);
            
            //combo
            UIManager.UI_instance.addCombo();
            if (UIManager.UI_instance.is_combo == false)
            {
                UIManager.UI_instance.ComboCount_time_f = 0;
                UIManager.UI_instance.Combo_Time();
            }
        }
    }
    void Addaforce(Transform enemy) 
    {
        // Points from the wave to the enemy, raised one unit. It is not normalised, so a more
        // distant enemy gets a stronger push, scaled by hurtForce.
        Vector3 hurtVector = enemy.position - transform.position + Vector3.up * 1f;
        enemy.GetComponent<Rigidbody2D>().AddForce(hurtVector * hurtForce);
    }
}
