/*
 * A projectile that removes itself after two seconds or on its first trigger hit. An Enemy loses
 * one HP_f and gets an explosion; a BombPickup explodes and its whole root is destroyed. Any other
 * collider except the Player also spawns an explosion.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
	public GameObject explosion;

	private void Start()
	{
		Object.Destroy(base.gameObject, 2f);
	}

	private void OnExplode()
	{
		// A random Z rotation gives each spawned explosion a different orientation.
		Quaternion rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
		Object.Instantiate(explosion, base.transform.position, rotation);
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "Enemy")
		{
			col.gameObject.GetComponent<Enemy>().HP_f--;
			OnExplode();
			Object.Destroy(base.gameObject);
		}
		else if (col.tag == "BombPickup")
		{
			col.gameObject.GetComponent<void_Bomb>().Explode();
			Object.Destroy(col.transform.root.gameObject);
			Object.Destroy(base.gameObject);
		}
		else if (col.gameObject.tag != "Player")
		{
			OnExplode();
			Object.Destroy(base.gameObject);
		}
	}
}
