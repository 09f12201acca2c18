/*
 * Forwards mouse clicks to the DragAndDropItem on the same GameObject. A right click pops right
 * and a left click pops left, repeated when a ten-at-a-time mode is on. A sound plays afterwards
 * if the item still reports a card.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_ClickableObject : MonoBehaviour, IPointerClickHandler
{
    private DragAndDropItem DADI;

    private void Start()
    {
        // Start caches DADI, so a click that arrives before Start would find it null.
        DADI = GetComponent<DragAndDropItem>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right) //按右鍵顯示
        {
            DADI.POP_Get_Right();

            // With Use_Ten on, these nine calls and the one above make ten pops in total.
            if (GameManager.instance.Use_Ten)
            {
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
                DADI.POP_Get_Right();
            }

            // Checked after the pops, so no sound plays once card_number has reached 0. The sound
            // is a click while readying, a summon while playing, and nothing in any other state.
            if (DADI.card_number != 0)
            {
                if(UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
                {
                    AudioManager.Singleton.PlayAudio("se_Click", 0);
                }
                else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Playing)
                {
                    AudioManager.Singleton.PlayAudio("se_Summon", 0);
                }
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Left) //按左鍵顯示
        {
            // Mirrors the right-click branch with POP_Get_Left: one pop, or ten with Use_Ten, then
            // the same sound choice.
            DADI.POP_Get_Left();

            if (GameManager.instance.Use_Ten)
            {
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
                DADI.POP_Get_Left();
            }

            if (DADI.card_number != 0)
            {
                if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
                {
                    AudioManager.Singleton.PlayAudio("se_Click", 0);
                }
                else if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Playing)
                {
                    AudioManager.Singleton.PlayAudio("se_Summon", 0);
                }
            }
        }
    }
}
