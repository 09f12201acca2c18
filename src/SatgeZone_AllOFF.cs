/*
 * Whenever this UI element becomes selected, it calls SatgeZone_OFF on the Game_Scenes_Button
 * cached from the same object in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SatgeZone_AllOFF : MonoBehaviour,ISelectHandler
{
    private Game_Scenes_Button GSB;
    private void Awake()
    {
        GSB = GetComponent<Game_Scenes_Button>();
    }
    public void OnSelect(BaseEventData eventData)
    {
        GSB.SatgeZone_OFF();
    }
}
