/*
 * Shows a frozen preview of one enemy prefab and can spawn a live copy of it. Start instantiates
 * one inactive copy of each prefab as a pool and shows entry NO_E. NO_plus and NO_minus hide every
 * pooled copy, step the index within the array bounds, and show the new one. The shown copy has
 * its Enemy script, physics and box collider turned off. Enemies_POP instantiates a live copy of
 * the selected prefab, placing each new one further along z.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vending_E : MonoBehaviour {

    public GameObject[] enemies;
    List<GameObject> Pooled_enemies;
    public int NO_E;

    private float pos_x;
    private float pos_y;
    private float pos_z;

    // Use this for initialization
    void Start ()
    {
        Pooled_enemies = new List<GameObject>();
        for (int i = 0; i < enemies.Length; i++)
        {
            GameObject enemy = Instantiate(enemies[i]);
            enemy.SetActive(false);
            Pooled_enemies.Add(enemy);
        }
        Enemies_SHOW();
    }

    public void Off_enemies()
    {
        for (int i = 0; i < Pooled_enemies.Count; i++)
        {
            Pooled_enemies[i].SetActive(false);
        }
    }

    public void NO_plus()
    {
        Off_enemies();

        // The index stops at the last entry instead of wrapping; NO_minus likewise stops at 0.
        if(NO_E < enemies.Length - 1)
        {
            NO_E += 1;
        }

        Enemies_SHOW();
    }

    public void NO_minus()
    {
        Off_enemies();

        if (NO_E > 0)
        {
            NO_E -= 1;
        }

        Enemies_SHOW();
    }

    public void Enemies_SHOW()
    {
        // NO_E must already be a valid index when Start runs. The preview uses pos_z without
        // advancing it.
        GameObject enemy = Pooled_enemies[NO_E];
        enemy.SetActive(true);
        enemy.transform.position = new Vector3(transform.position.x, transform.position.y, pos_z);

        UIManager.UI_instance.ColorPart(enemy);

        Enemy Auto_Enemy = enemy.GetComponent<Enemy>();
        Auto_Enemy.enabled = false;

        if (enemy.GetComponent<Rigidbody2D>() != null)
        {
            enemy.GetComponent<Rigidbody2D>().simulated = false;
        }

        if (enemy.GetComponent<BoxCollider2D>() != null)
        {
            enemy.GetComponent<BoxCollider2D>().enabled = false;
        }
    }


    public void Enemies_POP()
    {
        // Live copies move 0.5 deeper each time, wrapping to 0 once the depth passes 999.
        if (pos_z > 999)
        {
            pos_z = 0;
        }

        Instantiate(enemies[NO_E], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

    }


}
