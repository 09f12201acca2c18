/*
 * Runs the story cutscenes and the ending credits. Start loads a '|'-separated multilingual table
 * from StreamingAssets into CSVdata rows keyed by ID, then starts the coroutine that matches the
 * active scene's name. Each coroutine places characters in four slots, fires animator triggers
 * and, for each line, points Csv_Language and the name rows at table rows before calling
 * Dialog_Language_Update. That call copies the chosen language column to the UI and restarts the
 * typewriter, which Update advances through OnStartWriter. Coroutines wait on NextMessage, which
 * Next_Message sets; at the end they set GameManager progress flags, save and change scene.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The first AudioSource on this object is used both for sound effects and as root_audio. The
/// UIManager and GameManager singletons must exist when Start runs, because it reads them at once.
/// </summary>
public class Language : MonoBehaviour
{
    /// <summary>
    /// Cached references, filled in Start and used by the coroutines and by Y_G_B_check.
    /// </summary>
    GameManager GM;
    UIManager UI_M;
    UI_focus UIfocus;
    Game_Scenes GS_UI;
    /// <summary>
    /// US, TW and JP pair with Player_Language values 1, 2 and 3 in Language_Update. Unknown
    /// matches no branch in Dialog_Language_Update.
    /// </summary>
    public enum MyCountry { Unknown, US, TW, JP };

    [Header("過場劇情的物件")]
    public MyCountry MyLanguage;
    /// <summary>
    /// Row whose text the message box types out. Each cutscene step points it at a new row before
    /// calling Dialog_Language_Update.
    /// </summary>
    CSVdata Csv_Language;
    /// <summary>
    /// Name rows for the right and left plates. Both can refer to the same CSVdata object, as when
    /// both use row 2.
    /// </summary>
    CSVdata Csv_Name_R, Csv_Name_L;
    /// <summary>
    /// Credit rows. Start points all seven at the single row-10 object, so they share one TYPE
    /// until _Ending gives each its own row from 2003 to 2009.
    /// </summary>
    CSVdata Csv_Program, Csv_Translation, Csv_Stage, Csv_API, Csv_TestPlay, Csv_Music, Csv_BGMList;
    public TextMeshProUGUI Text_Message;
    public Text Text_Name_R, Text_Name_L;
    public GameObject Character_Rb, Character_R, Character_Lb, Character_L;
    public Image Name_R, Name_L;
    public Image ImageNext;
    public Sprite Image_Pc;
    public Sprite Image_Xbox;
    public GameObject CutScenes_Message;
    public GameObject Target_Box_T;
    public GameObject Target_Box_D;
    /// <summary>
    /// Set by Next_Message and cleared by Dialog_Language_Update. Coroutines wait on it to move to
    /// the next line.
    /// </summary>
    public bool NextMessage;

    /// <summary>
    /// Every CSVdata parsed in Start, keyed by its ID property rather than by the raw first-column
    /// string. A later row with the same ID replaces the earlier one, and looking up an absent ID
    /// throws KeyNotFoundException.
    /// </summary>
    private Dictionary<int, CSVdata> csvDataDic = new Dictionary<int, CSVdata>();
    /// <summary>
    /// words holds the full line that the typewriter reveals. PTMB_words is scratch space used
    /// while unescaping the credit texts.
    /// </summary>
    private string words, PTMB_words;
    /// <summary>
    /// True while OnStartWriter is revealing words. OnFinish clears it.
    /// </summary>
    private bool isActive;
    /// <summary>
    /// The delay in seconds between revealed characters. 0.01 asks for 100 characters a second,
    /// and 0.5 gives 2 a second, so a 20-character line takes about 10 seconds.
    /// </summary>
    private float secondsPerChar = 0.01f;
    /// <summary>
    /// Seconds gathered since the last revealed character. It is reset to zero on each reveal, so
    /// time left over in a frame is dropped.
    /// </summary>
    private float timer;
    private TextMeshProUGUI myText;
    /// <summary>
    /// Number of characters of words that are currently shown.
    /// </summary>
    private int currentPos;
    /// <summary>
    /// Animator on the message text's parent, driven by triggers such as Stretch, Shrink, Shock,
    /// Slap and SOTT.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// Animators of the four character slots, found in _CutScenes_Share_1. Say_switch compares
    /// speaker_anim against these by reference.
    /// </summary>
    private Animator C_R_anim, C_L_anim, C_Rb_anim, C_Lb_anim;
    /// <summary>
    /// Sec_a is the pause between telling the characters to leave in _CutScenes_Share_2 and closing
    /// them in _CutScenes_Share_3. Sec_b is the short pause after that.
    /// </summary>
    private float Sec_a = 1.25f, Sec_b = 0.1f;
    /// <summary>
    /// The same component as GetComponent&lt;AudioSource&gt;() on this object. Fading it with
    /// AudioToClos therefore also fades the source that plays the SE_Clips, which is why coroutines
    /// set its volume back to 1 before a loud clip.
    /// </summary>
    private AudioSource root_audio;
    /// <summary>
    /// Played by index; the coroutines use indexes 0 through 6.
    /// </summary>
    public AudioClip[] SE_Clips;

    [Header("結局使用的物件")]
    public GameObject ThanksList_Obj;
    public Text Text_Program, Text_Translation, Text_Stage, Text_API, Text_TestPlay, Text_Music, Text_BGMList;
    /// <summary>
    /// T_List is the thanks list's y position; t_zone and d_zone are the y positions of UiObject[6]
    /// and UiObject[0]. Update keeps adding to these fields and writes them back, so they act as
    /// the running positions.
    /// </summary>
    private float T_List;
    private float t_zone, d_zone;
    /// <summary>
    /// Set in order by _Ending. End_Set_1 starts the panel slide, and End_Set_2, three seconds
    /// later, starts the thanks list scroll.
    /// </summary>
    private bool End_Set_1, End_Set_2;
    public SpriteRenderer End_Sprite_Full_Black;


    // 定義從 CSV 檔案讀取數據的函式
    public static Dictionary<string, Dictionary<string, string>> LoadCsvFile(string filePath)
    {
        // Parses a '|'-separated file. The first line is the header, and each later line becomes a
        // row keyed by its first field, with every field stored under the header name at the same
        // position. Split does no quoting, so a '|' inside a text starts a new field. A repeated
        // first field keeps the later line, a line with more fields than the header throws
        // IndexOutOfRangeException, and an empty file throws on lines[0]. Example: header "ID|US"
        // and line "11|Hi" give result["11"]["US"] = "Hi".
        var result = new Dictionary<string, Dictionary<string, string>>();
        string[] lines = File.ReadAllLines(filePath);
        string[] header = lines[0].Split('|');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = lines[i].Split('|');
            string rowID = values[0];
            result[rowID] = new Dictionary<string, string>();

            for (int j = 0; j < values.Length; j++)
            {
                result[rowID][header[j]] = values[j];
            }
        }

        return result;
    }

    /// <summary>
    /// Caches the singletons, clears every text and overlay, records the start positions for the
    /// ending slide, loads the table and starts the coroutine for the active scene. StartCoroutine
    /// runs a coroutine only up to its first yield, and each coroutine here yields before its first
    /// Dialog_Language_Update. So the credit rows assigned after the dispatch are already set when
    /// that method first writes their TYPE.
    /// </summary>
    void Start()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        UIfocus = UIManager.UI_instance.GetComponent<UI_focus>();
        GS_UI = UIManager.UI_instance.GetComponent<Game_Scenes>();
        root_audio = GetComponent<AudioSource>();
        // Clears the pause flag and pauses the stage music's AudioSource for the duration of the
        // cutscene.
        UI_M.GamePaused = false;
        UI_M.stage_music.GetComponent<AudioSource>().Pause();
        // Picks the prompt icon for controller or keyboard play; Language_Update sets it again on
        // every line.
        if (UI_M.Player_Use_Controller)
        {
            ImageNext.sprite = Image_Xbox;
        }
        else
        {
            ImageNext.sprite = Image_Pc;
        }
        anim = Text_Message.gameObject.transform.parent.gameObject.GetComponent<Animator>();
        timer = 0;
        // Keeps the delay at 0.005 s or more, which caps the requested rate at 200 characters a
        // second.
        secondsPerChar = Mathf.Max(0.005f, secondsPerChar);
        myText = Text_Message.GetComponent<TextMeshProUGUI>();
        myText.text = "";
        Text_Name_R.text = "";
        Text_Name_L.text = "";
        Text_Program.text = "";
        Text_Translation.text = "";
        Text_Stage.text = "";
        Text_API.text = "";
        Text_TestPlay.text = "";
        Text_Music.text = "";
        Text_BGMList.text = "";
        ImageNext.enabled = false;
        Name_R.gameObject.SetActive(false);
        Name_L.gameObject.SetActive(false);
        Target_Box_T.SetActive(false);
        Target_Box_D.SetActive(false);
        // Start positions for the ending slide in Update. They are read once here, so the slide
        // starts from wherever these objects sit when the scene loads.
        t_zone = UI_M.UiObject[6].gameObject.transform.localPosition.y;
        d_zone = UI_M.UiObject[0].gameObject.transform.localPosition.y;
        T_List = ThanksList_Obj.gameObject.transform.localPosition.y;

        // File.ReadAllLines reads the table as a plain file path under StreamingAssets; a missing
        // file throws here, before any cutscene starts.
        Dictionary<string, Dictionary<string, string>> csvRows = LoadCsvFile(Application.streamingAssetsPath + "/MultiLingual.csv");

        foreach (string rowID in csvRows.Keys)
        {
            Dictionary<string, string> row = csvRows[rowID];
            // Fills a CSVdata by reflection. Each public property name must be a header column, or
            // row[property.Name] throws KeyNotFoundException, which is also what happens when a
            // line has fewer fields than the header. Convert.ChangeType turns the string into the
            // property's type, so an ID of "11" becomes the integer 11, and a non-numeric ID
            // throws FormatException.
            PropertyInfo[] properties = typeof(CSVdata).GetProperties();
            CSVdata csvData = new CSVdata();
            foreach (PropertyInfo property in properties)
            {
                property.SetValue(csvData, Convert.ChangeType(row[property.Name], property.PropertyType), null);
            }

            // 添加到字典
            csvDataDic[csvData.ID] = csvData; // 使用ID作为索引
        }


        Language_Update();
        // The scene name picks the coroutine. A scene that matches no name starts nothing, but the
        // rest of Start still runs.
        if (SceneManager.GetActiveScene().name == "02_CutScenes")
        {
            StartCoroutine(Dialog_02_CutScenes());
        }
        else if (SceneManager.GetActiveScene().name == "CutScenes_Red")
        {
            StartCoroutine(_CutScenes_Red());
        }
        else if (SceneManager.GetActiveScene().name == "CutScenes_Orange")
        {
            StartCoroutine(_CutScenes_Orange());
        }
        else if (SceneManager.GetActiveScene().name == "CutScenes_Yellow")
        {
            StartCoroutine(_CutScenes_Yellow());
        }
        else if (SceneManager.GetActiveScene().name == "CutScenes_Green")
        {
            StartCoroutine(_CutScenes_Green());
        }
        else if (SceneManager.GetActiveScene().name == "CutScenes_Blue")
        {
            StartCoroutine(_CutScenes_Blue());
        }
        else if (SceneManager.GetActiveScene().name == "CutScenes_Indigo")
        {
            StartCoroutine(_CutScenes_Indigo());
        }
        else if (SceneManager.GetActiveScene().name == "CutScenes_Violet")
        {
            StartCoroutine(_CutScenes_Violet());
        }
        else if (SceneManager.GetActiveScene().name == "05_Ending")
        {
            StartCoroutine(_Ending());

        }
        // All seven credit fields point at the one row-10 object. _Ending gives each its own row
        // before its first line; the other scenes keep this shared one.
        Csv_Program = csvDataDic[10];
        Csv_Translation = csvDataDic[10];
        Csv_Stage = csvDataDic[10];
        Csv_API = csvDataDic[10];
        Csv_TestPlay = csvDataDic[10];
        Csv_Music = csvDataDic[10];
        Csv_BGMList = csvDataDic[10];
        // With a controller, selects the message button so there is a focused UI element as the
        // cutscene opens.
        if (UI_M.Player_Use_Controller && CutScenes_Message.activeSelf)
        {
            CutScenes_Message.GetComponent<Button>().Select();
        }
    }

    /// <summary>
    /// A nonzero Player_Language picks the language directly: 1 is US, 2 is TW and 3 is JP, and any
    /// other value leaves MyLanguage as it was. With 0, the system language decides and the choice
    /// is stored back into Player_Language. Any system language other than Japanese, traditional
    /// Chinese or English leaves both unchanged, so MyLanguage keeps its Inspector value. Example:
    /// Player_Language 0 on a Japanese system gives JP and sets Player_Language to 3.
    /// </summary>
    private void Language_Update()
    {
        if (GameManager.instance.Player_Language != 0)
        {
            if (GameManager.instance.Player_Language == 3)
            {
                MyLanguage = MyCountry.JP;
            }
            else if (GameManager.instance.Player_Language == 2)
            {
                MyLanguage = MyCountry.TW;

            }
            else if (GameManager.instance.Player_Language == 1)
            {
                MyLanguage = MyCountry.US;
            }
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                MyLanguage = MyCountry.JP;
                GameManager.instance.Player_Language = 3;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                MyLanguage = MyCountry.TW;
                GameManager.instance.Player_Language = 2;
            }
            else if (Application.systemLanguage == SystemLanguage.English)
            {
                MyLanguage = MyCountry.US;
                GameManager.instance.Player_Language = 1;
            }
        }
        // Set here as well because Dialog_Language_Update calls this on every line, so a change of
        // Player_Use_Controller shows from the next line on.
        if (UI_M.Player_Use_Controller)
        {
            ImageNext.sprite = Image_Xbox;
        }
        else
        {
            ImageNext.sprite = Image_Pc;
        }
    }

    /// <summary>
    /// Advances the typewriter every frame in every scene. The ending slide runs only in 05_Ending,
    /// once _Ending has set its flags.
    /// </summary>
    private void Update()
    {
        OnStartWriter();

        if (SceneManager.GetActiveScene().name == "05_Ending")
        {
            if (End_Set_1)
            {
                // Moves UiObject[0] down and UiObject[6] up at 100 units per second of scaled
                // time, until they pass -1200 and 1200, and forces x to 0. Example: a panel
                // starting at y = 0 needs 12 seconds to reach -1200. The check reads the
                // transform, but the position written comes from d_zone and t_zone.
                if (UI_M.UiObject[0].gameObject.transform.localPosition.y > -1200)
                {
                    UI_M.UiObject[0].gameObject.transform.localPosition = new Vector2(0, d_zone -= 100 * Time.deltaTime);
                }
                if (UI_M.UiObject[6].gameObject.transform.localPosition.y < 1200)
                {
                    UI_M.UiObject[6].gameObject.transform.localPosition = new Vector2(0, t_zone += 100 * Time.deltaTime);
                }
            }
            if (End_Set_2)
            {
                // Scrolls the thanks list up at the same 100 units a second until its y reaches
                // 5000. Starting from y = -1000, that takes 60 seconds.
                if (ThanksList_Obj.gameObject.transform.localPosition.y < 5000)
                {
                    ThanksList_Obj.gameObject.transform.localPosition = new Vector2(0, T_List += 100 * Time.deltaTime);
                }
            }
        }

    }

    /// <summary>
    /// Fades an Image in by raising alpha 1/255 per frame, from 0 up to 254/255, over 255 frames.
    /// That is about 4.25 seconds at 60 frames a second, and the RGB is kept.
    /// </summary>
    IEnumerator CharacterToShow(Image Character)
    {
        for (int i = 0; i < 255; i++)
        {
            Color color = Character.color;
            color.a = i / 255f;
            Character.color = color;
            yield return null;
        }
    }

    /// <summary>
    /// Lowers alpha 5/255 per frame, from 1 down to a last value of 5/255, over 51 frames; the loop
    /// stops before writing 0.
    /// </summary>
    IEnumerator CharacterToClos(Image Character)
    {
        for (int i = 255; i > 0; i -= 5)
        {
            Color color = Character.color;
            color.a = i / 255f;
            Character.color = color;
            yield return null;
        }
    }

    /// <summary>
    /// Calls Play on the first frame with volume 0, then raises the volume 1/255 per frame for 128
    /// frames, ending at 127/255, about half volume. Callers set the clip before starting this.
    /// </summary>
    IEnumerator AudioToShow(AudioSource audio_plus)
    {
        for (int i = 0; i < 128; i++)
        {
            audio_plus.volume = i / 255f;
            if (i == 0)
            {
            audio_plus.GetComponent<AudioSource>().Play();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Fades from the current volume down by 2/255 per frame and stops the source once the step
    /// reaches 2 or below. Example: volume 1 gives 255, 253, ... 3, then 1 triggers Stop, 128
    /// frames in all. A volume of 0 skips the loop, so Stop is not called. The volume stays at its
    /// last value, so callers reset it before reuse.
    /// </summary>
    IEnumerator AudioToClos(AudioSource audio_minus)
    {
        for (int i = Mathf.RoundToInt(audio_minus.volume * 255); i > 0; i -= 2)
        {
            audio_minus.volume = i / 255f;
            if (i <= 2)
            {
                i = 0;
                audio_minus.GetComponent<AudioSource>().Stop();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Reveals one more character of words each time timer reaches secondsPerChar. Because timer
    /// goes back to 0 rather than being reduced, at most one character is added per frame. At 60
    /// frames a second, a delay of 0.01 still gives 60 characters a second, while 0.5 waits 30
    /// frames per character. When currentPos reaches words.Length, OnFinish shows the whole line,
    /// so the last character comes from OnFinish, and an empty line finishes on the first tick.
    /// </summary>
    void OnStartWriter()
    {
        if (isActive == true)
        {
            timer += Time.deltaTime;
            if (timer >= secondsPerChar)
            {
                timer = 0;
                currentPos++;
                if (currentPos >= words.Length)
                {
                    OnFinish();
                    return;
                }
                myText.text = this.words.Substring(0, currentPos);
            }
        }
    }

    /// <summary>
    /// Stops the typewriter and shows the full line. It is also called to skip the typing, as on
    /// row 40 or 4040 in Dialog_02_CutScenes.
    /// </summary>
    void OnFinish()
    {
        isActive = false;
        timer = 0f;
        currentPos = 0;
        myText.text = this.words;
    }

    /// <summary>
    /// Refreshes the language, copies the chosen language column into TYPE on every current row,
    /// and writes the names, message and credit texts. It then hands the message to the typewriter
    /// by saving it in words, emptying the box and restarting from position 0. It clears
    /// NextMessage and hides ImageNext, so a following wait needs a fresh press, and the icon shows
    /// only if the caller enables it again. Every Csv_ field must be assigned before this runs,
    /// since each one's TYPE is written.
    /// </summary>
    void Dialog_Language_Update()
    {
        Language_Update();
        // TYPE is written on the shared CSVdata objects themselves, so a row keeps the last
        // language written to it. With MyLanguage Unknown, no branch runs and each TYPE keeps
        // whatever it already held.
        if (MyLanguage == MyCountry.TW)
        {
            Csv_Name_R.TYPE = Csv_Name_R.TW;
            Csv_Name_L.TYPE = Csv_Name_L.TW;
            Csv_Language.TYPE = Csv_Language.TW;
            Csv_Program.TYPE = Csv_Program.TW;
            Csv_Translation.TYPE = Csv_Translation.TW;
            Csv_Stage.TYPE = Csv_Stage.TW;
            Csv_API.TYPE = Csv_API.TW;
            Csv_TestPlay.TYPE = Csv_TestPlay.TW;
            Csv_Music.TYPE = Csv_Music.TW;
            Csv_BGMList.TYPE = Csv_BGMList.TW;
        }
        else if (MyLanguage == MyCountry.US)
        {
            Csv_Name_R.TYPE = Csv_Name_R.US;
            Csv_Name_L.TYPE = Csv_Name_L.US;
            Csv_Language.TYPE = Csv_Language.US;
            Csv_Program.TYPE = Csv_Program.US;
            Csv_Translation.TYPE = Csv_Translation.US;
            Csv_Stage.TYPE = Csv_Stage.US;
            Csv_API.TYPE = Csv_API.US;
            Csv_TestPlay.TYPE = Csv_TestPlay.US;
            Csv_Music.TYPE = Csv_Music.US;
            Csv_BGMList.TYPE = Csv_BGMList.US;
        }
        else if (MyLanguage == MyCountry.JP)
        {
            Csv_Name_R.TYPE = Csv_Name_R.JP;
            Csv_Name_L.TYPE = Csv_Name_L.JP;
            Csv_Language.TYPE = Csv_Language.JP;
            Csv_Program.TYPE = Csv_Program.JP;
            Csv_Translation.TYPE = Csv_Translation.JP;
            Csv_Stage.TYPE = Csv_Stage.JP;
            Csv_API.TYPE = Csv_API.JP;
            Csv_TestPlay.TYPE = Csv_TestPlay.JP;
            Csv_Music.TYPE = Csv_Music.JP;
            Csv_BGMList.TYPE = Csv_BGMList.JP;
        }
        NextMessage = false;
        ImageNext.enabled = false;
        Text_Name_R.text = Csv_Name_R.TYPE;
        Text_Name_L.text = Csv_Name_L.TYPE;
        Text_Message.text = Csv_Language.TYPE;
        Text_Program.text = Csv_Program.TYPE;
        Text_Translation.text = Csv_Translation.TYPE;
        Text_Stage.text = Csv_Stage.TYPE;
        Text_API.text = Csv_API.TYPE;
        Text_TestPlay.text = Csv_TestPlay.TYPE;
        Text_Music.text = Csv_Music.TYPE;
        Text_BGMList.text = Csv_BGMList.TYPE;
        // Reads the message back from the TextMeshProUGUI just written, then clears it so
        // OnStartWriter can reveal it.
        words = myText.text;
        myText.text = "";
        timer = 0f;
        currentPos = 0;
        isActive = true;
        // In the credit texts, each two-character sequence backslash-n becomes a real line break;
        // the message and name texts are shown exactly as read.
        PTMB_words = Text_Program.text;
        Text_Program.text = PTMB_words.Replace("\\n", "\n");
        PTMB_words = Text_Translation.text;
        Text_Translation.text = PTMB_words.Replace("\\n", "\n");
        PTMB_words = Text_Stage.text;
        Text_Stage.text = PTMB_words.Replace("\\n", "\n");
        PTMB_words = Text_API.text;
        Text_API.text = PTMB_words.Replace("\\n", "\n");
        PTMB_words = Text_TestPlay.text;
        Text_TestPlay.text = PTMB_words.Replace("\\n", "\n");
        PTMB_words = Text_Music.text;
        Text_Music.text = PTMB_words.Replace("\\n", "\n");
        PTMB_words = Text_BGMList.text;
        Text_BGMList.text = PTMB_words.Replace("\\n", "\n");
    }

    /// <summary>
    /// Plays the click from the message box parent's AudioSource only while the prompt icon shows,
    /// but sets NextMessage either way. A press during a timed wait, such as the 6 seconds after
    /// row 14, leaves NextMessage true, so the WaitUntil that follows passes at once.
    /// Dialog_Language_Update clears it again on the next line.
    /// </summary>
    public void Next_Message()
    {
        if (ImageNext.enabled)
        {
            Text_Message.gameObject.transform.parent.gameObject.GetComponent<AudioSource>().Play();
        }
        NextMessage = true;
    }

    /// <summary>
    /// Switches the speaker. Every other active slot gets say_OFF, unless its say layer (layer
    /// index 4) is already in say_OFF, so the trigger is not queued twice. After 0.1 s of real
    /// time, speaker_anim gets say_ON and name_plate is shown.
    /// </summary>
    IEnumerator Say_switch(Animator speaker_anim, GameObject name_plate)
    {
        // Uses the animators cached by _CutScenes_Share_1, which every cutscene coroutine calls
        // before its first Say_switch. A slot takes part only if its GameObject is active, and the
        // speaker is skipped by reference comparison.
        if (Character_Lb.gameObject.activeSelf && speaker_anim != C_Lb_anim)
        {
            if (!C_Lb_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF"))
            {
                C_Lb_anim.SetTrigger("say_OFF");
            }
        }
        if (Character_L.gameObject.activeSelf && speaker_anim != C_L_anim)
        {
            if (!C_L_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF"))
            {
                C_L_anim.SetTrigger("say_OFF");
            }
        }
        if (Character_Rb.gameObject.activeSelf && speaker_anim != C_Rb_anim)
        {
            if (!C_Rb_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF"))
            {
                C_Rb_anim.SetTrigger("say_OFF");
            }
        }
        if (Character_R.gameObject.activeSelf && speaker_anim != C_R_anim)
        {
            if (!C_R_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF"))
            {
                C_R_anim.SetTrigger("say_OFF");
            }
        }
        // Both plates stay hidden during the 0.1 s real-time pause, which is unaffected by
        // Time.timeScale, and name_plate appears together with the speaker's say_ON trigger.
        Name_L.gameObject.SetActive(false);
        Name_R.gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.1f);

        if (!speaker_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_ON"))
        {
            speaker_anim.SetTrigger("say_ON");
        }
        name_plate.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs after the coroutine has set each slot's Character_is. Each UI_Character is told to show
    /// its new character, and only then is its Animator looked up. GetComponentInChildren skips
    /// inactive children, so the animator found belongs to whichever child is active after that
    /// call.
    /// </summary>
    void _CutScenes_Share_1()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        C_Lb_anim = Character_Lb.gameObject.GetComponentInChildren<Animator>();
        Character_L.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        C_L_anim = Character_L.gameObject.GetComponentInChildren<Animator>();
        Character_R.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        C_R_anim = Character_R.gameObject.GetComponentInChildren<Animator>();
        Character_Rb.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        C_Rb_anim = Character_Rb.gameObject.GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Sends go_OUT to each slot holding a character and sends nothing to slots set to None. It
    /// skips any slot whose layer 5 already shows Base Layer._go_OUT, so no trigger is left
    /// pending. It then clears the message, hides both plates and shrinks the box. Callers wait
    /// Sec_a, 1.25 s, before _CutScenes_Share_3 closes the slots.
    /// </summary>
    void _CutScenes_Share_2()
    {
        if (Character_R.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            if (!C_R_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT"))
            {
                C_R_anim.SetTrigger("go_OUT");
            }
        }
        if (Character_L.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            if (!C_L_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT"))
            {
                C_L_anim.SetTrigger("go_OUT");
            }
        }
        if (Character_Rb.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            if (!C_Rb_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT"))
            {
                C_Rb_anim.SetTrigger("go_OUT");
            }
        }
        if (Character_Lb.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            if (!C_Lb_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT"))
            {
                C_Lb_anim.SetTrigger("go_OUT");
            }
        }
        Text_Message.text = "";
        Name_R.gameObject.SetActive(false);
        Name_L.gameObject.SetActive(false);
        anim.SetTrigger("Shrink");
    }

    /// <summary>
    /// Closes all four slots through UI_Character, after the exit animations have had Sec_a to
    /// play.
    /// </summary>
    void _CutScenes_Share_3()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_L.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_Rb.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_Lb.gameObject.GetComponent<UI_Character>().Closed_Character();
    }

    /// <summary>
    /// Opening story for 02_CutScenes. The R and L slots get their characters and the back slots
    /// stay empty. Rows 11 to 26 play first; then a loading step, a UI setup and rows 31 to 42
    /// follow. At the end it sets the Readying status, deactivates this object, sets Skip_Story and
    /// saves. Most steps set a row, call Dialog_Language_Update, enable ImageNext and wait for
    /// NextMessage.
    /// </summary>
    IEnumerator Dialog_02_CutScenes()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();
        yield return new WaitForSecondsRealtime(1.5f);

        anim.SetTrigger("Stretch");
        yield return new WaitForSecondsRealtime(0.5f);

        // Row 2 serves both plates at first; later rows 4 and 3 replace the left and right names.
        Csv_Name_R = csvDataDic[2];
        Csv_Name_L = csvDataDic[2];
        // Say_switch runs as its own coroutine, so the text starts typing at once while the plate
        // appears 0.1 s later.
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[11];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(0.5f);

        // SE_Clips[0] and then [1] play 1.5 s apart on the same source; assigning [1] and calling
        // Play cuts off [0] if it is still playing.
        GetComponent<AudioSource>().clip = SE_Clips[0];
        GetComponent<AudioSource>().Play();
        yield return new WaitForSecondsRealtime(1.5f);

        GetComponent<AudioSource>().clip = SE_Clips[1];
        GetComponent<AudioSource>().Play();
        C_R_anim.SetTrigger("go_IN");
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[12];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[13];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        // Fades the source out while row 14 types at 0.5 s a character. At that speed the 6-second
        // wait covers about 12 characters before the wait for a press begins.
        StartCoroutine(AudioToClos(root_audio));
        secondsPerChar = 0.5f;
        Csv_Language = csvDataDic[14];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(6);
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("jump");
        anim.SetTrigger("Shock");
        // Font size changes with the beat: 80 here, 100 on row 16, and 40 from row 17 for the rest
        // of this scene.
        Text_Message.fontSize = 80;
        secondsPerChar = 0.01f;
        Csv_Language = csvDataDic[15];
        // Volume goes back to 1 because the fade started for row 14 lowered this same source.
        root_audio.volume = 1;
        GetComponent<AudioSource>().clip = SE_Clips[2];
        GetComponent<AudioSource>().Play();
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(1f);
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("trun_L");
        anim.SetTrigger("Slap");
        Text_Message.fontSize = 100;
        Csv_Language = csvDataDic[16];
        GetComponent<AudioSource>().clip = SE_Clips[3];
        GetComponent<AudioSource>().Play();
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(1f);
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("sigh");
        Text_Message.fontSize = 40;
        secondsPerChar = 0.01f;
        Csv_Language = csvDataDic[17];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("normal");
        C_L_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Name_L = csvDataDic[4];
        Csv_Language = csvDataDic[18];
        // Restarts the source from silence with SE_Clips[1]. AudioToShow calls Play on its first
        // frame and rises to about half volume over 128 frames.
        root_audio.volume = 0;
        GetComponent<AudioSource>().clip = SE_Clips[1];
        StartCoroutine(AudioToShow(root_audio));
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[19];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[20];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Name_R = csvDataDic[3];
        Csv_Language = csvDataDic[21];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[22];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[23];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("silence");
        // Fades that half-volume clip: AudioToClos starts at 127 and steps 127, 125, ... 3, then
        // stops at 1, 64 frames in all.
        StartCoroutine(AudioToClos(root_audio));
        Csv_Language = csvDataDic[24];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        // The left character's say state and plate are set directly here, not through Say_switch,
        // so the right slot's animator and plate are not touched.
        C_L_anim.SetTrigger("say_ON");
        Name_L.gameObject.SetActive(true);
        Csv_Language = csvDataDic[25];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("normal");
        C_L_anim.SetTrigger("say_OFF");
        Name_L.gameObject.SetActive(false);
        Csv_Language = csvDataDic[26];
        Dialog_Language_Update();
        // ImageNext stays hidden for row 26, so a press still advances the scene but Next_Message
        // plays no click.
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        // Requests the loading screen, switches with Tab_Scenes and waits until UIManager sets
        // ClosLoading. The source then goes back to full volume for SE_Clips[4].
        UI_M.ShowLoading = true;
        GS_UI.Tab_Scenes();
        yield return new WaitUntil(() => UI_M.ClosLoading);
        root_audio.volume = 1;
        GetComponent<AudioSource>().clip = SE_Clips[4];
        GetComponent<AudioSource>().Play();
        yield return new WaitForSecondsRealtime(1f);

        // The UiObject toggles, the second Tab_Scenes call, the four card flags and the
        // Player_Card_Bool refresh all happen before row 31 is shown.
        UI_M.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UiObject[0].SetActive(true);
        UI_M.UiObject[6].SetActive(true);
        UI_M.UiObject[11].SetActive(true);
        UI_M.UiObject[10].SetActive(false);
        UI_M.UiObject[17].SetActive(true);
        UI_M.UiObject[18].SetActive(false);
        UI_M.GamePaused = false;
        GS_UI.Tab_Scenes();
        GameManager.instance.TopCard[0] = true;
        GameManager.instance.TopCard[1] = true;
        GameManager.instance.DownCard[0] = true;
        GameManager.instance.DownCard[1] = true;
        UI_M.Player_Card_Bool();

        Csv_Language = csvDataDic[31];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[32];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[33];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[34];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[35];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(1f);
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        // Row 36 moves on after 2 seconds without waiting for a press.
        Csv_Language = csvDataDic[36];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(2f);

        anim.SetTrigger("SOTT");
        Csv_Language = csvDataDic[37];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(1f);
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_L_anim.SetTrigger("go_L");
        C_R_anim.SetTrigger("go_R");
        // The top target box shows during row 38, the bottom box during row 39, and neither
        // afterward.
        Target_Box_T.SetActive(true);
        Csv_Language = csvDataDic[38];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Target_Box_T.SetActive(false);
        Target_Box_D.SetActive(true);
        // While row 39 shows, the text box animator is off and the message box is pinned to the
        // top edge at 350 units tall. Afterwards it goes back to the bottom edge at 300 units and
        // the animator is switched on again.
        anim.enabled = false;
        CutScenes_Message.gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 350);
        Csv_Language = csvDataDic[39];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        Target_Box_T.SetActive(false);
        Target_Box_D.SetActive(false);
        CutScenes_Message.gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 300);
        anim.enabled = true;
        // Row 4040 is used with a controller and row 40 otherwise. The line appears in full at
        // once, because OnFinish ends the typing right after Dialog_Language_Update starts it.
        if (UI_M.Player_Use_Controller)
        {
            Csv_Language = csvDataDic[4040];
        }
        else
        {
            Csv_Language = csvDataDic[40];
        }
        Dialog_Language_Update();
        ImageNext.enabled = true;
        isActive = false;
        OnFinish();
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[41];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[42];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        // The exit sequence shared by every scene: exits, Sec_a, close, Sec_b.
        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        // With a controller, focuses the first top card if its object is active, so play begins
        // with a selected element.
        if (UI_M.Player_Use_Controller && UIfocus.Tcard_obj[0].activeSelf)
        {
            UIfocus.focus_Tcard[0].Select();
        }
        UI_M.Game_Status = UIManager.G_Status.Readying;
        UI_M.UiObject[2].SetActive(true);
        UI_M.UiObject[4].SetActive(true);
        yield return new WaitForSecondsRealtime(1);
        // Deactivating this object stops its coroutines at their next yield, and Update stops too.
        // The lines below still run because no yield follows them.
        gameObject.SetActive(false);
        UI_M.UiObject[7].SetActive(true);
        UI_M.WorldCountry[0].transform.GetChild(0).gameObject.SetActive(true);
        // Skip_Story is set and saved only here, so leaving the scene before this point leaves it
        // unset.
        GameManager.instance.Skip_Story = true;
        GameManager.instance.PlayerDataSave();
    }

    /// <summary>
    /// The colour cutscenes share one pattern: set the four slots, call _CutScenes_Share_1, play
    /// SE_Clips[5], stage the opening triggers, stretch the message box, run a fixed list of rows,
    /// exit with _CutScenes_Share_2 and _CutScenes_Share_3, then set progress in GameManager and
    /// save. Red uses rows 1001 to 1014 and name rows 2, 3, 4 and 901.
    /// </summary>
    IEnumerator _CutScenes_Red()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.P01_Red;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;

        _CutScenes_Share_1();

        GetComponent<AudioSource>().clip = SE_Clips[5];
        GetComponent<AudioSource>().Play();

        Csv_Name_L = csvDataDic[3];
        Csv_Name_R = csvDataDic[2];
        // Several triggers are set in the same frame; each stays set until the animator's
        // transitions use it.
        C_Lb_anim.SetTrigger("say_OFF");
        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("go_IN");
        yield return new WaitForSecondsRealtime(1.5f);

        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1001];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("angry");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        // A name row only has to be set before Dialog_Language_Update, which writes the plate
        // texts; Say_switch only shows or hides the plates.
        Csv_Name_R = csvDataDic[901];
        Csv_Language = csvDataDic[1002];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[4];
        C_L_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1003];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[3];
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1004];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[1005];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1006];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        // Rows 4 and 3 take turns on Name_L as the L and Lb slots alternate as speaker; both share
        // the left plate.
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Name_L = csvDataDic[4];
        Csv_Language = csvDataDic[1007];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Name_L = csvDataDic[3];
        // Fades SE_Clips[5] out; the volume is restored to 1 before SE_Clips[6] plays on row 1011.
        StartCoroutine(AudioToClos(root_audio));
        Csv_Language = csvDataDic[1008];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("shock");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1009];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[3];
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1010];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_Lb_anim.SetTrigger("troll");
        root_audio.volume = 1;
        GetComponent<AudioSource>().clip = SE_Clips[6];
        GetComponent<AudioSource>().Play();
        Csv_Language = csvDataDic[1011];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        // Row 1012 types at 0.05 s a character, at most 20 a second, and row 1013 goes back to
        // 0.01.
        secondsPerChar = 0.05f;
        C_R_anim.SetTrigger("silence");
        Csv_Language = csvDataDic[1012];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        secondsPerChar = 0.01f;
        Csv_Language = csvDataDic[1013];
        Dialog_Language_Update();
        // Rows 1013 and 1014 wait without the prompt icon. NextMessage is cleared before row 1014,
        // and Dialog_Language_Update clears it once more.
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        C_Lb_anim.SetTrigger("serious");
        Csv_Language = csvDataDic[1014];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);
        // When Demo_Ver is set, this object is deactivated, which stops the coroutine at its next
        // yield, though none follows. The demo end scene is requested, and TopCard[4], [5],
        // DownCard[3], [4] and UI_Particle_Shot are set. Otherwise the readying scene is
        // requested. Both paths then run the progress lines below.
        if (GameManager.instance.Demo_Ver)
        {
            gameObject.SetActive(false);
            UIManager.UI_instance.gameObject.GetComponent<Game_Scenes>().GoToDemoEndScene();
            GameManager.instance.UI_Particle_Shot = true;
            GameManager.instance.TopCard[4] = true;
            GameManager.instance.TopCard[5] = true;
            GameManager.instance.DownCard[3] = true;
            GameManager.instance.DownCard[4] = true;
        }
        else
        {
            UI_M.GetComponent<Game_Scenes>().GoToReadyingScene();
        }
        // After Red: World_Country[2] is unlocked, its marker shown and marker 1 hidden,
        // Skip_Red[1] set and Check_Cage_P_Room called. The save comes after all of these.
        UI_M.NextCutscenes_show = false;
        GameManager.instance.World_Country[2] = true;
        UIManager.UI_instance.WorldCountry[2].transform.GetChild(0)
            .gameObject.SetActive(true);
        UIManager.UI_instance.WorldCountry[1].transform.GetChild(0).
            gameObject.SetActive(false);
        GameManager.instance.Skip_Red[1] = true;
        UIManager.UI_instance.Check_Cage_P_Room();
        GameManager.instance.PlayerDataSave();
    }
    /// <summary>
    /// Orange uses rows 1101 to 1106 and right name row 903. On exit it unlocks World_Country 3, 4
    /// and 5 together, shows their markers and hides markers 1 and 2.
    /// </summary>
    IEnumerator _CutScenes_Orange()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.P02_Orange;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        GetComponent<AudioSource>().clip = SE_Clips[5];
        GetComponent<AudioSource>().Play();

        Csv_Name_L = csvDataDic[3];
        Csv_Name_R = csvDataDic[903];
        // The L and R animators both get say_OFF before anyone enters. The right character gets
        // serious now, then normal right after its go_IN once the box stretches.
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");

        C_R_anim.SetTrigger("serious");
        yield return new WaitForSecondsRealtime(1.5f);

        anim.SetTrigger("Stretch");
        C_R_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("normal");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1101];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("go_IN");
        Csv_Language = csvDataDic[1102];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        C_R_anim.SetTrigger("serious");
        Csv_Language = csvDataDic[1103];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1104];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_Lb_anim.SetTrigger("smile");
        Csv_Language = csvDataDic[1105];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[4];
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1106];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        UI_M.GetComponent<Game_Scenes>().GoToReadyingScene();
        UI_M.NextCutscenes_show = false;
        GameManager.instance.World_Country[3] = true;
        GameManager.instance.World_Country[4] = true;
        GameManager.instance.World_Country[5] = true;
        UIManager.UI_instance.WorldCountry[5].transform.GetChild(0)
            .gameObject.SetActive(true);
        UIManager.UI_instance.WorldCountry[4].transform.GetChild(0)
            .gameObject.SetActive(true);
        UIManager.UI_instance.WorldCountry[3].transform.GetChild(0)
            .gameObject.SetActive(true);
        UIManager.UI_instance.WorldCountry[2].transform.GetChild(0)
            .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[1].transform.GetChild(0)
            .gameObject.SetActive(false);
        GameManager.instance.Skip_Orange[1] = true;
        UIManager.UI_instance.Check_Cage_P_Room();
        GameManager.instance.PlayerDataSave();
    }
    /// <summary>
    /// Yellow uses rows 1201 to 1207 and right name row 905. The Lb character moves through a chain
    /// of timed triggers, 1.5 s and then three steps of 1 s, before the box opens. On exit it sets
    /// Skip_Yellow[1] and calls Y_G_B_check.
    /// </summary>
    IEnumerator _CutScenes_Yellow()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.P03_Yellow;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        GetComponent<AudioSource>().clip = SE_Clips[5];
        GetComponent<AudioSource>().Play();

        Csv_Name_L = csvDataDic[3];
        Csv_Name_R = csvDataDic[905];
        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("go_IN");
        yield return new WaitForSecondsRealtime(1.5f);
        C_Lb_anim.SetTrigger("go_R");
        yield return new WaitForSecondsRealtime(1f);
        C_Lb_anim.SetTrigger("trun_L");
        yield return new WaitForSecondsRealtime(1f);
        C_Lb_anim.SetTrigger("go_Rb");
        yield return new WaitForSecondsRealtime(1f);

        anim.SetTrigger("Stretch");
        C_Lb_anim.SetTrigger("trun_R");
        Csv_Language = csvDataDic[1201];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_Lb_anim.SetTrigger("troll");
        Csv_Language = csvDataDic[1202];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        // Row 1203 types at 0.05 s a character and row 1204 goes back to 0.01.
        secondsPerChar = 0.05f;
        C_R_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("silence");
        Csv_Language = csvDataDic[1203];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        secondsPerChar = 0.01f;
        C_R_anim.SetTrigger("Body_Shy");
        C_R_anim.SetTrigger("normal");
        Csv_Language = csvDataDic[1204];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1205];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_Lb_anim.SetTrigger("smile");
        C_R_anim.SetTrigger("silence");
        Csv_Language = csvDataDic[1206];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[4];
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        C_L_anim.SetTrigger("go_IN");
        Csv_Language = csvDataDic[1207];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        UI_M.GetComponent<Game_Scenes>().GoToReadyingScene();
        UI_M.NextCutscenes_show = false;
        GameManager.instance.Skip_Yellow[1] = true;
        UIManager.UI_instance.Check_Cage_P_Room();
        // Skip_Yellow[1] is set before Y_G_B_check, so this scene already counts toward the three
        // the check needs.
        Y_G_B_check();
        GameManager.instance.PlayerDataSave();
    }
    /// <summary>
    /// Green uses rows 1301 to 1307 and right name row 907. The right character gets five triggers
    /// at once before the box opens. Before row 1304 it jumps, and 0.25 s later it goes to the Lb
    /// position and turns while the L character enters.
    /// </summary>
    IEnumerator _CutScenes_Green()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.P04_Green;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        GetComponent<AudioSource>().clip = SE_Clips[5];
        GetComponent<AudioSource>().Play();

        Csv_Name_L = csvDataDic[3];
        Csv_Name_R = csvDataDic[907];

        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("angry");
        C_R_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("trun_R");
        C_R_anim.SetTrigger("go_L");

        yield return new WaitForSecondsRealtime(1.5f);

        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1301];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("go_IN");

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1302];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[1303];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("jump");
        yield return new WaitForSecondsRealtime(0.25f);

        C_R_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("trun_L");

        C_L_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1304];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1305];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("silence");

        Csv_Name_L = csvDataDic[4];
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1306];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[3];
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1307];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        UI_M.GetComponent<Game_Scenes>().GoToReadyingScene();
        UI_M.NextCutscenes_show = false;
        GameManager.instance.Skip_Green[1] = true;
        UIManager.UI_instance.Check_Cage_P_Room();
        Y_G_B_check();
        GameManager.instance.PlayerDataSave();
    }
    /// <summary>
    /// Blue uses rows 1401 to 1404 and right name row 909. Like Yellow and Green, it ends by
    /// setting Skip_Blue[1] and calling Y_G_B_check.
    /// </summary>
    IEnumerator _CutScenes_Blue()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.P05_Blue;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        GetComponent<AudioSource>().clip = SE_Clips[5];
        GetComponent<AudioSource>().Play();

        Csv_Name_L = csvDataDic[3];
        Csv_Name_R = csvDataDic[909];

        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("serious");
        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("say_OFF");

        yield return new WaitForSecondsRealtime(1.5f);

        anim.SetTrigger("Stretch");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1401];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("silence");
        C_L_anim.SetTrigger("go_IN");
        C_Lb_anim.SetTrigger("go_IN");

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1402];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[1403];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[4];
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1404];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        UI_M.GetComponent<Game_Scenes>().GoToReadyingScene();
        UI_M.NextCutscenes_show = false;
        GameManager.instance.Skip_Blue[1] = true;
        UIManager.UI_instance.Check_Cage_P_Room();
        Y_G_B_check();
        GameManager.instance.PlayerDataSave();
    }
    /// <summary>
    /// Unlocks World_Country[6] only when Yellow, Green and Blue have all been finished, in any
    /// order, then shows marker 6 and hides markers 1 to 5. Example: after Yellow and Green only,
    /// Skip_Blue[1] is false and nothing changes; finishing Blue next passes the check. GM is the
    /// GameManager cached in Start.
    /// </summary>
    void Y_G_B_check()
    {
        if (GM.Skip_Yellow[1] && GM.Skip_Green[1] && GM.Skip_Blue[1])
        {
            GameManager.instance.World_Country[6] = true;
            UIManager.UI_instance.WorldCountry[6].transform.GetChild(0)
            .gameObject.SetActive(true);
            UIManager.UI_instance.WorldCountry[5].transform.GetChild(0)
            .gameObject.SetActive(false);
            UIManager.UI_instance.WorldCountry[4].transform.GetChild(0)
            .gameObject.SetActive(false);
            UIManager.UI_instance.WorldCountry[3].transform.GetChild(0)
            .gameObject.SetActive(false);
            UIManager.UI_instance.WorldCountry[2].transform.GetChild(0)
            .gameObject.SetActive(false);
            UIManager.UI_instance.WorldCountry[1].transform.GetChild(0)
            .gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Indigo uses rows 1501 to 1506 and right name row 911. On exit it unlocks World_Country[7],
    /// shows marker 7 and hides markers 1 to 6.
    /// </summary>
    IEnumerator _CutScenes_Indigo()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.P06_Indigo;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        GetComponent<AudioSource>().clip = SE_Clips[5];
        GetComponent<AudioSource>().Play();

        // The left name starts on row 4 here, while the other colour scenes start on row 3; it
        // switches to row 3 from row 1503.
        Csv_Name_L = csvDataDic[4];
        Csv_Name_R = csvDataDic[911];

        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("normal");
        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("say_OFF");
        yield return new WaitForSecondsRealtime(1.5f);

        C_R_anim.SetTrigger("go_IN");
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1501];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        C_L_anim.SetTrigger("go_IN");
        C_Lb_anim.SetTrigger("go_IN");
        Csv_Language = csvDataDic[1502];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[3];
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1503];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        C_R_anim.SetTrigger("silence");
        Csv_Language = csvDataDic[1504];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[3];
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1505];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[1506];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        UI_M.GetComponent<Game_Scenes>().GoToReadyingScene();
        UI_M.NextCutscenes_show = false;
        GameManager.instance.World_Country[7] = true;
        UIManager.UI_instance.WorldCountry[7].transform.GetChild(0)
        .gameObject.SetActive(true);
        UIManager.UI_instance.WorldCountry[6].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[5].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[4].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[3].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[2].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[1].transform.GetChild(0)
        .gameObject.SetActive(false);
        GameManager.instance.Skip_Indigo[1] = true;
        UIManager.UI_instance.Check_Cage_P_Room();
        GameManager.instance.PlayerDataSave();
    }
    /// <summary>
    /// Violet uses rows 1601 to 1606 and right name row 913. It sets no World_Country flag; it
    /// hides markers 1 to 7, sets Skip_Violet[1], saves, and then calls GoTo_EndCutscenes instead
    /// of GoToReadyingScene.
    /// </summary>
    IEnumerator _CutScenes_Violet()
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.P07_Violet;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        GetComponent<AudioSource>().clip = SE_Clips[5];
        GetComponent<AudioSource>().Play();

        Csv_Name_L = csvDataDic[3];
        Csv_Name_R = csvDataDic[913];

        C_R_anim.SetTrigger("serious");
        C_R_anim.SetTrigger("say_OFF");
        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("say_OFF");
        yield return new WaitForSecondsRealtime(1.5f);

        C_R_anim.SetTrigger("go_IN");
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1601];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_L_anim.SetTrigger("go_IN");
        C_Lb_anim.SetTrigger("go_IN");

        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1602];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Language = csvDataDic[1603];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_Lb_anim.SetTrigger("troll");

        Csv_Language = csvDataDic[1604];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        Csv_Name_L = csvDataDic[4];
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1605];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage);

        C_R_anim.SetTrigger("Body_Shy");
        C_R_anim.SetTrigger("silence");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1606];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage);

        NextMessage = false;
        ImageNext.enabled = false;
        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        UI_M.NextCutscenes_show = false;
        UIManager.UI_instance.WorldCountry[7].transform.GetChild(0)
       .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[6].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[5].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[4].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[3].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[2].transform.GetChild(0)
        .gameObject.SetActive(false);
        UIManager.UI_instance.WorldCountry[1].transform.GetChild(0)
        .gameObject.SetActive(false);
        // The save is made before the scene change is requested.
        GameManager.instance.Skip_Violet[1] = true;
        UIManager.UI_instance.Check_Cage_P_Room();
        GameManager.instance.PlayerDataSave();
        UI_M.GetComponent<Game_Scenes>().GoTo_EndCutscenes();
    }
    /// <summary>
    /// Ending for 05_Ending. It shows UiObject 0, 1 and 6 and puts a character only in the R slot.
    /// Rows 2001 and 2002 play on 2.5-second timers with no press, and the credits come from rows
    /// 2003 to 2009. It then starts the slide in Update, waits for the music to end, plays the card
    /// effect, saves Get_Ending and returns to the title after 6 s.
    /// </summary>
    IEnumerator _Ending()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UIManager.UI_instance.UiObject[0].SetActive(true);
        UIManager.UI_instance.UiObject[1].SetActive(true);
        UIManager.UI_instance.UiObject[6].SetActive(true);
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.SyouMei;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is
            = UI_Character.Character_NO.None;
        _CutScenes_Share_1();
        // Character_is was set to SyouMei a few lines above, so this wait ends on its first check
        // unless that value has changed in between.
        yield return new WaitUntil(()
            => Character_R.gameObject.GetComponent<UI_Character>().Character_is
            == UI_Character.Character_NO.SyouMei); 
        // Plays the clip already assigned to the first AudioSource; the WaitWhile below checks
        // this same source as root_audio.
        GetComponent<AudioSource>().Play();
        yield return new WaitForSecondsRealtime(1.5f);

        Csv_Name_R = csvDataDic[3];
        Csv_Name_L = csvDataDic[2];
        // Each credit field now points at its own row. They show at the next
        // Dialog_Language_Update, which also turns their escaped line breaks into real ones.
        Csv_Program = csvDataDic[2003];
        Csv_Translation = csvDataDic[2004];
        Csv_Stage = csvDataDic[2005];
        Csv_API = csvDataDic[2006];
        Csv_TestPlay = csvDataDic[2007];
        Csv_Music = csvDataDic[2008];
        Csv_BGMList = csvDataDic[2009];
        C_R_anim.SetTrigger("trun_L");
        C_R_anim.SetTrigger("go_IN");
        yield return new WaitForSecondsRealtime(2.5f);

        // The right plate is shown directly rather than through Say_switch.
        Name_R.gameObject.SetActive(true);
        anim.SetTrigger("Stretch");
        Csv_Language = csvDataDic[2001];
        Dialog_Language_Update();
        // The ending lines move on 2.5-second timers only; NextMessage is not checked in this
        // scene.
        yield return new WaitForSecondsRealtime(2.5f);

        Csv_Language = csvDataDic[2002];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(2.5f);

        _CutScenes_Share_2();
        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3();
        yield return new WaitForSecondsRealtime(Sec_b);

        // End_Set_1 starts the panel slide in Update and End_Set_2 the thanks list 3 seconds
        // later. Both keep moving until they reach their limits, independent of the waits here.
        End_Set_1 = true;
        yield return new WaitForSecondsRealtime(3f);
        End_Set_2 = true;
        // If root_audio is set to loop, isPlaying stays true and this wait does not end.
        yield return new WaitWhile(() => root_audio.isPlaying);

        yield return new WaitForSecondsRealtime(2f);
        UIManager.UI_instance.AddCardFX.Play();
        UIManager.UI_instance.AddCardFX.gameObject.transform.GetComponent<AudioSource>().Play();
        yield return new WaitForSecondsRealtime(1f);

        // Colour (1, 1, 1, 1) makes the sprite fully opaque with no tint. Get_Ending is saved
        // before the 6-second wait and the move to the title scene.
        End_Sprite_Full_Black.color = new Color(1, 1, 1, 1);
        GameManager.instance.Get_Ending = true;
        GameManager.instance.PlayerDataSave();
        yield return new WaitForSecondsRealtime(6);
        UI_M.GetComponent<Game_Scenes>().GoToGameTitleScene();
    }
}
