/*
 * Kill zone checked when a collider leaves it. A leaving player stops the camera, is destroyed,
 * and the scene restarts two seconds later. Obstacles, crates, enemies and minions are destroyed,
 * with enemy kills and minion counts kept in GameManager, and any other object is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Remover : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            // The camera stops following first, so it is never left tracking the destroyed player.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().enabled = false;
            Destroy(col.gameObject);
            // The coroutine is started by its name, so renaming ReloadGame breaks the restart.
            StartCoroutine("ReloadGame");
        }
        else if(col.gameObject.tag == "Obstacle")
        {
            Destroy(col.gameObject);
        }
        else if(col.gameObject.tag == "Enemy")
        {
            Enemy enemy_Obj = col.gameObject.GetComponent<Enemy>();

            if (enemy_Obj.NO_int > 100 && enemy_Obj.NO_int < 110)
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
        else if(col.gameObject.tag == "Minions")
        {
            Destroy(col.gameObject);
            GameManager.instance.minions_in_stage--;
        }
        else if(col.gameObject.tag == "Crate")
        {
            Destroy(col.gameObject);
        }
        else
        {
            col.gameObject.SetActive(false);
        }
    }

    IEnumerator ReloadGame()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // LoadScene takes effect after this frame, so these resets still run before the reloaded
        // scene's objects start.
        GameManager.instance.enemies_in_stage = 0;
        GameManager.instance.minions_in_stage = 0;
    }
}
