/*
 * Slime blob that plays its landing animation and sound when it touches the ground, then drops
 * three slowing splashes and removes itself.
 */
using System.Collections;
using UnityEngine;

public class SlimeFly : MonoBehaviour
{
    public GameObject explosion;

    private Animator anim;
    public int Local_LV;

    void Start()
    {
        PlayerControl.player_ctrl.ColorPart(gameObject);

        anim = transform.gameObject.GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "ground")
        {
            anim.SetTrigger("Land");
            GetComponent<AudioSource>().Play();
            StartCoroutine(SlimeInGround());
        }
    }

    /// <summary>
    /// The waits use real time, so the time scale does not change them: splashes come at 0.1, 0.35
    /// and 0.85 s, and the blob is removed 0.6 s after the last one.
    /// </summary>
    IEnumerator SlimeInGround()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        SlimeSplash();
        yield return new WaitForSecondsRealtime(0.25f);
        SlimeSplash();
        yield return new WaitForSecondsRealtime(0.5f);
        SlimeSplash();
        Destroy(gameObject, 0.6f);
    }

    public void SlimeSplash()
    {
        // The SlimeGround on the new object or one of its children gets this blob's level.
        Instantiate(explosion, transform.position, Quaternion.identity).GetComponentInChildren<SlimeGround>().Local_LV = Local_LV;
    }
}
