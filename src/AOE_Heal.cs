/*
 * Heal area that removes itself after 3 seconds. Each Minions-tagged collider entering its trigger
 * gets the player's heal plus temp_Heal, read once at Start, one real-time second later, and a
 * heal number is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AOE_Heal : MonoBehaviour
{
    //動態輸入參數
    float HEAL_f;
    void Start()
    {
        HEAL_f = (GameManager.instance.Player_P.player_Heal + GameManager.instance.temp_Heal);
        Destroy(gameObject, 3); //時間到時抹除

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Minions")
        {
            StartCoroutine(Start_Heal(col.gameObject));
        }
    }

    IEnumerator Start_Heal(GameObject heal_col)
    {
        // Destroying this object stops its coroutines, so a minion that enters less than a second
        // before the 3-second lifetime ends is not healed.
        yield return new WaitForSecondsRealtime(1);
        // Minions whose HP_heal is 0, or that were destroyed during the wait, receive nothing.
        if (heal_col != null && heal_col.GetComponent<Minions>().HP_heal != 0)
        {
            heal_col.GetComponent<Minions>().HP_f += HEAL_f;

            heal_col.transform.Find("heal_Canvas").GetComponent<heal_Canvas>().HUD_heal(HEAL_f);
        }
    }
}
