/*
 * Drives a world-map button in the stage-select UI. Each Select_ handler records this button on
 * the UIManager. It then toggles one world's stage panel: it opens that panel after closing the
 * others, or closes all panels if that panel was already open. When a controller is in use, it
 * also moves focus into the opened panel. GoToScene_Button copies this button's stage index, world
 * and scene name into the Game_Scenes component and the GameManager, then asks Game_Scenes to
 * load. Start must have run first, because every handler reads the references it caches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Game_Scenes_Button : MonoBehaviour
{
    //讓控制器檢視
    private GameManager GM = null;
    /// <summary>
    /// Cached in Start from the UIManager singleton; Language_UI and Game_Scenes are read from the
    /// same GameObject as UIManager.
    /// </summary>
    private UIManager UI_M;
    private Language_UI L_UI;
    private Game_Scenes GS_UI;

    //WhatWorld
    public UIManager.StageWorld WorldName; 

    /// <summary>
    /// Stage panels indexed by world as the Select handlers read them: 0 for the stronghold, then 1
    /// to 7 for red through violet.
    /// </summary>
    public GameObject[] SatgeZone;
    /// <summary>
    /// Copied into Game_Scenes by GoToScene_Button; GoToStage also becomes the GameManager's
    /// current stage for the world in WorldName.
    /// </summary>
    public string SceneName = null;
    public int GoToStage = 0;

    //拿UI.Button
    private Button this_button;

    void Start()
    {
        // The handlers dereference these cached references, so a click handled before Start runs
        // would throw.
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        L_UI = UIManager.UI_instance.GetComponent<Language_UI>();
        GS_UI = UIManager.UI_instance.GetComponent<Game_Scenes>();

        // This button is stored on UIManager as the last selected world or stage button.
        this_button = GetComponent<Button>();
    }

    //據點關卡按鈕
    public void Select_Stronghold()
    {
        // The button is recorded before the panel toggle, so it is stored whether the panel ends
        // up opened or closed.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        // Toggle: pressing the stronghold button twice first opens SatgeZone[0], then the second
        // press finds it active and closes every panel.
        if (SatgeZone[0].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[0].SetActive(true);
            // Child 0 of this button is switched on with the panel; SatgeZone_OFF turns off child
            // 0 of every WorldCountry entry.
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            // The stronghold focuses into Stronghold_Scene[1], while every colour world focuses
            // into element 0 of its own scene array.
            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Stronghold_Scene[1].transform.GetChild(0).GetComponentInChildren<Button>().Select();

            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }


    //紅色世界關卡按鈕
    public void SelectWorld_Red()
    {
        // Same toggle as Select_Stronghold, using panel index 1 and Red_Scene for controller
        // focus.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        if (SatgeZone[1].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[1].SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Red_Scene[0].transform.GetChild(0).GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }

    //橘色世界關卡按鈕
    public void SelectWorld_Orange()
    {
        // Same toggle, using panel index 2 and Orange_Scene.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        if (SatgeZone[2].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[2].SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Orange_Scene[0].transform.GetChild(0).GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }

    //黃色世界關卡按鈕
    public void SelectWorld_Yellow()
    {
        // Same toggle, using panel index 3 and Yellow_Scene.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        if (SatgeZone[3].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[3].SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Yellow_Scene[0].transform.GetChild(0).GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }

    //綠色世界關卡按鈕
    public void SelectWorld_Green()
    {
        // Same toggle, using panel index 4 and Green_Scene.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        if (SatgeZone[4].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[4].SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Green_Scene[0].transform.GetChild(0).GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }

    //藍色世界關卡按鈕
    public void SelectWorld_Blue()
    {
        // Same toggle, using panel index 5 and Blue_Scene.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        if (SatgeZone[5].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[5].SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Blue_Scene[0].transform.GetChild(0).GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }

    //靛色世界關卡按鈕
    public void SelectWorld_Indigo()
    {
        // Same toggle, using panel index 6 and Indigo_Scene.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        if (SatgeZone[6].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[6].SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Indigo_Scene[0].transform.GetChild(0).GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }

    //紫色世界關卡按鈕
    public void SelectWorld_Violet()
    {
        // Same toggle, using panel index 7 and Violet_Scene.
        UI_M.Last_Select_World_Button = this_button;
        UI_M.OnSatgeButton();

        if (SatgeZone[7].activeSelf == false)
        {
            SatgeZone_OFF();
            SatgeZone[7].SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            if (UI_M.Player_Use_Controller)
            {
                // 选择一个新按钮
                UI_M.Violet_Scene[0].transform.GetChild(0).GetComponentInChildren<Button>().Select();
            }
        }
        else
        {
            SatgeZone_OFF();
        }
    }

    //關卡介面全關
    public void SatgeZone_OFF()
    {
        // The bound is SatgeZone.Length, so WorldCountry must hold at least as many entries or the
        // indexing throws.
        for (int i = 0; i < SatgeZone.Length; i++)
        {
            SatgeZone[i].SetActive(false);
            UIManager.UI_instance.WorldCountry[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void GoToScene_Button()
    {

        // GoToStage is passed on for every world, before the branch below.
        GS_UI.GoToStage = GoToStage;
        UI_M.WhatWorld = WorldName;

        // Only the eight listed worlds set a per-world stage and SceneName; any other WorldName
        // value leaves GS_UI.SceneName as it was.
        if (UI_M.WhatWorld == UIManager.StageWorld.Stronghold)
        {
            GM.Stronghold_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }


        else if (UI_M.WhatWorld == UIManager.StageWorld.Red)
        {
            GM.Red_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }


        else if (UI_M.WhatWorld == UIManager.StageWorld.Orange)
        {
            GM.Orange_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }


        else if (UI_M.WhatWorld == UIManager.StageWorld.Yellow)
        {
            GM.Yellow_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }


        else if (UI_M.WhatWorld == UIManager.StageWorld.Green)
        {
            GM.Green_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }


        else if (UI_M.WhatWorld == UIManager.StageWorld.Blue)
        {
            GM.Blue_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }


        else if (UI_M.WhatWorld == UIManager.StageWorld.Indigo)
        {
            GM.Indigo_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }


        else if (UI_M.WhatWorld == UIManager.StageWorld.Violet)
        {
            GM.Violet_now = GoToStage;
            GS_UI.SceneName = SceneName;
        }
        // Stored alongside Last_Select_World_Button, so the UIManager knows both the world button
        // and the stage button that were last chosen.
        UI_M.Last_Select_Stage_Button = this_button;
        // Called last, so GoToScene sees the stage, world and scene name set above.
        GS_UI.GoToScene();
    }


}
