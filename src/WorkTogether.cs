/*
 * Sets GameManager's WorkTogether flag true while an object tagged Player is inside this trigger,
 * and false when it leaves.
 */
using UnityEngine;

public class WorkTogether : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            GameManager.instance.WorkTogether = true;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            GameManager.instance.WorkTogether = false;
        }
    }
}
