/*
 * Destroys enemies that enter this trigger and records each kill in GameManager; any other
 * collider is only deactivated.
 */
using UnityEngine;

public class RecyclePool : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            Enemy enemy_Obj = col.gameObject.GetComponent<Enemy>();

            // An NO_int from 101 to 109 counts as a boss kill, and every other enemy also lowers
            // the stage's live enemy count.
            if(enemy_Obj.NO_int > 100 && enemy_Obj.NO_int < 110)
            {
                GameManager.instance.Stage_Kill_boss++;
            }
            else
            {
                GameManager.instance.enemies_in_stage--;
                GameManager.instance.Stage_Kill++;
            }

            GameManager.instance.Total_KillsEnemy_i++;
            Destroy(col.gameObject);
        }
        else
        {
            col.gameObject.SetActive(false);
        }
    }
}
