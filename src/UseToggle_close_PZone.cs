using UnityEngine;
using UnityEngine.EventSystems;

//메뉴에appn 방에 들어가면 방이 꺼지는 스크립트
public class UseToggle_close_PZone : MonoBehaviour, ISelectHandler
{
    private UI_focus UIfocus;
    public Princess_Zone P_Zone;

    // Start is called before the first frame update
    void Start()
    {
        UIfocus = UIManager.UI_instance.gameObject.GetComponent<UI_focus>();
    }

    /// <summary>
    /// Runs when this UI element is selected. It closes the room only while Room_Canvas is active,
    /// setting P_Room before calling Princess_Room.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        //켜져있으면 꺼라
        if (UIfocus.Room_Canvas.activeSelf == true)
        {
            P_Zone.P_Room = true;
            P_Zone.Princess_Room();
        }
    }
}
