/*
 * Spawns eight pooled projectiles at random points in a box around Datum_Point after a random
 * delay. They are held as children of Datum_Point for one second and then released to fall.
 * Start_Coroutine starts the Spawn coroutine. Boss_NO_int (101 or 105) chooses the pool getters
 * and the gravity each instance gets on release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Define_Range : MonoBehaviour
{
    public Transform Datum_Point;

    public Rigidbody2D backgroundProp;
    public float leftSpawnPosX;
    public float rightSpawnPosX;
    public float minSpawnPosY;
    public float maxSpawnPosY;
    public float minTimeBetweenSpawns;
    public float maxTimeBetweenSpawns;
    public float minSpeed;
    public float maxSpeed;
    public bool auto_destroy = false;

    public bool Random_Object = false;

    public int Boss_NO_int = 101;

    float waitTime;
    float posX;
    float posY;
    Vector3 spawnPos;

    public float loc_ATK_f;

    GameObject[] propInstance = new GameObject[8];


    void Start()
    {

        if (auto_destroy)
        {
            // Destroying the object after 3 s also stops any Spawn coroutine still running on it.
            Destroy(this.gameObject, 3f);
        }
    }

    public void Start_Coroutine()
    {
        StartCoroutine("Spawn");
    }

    void Run_Random()
    {
        // The bounds are offsets from Datum_Point's current position. Example: Datum x 10 with
        // offsets -3 and 3 gives x between 7 and 13.
        posX = Random.Range(Datum_Point.position.x + leftSpawnPosX, Datum_Point.position.x + rightSpawnPosX);
        posY = Random.Range(Datum_Point.position.y + minSpawnPosY, Datum_Point.position.y + maxSpawnPosY);
    }

    IEnumerator Spawn()
    {
        waitTime = Random.Range(minTimeBetweenSpawns, maxTimeBetweenSpawns);
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < propInstance.Length; i++)
        {
            Run_Random();
            if (Boss_NO_int == 101)
            {
                propInstance[i] = BulletsPool.bulletsPoolInstance.GetPooled_Boss_1();
                propInstance[i].transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
            }
            else if (Boss_NO_int == 105)
            {
                // Integer Random.Range excludes its maximum, so this is 0 or 1, an even split
                // between the two pools.
                if (Random.Range(0, 2) == 0)
                {
                    propInstance[i] = BulletsPool.bulletsPoolInstance.GetPooled_Boss_5();
                    propInstance[i].GetComponent<Enemy_Melee>().Fire_LV = 20;
                }
                else
                {
                    propInstance[i] = BulletsPool.bulletsPoolInstance.GetPooled_Boss_6();
                    propInstance[i].GetComponent<Enemy_Melee>().Poison_LV = 3;
                }
            }

            // posY is a world height, so higher spawns hit harder: loc_ATK_f 10 at posY 3.6 gives
            // 14.
            propInstance[i].GetComponent<Enemy_Melee>().ATK_f = loc_ATK_f + Mathf.RoundToInt(posY);
            propInstance[i].GetComponent<Enemy_Melee>().ATK_Speed_f = 5f;
            // Parenting keeps each instance moving with Datum_Point during the one-second hold.
            propInstance[i].transform.SetParent(Datum_Point);
            propInstance[i].transform.position = new Vector3(posX, posY, this.transform.position.z);
            propInstance[i].SetActive(true);
        }

        yield return new WaitForSeconds(1f);
        for (int i = 0; i < propInstance.Length; i++)
        {
            propInstance[i].transform.SetParent(null);
            if (Boss_NO_int == 101)
            {
                propInstance[i].GetComponent<Rigidbody2D>().gravityScale = 1;
            }
            else if (Boss_NO_int == 105)
            {         
                // Gravity scale runs from 1 to 8 by slot index, so later slots fall faster and the
                // group spreads out.
                propInstance[i].GetComponent<Rigidbody2D>().gravityScale = 1+i;
            }
        }
    }
}
