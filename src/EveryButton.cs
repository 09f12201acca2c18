/*
 * Handles the menu buttons: graphics settings, language switching, saving and deleting saves,
 * quitting, a logo click counter and debug grants. Start caches the GameManager and UIManager
 * singletons and the Language_UI on the UI manager. It then fills the quality dropdown and
 * restores saved dropdown choices. Most handlers update a GameManager field and end in
 * SavePlayerData, which persists through GameManager and plays a click only while the Option
 * screen is open.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EveryButton : MonoBehaviour
{
    /* 全按鈕 */
    private GameManager GM;
    private UIManager UI_M;
    private Language_UI L_UI;

    public Dropdown dropdown_R;
    public Dropdown dropdown_Q;
    private int value_R;
    private int value_Q;
    private string[] Quality_names;

    private void Start()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        L_UI = UIManager.UI_instance.GetComponent<Language_UI>();

        // Options are added in QualitySettings.names order, so dropdown index n is quality level
        // n; Set_Quality relies on that match.
        Quality_names = QualitySettings.names;
        List<Dropdown.OptionData> dropdown_options_Quality = new List<Dropdown.OptionData>();
        
        for (int i = 0; i < Quality_names.Length; i++)
        dropdown_options_Quality.Add(new Dropdown.OptionData(Quality_names[i]));

        dropdown_Q.AddOptions(dropdown_options_Quality);

        // Saved dropdown values are restored only when save data exists; otherwise both dropdowns
        // keep their scene defaults.
        if (GM.SaveDataArimasu)
        {
            dropdown_R.value = GM.Game_Resolution;
            dropdown_Q.value = GM.Game_Quality;
        }

        UI_M.UI_Status();
    }

    /* 彩蛋 */
    /// <summary>
    /// 秘密房間
    /// </summary>
    public void Secret_Room()
    {
        if (!GameManager.instance.Skip_Secret_Room)
        {
            L_UI.Message_Secret_Room();

            // se_action_one lets the sound play once; nothing here clears it, so later calls show
            // the message silently until other code resets the flag.
            if (!UI_M.se_action_one)
            {
                UI_M.se_action_one = true;
                AudioManager.Singleton.PlayAudio("se_Kacha");
            }
        }
    }
    /* 設定 */
    /// <summary>
    /// 解析度設定
    /// </summary>
    public void Set_Resolution(int value)
    {
        // The dropdown index picks a preset. 0 and 1 are windowed 1280x720 and 1600x900. 2 to 5
        // are 1920x1080 at 60 Hz in windowed, maximized, borderless and exclusive modes, the last
        // at 144 Hz. Any other value changes nothing on screen but is still stored and saved.
        switch (value)
        {
            case 0:
                Screen.SetResolution(1280, 720, false);
                break;
            case 1:
                Screen.SetResolution(1600, 900, false);
                break;
            case 2:
                Screen.SetResolution(1920, 1080, FullScreenMode.Windowed, 60);
                break;
            case 3:
                Screen.SetResolution(1920, 1080, FullScreenMode.MaximizedWindow, 60);
                break;
            case 4:
                Screen.SetResolution(1920, 1080, FullScreenMode.FullScreenWindow, 60);
                break;
            case 5:
                Screen.SetResolution(1920, 1080, FullScreenMode.ExclusiveFullScreen, 144);
                break;
        }
        GM.Game_Resolution = value;
        SavePlayerData();
    }
    /// <summary>
    /// 品質設定
    /// </summary>
    public void Set_Quality(int value)
    {
        // Index n from 0 to 5 selects quality level n and applies expensive changes too; any other
        // value leaves the level as it is, yet is still stored and saved.
        switch (value)
        {
            case 0:
                QualitySettings.SetQualityLevel(0, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(1, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(2, true);
                break;
            case 3:
                QualitySettings.SetQualityLevel(3, true);
                break;
            case 4:
                QualitySettings.SetQualityLevel(4, true);
                break;
            case 5:
                QualitySettings.SetQualityLevel(5, true);
                break;
        }
        GM.Game_Quality = value;
        SavePlayerData();
    }
    /// <summary>
    /// 點擊遊戲 Logo
    /// </summary>
    public void Logo_CatPaw()
    {
        // Each logo click adds one to the counter and saves at once.
        GameManager.instance.HIDDEN_CatPaw += 1;
        SavePlayerData();
    }
    /* 語言 */
    public void canvas_Readying()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Readying;
        UI_M.UI_Status();
    }
    public void canvas_LevelUp()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.LevelUp;
        UI_M.UI_Status();
    }
    public void canvas_StageSelect()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.StageSelect;
        UIManager.UI_instance.Stronghold_Scene[0].SetActive(false);
        UIManager.UI_instance.OnSatgeButton();
        UI_M.UI_Status();
    }
    public void canvas_Option()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Option;
        UI_M.UI_Status();
    }
    public void Language_US()
    {
        // Each language button sets the enum, redraws all texts and stores its code (US 1, TW 2,
        // JP 3). It then saves before refreshing the UI status.
        L_UI.MyLanguage = Language_UI.MyCountry.US;
        L_UI.UI_AllText();
        GameManager.instance.Player_Language = 1;
        GameManager.instance.PlayerDataSave();
        SavePlayerData();
        UI_M.UI_Status();
    }
    public void Language_TW()
    {
        L_UI.MyLanguage = Language_UI.MyCountry.TW;
        L_UI.UI_AllText();
        GameManager.instance.Player_Language = 2;
        GameManager.instance.PlayerDataSave();
        SavePlayerData();
        UI_M.UI_Status();
    }
    public void Language_JP()
    {
        L_UI.MyLanguage = Language_UI.MyCountry.JP;
        L_UI.UI_AllText();
        GameManager.instance.Player_Language = 3;
        GameManager.instance.PlayerDataSave();
        SavePlayerData();
        UI_M.UI_Status();
    }
    /* 結束 */
    /// <summary>
    /// 遊戲存檔
    /// </summary>
    public void SavePlayerData()
    {
        GameManager.instance.PlayerDataSave();
        // Saving gives audible feedback only in the Option screen, so settings changes click while
        // other saves stay silent.
        if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Option)
        {
            AudioManager.Singleton.PlayAudio("se_Button_2");
        }
    }
    /// <summary>
    /// 刪除存檔
    /// </summary>
    public void DeletePlayerData()
    {
        // File.Delete does not throw when a file is absent; only the two files go, and
        // GameManager's in-memory data is left untouched here.
        File.Delete(Application.persistentDataPath + "/player_data.txt");
        print("刪除玩家數據存檔");

        File.Delete(Application.persistentDataPath + "/card_data.txt");
        print("刪除卡片配置存檔");
    }
    /// <summary>
    /// 關閉遊戲
    /// </summary>
    public void Quit_Game()
    {
        Application.Quit();
    }
    /* GM */
    public void GM_Add_EXP()
    {
        // Debug grants of 10000 EXP or 100 souls; neither is saved here.
        GameManager.instance.Player_P.player_EXP += 10000;
    }
    public void GM_Add_Soul()
    {
        GameManager.instance.Player_P.SoulCount += 100;
    }
}
