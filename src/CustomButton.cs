/*
 * Manages rebindable key-combination buttons on a Unity UI. Each instance reads its key
 * combination from PlayerPrefs, falling back to the keys given to the constructor, shows it on the
 * button's Text child, and adds itself to a static registry. Clicking a button makes it the
 * currentButton and raises isWaitingForKey. SetNewKey then clears any other registered button
 * bound to the same key set, stores the new keys and ends the wait. Function is meant to be polled
 * every frame: it tracks which bound keys are held and logs the function name once each time the
 * whole combination is down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomButton
{
    string FunctionName { get; set; }
    public Button BindButton { get; private set; }

    public static bool isWaitingForKey = false;

    public static bool isPlaying = false;
    // 按鍵輸入的臨時儲存
    public static List<KeyCode> tempList = new List<KeyCode>();

    KeyCode[] DefaultKey;

    int keyCount;

    public List<KeyCode> keyList;

    List<bool> pressList;

    public Text buttonText;

    // 單一按鈕生成
    public CustomButton(string functionName, Button button, params KeyCode[] keycode)
    {
        FunctionName = functionName;
        BindButton = button;
        DefaultKey = keycode;

        // The saved count decides how many indexed keys are read back, so keys stored beyond it
        // are ignored.
        keyCount = PlayerPrefs.GetInt(FunctionName + "keyCount", DefaultKey.Length);

        keyList = new List<KeyCode>();
        pressList = new List<bool>();

        // 將玩家存取的按鍵資訊載入
        for (int i = 0; i < keyCount; i++)
        {
            // Keys are stored by name under FunctionName plus index, e.g. "Jump0" and "Jump1"; the
            // matching default key's name is the fallback.
            keyList.Add((KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(FunctionName + i, i < DefaultKey.Length ? DefaultKey[i].ToString() : null)));
            pressList.Add(false);
        }

        // Requires a child object named "Text" that carries a Text component.
        buttonText = BindButton.transform.Find("Text").GetComponent<Text>();
        buttonText.text = MergeText(keyList);
        // Clears earlier listeners so a click runs only this instance's BtnClick.
        BindButton.onClick.RemoveAllListeners();
        BindButton.onClick.AddListener(BtnClick);
        // The registry is what conflict detection and ResetBindKeys iterate over.
        buttonList.Add(this);
    }

    private static List<CustomButton> buttonList = new List<CustomButton>();

    // 將按鈕按鍵顯示轉成單一字串
    public static string MergeText(List<KeyCode> key_code)
    {
        // Starts as null; appending to null yields a string, so [A, LeftShift] becomes
        // "A+LeftShift", and an empty list returns null.
        string temp_text = null;
        for (int i = 0; i < key_code.Count; i++)
        {
            temp_text += key_code[i];
            if (key_code.Count - i > 1)
            {
                temp_text += "+";
            }
        }
        return temp_text;
    }

    // 當按鈕點擊時
    public void BtnClick()
    {
        // 避免點擊其他鈕的時候按鍵沒有轉回來(物件指標的位置沒有變)
        if (currentButton != this)
        {
            if (currentButton != null)
            {
                // Restores the previous button's label, which was blanked while it waited for
                // keys.
                currentButton.buttonText.text = MergeText(currentButton.keyList);
            }
            currentButton = this;
        }
        // Shows an empty label while keys are being captured.
        buttonText.text = "";
        tempList.Clear();
        isWaitingForKey = true;

    }

    public static CustomButton currentButton;

    // 設定新的按鍵
    public static void SetNewKey(List<KeyCode> newKeys)
    {
        // Must run before currentButton's list is cleared; tempList is the combination compared,
        // not newKeys.
        KeyConflictDetection();

        // 將原本的按鍵清掉
        currentButton.keyList.Clear();
        // Requires currentButton to be set, which only BtnClick does.
        currentButton.pressList.Clear();

        // 設定新的按鍵並且儲存資訊
        for (int i = 0; i < newKeys.Count; i++)
        {
            currentButton.keyList.Add(newKeys[i]);
            currentButton.pressList.Add(false);

            PlayerPrefs.SetString(currentButton.FunctionName + i, currentButton.keyList[i].ToString());
        }
        currentButton.keyCount = currentButton.keyList.Count;
        // Saving the count bounds how many indexed entries the constructor reads on the next load.
        PlayerPrefs.SetInt(currentButton.FunctionName + "keyCount", currentButton.keyCount);

        currentButton.buttonText.text = MergeText(currentButton.keyList);
        isWaitingForKey = false;

    }

    // 抓取玩家設定時的按鍵是否有重複
    static void KeyConflictDetection()
    {
        bool isAllEqual = false;
        foreach (CustomButton button in buttonList)
        {
            if (button != currentButton)
            {
                // Matching ignores order: tempList [B, A] equals keyList [A, B] because sizes
                // match and each key is contained.
                if (button.keyList.Count == tempList.Count)
                {
                    for (int j = 0; j < tempList.Count; j++)
                    {
                        if (button.keyList.Contains(tempList[j]) == false)
                        {
                            isAllEqual = false;
                            break;
                        }
                        isAllEqual = true;
                    }
                    if (isAllEqual)
                    {
                        // The other button loses its keys in memory and on screen, leaving the new
                        // binding as the only owner.
                        button.keyList.Clear();
                        button.pressList.Clear();
                        button.buttonText.text = "";
                    }

                }
            }
        }
    }


    // 將所有按鍵重設為預設
    public static void ResetBindKeys()
    {

        // Deletes every PlayerPrefs entry, not only key bindings.
        PlayerPrefs.DeleteAll();

        foreach (CustomButton button in buttonList)
        {
            button.keyList.Clear();
            button.pressList.Clear();

            button.keyCount = button.DefaultKey.Length;
            PlayerPrefs.SetInt(button.FunctionName + "keyCount", button.keyCount);

            for (int j = 0; j < button.keyCount; j++)
            {
                // Duplicate default keys are added only once.
                if (button.keyList.Contains(button.DefaultKey[j]) == false)
                {
                    PlayerPrefs.SetString(button.FunctionName + j, button.DefaultKey[j].ToString());
                    button.keyList.Add(button.DefaultKey[j]);
                    button.pressList.Add(false);
                }
            }
            button.buttonText.text = MergeText(button.keyList);
        }
        isWaitingForKey = false;
    }

    bool functionState;

    // 當舞步按鈕按下時Input訊號發送
    public void Function()
    {
        bool isPress = true;

        // 是否鬆開任何一個按鍵
        for (int i = 0; i < keyList.Count; i++)
        {
            if (Input.GetKeyUp(keyList[i]))
            {
                // Any release also unlatches functionState, so holding the combination again fires
                // anew.
                pressList[i] = false;
                functionState = false;
            }
        }

        // 是否有按鍵正在按的
        for (int i = 0; i < keyList.Count; i++)
        {
            if (Input.GetKeyDown(keyList[i]))
            {
                pressList[i] = true;
            }
        }

        // 是否所有按鍵都被按下
        for (int i = 0; i < keyList.Count; i++)
        {
            // With an empty keyList, isPress stays true and the name is logged once.
            isPress &= pressList[i];
        }

        // 發送訊號
        if (isPress && functionState == false)
        {
            Debug.Log(FunctionName);
            functionState = true;
        }
    }
}
