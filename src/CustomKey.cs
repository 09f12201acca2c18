/*
 * Sets up five rebindable controls and a reset button, each control a CustomButton with a default
 * key or key combination. Update runs each control's Function only while CustomButton.isPlaying.
 * While CustomButton.isWaitingForKey, OnGUI collects every distinct key pressed into the shared
 * tempList and shows the combination on the button being rebound. It commits the list with
 * SetNewKey as soon as any collected key is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomKey : MonoBehaviour
{
    public Button resetBtn;

    public Button jumpBtn;
    public Button getDownBtn;
    public Button leftHeadBtn;
    public Button rightHeadBtn;
    public Button musicSwitchBtn;

    public CustomButton jump;
    public CustomButton getDown;
    public CustomButton leftHead;
    public CustomButton rightHead;
    public CustomButton musicSwitch;

    private void Awake()
    {
        resetBtn.onClick.AddListener(CustomButton.ResetBindKeys);
        resetBtn.transform.Find("Text").GetComponent<Text>().text = "Reset";

        //預設值
        jump = new CustomButton("Jump", jumpBtn, KeyCode.Space);
        getDown = new CustomButton("GetDown", getDownBtn, KeyCode.LeftShift);
        leftHead = new CustomButton("LeftHead", leftHeadBtn, KeyCode.Q);
        rightHead = new CustomButton("RightHead", rightHeadBtn, KeyCode.E);
        // This default is a two-key combination, LeftShift plus M, and it shares LeftShift with
        // GetDown.
        musicSwitch = new CustomButton("musicSwitch", musicSwitchBtn, KeyCode.LeftShift, KeyCode.M);

    }

    void Update()
    {
        if (CustomButton.isPlaying)
        {
            jump.Function();
            getDown.Function();
            leftHead.Function();
            rightHead.Function();
            musicSwitch.Function();
        }
    }

    private void OnGUI()
    {
        if (CustomButton.isWaitingForKey)
        {
            Event keyboardEvent = Event.current;

            //檢查是否有按鍵按下，並額外判斷有沒有重複按下相同按鍵;
            if (keyboardEvent.isKey && keyboardEvent.keyCode != KeyCode.None && !CustomButton.tempList.Contains(keyboardEvent.keyCode))
            {
                CustomButton.tempList.Add(keyboardEvent.keyCode);
                CustomButton.currentButton.buttonText.text = CustomButton.MergeText(CustomButton.tempList);
            }

            //在陣列中尋找被按下的按鍵，不需要判斷其他陣列；
            if (CustomButton.tempList.Count > 0)
            {
                for (int i = 0; i < CustomButton.tempList.Count; i++)
                {
                    // GetKeyUp is true only in the frame of release, and the first released key
                    // ends capture. Example: hold LeftShift, press M, then release either key, and
                    // both keys are recorded.
                    if (Input.GetKeyUp(CustomButton.tempList[i]))
                    {
                        CustomButton.SetNewKey(CustomButton.tempList);
                        // Returning here stops checking the rest of the list once the keys are
                        // committed.
                        return;
                    }
                }
            }
        }
    }
}
