/*
 * Runs scene transitions and the black loading curtain on UiObject[16]. Each public GoTo method
 * starts a coroutine, and most are guarded by UIManager.click_action_one so repeated clicks start
 * only one. A typical coroutine sets ShowLoading and calls Tab_Scenes to fade the curtain in,
 * fades the stage music and waits for UIManager.ClosLoading. It then swaps scenes and panels and
 * calls Tab_Scenes again to fade the curtain out. The ShowLoading and ClosLoading flags are all
 * that link the fade coroutines to the transitions, and only Loading_clos hides the curtain and
 * clears both flags. The class also holds the stage-7 dialog checks and button sound helpers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class Game_Scenes : MonoBehaviour
{
    /* 場景轉場 */
    private GameManager GM;
    private UIManager UI_M;
    private UI_focus UIfocus;
    private Language_UI L_UI;
    private GameObject stage_music;
    private AudioSource music_audio;

    /// <summary>
    /// AlphaToBlackGoOut loads the scene named here, so it must hold the target battle scene before
    /// GoToScene runs.
    /// </summary>
    [HideInInspector]
    public string SceneName;
    [HideInInspector]
    public int GoToStage;
    private int index;

    private void Start()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        UIfocus = UIManager.UI_instance.GetComponent<UI_focus>();
        L_UI = UIManager.UI_instance.GetComponent<Language_UI>();
        // The stage music source is cached once; the coroutines wait on its isPlaying after
        // starting the music fade.
        stage_music = UI_M.stage_music.gameObject;
        music_audio = stage_music.GetComponent<AudioSource>();

    }

    /* 戰鬥 */
    /// <summary>
    /// 打贏回到關卡選擇
    /// </summary>
    public void WinToSelectStage()
    {
        // Leaves the victory panel without loading a scene. It switches to stage select, shows
        // panel 9 and hides panel 12 with its children 1 and 2. It then reselects the last stage
        // button so controller focus returns where the player left.
        UI_M.Game_Status = UIManager.G_Status.StageSelect;
        UI_M.UI_Status();
        UI_M.OnSatgeButton();
        UI_M.UiObject[9].SetActive(true);
        UI_M.UiObject[12].SetActive(false);
        UI_M.UiObject[12].transform.GetChild(1).gameObject.SetActive(false);
        UI_M.UiObject[12].transform.GetChild(2).gameObject.SetActive(false);
        UI_M.Last_Select_Stage_Button.Select();
    }

    /* 按鈕更換場景 */
    /// <summary>
    /// 前往戰鬥場景
    /// </summary>
    public void GoToScene()
    {
        UI_M.UI_Status();
        // click_action_one admits only the first click; this class never clears it, so further
        // transitions wait until other code resets it.
        if (!UI_M.click_action_one)
        {
            UI_M.click_action_one = true;
            UI_M.GamePaused = false;
            StartCoroutine(AlphaToBlackGoOut());
        }
    }
    public void GoToReadyingScene()
    {
        UI_M.UI_Status();
        if (!UI_M.click_action_one)
        {
            UI_M.click_action_one = true;
            UI_M.GamePaused = false;
            StartCoroutine(AlphaToBlackGoHome());
        }
    }
    public void GoToWinsCutscenesScene()
    {
        UI_M.UI_Status();
        if (!UI_M.click_action_one)
        {
            UI_M.click_action_one = true;
            UI_M.GamePaused = false;
            StartCoroutine(WinsAlphaToBlackGoCutscenes());
        }
    }
    public void GoTo_EndCutscenes()
    {
        // This method has no click guard, so each call starts its own Go_EndCutscenes coroutine.
        UI_M.UI_Status();
        UI_M.GamePaused = false;
        StartCoroutine(Go_EndCutscenes());
    }
    public void GoToDemoEndScene()
    {
        if (!UI_M.click_action_one)
        {
            UI_M.click_action_one = true;
            UI_M.GamePaused = false;
            StartCoroutine(DemoEndAlphaToBlack());
        }
    }
    public void GoToGameTitleScene()
    {
        UI_M.UI_Status();
        if (!UI_M.click_action_one)
        {
            UI_M.click_action_one = true;
            UI_M.GamePaused = false;
            // Already on the title scene, nothing is reloaded and no fade runs; the UI switches to
            // the title state directly.
            if (SceneManager.GetActiveScene().name == "01_game_title")
            {
                UI_M.Game_Status = UIManager.G_Status.GameTitle;
                UI_M.UI_Status();
                UI_M.UiObject[10].SetActive(false);
                UI_M.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                StartCoroutine(AlphaToBlackGoTitle());
            }
        }
    }
    /// <summary>
    /// 戰鬥中重置場景
    /// </summary>
    public void ResetScene()
    {
        StartCoroutine("Reset_Scene");
    }
    IEnumerator Reset_Scene()
    {
        // Flashes to opaque black and waits until the flash animator is back in its Void state.
        // Only then are the panels reset and the current scene reloaded by build index.
        L_UI.Show_Flash_FX(0.0f, new Color32(0, 0, 0, 255));
        yield return new WaitUntil(() => L_UI.Flash_FX.GetCurrentAnimatorStateInfo(0).IsName("Void"));

        UI_M.UI_Status();
        UI_M.UiObject[13].transform.GetChild(1).gameObject.SetActive(false);
        UI_M.UiObject[13].transform.GetChild(2).gameObject.SetActive(false);
        UI_M.UiObject[13].SetActive(false);
        UI_M.UiObject[0].SetActive(true);
        UI_M.UiObject[1].SetActive(true);
        UI_M.UiObject[11].SetActive(true);
        UI_M.Camera_Tab_AB = false;

        /* Scene */
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
        // LoadScene completes on the next frame, so the status, panel and StageReset changes below
        // run in the same frame as the request.
        UI_M.Game_Status = UIManager.G_Status.Playing;
        UI_M.UI_Status();
        UI_M.UiObject[14].SetActive(false);

        UI_M.StageReset();
        UI_M.GamePaused = false;
        // The flash object is switched off after half a real second, a wait that ignores
        // Time.timeScale.
        yield return new WaitForSecondsRealtime(0.5f);
        L_UI.Flash_FX.transform.gameObject.SetActive(false);

    } 
    private void GetScene()
    {
        // Records the active scene's name and build index into SceneName and index.
        SceneName = SceneManager.GetActiveScene().name;
        index = SceneManager.GetActiveScene().buildIndex;
    }
    private void Stage_Dialog()
    {
        // For the current world, Camera_Tab_AB is set only when that world's progress counter is 7
        // and its first skip flag is false. For example, Orange with Orange_now 7 and
        // Skip_Orange[0] false sets it, while Orange_now 6 leaves it unchanged. No branch clears
        // the flag.
        UI_M.UI_Status();
        if (UI_M.WhatWorld == UIManager.StageWorld.Red)
        {
            if (GM.Red_now == 7)
            {
                if (!GM.Skip_Red[0])
                {
                    UIManager.UI_instance.Camera_Tab_AB = true;
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Orange)
        {
            if (GM.Orange_now == 7)
            {
                if (!GM.Skip_Orange[0])
                {
                    UIManager.UI_instance.Camera_Tab_AB = true;
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Yellow)
        {
            if (GM.Yellow_now == 7)
            {
                if (!GM.Skip_Yellow[0])
                {
                    UIManager.UI_instance.Camera_Tab_AB = true;
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Green)
        {
            if (GM.Green_now == 7)
            {
                if (!GM.Skip_Green[0])
                {
                    UIManager.UI_instance.Camera_Tab_AB = true;
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Blue)
        {
            if (GM.Blue_now == 7)
            {
                if (!GM.Skip_Blue[0])
                {
                    UIManager.UI_instance.Camera_Tab_AB = true;
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Indigo)
        {
            if (GM.Indigo_now == 7)
            {
                if (!GM.Skip_Indigo[0])
                {
                    UIManager.UI_instance.Camera_Tab_AB = true;
                }
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Violet)
        if (GM.Violet_now == 7)
        {
            if (!GM.Skip_Violet[0])
            {
                UIManager.UI_instance.Camera_Tab_AB = true;
            }
        }

    } // 切換場景前檢查對話
    private IEnumerator AlphaToBlackGoOut()
    {
        // Battle entry: status turns to Cutscenes, and with a controller the focus moves to the
        // first Dcard.
        UI_M.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        if (UI_M.Player_Use_Controller)
            EventSystem.current.SetSelectedGameObject(UIfocus.focus_Dcard[0].gameObject);

        /* 烏幕關閉 */
        UIManager.UI_instance.ShowLoading = true;
        Tab_Scenes();
        stage_music.GetComponent<UI_music>().GSuse_AudioToClos(music_audio);
        // The scene switch waits for both the music to stop and the curtain to be fully black.
        yield return new WaitWhile(() => music_audio.isPlaying);
        yield return new WaitUntil(() => UIManager.UI_instance.ClosLoading);

        UI_M.UiObject[17].SetActive(false);

        // Stage_Dialog runs before the load, while the world and progress still describe the stage
        // being entered.
        Stage_Dialog();

        UI_M.StageReset();
        SceneManager.LoadScene(SceneName);
        // WaitForSecondsRealtime ignores Time.timeScale, so this one-second settle also ends while
        // the game is paused.
        yield return new WaitForSecondsRealtime(1f);
        // Playing is set before the dialogs, so the training dialog's Cutscenes status stands
        // until the dialog itself sets Playing.
        UI_M.Game_Status = UIManager.G_Status.Playing;
        UI_M.UI_Status();
        // On an unskipped first visit to 04_Stronghold_01, the training dialog opens on panel 15
        // with panels 2 to 10 hidden.
        if (!GM.Skip_Training)
        {
            if (SceneManager.GetActiveScene().name == "04_Stronghold_01")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_Exercise();
            }
        }

        StartBattle_Dialog();
        UI_M.UiObject[11].SetActive(true);
        GM.PlayerDataSave();
        UI_M.GamePaused = false;

        // ClosLoading is still true from Loading_show, so this Tab_Scenes call fades the curtain
        // out after a real second.
        yield return new WaitForSecondsRealtime(1f);
        Tab_Scenes();
        stage_music.GetComponent<UI_music>().Music_Update();

    }
    private void StartBattle_Dialog()
    {
        // Each world's seventh stage scene is checked separately rather than with else-if, but
        // scene names differ, so at most one dialog opens. A match with that world's first skip
        // flag false sets Cutscenes, shows panel 15, hides panels 2 to 10 and opens
        // Message_stage_07.
        if (!GM.Skip_Red[0])
        {
            if (SceneManager.GetActiveScene().name == "10_Red_07")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_stage_07();
            }
        }
        if (!GM.Skip_Orange[0])
        {
            if (SceneManager.GetActiveScene().name == "11_Orange_07")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_stage_07();
            }
        }
        if (!GM.Skip_Yellow[0])
        {
            if (SceneManager.GetActiveScene().name == "12_Yellow_07")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_stage_07();
            }
        }
        if (!GM.Skip_Green[0])
        {
            if (SceneManager.GetActiveScene().name == "13_Green_07")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_stage_07();
            }
        }
        if (!GM.Skip_Blue[0])
        {
            if (SceneManager.GetActiveScene().name == "14_Blue_07")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_stage_07();
            }
        }
        if (!GM.Skip_Indigo[0])
        {
            if (SceneManager.GetActiveScene().name == "15_Indigo_07")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_stage_07();
            }
        }
        if (!GM.Skip_Violet[0])
        {
            if (SceneManager.GetActiveScene().name == "16_Violet_07")
            {
                UI_M.Game_Status = UIManager.G_Status.Cutscenes;
                UI_M.UI_Status();
                UI_M.UiObject[15].SetActive(true);
                for (int i = 2; i < 11; i++)
                {
                    UI_M.UiObject[i].SetActive(false);
                }
                L_UI.Message_stage_07();
            }
        }
        UI_M.UI_Status();
    }
    private IEnumerator AlphaToBlackGoHome()
    {
        UI_M.UI_Status();
        // Return to base: status turns to Loading and WorkTogether is cleared before the curtain
        // falls.
        UI_M.Game_Status = UIManager.G_Status.Loading;
        GM.WorkTogether = false;
        // Without save data, Language_TAB and a full text refresh run first, so the next screen
        // already shows the chosen language.
        if (!GM.SaveDataArimasu) 
        {
            L_UI.Language_TAB();
            L_UI.UI_AllText();
        }
        /* 烏幕關閉 */
        UI_M.ShowLoading = true;
        Tab_Scenes();
        stage_music.GetComponent<UI_music>().GSuse_AudioToClos(music_audio);
        yield return new WaitWhile(() => music_audio.isPlaying);
        yield return new WaitUntil(() => UI_M.ClosLoading);

        // Result panels 12 and 13 and their children 1 and 2 are hidden, and UIManager child 0 is
        // switched off.
        UI_M.UiObject[12].transform.GetChild(1).gameObject.SetActive(false);
        UI_M.UiObject[12].transform.GetChild(2).gameObject.SetActive(false);
        UI_M.UiObject[12].SetActive(false);
        UI_M.UiObject[13].transform.GetChild(1).gameObject.SetActive(false);
        UI_M.UiObject[13].transform.GetChild(2).gameObject.SetActive(false);
        UI_M.UiObject[13].SetActive(false);
        UI_M.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        // Unless the story is skipped, 02_CutScenes loads. Otherwise 03_ready_space loads in the
        // Stronghold world with Readying status, and panels 0 to 7, 11 and 17 are shown. Title
        // panel 10 is hidden, and the top and bottom panels are resized by Re_UI_zone.
        if (!GM.Skip_Story)
        {
            UI_M.Game_Status = UIManager.G_Status.Cutscenes;
            UI_M.UI_Status();
            SceneManager.LoadScene("02_CutScenes");
            stage_music.GetComponent<UI_music>().GSuse_AudioToClos(music_audio);
        }
        else
        {
            Re_UI_zone();
            stage_music.GetComponent<UI_music>().GSuse_AudioToClos(music_audio);
            SceneManager.LoadScene("03_ready_space");
            UI_M.WhatWorld = UIManager.StageWorld.Stronghold;
            UI_M.Game_Status = UIManager.G_Status.Readying;
            UI_M.UI_Status();
            for (int i = 0; i < 8; i++)
            {
                UI_M.UiObject[i].SetActive(true);
            }
            UI_M.UiObject[10].SetActive(false); // 標題
            UI_M.UiObject[11].SetActive(true); // 音樂
            UIManager.UI_instance.UiObject[17].SetActive(true); 

            UI_M.StageReset();
            UI_M.Check_LoseMessage();
        }
        UI_M.GamePaused = false;

        /* 試聽音效 */
        UI_M.UiObject[2].GetComponent<AudioSource>().mute = true;
        UI_M.UiObject[3].GetComponent<AudioSource>().mute = true;
        UI_M.UiObject[4].GetComponent<AudioSource>().mute = true;
        UI_M.UiObject[5].GetComponent<AudioSource>().mute = true;
        // Toggle 2 is switched on while the sources on panels 2 to 5 are muted, so any sound it
        // starts plays silently. The sources are unmuted once source 2 stops.
        UI_M.UiObject[2].GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        yield return new WaitWhile(() => UI_M.UiObject[2].GetComponent<AudioSource>().isPlaying);
        UI_M.UiObject[2].GetComponent<AudioSource>().mute = false;
        UI_M.UiObject[3].GetComponent<AudioSource>().mute = false;
        UI_M.UiObject[4].GetComponent<AudioSource>().mute = false;
        UI_M.UiObject[5].GetComponent<AudioSource>().mute = false;
        UI_M.UI_Top_Update();
        UI_M.World_Country_Bool();

        // With UI_Particle_Shot set, cards are revealed with effects through UI_Card_Bool;
        // otherwise UIManager's Player_Card_Bool handles them.
        if (GM.UI_Particle_Shot)
            UI_Card_Bool();
        else
            UI_M.Player_Card_Bool();

        // After one real second the curtain fades out and the music is updated for the new scene.
        yield return new WaitForSecondsRealtime(1f);
        Tab_Scenes();
        stage_music.GetComponent<UI_music>().Music_Update();
    }
    private void Re_UI_zone()
    {
        // Pins UiObject 0 to its parent's top edge at height 400 and UiObject 6 to the bottom edge
        // at height 360, both with zero inset.
        UI_M.UiObject[0].GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 400);
        UI_M.UiObject[6].GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 360);
    }
    private IEnumerator WinsAlphaToBlackGoCutscenes()
    {
        // Win path: there is no music fade. Once the curtain is black, UIManager child 0 and
        // panels 0 to 14 are hidden and only panel 1 is shown again.
        UI_M.UI_Status();
        UI_M.GamePaused = false;
        UI_M.ShowLoading = true;
        Tab_Scenes();
        yield return new WaitUntil(() => UI_M.ClosLoading);

        UI_M.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        for (int i = 0; i < 15; i++)
        {
            UI_M.UiObject[i].SetActive(false);
        }
        UI_M.UiObject[1].SetActive(true);
        
        /* Scene */
        UI_M.Game_Status = UIManager.G_Status.Cutscenes;
        // A world's cutscene loads only when its first skip flag is set and its second is not. For
        // example, Red with Skip_Red[0] true and Skip_Red[1] false loads CutScenes_Red. Any other
        // combination loads nothing and keeps the panels as set above.
        if (UI_M.WhatWorld == UIManager.StageWorld.Red)
        {
            if (GM.Skip_Red[0] && !GM.Skip_Red[1])
            {
                SceneManager.LoadScene("CutScenes_Red");
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Orange)
        {
            if (GM.Skip_Orange[0] && !GM.Skip_Orange[1])
            {
                SceneManager.LoadScene("CutScenes_Orange");
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Yellow)
        {
            if (GM.Skip_Yellow[0] && !GM.Skip_Yellow[1])
            {
                SceneManager.LoadScene("CutScenes_Yellow");
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Green)
        {
            if (GM.Skip_Green[0] && !GM.Skip_Green[1])
            {
                SceneManager.LoadScene("CutScenes_Green");
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Blue)
        {
            if (GM.Skip_Blue[0] && !GM.Skip_Blue[1])
            {
                SceneManager.LoadScene("CutScenes_Blue");
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Indigo)
        {
            if (GM.Skip_Indigo[0] && !GM.Skip_Indigo[1])
            {
                SceneManager.LoadScene("CutScenes_Indigo");
            }
        }
        else if (UI_M.WhatWorld == UIManager.StageWorld.Violet)
        {
            if (GM.Skip_Violet[0] && !GM.Skip_Violet[1])
            {
                SceneManager.LoadScene("CutScenes_Violet");
            }
        }

        // Tab_Scenes runs right after the load request, so the fade-out starts at once.
        Tab_Scenes();
    }
    private IEnumerator Go_EndCutscenes()
    {
        // Fades the music and the curtain, loads 05_Ending and starts the fade-out immediately.
        UI_M.UI_Status();
        UI_M.GamePaused = false;
        UI_M.ShowLoading = true;
        Tab_Scenes();
        stage_music.GetComponent<UI_music>().GSuse_AudioToClos(music_audio);
        yield return new WaitWhile(() => music_audio.isPlaying);
        yield return new WaitUntil(() => UI_M.ClosLoading);

        UI_M.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        SceneManager.LoadScene("05_Ending");

        Tab_Scenes();
    }
    private IEnumerator DemoEndAlphaToBlack()
    {
        // No scene is loaded here; behind the black curtain the UI is hidden and panel 15 shows
        // the demo-end message, then the curtain fades out after a real second.
        UI_M.UI_Status();
        UI_M.ShowLoading = true;
        Tab_Scenes();
        yield return new WaitUntil(() => UI_M.ClosLoading);

        UI_M.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        for (int i = 0; i < 15; i++)
        {
            UI_M.UiObject[i].SetActive(false);
        }
        UI_M.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);
        L_UI.Message_Demo_End();

        yield return new WaitForSecondsRealtime(1f);
        Tab_Scenes();
    }
    private IEnumerator AlphaToBlackGoTitle()
    {
        // After the curtain is black, the title scene loads, panels 0 to 14 are hidden and the
        // stage is reset. UIManager child 0 comes back, and after a real second the music is
        // updated before the fade-out.
        UI_M.ShowLoading = true;
        Tab_Scenes();
        stage_music.GetComponent<UI_music>().GSuse_AudioToClos(music_audio);
        yield return new WaitWhile(() => music_audio.isPlaying);
        yield return new WaitUntil(() => UI_M.ClosLoading);

        UI_M.Game_Status = UIManager.G_Status.GameTitle;
        SceneManager.LoadScene("01_game_title");
        UI_M.UI_Status();
        for (int i = 0; i < 15; i++) { UI_M.UiObject[i].SetActive(false); }
        UI_M.UiObject[10].SetActive(false);
        UI_M.StageReset();
        UI_M.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        UI_M.GamePaused = false;

        yield return new WaitForSecondsRealtime(1f);
        stage_music.GetComponent<UI_music>().Music_Update();
        Tab_Scenes();
    }
    public void Tab_Scenes()
    {
        // The flags choose the direction. ShowLoading with ClosLoading false fades in, both true
        // fades out, and ShowLoading false does nothing. A second call before a fade-in finishes
        // starts another fade-in.
        if (UIManager.UI_instance.ShowLoading && !UIManager.UI_instance.ClosLoading)
        {
            StartCoroutine(Loading_show());
        }
        else if (UIManager.UI_instance.ShowLoading && UIManager.UI_instance.ClosLoading)
        {
            StartCoroutine(Loading_clos());
        }
    }
    public IEnumerator Loading_clos()
    {
        // Alpha steps 255, 250 down to 25, one per frame; at 20 it snaps to 0 and clears both
        // flags, 48 frames in all. The curtain is then deactivated and the game unpaused.
        for (int i = 255; i > 0; i-= 5)
        {
            if (i < 25)
            {
                i = 0;
                UIManager.UI_instance.ShowLoading = false;
                UIManager.UI_instance.ClosLoading = false;
            }
            UIManager.UI_instance.UiObject[16].GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, i / 255.0f);
            yield return null;
        }
        UIManager.UI_instance.UiObject[16].SetActive(false);
        UI_M.GamePaused = false;
    }
    public IEnumerator Loading_show()
    {
        L_UI.UI_AllText();
        UIManager.UI_instance.UiObject[16].SetActive(true);
        // The curtain is activated and alpha runs 0, 5 up to 240, one per frame; at 245 it snaps
        // to 255 and sets ClosLoading, 50 frames in all. Coroutines waiting on ClosLoading resume
        // only once the screen is fully black.
        for (int i = 0; i < 255; i+= 5)
        {
            if (i > 240)
            {
                i = 255;
                UIManager.UI_instance.ClosLoading = true;
            }
            UIManager.UI_instance.UiObject[16].GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, i / 255.0f);
            yield return null;
        }
    }
    private void UI_Card_Bool()
    {
        // For each top and bottom card slot, a set TopCard or DownCard flag adds effects to the
        // card and a clear flag hides it. The flag arrays must be at least as long as the card
        // arrays.
        for (int i = 0; i < UIManager.UI_instance.UI_Top_Card.Length; i++)
        {
            if (GameManager.instance.TopCard[i])
                UIManager.UI_instance.UI_CardAddFX(UI_M.UI_Top_Card[i]);
            else
                UIManager.UI_instance.UI_Top_Card[i].SetActive(false);
        }

        for (int i = 0; i < UIManager.UI_instance.UI_Down_Card.Length; i++)
        {
            if (GameManager.instance.DownCard[i])
                UIManager.UI_instance.UI_CardAddFX(UI_M.UI_Down_Card[i]);
            else
                UIManager.UI_instance.UI_Down_Card[i].SetActive(false);
        }

    }
    public void UI_Start_Button_SE()
    {
        // These sound helpers share se_action_one with each other and with Secret_Room, so only
        // one sound plays until other code clears the flag.
        if (!UI_M.se_action_one)
        {
            UI_M.se_action_one = true;
            AudioManager.Singleton.PlayAudio("se_Button_1");
        }
    }
    public void UI_Option_Button_SE()
    {
        if (!UI_M.se_action_one)
        {
            UI_M.se_action_one = true;
            AudioManager.Singleton.PlayAudio("se_Button_2");
        }
    }
    public void UI_Stage_canvas_Button_SE()
    {
        if (!UI_M.se_action_one)
        {
            UI_M.se_action_one = true;
            AudioManager.Singleton.PlayAudio("se_Button_3");
        }
    }
    public void UI_Stage_canvas_Home_SE()
    {
        if (!UI_M.se_action_one)
        {
            UI_M.se_action_one = true;
            AudioManager.Singleton.PlayAudio("se_Dark");
        }
    }
}
