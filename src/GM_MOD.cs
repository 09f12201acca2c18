/*
 * Moves the game into cutscene status, then either loads a cutscene scene or shows an in-game
 * message, both chosen by an integer index. Start caches the UIManager singleton, its Language_UI
 * component and the flash Image, so it must run before either public method is called. CutScenes_
 * (indices 0–8) pauses the stage music, plays a black flash, hides UI objects 0–17 and shows only
 * UiObject[1] before changing scene. CutScenes_in_UI (indices 9–23) only switches status, unpauses
 * and shows UiObject[1], then calls a Language_UI message method, clearing a GameManager skip flag
 * first for some indices.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GM_MOD : MonoBehaviour {

    /// <summary>
    /// Shared UI manager, taken from the static UIManager.UI_instance in Start.
    /// </summary>
    UIManager UI_M;
    Language_UI L_UI;

    public Animator Flash_FX;

    Image Flash_FX_image;    

    // Use this for initialization
    void Start ()
    {
        UI_M = UIManager.UI_instance;
        // The language component is read from the same object as the UI manager, so both must sit
        // on one GameObject.
        L_UI = UI_M.GetComponent<Language_UI>();
        Flash_FX_image = Flash_FX.gameObject.GetComponent<Image>();
    }
	
    /// <summary>
    /// Index 0 loads the generic cutscene scene, 1–7 load a colour-named scene, and 8 hands off to
    /// Game_Scenes instead of loading directly; any other value still pauses music and hides the UI
    /// but changes no scene.
    /// </summary>
    public void CutScenes_ (int CutScenes_i)
    {
        UI_M.Game_Status = UIManager.G_Status.Cutscenes;

        UI_M.stage_music.GetComponent<AudioSource>().Pause();
        // The same AudioSource that was just paused is passed on to the UI_music component of the
        // music object.
        UI_M.stage_music.GetComponent<UI_music>().GSuse_AudioToClos(UI_M.stage_music.GetComponent<AudioSource>());

        // The image is enabled and set to opaque black before the trigger fires, so the flash
        // animation starts from black.
        Flash_FX_image.enabled =  true;
        Flash_FX_image.color = new Color32(0, 0, 0, 255);

        Flash_FX.SetTrigger("Flash");

        UI_M.UI_Status();

        UI_M.GamePaused = false;
        UI_M.transform.GetChild(0).gameObject.SetActive(false);

        // Only indices 0–17 are hidden, so UiObject must hold at least 18 entries.
        for (int i = 0; i < 18; i++)
        {
            UI_M.UiObject[i].SetActive(false);
        }

        //劇情中0123456789
        UI_M.UiObject[1].SetActive(true);

        if (CutScenes_i == 0)
        {
            SceneManager.LoadScene("02_CutScenes");
        }
        if (CutScenes_i == 1)
        {
            SceneManager.LoadScene("CutScenes_Red");
        }
        if (CutScenes_i == 2)
        {
            SceneManager.LoadScene("CutScenes_Orange");
        }
        if (CutScenes_i == 3)
        {
            SceneManager.LoadScene("CutScenes_Yellow");
        }
        if (CutScenes_i == 4)
        {
            SceneManager.LoadScene("CutScenes_Green");
        }
        if (CutScenes_i == 5)
        {
            SceneManager.LoadScene("CutScenes_Blue");
        }
        if (CutScenes_i == 6)
        {
            SceneManager.LoadScene("CutScenes_Indigo");
        }
        if (CutScenes_i == 7)
        {
            SceneManager.LoadScene("CutScenes_Violet");
        }
        if (CutScenes_i == 8)
        {
            UIManager.UI_instance.GetComponent<Game_Scenes>().GoTo_EndCutscenes();
        }
    }

    /// <summary>
    /// Unlike CutScenes_, this leaves the music, the flash and the other UI objects alone.
    /// </summary>
    public void CutScenes_in_UI (int CutScenes_i)
    {
        UI_M.Game_Status = UIManager.G_Status.Cutscenes;

        UI_M.UI_Status();

        UI_M.GamePaused = false;

        UI_M.UiObject[1].SetActive(true);


        // Indices 10–15 reset their matching GameManager skip flag before showing the message; 9
        // and 17–23 only show a message.
        if (CutScenes_i == 9)
        {
            L_UI.Message_Exercise();
        }
        if (CutScenes_i == 10)
        {
            GameManager.instance.Skip_LvUp = false;
            L_UI.Message_LvUp();
        }
        if (CutScenes_i == 11)
        {
            GameManager.instance.Skip_T_CardAdd = false;
            L_UI.Message_Add_T_Card();
        }
        if (CutScenes_i == 12)
        {
            GameManager.instance.Skip_D_CardAdd = false;
            L_UI.Message_Add_D_Card();
        }
        if (CutScenes_i == 13)
        {
            GameManager.instance.Skip_New_CardAdd = false;
            L_UI.Message_Add_New_Card();
        }
        if (CutScenes_i == 14)
        {
            GameManager.instance.Skip_Cage = false;
            L_UI.Message_Dialog_Cage();
        }
        if (CutScenes_i == 15)
        {
            GameManager.instance.Skip_Secret_Room = false;
            L_UI.Message_Secret_Room();
        }
        if (CutScenes_i == 16)
        {
            // Each call with 16 adds one death to the player's count before the lose message is
            // shown.
            GameManager.instance.Player_P.DeathCount += 1;
            L_UI.Message_Player_Lose();
        }
        if (CutScenes_i == 17)
        {
            L_UI.Message_Cage_01_Red();
        }
        if (CutScenes_i == 18)
        {
            L_UI.Message_Cage_02_Orange();
        }
        if (CutScenes_i == 19)
        {
            L_UI.Message_Cage_03_Yellow();
        }
        if (CutScenes_i == 20)
        {
            L_UI.Message_Cage_04_Green();
        }
        if (CutScenes_i == 21)
        {
            L_UI.Message_Cage_05_Blue();
        }
        if (CutScenes_i == 22)
        {
            L_UI.Message_Cage_06_Indigo();
        }
        if (CutScenes_i == 23)
        {
            L_UI.Message_Cage_07_Violet();
        }
    }
}
