/*
 * Tracks objects inside this 2D trigger in a list and keeps its first entry as the current target,
 * then each frame shows the target's name and every listed object in a Text. Enter and stay add
 * each object once. Exit either drops one object or, when the target itself leaves, empties the
 * list and clears the target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ListDemo_col : MonoBehaviour
{
    [SerializeField] public GameObject lowHpEnemy=null;

    [SerializeField] public List<GameObject> EnemyList = new List<GameObject>();

    public Text t;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Enemy")
        {

            print("觸碰時攻擊AAA");

            GameObject this_object = col.transform.gameObject;


            // Contains keeps each object listed once even though enter and stay both add it; the
            // target is reset to index 0, so it stays the earliest object still listed.
            if (!EnemyList.Contains(this_object))
            {
                EnemyList.Add(this_object);

                lowHpEnemy = EnemyList[0];
            }

        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // Only Enemy-tagged objects are added here; Obstacle-tagged objects are picked up only on
        // enter.
        if (col.gameObject.tag == "Enemy")
        {
            GameObject this_object = col.transform.gameObject;
            if (!EnemyList.Contains(this_object))
            {
                EnemyList.Add(this_object);

                lowHpEnemy = EnemyList[0];
            }


            if (EnemyList.Count > 0)
            {
                lowHpEnemy = EnemyList[0];

                print("持續攻擊中");
            }
            else
            {
                //單一目標
                lowHpEnemy = col.transform.gameObject;

                print("持續攻擊中單一目標");
            }


        }
    }


    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Enemy")
        {
           
            // When the list is already empty, any tagged object leaving just clears the target.
            if (EnemyList.Count > 0)
            {
                if (col.transform.gameObject == lowHpEnemy)
                {
                    if (EnemyList.Contains(lowHpEnemy))
                    {
                        // Leaving by the current target empties the whole list, including enemies
                        // still inside; another leaving is taken off the list.
                        EnemyList.Clear();

                        if (EnemyList.Count == 0)
                        {
                            lowHpEnemy = null;

                        }
                    }

                }
                else EnemyList.Remove(col.transform.gameObject);
            }
            else
            {
                lowHpEnemy = null;
            }

         
        }
    }

    public void Update()
    {
        if (lowHpEnemy != null)
        {
            t.text = "最後目標="+ lowHpEnemy.name + "\n";
        }
        else
        {
            t.text = "最後目標="+lowHpEnemy + "\n";
        }

        foreach (GameObject i in EnemyList)
        {
            t.text += i.name + "\n";
        }
    }


}
