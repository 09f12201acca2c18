/*
 * Thrown projectile that, on touching ground, spawns its explosion prefab there, hands its level
 * to that prefab's Obstacle component and destroys itself.
 */
using UnityEngine;

public class Void_Throw : MonoBehaviour
{
    public GameObject explosion;
    [HideInInspector]
    public int Local_LV = 0;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "ground")
        {
            GameObject tmp_explosion = Instantiate(explosion, this.transform.position, Quaternion.identity);
            tmp_explosion.GetComponent<Obstacle>().LV_int = Local_LV;
            Destroy(this.gameObject);
        }
    }
}
