/*
 * Drives the animations of the character in one of four seats. Start looks up the Animator under
 * the seat chosen by Seats_NO and asks every seat's UI_Character to show its character. Pressing
 * Space asks only the chosen seat to swap in a new character. Each public A_ method first looks
 * the Animator up again through Re_anim, so a seat change or character swap since the last call is
 * picked up. It then sets one trigger on that Animator; A_shake sets a bool instead.
 */
using UnityEngine;

public class Anime_Button : MonoBehaviour
{
    [Header("角色座位 L Lb Rb R")]
    [Tooltip("選擇座位再去Character_手動改變角色")]
    [Range(0.0f, 3.0f)]
    public int Seats_NO;

    /// <summary>
    /// Index order follows the header (0 L, 1 Lb, 2 Rb, 3 R). Seats_NO indexes this array, so it
    /// must stay below the array length. Every entry needs a UI_Character, or the Show_Character
    /// loop in Start fails on it.
    /// </summary>
    public GameObject[] Character_Seats = new GameObject[4];

    private Animator anim;

    void Start()
    {
        // Takes the first active Animator on the seat object or its children; every later action
        // repeats this lookup.
        anim = Character_Seats[Seats_NO].gameObject.GetComponentInChildren<Animator>();
        for (int i = 0; i < Character_Seats.Length; i++)
        {
            Character_Seats[i].gameObject.GetComponent<UI_Character>().Show_Character();
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Character_Seats[Seats_NO].gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        }
    }

    /// <summary>
    /// Searching again on each call costs a hierarchy walk, but inactive objects are skipped, so
    /// anim follows whichever character is currently shown under the selected seat.
    /// </summary>
    private void Re_anim()
    {
        anim = Character_Seats[Seats_NO].gameObject.GetComponentInChildren<Animator>();
    }

    public void A_go_IN()
    {
        Re_anim();
        anim.SetTrigger("go_IN");
    }
    public void A_go_OUT()
    {
        Re_anim();
        anim.SetTrigger("go_OUT");
    }
    public void A_Body()
    {
        Re_anim();
        anim.SetTrigger("Body");
    }
    public void A_Body_Shy()
    {
        Re_anim();
        anim.SetTrigger("Body_Shy");
    }
    public void A_Body_PopCorn()
    {
        Re_anim();
        anim.SetTrigger("Body_PopCorn");
    }
    public void A_Body_BubbleTea()
    {
        Re_anim();
        anim.SetTrigger("Body_BubbleTea");
    }
    public void A_Body_Massager()
    {
        Re_anim();
        anim.SetTrigger("Body_Massager");
    }
    public void A_say_ON()
    {
        Re_anim();
        anim.SetTrigger("say_ON");
    }
    public void A_say_OFF()
    {
        Re_anim();
        anim.SetTrigger("say_OFF");
    }
    public void A_trun_L()
    {
        Re_anim();
        anim.SetTrigger("trun_L");
    }
    public void A_trun_R()
    {
        Re_anim();
        anim.SetTrigger("trun_R");
    }
    public void A_normal()
    {
        Re_anim();
        anim.SetTrigger("normal");
    }
    public void A_jump()
    {
        Re_anim();
        anim.SetTrigger("jump");
    }
    public void A_silence()
    {
        Re_anim();
        anim.SetTrigger("silence");
    }
    public void A_shock()
    {
        Re_anim();
        anim.SetTrigger("shock");
    }
    public void A_serious()
    {
        Re_anim();
        anim.SetTrigger("serious");
    }
    public void A_shy_angry()
    {
        Re_anim();
        // The method name and the trigger differ: this fires the plain angry trigger.
        anim.SetTrigger("angry");
    }
    public void A_troll()
    {
        Re_anim();
        anim.SetTrigger("troll");
    }
    public void A_smile()
    {
        Re_anim();
        anim.SetTrigger("smile");
    }
    public void A_lying()
    {
        Re_anim();
        anim.SetTrigger("lying");
    }
    public void A_sigh()
    {
        Re_anim();
        anim.SetTrigger("sigh");
    }
    public void A_puffcheeks()
    {
        Re_anim();
        anim.SetTrigger("puffcheeks");
    }
    public void A_enjoy()
    {
        Re_anim();
        anim.SetTrigger("enjoy");
    }
    public void A_shake()
    {
        // The bool is read from the Animator cached by the previous call, then the lookup is
        // redone and the opposite value is written to the current one.
        if (anim.GetBool("shake"))
        {
            Re_anim();
            anim.SetBool("shake", false);
        }
        else
        {
            Re_anim();
            anim.SetBool("shake", true);
        }

    }
    /// <summary>
    /// The go_ triggers name the seat positions from the header: L, R, Lb and Rb.
    /// </summary>
    public void A_go_L()
    {
        Re_anim();
        anim.SetTrigger("go_L");
    }
    public void A_go_R()
    {
        Re_anim();
        anim.SetTrigger("go_R");
    }
    public void A_go_Lb()
    {
        Re_anim();
        anim.SetTrigger("go_Lb");
    }
    public void A_go_Rb()
    {
        Re_anim();
        anim.SetTrigger("go_Rb");
    }

}
