/*
 * Spawns a row of nine Void_Bomb objects at 2.5-unit steps in front of the player object named
 * maou, at this object's height. Delays AD_1 to AD_9 separate the spawns. Only an unparented
 * instance runs the sequence. The object destroys itself after 2 seconds, which also stops the
 * coroutine, so any bomb whose summed delay reaches past that point is never spawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AirDrop : MonoBehaviour
{
    public GameObject Void_Bomb ;

    GameObject player_loc;
    PlayerControl player_Ctrl;

    //選擇距離
    public float AD_1;
    public float AD_2;
    public float AD_3;
    public float AD_4;
    public float AD_5;
    public float AD_6;
    public float AD_7;
    public float AD_8;
    public float AD_9;

    void Start()
    {
        // Found by exact object name every time an instance starts.
        player_loc = GameObject.Find("maou");
        player_Ctrl = player_loc.GetComponent<PlayerControl>();

        Destroy(gameObject, 2f);

        // True only when this object has no parent, so a copy placed under another object spawns
        // nothing.
        if (transform.root == transform)
        {
            StartCoroutine("BombDetonation");
        }
    }

    IEnumerator BombDetonation()
    {
        // Facing is read once when the coroutine starts, so turning mid-sequence does not flip the
        // row.
        if (player_Ctrl.facingRight)
        {
            yield return new WaitForSecondsRealtime(AD_1);
            // The X offset uses the player's position at each spawn, so the row shifts if the
            // player moves. For example, with the player at x 4, the first bomb lands at x 6.5.
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 2.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_2);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_3);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 7.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_4);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 10f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_5);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 12.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_6);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 15f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_7);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 17.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_8);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 20f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_9);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x + 22.5f, transform.position.y), Quaternion.identity);
        }
        else
        {
            // Mirror of the branch above: the same steps, subtracted from the player's X.
            yield return new WaitForSecondsRealtime(AD_1);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 2.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_2);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_3);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 7.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_4);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 10f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_5);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 12.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_6);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 15f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_7);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 17.5f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_8);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 20f, transform.position.y), Quaternion.identity);
            yield return new WaitForSecondsRealtime(AD_9);
            Instantiate(Void_Bomb, new Vector2(player_loc.transform.position.x - 22.5f, transform.position.y), Quaternion.identity);
        }
    }
}
