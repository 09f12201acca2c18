/*
 * Handles a bomb pickup that starts parented. On its first ground contact it fires Land on the
 * root Animator, detaches and gains a Rigidbody2D. On Player contact it plays the pickup sound and
 * destroys its whole root.
 */
using UnityEngine;

public class BombPickup : MonoBehaviour
{
	public AudioClip pickupClip;

	private Animator anim;

	private bool landed;

	private void Awake()
	{
		anim = base.transform.root.GetComponent<Animator>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			AudioSource.PlayClipAtPoint(pickupClip, base.transform.position);
			Object.Destroy(base.transform.root.gameObject);
		}
		else if (other.tag == "ground" && !landed)
		{
			anim.SetTrigger("Land");
			base.transform.parent = null;
			base.gameObject.AddComponent<Rigidbody2D>();
			landed = true;
		}
	}
}
