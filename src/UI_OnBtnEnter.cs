/*
 * Plays a hover sound and drives hover visuals with a legacy Animation, an Animator, or both. On
 * exit the legacy animation finishes its current cycle instead of stopping at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_OnBtnEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string Enter_se_name;
    public string Exit_se_name;

    public void OnPointerEnter(PointerEventData eventData)
    {
        AudioManager.Singleton.PlayAudio(Enter_se_name, 0);

        if (gameObject.GetComponent<Animation>() != null)
        {
            // If the animation is already playing, the method returns early, so the Animator's
            // Highlighted trigger is skipped.
            if (!(gameObject.GetComponent<Animation>().isPlaying))
            {
                gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
                gameObject.GetComponent<Animation>().Play();
            }
            else
            {
                return;
            }
        }

        if (gameObject.GetComponent<Animator>() != null)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Highlighted");
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (gameObject.GetComponent<Animation>() != null)
        {
            // Switching to Once lets the current loop end by itself. The return skips the
            // Animator's Normal trigger.
            if (gameObject.GetComponent<Animation>().isPlaying)
            {
                gameObject.GetComponent<Animation>().wrapMode = WrapMode.Once;
                return;
            }
            else
            {
                gameObject.GetComponent<Animation>().Stop();
            }
        }

        if (gameObject.GetComponent<Animator>() != null)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Normal");
        }
    }
}
