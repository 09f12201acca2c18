/*
 * Grenade that waits fuseTime seconds after spawning, then spawns every explosion prefab at its
 * position and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class void_Bomb : MonoBehaviour
{
	public AudioClip boom;
    public float fuseTime = 1.5f;
    public GameObject[] explosion; //explosion prefab

	void Start()
	{
        //only performed by the parent object of the grenade
        if (this.transform.root == this.transform)
        {
            StartCoroutine(BombDetonation());
        }
	}

    IEnumerator BombDetonation()
    {
		yield return new WaitForSeconds(fuseTime);
		Explode();
	}

	/// <summary>
	/// Public so it can fire before the fuse runs out. Destroying the object also ends the pending
	/// countdown, and an empty explosion array just removes the bomb.
	/// </summary>
	public void Explode()
    {
        Quaternion randomRotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));

        for (int i = 0; i < explosion.GetLength(0); i++)
        {
            Instantiate(explosion[i], this.transform.position, Quaternion.identity);
        }

        Destroy(this.gameObject);  
    }
}
