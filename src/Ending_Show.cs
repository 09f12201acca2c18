/*
 * Once the first UI object's local y drops below -750, the Shrink and Zoom animator flags are set
 * a single time, latched by isActive_1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Ending_Show : MonoBehaviour
{
    public Animator Throne_anim;
    public Animator Maou_anim;

    private bool isActive_1;

    // Update is called once per frame
    void Update()
    {
        if (!isActive_1 && UIManager.UI_instance.UiObject[0].gameObject.transform.localPosition.y < -750f) {
            Maou_anim.SetBool("Shrink",true);
            Throne_anim.SetBool("Zoom",true);
            isActive_1 = true;
        }
    }

    private void anim_use_SitDown() {
        Maou_anim.SetTrigger("Turn"); 
    }
}
