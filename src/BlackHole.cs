/*
 * Pull-in damage burst that acts once, on Start. It picks a multiplier from the public Local_LV,
 * then hurts every Enemy-tagged rigidbody found in a circle on the Enemies layer. Each hit enemy
 * is also marked as bleeding, has its gravity set to 0 and its ChangeGravityPoint enabled.
 * Start_FX undoes the gravity and bleeding changes 3 seconds later, and the object is destroyed at
 * 3.5 seconds so those coroutines finish first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackHole : MonoBehaviour
{
    private GameManager GM;

    /// <summary>
    /// Public, so its value comes from the inspector or the spawner. It drives both the damage
    /// multiplier and the bleeding strength.
    /// </summary>
    public int Local_LV;
    //參數
    public float ExplosionRadius = 10;//爆炸範圍
    public float ExplosionForce = -900;//爆炸的力道

    private float Local_Lv_Multiple = 1; //玩家權限變數

    void Start()
    {
        GM = GameManager.instance;
        LV_Multiple();

        Explode();
    }
    /// <summary>
    /// Chooses GameManager's LV_1x to LV_5x for levels 1 to 5. Other levels keep the multiplier at
    /// 1.
    /// </summary>
    void LV_Multiple()
    {
        if (Local_LV == 1)
        {
            Local_Lv_Multiple = GM.LV_1x;
        }
        else if (Local_LV == 2)
        {
            Local_Lv_Multiple = GM.LV_2x;
        }
        else if (Local_LV == 3)
        {
            Local_Lv_Multiple = GM.LV_3x;
        }
        else if (Local_LV == 4)
        {
            Local_Lv_Multiple = GM.LV_4x;
        }
        else if (Local_LV == 5)
        {
            Local_Lv_Multiple = GM.LV_5x;
        }
    }
    public void Explode()
    {
        // The mask is built from the Enemies layer index. Results are per collider, so an enemy
        // with several colliders is processed once for each.
        Collider2D[] array = Physics2D.OverlapCircleAll(transform.position, ExplosionRadius, 1 << LayerMask.NameToLayer("Enemies"));
        //敵人的判定
        foreach (Collider2D nearbyObject in array)
        {
            Rigidbody2D Rigid = nearbyObject.GetComponent<Rigidbody2D>();

            if (Rigid != null && Rigid.tag == "Enemy")
            {
                // Damage is player attack plus buff, times the level multiplier. For example, 20
                // attack with a 1.5 multiplier removes 30 HP.
                Rigid.gameObject.GetComponent<Enemy>().HP_f = Rigid.gameObject.GetComponent<Enemy>().HP_f - (GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple;

                Rigid.gameObject.GetComponent<Enemy>().hurt_Obj.HUD_damage((GM.Player_P.player_Attack + GM.Buff_Attack) * Local_Lv_Multiple);
                // The player's attack is truncated to int first. For example, level 2 with attack
                // 12.7 gives (2 + 1) × 12 = 36.
                Rigid.gameObject.GetComponent<Enemy>().Bleeding_LV = (Local_LV + 1) * (int)GM.Player_P.player_Attack;
                Rigid.gameObject.GetComponent<Enemy>().Bleeding = true;
                Rigid.gravityScale = 0;
                Rigid.gameObject.GetComponent<ChangeGravityPoint>().enabled = true;

                // Each affected enemy gets its own timer, which runs on this object.
                StartCoroutine(Start_FX(Rigid.gameObject));
            }
        }

        // Kept alive half a second past Start_FX's 3-second wait, because destroying this object
        // earlier would stop those coroutines.
        Destroy(gameObject,3.5f);
    }

    IEnumerator Start_FX(GameObject col)
    {
        // Scaled game time, unlike the real-time waits used elsewhere.
        yield return new WaitForSeconds( 3);
        // Unity's bool check is false once the enemy has been destroyed, so dead enemies are
        // skipped.
        if (col)
        {
            col.gameObject.GetComponent<Enemy>().Bleeding = false;
            col.gameObject.GetComponent<ChangeGravityPoint>().enabled = false;
            col.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
        }
    }
}
