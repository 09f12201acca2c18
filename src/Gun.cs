/*
 * Holds a rocket body and a launch speed, and in Awake caches the Animator and PlayerControl from
 * its hierarchy's root.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
	public Rigidbody2D rocket;

	public float speed = 20f;

	private PlayerControl playerCtrl;

	private Animator anim;

	private void Awake()
	{
		anim = transform.root.gameObject.GetComponent<Animator>();
		playerCtrl = transform.root.GetComponent<PlayerControl>();
	}
}
