/*
 * Drives the game's localized interface text and its scripted dialogue cutscenes. Start reads a
 * pipe-separated table from StreamingAssets into CSVdata rows keyed by ID, chooses the display
 * language from the saved setting or from the OS language, and fills the static labels. Each
 * public Message_ method adjusts UI state, activates UiObject[15] and starts a coroutine. That
 * coroutine places characters in four slots (R, L, Rb, Lb) and shows lines one at a time, waiting
 * on NextMessage, which UI_Next_Message sets and Dialog_Language_Update clears. Each line is
 * produced by pointing Csv_Language and the two name rows at dictionary entries and copying the
 * column for MyLanguage into their TYPE. Scenes close through _CutScenes_Share_2 and then
 * _CutScenes_Share_3, set skip flags on GameManager and save; the cage scenes also award
 * experience through the GoodVibes_ counters and Message_Obj_Down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; // Event System
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using System.IO; 
public class Language_UI : MonoBehaviour
{
    // ---------------------------------
    private GameManager GM;
    private UIManager UI_M;
    private UI_focus UIfocus;

    /// <summary>
    /// Reward panel driven by Message_Obj_Down, which hides its child 0, shows its child 1, moves
    /// it to the local origin and selects its Button.
    /// </summary>
    public GameObject Message_Obj;
    /// <summary>
    /// Moved to the local origin by Message_Obj_Down together with Message_Obj.
    /// </summary>
    public GameObject Mask_Obj;
    Button Message_Obj_button;
    /// <summary>
    /// Full-screen flash Animator; its Image is recolored for each use: dark red in Dialog_Lose,
    /// green in Message_Obj_Down, and the caller's color in Show_Flash_FX.
    /// </summary>
    public Animator Flash_FX;
    Image Flash_FX_image;

    /// <summary>
    /// Every table row keyed by its parsed ID. All text lookups index this directly, so an ID
    /// absent from the file throws KeyNotFoundException at the step that needs it. The entries are
    /// shared objects, so writing TYPE through Csv_Language changes the stored row itself.
    /// </summary>
    private Dictionary<int, CSVdata> csvDataDic = new Dictionary<int, CSVdata>();

    // --------------------------------
    public enum MyCountry { Unknown = 0, US = 1, TW = 2, JP = 3 };
    /// <summary>
    /// Chosen by Language_TAB; Language_Update and Dialog_Language_Update read it to pick the US,
    /// TW or JP column. With Unknown, neither method assigns TYPE, so TYPE keeps its previous
    /// value.
    /// </summary>
    public MyCountry MyLanguage;

    /// <summary>
    /// Inspector-assigned label groups that UI_AllText fills by fixed index. _03_LvUp[3] holds the
    /// rank text or the reward text, and _03_LvUp[4] and [5] serve as the level-cap indicator set
    /// by the GoodVibes_ methods and read by Message_Obj_Down.
    /// </summary>
    public UnityEngine.UI.Text[] _01_Title;
    public UnityEngine.UI.Text[] _02_Option;
    public UnityEngine.UI.Text[] _03_Toggle;
    public UnityEngine.UI.Text[] _03_LvUp;
    public UnityEngine.UI.Text[] _03_Stage;
    public UnityEngine.UI.Text[] _04_WIN;
    public UnityEngine.UI.Text[] _05_LOSE;
    public UnityEngine.UI.Text[] _06_Pause;
    public UnityEngine.UI.Text[] _07_Loading;
    public UnityEngine.UI.Text[] _08_Playing;

    /// <summary>
    /// The rows currently on screen, for the message text and the right and left name plates. Start
    /// points all three at entry 0, and each cutscene repoints them before calling
    /// Dialog_Language_Update.
    /// </summary>
    private CSVdata Csv_Language;
    private CSVdata Csv_Name_R;
    private CSVdata Csv_Name_L;

    /// <summary>
    /// Receives the randomly chosen loading tip in UI_AllText.
    /// </summary>
    public TextMeshProUGUI Loading_Tips;
    public TextMeshProUGUI Text_Message;
    public UnityEngine.UI.Text Text_Name_R;
    public UnityEngine.UI.Text Text_Name_L;
    // ---------------------------------

    public GameObject Character_Rb, Character_R, Character_Lb, Character_L;

    /// <summary>
    /// Name plates; Say_switch hides both of them and then shows the current speaker's plate.
    /// </summary>
    public Image Name_R;
    public Image Name_L;
    /// <summary>
    /// Advance prompt. While it is enabled, UI_Next_Message plays the message box's click sound.
    /// Its sprite follows Player_Use_Controller, swapping between Image_Xbox and Image_Pc.
    /// </summary>
    public Image ImageNext;
    public Sprite Image_Pc, Image_Xbox;

    /// <summary>
    /// Language toggles indexed as Language_TAB uses them: 0 for US, 1 for TW and 2 for JP.
    /// </summary>
    public GameObject[] CountryBall;

    /// <summary>
    /// Handshake flag for dialogue pacing. UI_Next_Message sets it, the coroutines wait on it with
    /// WaitUntil, and Dialog_Language_Update clears it each time a new line is shown.
    /// </summary>
    public bool NextMessage;

    /// <summary>
    /// Scratch string used when converting literal "\n" sequences from the table into real line
    /// breaks.
    /// </summary>
    private string words;
    /// <summary>
    /// Animator on the message box's parent object; the cutscenes fire its Stretch, Shrink and
    /// Shock triggers to open, close and shake the box.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// Slot Animators, reassigned by _CutScenes_Share_1 each time a scene opens. Until the first
    /// scene has run they are null.
    /// </summary>
    private Animator C_R_anim;
    private Animator C_L_anim;
    private Animator C_Rb_anim;
    private Animator C_Lb_anim;

    /// <summary>
    /// Taken from UIManager's stage_music object; Dialog_Show_4 and Share_02 call Music_Update on
    /// its UI_music after a scene.
    /// </summary>
    private AudioSource root_audio;
    public AudioClip[] SE_Clips;

    // 等待時間
    private float Sec_a = 1.25f;
    /// <summary>
    /// Sec_a (1.25 s) separates the exit animations in _CutScenes_Share_2 from _CutScenes_Share_3;
    /// Sec_b (0.1 s) is the short gap before flags are written and saved.
    /// </summary>
    private float Sec_b = 0.1f;

    // 隨機 EXP
    private int Random_GetEXP;

    /// <summary>
    /// Base experience for the next Message_Obj_Down. A GoodVibes_ reply overwrites it with
    /// Random_GetEXP, so the default of 100 applies only if the reward runs before any reply has
    /// been given.
    /// </summary>
    private int EXP_i = 100;

    // -------------------------------------------------
    private CameraFollow M_Camera;
    /// <summary>
    /// Table ID of the loading tip: 71 to 89, or 8687 and 8889 for controller players.
    /// </summary>
    private int TipsChance;

    /// <summary>
    /// Reads a '|'-separated text file whose first line is the header. It returns one inner
    /// dictionary per data row, keyed by that row's first field, which maps each header name to
    /// that row's field. An empty file throws on lines[0], and a file holding only a header returns
    /// an empty dictionary.
    /// </summary>
    public static Dictionary<string, Dictionary<string, string>> LoadCsvFile(string filePath)
    {
        var dataDictionary = new Dictionary<string, Dictionary<string, string>>();

        // ファイルを読み込む
        var lines = File.ReadAllLines(filePath);

        // 1行目がヘッダーなのでこれを取得する
        var headers = lines[0].Split('|');

        // 2行目以降のデータを格納する
        for (int i = 1; i < lines.Length; i++)
        {
            // Split keeps empty fields, so "5||x" gives three fields. A row must not have more
            // fields than the header, or headers[j] throws IndexOutOfRangeException; a shorter row
            // simply lacks the trailing keys.
            var fields = lines[i].Split('|');
            // 1列目はLabelとして使う
            var label = fields[0];

            // A later row with the same first field replaces the earlier one.
            dataDictionary[label] = new Dictionary<string, string>();

            // With the header "ID|US" and the row "7|Hi", this loop stores
            // dataDictionary["7"]["ID"] = "7" and dataDictionary["7"]["US"] = "Hi"; the label
            // column is stored again under its own header.
            for (int j = 0; j < fields.Length; j++)
            {
                // Headerとfieldの組み合わせで1行分のデータ
                dataDictionary[label][headers[j]] = fields[j];
            }
        }

        return dataDictionary; // センテンスの入ったディクショナリをreturn
    }

    // Start is called before the first frame update
    void Start()
    {
        // Caches the managers and components and blanks the dialogue widgets, then builds
        // csvDataDic. Language selection and label filling come last because both read the table.
        GM = GameManager.instance; // access to GameManager
        UI_M = UIManager.UI_instance; // access to UIManager
        UIfocus = GetComponent<UI_focus>();

        // The flash Image lives on the same object as the Flash_FX Animator; the other methods
        // recolor it and switch it on directly.
        Flash_FX_image = Flash_FX.transform.gameObject.GetComponent<Image>();

        Message_Obj_button = Message_Obj.GetComponent<Button>();
        M_Camera = GameObject.FindWithTag("MainCamera").GetComponent<CameraFollow>(); // Camera
        // The stage music object is looked up through the singleton, so UIManager must be
        // initialized before this Start runs.
        root_audio = UIManager.UI_instance.stage_music.gameObject.GetComponent<AudioSource>();

        // The message box Animator sits on the parent of the TMP text, not on the text object
        // itself.
        anim = Text_Message.gameObject.transform.parent.gameObject.GetComponent<Animator>();
        Text_Message.text = "";
        Text_Name_R.text = "";
        Text_Name_L.text = "";
        // The prompt stays hidden so that no click sound plays until a line is actually waiting
        // for input.
        ImageNext.enabled = false;
        Name_R.gameObject.SetActive(false);
        Name_L.gameObject.SetActive(false);

        // Random.Range with int arguments excludes its maximum, so this yields 500 to 999;
        // GoodVibes_ replaces the value before it is used.
        Random_GetEXP = UnityEngine.Random.Range(500, 1000);

        // Picks the prompt icon for the current input device; Language_Update repeats this check
        // so a device change shows up on the next line.
        if (UI_M.Player_Use_Controller == true)
        {
            ImageNext.sprite = Image_Xbox;
        }
        else
        {
            ImageNext.sprite = Image_Pc;
        }

        // File.ReadAllLines needs the file on disk at this path and throws if it is missing.
        var csvTable = LoadCsvFile(Application.streamingAssetsPath + "/UI_MultiLingual.csv");

        foreach (var label in csvTable.Keys)
        {
            var columns = csvTable[label];
            // Every public property of CSVdata must have a column whose header matches its name
            // exactly; otherwise columns[propInfo.Name] throws KeyNotFoundException.
            // Convert.ChangeType turns each string into the property's type, so an ID field of
            // "101" becomes the int 101, and a non-numeric ID throws FormatException.
            var propInfoAry = typeof(CSVdata).GetProperties();

            var csvData = new CSVdata();

            foreach (var propInfo in propInfoAry)
            {
                // 型変換してセット
                propInfo.SetValue(
                    csvData,
                    Convert.ChangeType(columns[propInfo.Name], propInfo.PropertyType),
                    null
                );
            }

            // Keyed by the parsed ID rather than by the string label. When two rows parse to the
            // same ID, the later one wins.
            this.csvDataDic[csvData.ID] = csvData;
        }

        // Entry 0 is the starting row for all three slots; the cutscenes also load it to blank the
        // message box between lines.
        Csv_Name_R = csvDataDic[0];
        Csv_Name_L = csvDataDic[0];
        Csv_Language = csvDataDic[0];

        // Language_TAB has to run first because UI_AllText reads MyLanguage through
        // Language_Update.
        Language_TAB();
        UI_AllText();

    }

    /// <summary>
    /// Settles MyLanguage and ticks the matching CountryBall toggle. When the save file exists, the
    /// stored Player_Language decides the language: 1, 2 and 3 give US, TW and JP, and 0 gives US.
    /// When it does not exist, the OS language decides, and the result is written back and saved.
    /// </summary>
    public void Language_TAB()
    {
        if (File.Exists(Application.persistentDataPath + "/player_data.txt") == true)
        {
            // A nonzero value other than 1, 2 or 3 matches none of the branches below, so
            // MyLanguage keeps its Inspector value and no toggle changes.
            if (GameManager.instance.Player_Language != 0) // 有設定值
            {

                if (GameManager.instance.Player_Language == 3) // 日文
                {
                    MyLanguage = MyCountry.JP;
                    CountryBall[2].GetComponent<Toggle>().isOn = true;
                    return;
                }

                if (GameManager.instance.Player_Language == 2)
                {
                    MyLanguage = MyCountry.TW;
                    CountryBall[1].GetComponent<Toggle>().isOn = true;
                    return;
                }

                if (GameManager.instance.Player_Language == 1)
                {
                    MyLanguage = MyCountry.US;
                    CountryBall[0].GetComponent<Toggle>().isOn = true;
                    return;
                }

            }
            else
            {
                // A stored 0 selects US on screen, but Player_Language stays 0 and nothing is
                // saved.
                MyLanguage = MyCountry.US;
                CountryBall[0].GetComponent<Toggle>().isOn = true;
                return;
            }
        }
        else if (File.Exists(Application.persistentDataPath + "/player_data.txt") == false) // 此遊戲檔不存在
        {
            // First run. Japanese and Traditional Chinese get their own columns; every other OS
            // language, Simplified Chinese included, falls back to US. The chosen code is stored
            // in Player_Language before the save.
            if (Application.systemLanguage == SystemLanguage.Japanese) // 語系為日文
            {
                MyLanguage = MyCountry.JP;
                CountryBall[2].GetComponent<Toggle>().isOn = true;
                GameManager.instance.Player_Language = 3;
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) // 語系為繁體中文
            {
                MyLanguage = MyCountry.TW;
                CountryBall[1].GetComponent<Toggle>().isOn = true;
                GameManager.instance.Player_Language = 2;
            }
            else if (Application.systemLanguage == SystemLanguage.English) // 語系為英文
            {
                MyLanguage = MyCountry.US;
                CountryBall[0].GetComponent<Toggle>().isOn = true;
                GameManager.instance.Player_Language = 1;
            }
            else
            {
                MyLanguage = MyCountry.US;
                CountryBall[0].GetComponent<Toggle>().isOn = true;
                GameManager.instance.Player_Language = 1;
            }
            // Persists the chosen code, so on later runs the file-exists branch applies.
            GameManager.instance.PlayerDataSave();
        }

    }

    /// <summary>
    /// Advance input handler. The click sound plays only while the prompt is visible, but the flag
    /// is set on every press. The final line of a scene has no prompt, so a press there closes the
    /// scene silently. A press made before a line appears is discarded, because
    /// Dialog_Language_Update clears the flag.
    /// </summary>
    public void UI_Next_Message()
    {
        if (ImageNext.enabled == true)
        {
            Text_Message.gameObject.transform.parent.gameObject.GetComponent<AudioSource>().Play();
        }
        NextMessage = true;
    }

    /// <summary>
    /// Tutorial scene, played without any skip check. It is started by name so that
    /// All_Coroutine_Stop can halt it.
    /// </summary>
    public void Message_Exercise() // 操作1: 進入健身房
    {
        UIManager.UI_instance.UiObject[15].SetActive(true);
        StartCoroutine("Dialog_Show_1");
    }

    /// <summary>
    /// Level-cap scene, played only until Skip_LvUp is saved. Unlike the card scenes, it does not
    /// switch Game_Status to Cutscenes before starting.
    /// </summary>
    public void Message_LvUp() // 最大等級 + 1
    {
        if (GameManager.instance.Skip_LvUp == false)
        {
            UIManager.UI_instance.UiObject[15].SetActive(true);
            StartCoroutine(Dialog_Show_2());
        }
    }

    /// <summary>
    /// Card-reward scene. Game_Status is set to Cutscenes and UI_Status is called before
    /// UiObject[15] is shown; the other skip-gated scenes below follow the same pattern.
    /// </summary>
    public void Message_Add_T_Card() // 操作3: 獲得神秘卡
    {
        if (GameManager.instance.Skip_T_CardAdd == false)
        {
            UI_M.Game_Status = UIManager.G_Status.Cutscenes;
            UI_M.UI_Status();
            UIManager.UI_instance.UiObject[15].SetActive(true);
            StartCoroutine(Dialog_Show_3());
        }
    }

    /// <summary>
    /// Gated by Skip_D_CardAdd. Dialog_Show_3 can also start the same coroutine directly, bypassing
    /// this method.
    /// </summary>
    public void Message_Add_D_Card() // 操作4: 獲得招財卡
    {
        if (GameManager.instance.Skip_D_CardAdd == false)
        {
            UI_M.Game_Status = UIManager.G_Status.Cutscenes;
            UI_M.UI_Status();
            UIManager.UI_instance.UiObject[15].SetActive(true);
            StartCoroutine(Dialog_Show_4());
        }
    }

    /// <summary>
    /// Gated by Skip_New_CardAdd. Dialog_Show_4 can also chain into the same coroutine directly.
    /// </summary>
    public void Message_Add_New_Card() // 操作5: 獲得新卡片
    {
        if (GameManager.instance.Skip_New_CardAdd == false)
        {
            UI_M.Game_Status = UIManager.G_Status.Cutscenes;
            UI_M.UI_Status();
            UIManager.UI_instance.UiObject[15].SetActive(true);
            StartCoroutine(Dialog_Show_5());
        }
    }

    /// <summary>
    /// Plays once, until Dialog_Cage sets and saves Skip_Cage.
    /// </summary>
    public void Message_Dialog_Cage()
    {
        if (GameManager.instance.Skip_Cage == false)
        {
            UI_M.Game_Status = UIManager.G_Status.Cutscenes;
            UI_M.UI_Status();
            UIManager.UI_instance.UiObject[15].SetActive(true);
            StartCoroutine(Dialog_Cage());
        }
    }

    /// <summary>
    /// Plays once, until Dialog_Secret_Room sets and saves Skip_Secret_Room.
    /// </summary>
    public void Message_Secret_Room()
    {
        if (GameManager.instance.Skip_Secret_Room == false)
        {
            UI_M.Game_Status = UIManager.G_Status.Cutscenes;
            UI_M.UI_Status();
            UIManager.UI_instance.UiObject[15].SetActive(true);
            StartCoroutine(Dialog_Secret_Room());
        }
    }

    /// <summary>
    /// Starts the intro scene for the current world, but only if index 0 of that world's skip array
    /// is still false. Each coroutine is started by name so that All_Coroutine_Stop can halt it.
    /// For a world value other than these seven, nothing starts.
    /// </summary>
    public void Message_stage_07()
    {
        if (UI_M.WhatWorld == UIManager.StageWorld.Red)
        {
            if (GameManager.instance.Skip_Red[0] == false)
            {
                UIManager.UI_instance.UiObject[15].SetActive(true);
                StartCoroutine("Dialog_Show_Red_07");
            }
        }

        if (UI_M.WhatWorld == UIManager.StageWorld.Orange)
        {
            if (GameManager.instance.Skip_Orange[0] == false)
            {
                UIManager.UI_instance.UiObject[15].SetActive(true);
                StartCoroutine("Dialog_Show_Orange_07");
            }
        }

        if (UI_M.WhatWorld == UIManager.StageWorld.Yellow)
        {
            if (GameManager.instance.Skip_Yellow[0] == false)
            {
                UIManager.UI_instance.UiObject[15].SetActive(true);
                StartCoroutine("Dialog_Show_Yellow_07");
            }
        }

        if (UI_M.WhatWorld == UIManager.StageWorld.Green)
        {
            if (GameManager.instance.Skip_Green[0] == false)
            {
                UIManager.UI_instance.UiObject[15].SetActive(true);
                StartCoroutine("Dialog_Show_Green_07");
            }
        }

        if (UI_M.WhatWorld == UIManager.StageWorld.Blue)
        {
            if (GameManager.instance.Skip_Blue[0] == false)
            {
                UIManager.UI_instance.UiObject[15].SetActive(true);
                StartCoroutine("Dialog_Show_Blue_07");
            }
        }

        if (UI_M.WhatWorld == UIManager.StageWorld.Indigo)
        {
            if (GameManager.instance.Skip_Indigo[0] == false)
            {
                UIManager.UI_instance.UiObject[15].SetActive(true);
                StartCoroutine("Dialog_Show_Indigo_07");
            }
        }

        if (UI_M.WhatWorld == UIManager.StageWorld.Violet)
        {
            if (GameManager.instance.Skip_Violet[0] == false)
            {
                UIManager.UI_instance.UiObject[15].SetActive(true);
                StartCoroutine("Dialog_Show_Violet_07");
            }
        }
    }

    /// <summary>
    /// Death scene. It is started by name, and its first step stops the other scenes started by
    /// name.
    /// </summary>
    public void Message_Player_Lose() // 玩家死亡
    {
        UIManager.UI_instance.UiObject[15].SetActive(true);
        StartCoroutine("Dialog_Lose");
    }

    // -----------------------------------------------------------------------

    public void Show_Flash_FX(float delay, Color32 color)
    {
        // The fade runs as a separate coroutine, so the caller continues at once; the cage scenes
        // call this with a 0.01 s delay.
        StartCoroutine(Dialog_Flash_FX(delay, color));
    }

    /// <summary>
    /// Demo ending scene, which returns to the title scene when it finishes.
    /// </summary>
    public void Message_Demo_End() // 演示遊戲結束
    {
        UIManager.UI_instance.UiObject[15].SetActive(true);
        StartCoroutine(Dialog_Demo_End());
    }
    // --------------------------------------

    IEnumerator Say_switch(Animator speaker_anim, GameObject name_plate)
    {
        // These comparisons skip the speaker itself. Turning it off here would race the say_ON
        // trigger set below.
        if (Character_Lb.gameObject.activeSelf == true && speaker_anim != C_Lb_anim)
        {
            // Layer 4 is the say layer. Checking the current state first avoids setting a say_OFF
            // trigger on an animator that is already off; a trigger left unconsumed would stay
            // pending and fire at a later transition.
            if (C_Lb_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF") == false)
            {
                C_Lb_anim.SetTrigger("say_OFF");
            }
        }

        if (Character_L.gameObject.activeSelf == true && speaker_anim != C_L_anim)
        {
            if (C_L_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF") == false)
            {
                C_L_anim.SetTrigger("say_OFF");
            }
        }

        if (Character_Rb.gameObject.activeSelf == true && speaker_anim != C_Rb_anim)
        {
            if (C_Rb_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF") == false)
            {
                C_Rb_anim.SetTrigger("say_OFF");
            }
        }

        if (Character_R.gameObject.activeSelf == true && speaker_anim != C_R_anim)
        {
            if (C_R_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_OFF") == false)
            {
                C_R_anim.SetTrigger("say_OFF");
            }
        }

        // Both plates go dark during the switch, so there is never a frame with two speakers
        // labeled.
        Name_L.gameObject.SetActive(false);
        Name_R.gameObject.SetActive(false);
        // Real-time waits, used throughout this class, keep counting regardless of Time.timeScale.
        yield return new WaitForSecondsRealtime(0.1f);
        // say_ON is only set when the speaker is not already in that state, for the same
        // pending-trigger reason as the off checks above.
        if (speaker_anim.GetCurrentAnimatorStateInfo(4).IsName("Say Layer.say_ON") == false)
        {
            speaker_anim.SetTrigger("say_ON");
        }
        name_plate.gameObject.SetActive(true);
    }

    /// <summary>
    /// Copies the current language's column into Csv_Language.TYPE and refreshes the prompt icon.
    /// The static labels in UI_AllText and the reward text in Message_Obj_Down use this method; the
    /// dialogue lines go through Dialog_Language_Update.
    /// </summary>
    private void Language_Update()
    {
        if (MyLanguage == MyCountry.JP) // 日文
        {
            Csv_Language.TYPE = Csv_Language.JP;
        }
        else if (MyLanguage == MyCountry.TW) // 繁體中文
        {
            Csv_Language.TYPE = Csv_Language.TW;
        }
        else if (MyLanguage == MyCountry.US) // 英文
        {
            Csv_Language.TYPE = Csv_Language.US;
        }

        // Checked on every call, so switching between controller and keyboard during a scene
        // updates the icon on the next line.
        if (UI_M.Player_Use_Controller == true)
        {
            ImageNext.sprite = Image_Xbox;
        }
        else
        {
            ImageNext.sprite = Image_Pc;
        }
    }

    /// <summary>
    /// StopCoroutine with a string stops only coroutines that were started with a string, so this
    /// halts Dialog_Show_1 and the seven stage intros but none of the scenes started from an
    /// IEnumerator. It then hides UiObject[15], which Dialog_Lose waits on.
    /// </summary>
    private void All_Coroutine_Stop() // 異常死亡
    {
        StopCoroutine("Dialog_Show_1");

        StopCoroutine("Dialog_Show_Red_07");
        StopCoroutine("Dialog_Show_Orange_07");
        StopCoroutine("Dialog_Show_Yellow_07");
        StopCoroutine("Dialog_Show_Green_07");
        StopCoroutine("Dialog_Show_Blue_07");
        StopCoroutine("Dialog_Show_Indigo_07");
        StopCoroutine("Dialog_Show_Violet_07");

        UIManager.UI_instance.UiObject[15].SetActive(false);
    }

    /// <summary>
    /// Shows the current line. It copies the language column into TYPE on the message row and on
    /// both name rows, writes them to the three text widgets, clears NextMessage and hides the
    /// prompt. Callers that expect more lines enable ImageNext afterwards. If MyLanguage is
    /// Unknown, the previous TYPE values are shown again.
    /// </summary>
    private void Dialog_Language_Update()
    {
        if (MyLanguage == MyCountry.TW) // 繁體中文
        {
            Csv_Name_R.TYPE = Csv_Name_R.TW;
            Csv_Name_L.TYPE = Csv_Name_L.TW;
            Csv_Language.TYPE = Csv_Language.TW;
        }
        else if (MyLanguage == MyCountry.US) // 英文
        {
            Csv_Name_R.TYPE = Csv_Name_R.US;
            Csv_Name_L.TYPE = Csv_Name_L.US;
            Csv_Language.TYPE = Csv_Language.US;
        }
        else if (MyLanguage == MyCountry.JP) // 日文
        {
            Csv_Name_R.TYPE = Csv_Name_R.JP;
            Csv_Name_L.TYPE = Csv_Name_L.JP;
            Csv_Language.TYPE = Csv_Language.JP;
        }

        // Clearing the flag here drops any press made while the line was loading, so each
        // WaitUntil that follows waits for a fresh press.
        NextMessage = false;
        ImageNext.enabled = false;
        Text_Name_R.text = Csv_Name_R.TYPE;
        Text_Name_L.text = Csv_Name_L.TYPE;
        Text_Message.text = Csv_Language.TYPE;
        words = Text_Message.text;
        // The table stores line breaks as the two characters backslash and n, so "A\nB" read from
        // the file becomes two displayed lines.
        Text_Message.text = words.Replace("\\n", "\n");

        // Sets Csv_Language.TYPE to the same value again and refreshes the prompt sprite for the
        // current input device.
        Language_Update();
    }

    /// <summary>
    /// Opens a scene. Each slot shows the character assigned to its Character_is, so callers must
    /// assign all four slots first. The slot Animators are fetched afterwards because the shown
    /// child object can change with the character.
    /// </summary>
    private void _CutScenes_Share_1() // Cutscenes Open
    {
        Character_Lb.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        // GetComponentInChildren returns the first Animator found, so this must follow the show
        // call, which decides which child is visible.
        C_Lb_anim = Character_Lb.gameObject.GetComponentInChildren<Animator>();

        Character_L.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        C_L_anim = Character_L.gameObject.GetComponentInChildren<Animator>();

        Character_R.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        C_R_anim = Character_R.gameObject.GetComponentInChildren<Animator>();

        Character_Rb.gameObject.GetComponent<UI_Character>().Closed_AllCharacter_Show_NewCharacter();
        C_Rb_anim = Character_Rb.gameObject.GetComponentInChildren<Animator>();

        // With a controller, focus moves to the cutscene target so that controller input reaches
        // the dialogue.
        if (UI_M.Player_Use_Controller == true)
        {
            EventSystem.current.SetSelectedGameObject(UIfocus.focus_CutScenes.gameObject);
        }
    }

    /// <summary>
    /// Closes a scene. It shrinks the message box, clears the text and plates, and sends go_OUT to
    /// each occupied slot. Slots whose Character_is is None are skipped, which keeps empty slots
    /// from receiving an exit trigger.
    /// </summary>
    private void _CutScenes_Share_2() // Cutscenes Close
    {
        anim.SetTrigger("Shrink");
        Text_Message.text = "";
        Name_R.gameObject.SetActive(false);
        Name_L.gameObject.SetActive(false);

        if (Character_R.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            // Layer 5 is checked so that a character already playing its exit state does not get a
            // second go_OUT left pending.
            if (C_R_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT") == false)
            {
                C_R_anim.SetTrigger("go_OUT");
            }
        }

        if (Character_L.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            if (C_L_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT") == false)
            {
                C_L_anim.SetTrigger("go_OUT");
            }
        }

        if (Character_Rb.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            if (C_Rb_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT") == false)
            {
                C_Rb_anim.SetTrigger("go_OUT");
            }
        }

        if (Character_Lb.gameObject.GetComponent<UI_Character>().Character_is != UI_Character.Character_NO.None)
        {
            if (C_Lb_anim.GetCurrentAnimatorStateInfo(5).IsName("Base Layer._go_OUT") == false)
            {
                C_Lb_anim.SetTrigger("go_OUT");
            }
        }
    }

    /// <summary>
    /// Hides all four characters once their exit animations have had Sec_a (or 1 s in the cage
    /// scenes) to play. Focus moves to the first card only for a controller player with Game_Status
    /// already at Playing. Dialog_Show_1 sets that status first; the card, cage and stage scenes
    /// reach here in another status, so they set their own focus.
    /// </summary>
    private void _CutScenes_Share_3() // Player Can Play
    {
        Character_R.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_L.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_Rb.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_Lb.gameObject.GetComponent<UI_Character>().Closed_Character();

        if (UI_M.Player_Use_Controller == true && UIManager.UI_instance.Game_Status == UIManager.G_Status.Playing)
        {
            EventSystem.current.SetSelectedGameObject(UIfocus.focus_Dcard[0].gameObject);
        }
    }

    /// <summary>
    /// Tutorial scene. The right-hand slot speaks five lines, with separate table rows for
    /// controller players. After it closes, play resumes, world 1 is unlocked, and the state is
    /// saved. It can be halted by All_Coroutine_Stop.
    /// </summary>
    IEnumerator Dialog_Show_1()
    {
        // The slots are assigned before _CutScenes_Share_1 because that method shows whoever is
        // assigned.
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;

        _CutScenes_Share_1(); // Cutscenes Open

        // The scene sets both name rows, but only Name_R is ever turned on, by Say_switch below.
        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];

        // Gives the characters 1.5 s of real time to appear before the message box stretches open.
        yield return new WaitForSecondsRealtime(1.5f);
        anim.SetTrigger("Stretch");

        // say_OFF is set together with go_IN, so the speaker enters in the off pose. Say_switch
        // then turns the speaker on and shows its plate after its 0.1 s wait.
        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        // ------------------------------------------

        if (UI_M.Player_Use_Controller == true)
        {
            // Controller rows use the keyboard ID written twice, so 101 becomes 101101; the same
            // pattern follows for 102 to 105.
            Csv_Language = csvDataDic[101101];
        }
        else
        {
            Csv_Language = csvDataDic[101];
        }

        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        if (UI_M.Player_Use_Controller == true)
        {
            Csv_Language = csvDataDic[102102];
        }
        else
        {
            Csv_Language = csvDataDic[102];
        }
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        if (UI_M.Player_Use_Controller == true)
        {
            Csv_Language = csvDataDic[103103];
        }
        else
        {
            Csv_Language = csvDataDic[103];
        }
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        if (UI_M.Player_Use_Controller == true)
        {
            Csv_Language = csvDataDic[104104];
        }
        else
        {
            Csv_Language = csvDataDic[104];
        }
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        if (UI_M.Player_Use_Controller == true)
        {
            Csv_Language = csvDataDic[105105];
        }
        else
        {
            Csv_Language = csvDataDic[105];
        }
        // The last line leaves the prompt hidden, so the press that closes the scene plays no
        // click.
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        // Play resumes before Share_3, so a controller's focus returns to the card bar.
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Playing;
        UIManager.UI_instance.UI_Status();
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        // The flags are set only after the scene has closed, so a scene interrupted by
        // All_Coroutine_Stop is neither marked as seen nor saved.
        GameManager.instance.Skip_Training = true;
        GameManager.instance.World_Country[1] = true;
        // Turns on the first child of WorldCountry[1] in the interface to match World_Country[1].
        UIManager.UI_instance.WorldCountry[1].transform.GetChild(0).gameObject.SetActive(true);

        GameManager.instance.PlayerDataSave();
        UIManager.UI_instance.GamePaused = false;
        // UiObject[15] goes off last; Dialog_Lose waits for it, so a death during this scene
        // queues behind it.
        UIManager.UI_instance.UiObject[15].SetActive(false);

    }

    /// <summary>
    /// Level-cap tutorial with seven lines from the right-hand slot; the face switches to lying for
    /// row 114 and back to normal for row 115. It ends in LevelUp status with focus on the
    /// left-hand level toggle.
    /// </summary>
    IEnumerator Dialog_Show_2()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;

        _CutScenes_Share_1(); // Cutscenes Open

        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];

        yield return new WaitForSecondsRealtime(1.5f);
        anim.SetTrigger("Stretch");
        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));

        // Rows 111 to 117 are shown in order; only the last one leaves the prompt hidden.
        Csv_Language = csvDataDic[111];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[112];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[113];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        C_R_anim.SetTrigger("lying");
        Csv_Language = csvDataDic[114];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        C_R_anim.SetTrigger("normal");
        Csv_Language = csvDataDic[115];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[116];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[117];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        // Skip_LvUp is saved before the status change, so Message_LvUp will not replay this scene.
        GameManager.instance.Skip_LvUp = true;
        GameManager.instance.PlayerDataSave();

        // The status is set after _CutScenes_Share_3, so the card-bar focus step there is skipped
        // and the toggle selected below keeps focus.
        UIManager.UI_instance.Game_Status = UIManager.G_Status.LevelUp;
        UIManager.UI_instance.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(false);
        UIfocus.focus_Toggle_L2.Select();
        UIManager.UI_instance.GamePaused = false;
    }

    /// <summary>
    /// Card-reward scene (rows 120 to 122). It runs with Game_Status at Cutscenes, then saves
    /// Skip_T_CardAdd, returns to Readying, and may chain directly into Dialog_Show_4.
    /// </summary>
    IEnumerator Dialog_Show_3()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;

        _CutScenes_Share_1(); // Cutscenes Open

        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];

        yield return new WaitForSecondsRealtime(1.5f);
        anim.SetTrigger("Stretch");
        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));

        Csv_Language = csvDataDic[120];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[121];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[122];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        // UI_Particle_Shot is cleared along with the skip flag.
        GameManager.instance.UI_Particle_Shot = false;
        GameManager.instance.Skip_T_CardAdd = true;
        GameManager.instance.PlayerDataSave();

        UIManager.UI_instance.GamePaused = false;
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Readying;
        UIManager.UI_instance.UI_Status();

        // Chains only when the D-card scene has not been seen and Red_Clear[3] is set.
        // UiObject[15] stays active across the chain and is hidden by whichever scene ends the
        // chain.
        if (GM.Skip_T_CardAdd == true && GM.Skip_D_CardAdd == false && GM.Red_Clear[3] == true)
        {
            StartCoroutine(Dialog_Show_4());
        }
        else
        {
            UIManager.UI_instance.UiObject[15].SetActive(false);
        }
    }

    /// <summary>
    /// Second card-reward scene (rows 130 to 132). Like Dialog_Show_3 it saves its flag, returns to
    /// Readying and refreshes the stage music. It may then chain into Dialog_Show_5.
    /// </summary>
    IEnumerator Dialog_Show_4()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;

        _CutScenes_Share_1(); // Cutscenes Open

        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];

        yield return new WaitForSecondsRealtime(1.5f);
        anim.SetTrigger("Stretch");
        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));

        Csv_Language = csvDataDic[130];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[131];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[132];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        GameManager.instance.UI_Particle_Shot = false;
        GameManager.instance.Skip_D_CardAdd = true;
        GameManager.instance.PlayerDataSave();

        UIManager.UI_instance.GamePaused = false;
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Readying;
        UIManager.UI_instance.UI_Status();

        // Music_Update runs after the status change to Readying.
        root_audio.gameObject.GetComponent<UI_music>().Music_Update();

        // Chains when both card scenes are done and Orange_Clear[1] is set; otherwise this scene
        // hides UiObject[15] itself.
        if (GM.Skip_T_CardAdd == true && GM.Skip_D_CardAdd == true && GM.Orange_Clear[1] == true)
        {
            StartCoroutine(Dialog_Show_5());
        }
        else
        {
            UIManager.UI_instance.UiObject[15].SetActive(false);
        }
    }

    /// <summary>
    /// Third card-reward scene (rows 133 to 135), ending in Readying. Unlike the two before it, it
    /// hides UiObject[15] before saving the flag.
    /// </summary>
    IEnumerator Dialog_Show_5()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;

        _CutScenes_Share_1(); // Cutscenes Open

        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];

        yield return new WaitForSecondsRealtime(1.5f);
        anim.SetTrigger("Stretch");
        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));

        Csv_Language = csvDataDic[133];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // Face triggers fire before the line is set, so the expression changes as the new text
        // appears.
        C_R_anim.SetTrigger("lying");
        Csv_Language = csvDataDic[134];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        C_R_anim.SetTrigger("smile");
        Csv_Language = csvDataDic[135];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        // After this the state is saved and play returns to Readying; this scene starts no further
        // chain.
        GameManager.instance.UI_Particle_Shot = false;
        UIManager.UI_instance.UiObject[15].SetActive(false);

        GameManager.instance.Skip_New_CardAdd = true;
        GameManager.instance.PlayerDataSave();

        UIManager.UI_instance.GamePaused = false;
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Readying;
        UIManager.UI_instance.UI_Status();

    }

    /// <summary>
    /// Cage tutorial with three lines from the right-hand slot. It saves Skip_Cage, returns to
    /// Readying and, for a controller player, focuses the cage control.
    /// </summary>
    IEnumerator Dialog_Cage()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;

        _CutScenes_Share_1(); // Cutscenes Open

        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];

        yield return new WaitForSecondsRealtime(1.5f);
        anim.SetTrigger("Stretch");
        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));

        Csv_Language = csvDataDic[301];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[302];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        C_R_anim.SetTrigger("smile");
        Csv_Language = csvDataDic[303];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        GameManager.instance.Skip_Cage = true;
        GameManager.instance.PlayerDataSave();

        UIManager.UI_instance.Game_Status = UIManager.G_Status.Readying;
        UIManager.UI_instance.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(false);
        UIManager.UI_instance.GamePaused = false;

        // The focus is set here because the status is still not Playing when _CutScenes_Share_3
        // runs, so that method sets no focus.
        if (UI_M.Player_Use_Controller == true)
        {
            UIfocus.focus_Cage.Select();
        }

    }

    /// <summary>
    /// Secret-room scene. The right-hand character dances to looping music, is interrupted, and
    /// then trades lines with the left-hand MaOu slot. At the end it grants TopCard[11], opens the
    /// card toggle and refreshes the top bar. Entry 0 is loaded between lines to blank the box.
    /// </summary>
    IEnumerator Dialog_Secret_Room()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;

        _CutScenes_Share_1(); // Cutscenes Open

        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];
        // Entry 0 gives empty name and message text while the opening animation plays.
        Csv_Language = csvDataDic[0];
        Dialog_Language_Update();

        // Happy Facial expression
        C_R_anim.SetBool("shake", true);
        // The shake bool stays on until the music stops; the triggers set the body, facing and
        // face for the dance.
        C_R_anim.SetTrigger("Body_Massager");
        C_R_anim.SetTrigger("trun_R");
        C_R_anim.SetTrigger("enjoy");
        yield return new WaitForSecondsRealtime(1.5f);
        // play music

        AudioSource AAA = UIManager.UI_instance.gameObject.GetComponent<AudioSource>();
        // Two sounds start: a sound effect through AudioManager, and the UIManager AudioSource,
        // which GSuse_AudioToShow prepares and which is looped here until the interruption stops
        // it.
        AudioManager.Singleton.PlayAudio("se_THRIVE", 0);
        UIManager.UI_instance.stage_music.gameObject.GetComponent<UI_music>().GSuse_AudioToShow(AAA);
        AAA.loop = true;

        // cutscenes
        yield return new WaitForSecondsRealtime(2);
        // Say_switch starts before go_IN, so the name plate appears with the entry.
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        C_R_anim.SetTrigger("go_IN");

        // shake your body and say!
        anim.SetTrigger("Stretch");
        yield return new WaitForSecondsRealtime(0.5f);
        // Row 181 is shown with the prompt, but the left character is brought in 2 s later, before
        // the wait for a press.
        Csv_Language = csvDataDic[181];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitForSecondsRealtime(2);

        // The left slot enters in the off pose; it first speaks at row 186 through Say_switch.
        C_L_anim.SetTrigger("say_OFF");
        C_L_anim.SetTrigger("go_IN");
        yield return new WaitUntil(() => NextMessage == true);
        // The box is blanked again for the 1.5 s beat before the Shock shake and row 182.
        Csv_Language = csvDataDic[0];
        Dialog_Language_Update();
        C_R_anim.SetTrigger("lying");
        yield return new WaitForSecondsRealtime(1.5f);

        // what the heck
        anim.SetTrigger("Shock");
        C_R_anim.SetTrigger("jump");
        C_R_anim.SetTrigger("trun_L");
        // Row 182 shows without a prompt and advances on a timer rather than on a press.
        Csv_Language = csvDataDic[182];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(1.5f);
        C_R_anim.SetTrigger("trun_R");

        yield return new WaitForSecondsRealtime(0.5f);
        // Turning off loop before Stop keeps the looped source from being left in looping mode.
        AAA.loop = false;
        AAA.Stop();
        C_R_anim.SetBool("shake", false);

        // What is this?
        C_R_anim.SetTrigger("Body");
        C_R_anim.SetTrigger("trun_L");
        C_R_anim.SetTrigger("serious");
        Csv_Language = csvDataDic[183];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // My Cards.....
        C_R_anim.SetTrigger("lying");
        Csv_Language = csvDataDic[184];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // The God of Good Vibes
        C_R_anim.SetTrigger("serious");
        Csv_Language = csvDataDic[185];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // Is this your Card ?
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        // Say_switch moves the speaking pose and plate to the left slot for row 186, then back to
        // the right slot for row 187.
        Csv_Language = csvDataDic[186];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // Oh!!!! Shit~!
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        C_R_anim.SetTrigger("jump");
        C_R_anim.SetTrigger("Body_Shy");
        Csv_Language = csvDataDic[187];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        // What a wake up call!!
        NextMessage = false; ImageNext.enabled = false;
        // Rows 187 and 188 leave the prompt hidden, so both presses are silent.
        C_R_anim.SetTrigger("angry");
        Csv_Language = csvDataDic[188];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        // Close!
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        GameManager.instance.Skip_Secret_Room = true;
        GameManager.instance.PlayerDataSave();

        UIManager.UI_instance.GamePaused = false;
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Readying;
        UIManager.UI_instance.UI_Status();


        // AddCardFX and its sound play after the scene closes, while the card is granted.
        UIManager.UI_instance.AddCardFX.Play();
        UIManager.UI_instance.AddCardFX.transform.gameObject.GetComponent<AudioSource>().Play();
        UIManager.UI_instance.UiObject[15].SetActive(false);

        // Granting is idempotent: an already owned card is left as is.
        if (GameManager.instance.TopCard[11] == false)
        {
            GameManager.instance.TopCard[11] = true;
        }

        // Player_Card_Bool runs before the 1 s wait and the toggle change, so the card data is
        // updated before the panel opens.
        UIManager.UI_instance.Player_Card_Bool();
        yield return new WaitForSecondsRealtime(1.0f); // CardOpenWait 1 Sec;
        // Switching this toggle on opens the card panel; the controller focus below then targets
        // the first level toggle.
        UIManager.UI_instance.UiObject[2].GetComponent<Toggle>().isOn = true;

        UIManager.UI_instance.UI_Top_Update();

        if (UI_M.Player_Use_Controller == true)
        {
            UIfocus.focus_Toggle_L1.Select();
        }

    }

    /// <summary>
    /// Death scene. It stops the scenes started by name, waits for UiObject[15] to clear, flashes
    /// red, and shows a line chosen by DeathCount. After the scene it reveals two children of
    /// UiObject[13] and saves; for a controller player, focus goes to the retry control.
    /// </summary>
    IEnumerator Dialog_Lose()
    {
        // All_Coroutine_Stop also hides UiObject[15], so the WaitWhile below normally passes as
        // soon as it is checked. Scenes started from an IEnumerator are not stopped, and one still
        // holding the object makes this scene wait for it.
        All_Coroutine_Stop();

        Name_L.gameObject.SetActive(false);
        Name_R.gameObject.SetActive(false);

        yield return new WaitWhile(() => UI_M.UiObject[15].activeSelf == true);
        UIManager.UI_instance.UiObject[15].SetActive(true);

        // One frame passes between reactivating UiObject[15] and starting the flash.
        yield return null;

        // The Image is switched on and set to an opaque dark red before the Flash trigger.
        Flash_FX_image.enabled = true;
        Flash_FX_image.color = new Color32(160, 0, 0, 255); // 紅色
        Flash_FX.SetTrigger("Flash");

        yield return new WaitForSecondsRealtime(0.5f);

        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        // The int overload excludes its maximum, giving 60 to 69; the value is used only when
        // DeathCount is 11 or more.
        int Random_Card = UnityEngine.Random.Range(60, 70);
        C_R_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("go_IN");

        Csv_Name_R = csvDataDic[100];
        Csv_Name_L = csvDataDic[110];

        // Deaths 1 to 10 map one-to-one onto rows 50 to 59; for example, a 7th death shows row 56.
        // With a count of 0, none of these branches runs and Csv_Language keeps the row it last
        // held.
        if (GameManager.instance.Player_P.DeathCount == 1)
        {
            Csv_Language = csvDataDic[50];

        }
        else if (GameManager.instance.Player_P.DeathCount == 2)
        {
            Csv_Language = csvDataDic[51];
        }
        else if (GameManager.instance.Player_P.DeathCount == 3)
        {
            Csv_Language = csvDataDic[52];

        }
        else if (GameManager.instance.Player_P.DeathCount == 4)
        {
            Csv_Language = csvDataDic[53];

        }
        else if (GameManager.instance.Player_P.DeathCount == 5)
        {
            Csv_Language = csvDataDic[54];

        }
        else if (GameManager.instance.Player_P.DeathCount == 6)
        {
            Csv_Language = csvDataDic[55];

        }
        else if (GameManager.instance.Player_P.DeathCount == 7)
        {
            Csv_Language = csvDataDic[56];

        }
        else if (GameManager.instance.Player_P.DeathCount == 8)
        {
            Csv_Language = csvDataDic[57];

        }
        else if (GameManager.instance.Player_P.DeathCount == 9)
        {
            Csv_Language = csvDataDic[58];

        }
        else if (GameManager.instance.Player_P.DeathCount == 10)
        {
            Csv_Language = csvDataDic[59];

        }
        else if (GameManager.instance.Player_P.DeathCount >= 11)
        {
            Csv_Language = csvDataDic[Random_Card];
        }

        // The face follows the same bands: serious up to 5 deaths, normal from 6 to 10. From 11
        // on, the random row also picks face and prop: 60 to 63 normal with bubble tea, 64 shock
        // with bubble tea, 65 to 69 puffed cheeks with popcorn. For example, 12 deaths with row 64
        // gives shock and bubble tea.
        if (GameManager.instance.Player_P.DeathCount <= 5)
        {
            C_R_anim.SetTrigger("serious");
        }
        else if (GameManager.instance.Player_P.DeathCount > 5 && GameManager.instance.Player_P.DeathCount <= 10)
        {
            C_R_anim.SetTrigger("normal");
        }
        else if (GameManager.instance.Player_P.DeathCount >= 11)
        {
            if (Random_Card >= 60 && Random_Card <= 63)
            {
                C_R_anim.SetTrigger("normal");
                C_R_anim.SetTrigger("Body_BubbleTea");
            }
            else if (Random_Card == 64)
            {
                C_R_anim.SetTrigger("shock");
                C_R_anim.SetTrigger("Body_BubbleTea");
            }
            else if (Random_Card >= 65 && Random_Card <= 69)
            {
                C_R_anim.SetTrigger("puffcheeks");
                C_R_anim.SetTrigger("Body_PopCorn");
            }
        }

        // The text is set before the box stretches open and set again after Say_switch starts.
        // Both calls clear NextMessage, so a press made during the setup does not count.
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(0.5f);

        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));

        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(1f);
        // The 1 s wait ignores presses made in that time; the flag is cleared only by the second
        // Dialog_Language_Update, so a press during the wait still counts once the wait ends.
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        // Children 1 and 2 of UiObject[13] are shown only after the scene has closed.
        UIManager.UI_instance.UiObject[13].transform.GetChild(1).gameObject.SetActive(true);
        UIManager.UI_instance.UiObject[13].transform.GetChild(2).gameObject.SetActive(true);

        UIManager.UI_instance.UiObject[15].SetActive(false);
        // This scene leaves GamePaused and Game_Status untouched and only saves.
        GameManager.instance.PlayerDataSave();

        if (UI_M.Player_Use_Controller == true)
        {
            EventSystem.current.SetSelectedGameObject(UIfocus.Lose_ComeBack.gameObject);
        }
    }

    /// <summary>
    /// Shows the flash in the given color, waits delay seconds of real time, then plays the slow
    /// fade.
    /// </summary>
    IEnumerator Dialog_Flash_FX(float delay, Color32 color)
    {
        Flash_FX.transform.gameObject.SetActive(true);
        Flash_FX_image.color = color;

        yield return new WaitForSecondsRealtime(delay);

        // The Animator is enabled before the trigger so that the trigger is processed; the cage
        // scenes deactivate the whole flash object 0.25 s after their reward.
        Flash_FX.enabled = true;
        Flash_FX.SetTrigger("Flash_Slow");
    }

    IEnumerator Dialog_Demo_End()
    {
        // Hides UiObject 0, 1 and 11 and sets Cutscenes without calling UI_Status; the title scene
        // load at the end replaces the UI anyway.
        UIManager.UI_instance.UiObject[0].SetActive(false);
        UIManager.UI_instance.UiObject[1].SetActive(false);
        UIManager.UI_instance.UiObject[11].SetActive(false);
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;

        // All slots are None, so no character appears and _CutScenes_Share_2 sends no exit
        // triggers.
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();
        // The name rows are swapped compared with the other scenes (110 on the right, 100 on the
        // left); neither plate is shown here.
        Csv_Name_R = csvDataDic[110];
        Csv_Name_L = csvDataDic[100];
        Csv_Language = csvDataDic[200];

        yield return new WaitForSecondsRealtime(2f);
        anim.SetTrigger("Stretch");

        // Row 200 is shown large and centered. Only the size is reset for the next rows; the
        // Midline alignment stays.
        Text_Message.fontSize = 80;
        Text_Message.alignment = TextAlignmentOptions.Midline;
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Text_Message.fontSize = 50;
        Csv_Language = csvDataDic[201];
        Dialog_Language_Update(); ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[202];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        GameManager.instance.PlayerDataSave();
        UIManager.UI_instance.GamePaused = false;

        // The title scene load happens after the save and unpause.
        UIManager.UI_instance.GetComponent<Game_Scenes>().GoToGameTitleScene();

    }

    /// <summary>
    /// Setup shared by the seven stage intros. It refreshes the camera reference, switches to
    /// Cutscenes, sets Camera_Tab_AB and hides UiObject 0, 1 and 11. It must be paired with
    /// Share_02, which reverses each of these steps.
    /// </summary>
    private void Share_01()
    {
        // The camera is found again by its tag in case the stage scene replaced the camera cached
        // in Start.
        M_Camera = GameObject.FindWithTag("MainCamera").GetComponent<CameraFollow>(); // Camera
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UIManager.UI_instance.Camera_Tab_AB = true;
        UIManager.UI_instance.UiObject[0].SetActive(false);
        UIManager.UI_instance.UiObject[1].SetActive(false);
        UIManager.UI_instance.UiObject[11].SetActive(false);
    }

    /// <summary>
    /// Teardown shared by the seven stage intros. It hides the characters, restores the hidden UI,
    /// starts enemy spawning, switches to Playing, refreshes the music, saves, unpauses and clears
    /// UI selection. Callers set their world's skip flag first so this save records it.
    /// </summary>
    private void Share_02()
    {
        Character_R.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_L.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_Rb.gameObject.GetComponent<UI_Character>().Closed_Character();
        Character_Lb.gameObject.GetComponent<UI_Character>().Closed_Character();

        UIManager.UI_instance.UiObject[0].SetActive(true);
        UIManager.UI_instance.UiObject[1].SetActive(true);
        UIManager.UI_instance.UiObject[11].SetActive(true);
        UIManager.UI_instance.Camera_Tab_AB = false;

        // Looks the spawner up by object name on each call; the stage must contain an object named
        // spawner_E with a Spawner_E, or this line throws.
        GameObject.Find("spawner_E").GetComponent<Spawner_E>().Start_POP_Enemies();
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Playing;
        UIManager.UI_instance.UiObject[15].SetActive(false);
        root_audio.gameObject.GetComponent<UI_music>().Music_Update();

        GameManager.instance.PlayerDataSave();

        UIManager.UI_instance.GamePaused = false;
        UIManager.UI_instance.UI_Status();
        // Clearing the selection leaves no UI control focused, so controller input goes to
        // gameplay.
        EventSystem.current.SetSelectedGameObject(null);
    }

    #region StageTitleDialogue

    /// <summary>
    /// Red world intro. NPC_Soldier enters on the left and speaks row 1012, then P01_Red enters on
    /// the right for row 1014. Afterwards Skip_Red[0] is set, Share_02 restores play, and the
    /// camera follow is briefly retuned.
    /// </summary>
    IEnumerator Dialog_Show_Red_07()
    {
        Share_01();

        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.NPC_Soldier;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P01_Red;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        // Continues once the left slot holds NPC_Soldier, the value assigned just above.
        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.NPC_Soldier);

        // 開始第一句
        yield return new WaitForSecondsRealtime(2.0f);
        // go_L and go_IN move the left character in; 2 s later go_Lb repositions it as the box
        // opens.
        C_L_anim.SetTrigger("go_L");
        C_L_anim.SetTrigger("go_IN");
        // 1013 names the right-hand plate and 1011 the left-hand one; the name rows are set before
        // the first Say_switch shows either plate.
        Csv_Name_R = csvDataDic[1013];
        Csv_Name_L = csvDataDic[1011];

        yield return new WaitForSecondsRealtime(2.0f);
        C_L_anim.SetTrigger("go_Lb");
        anim.SetTrigger("Stretch");


        // The left slot speaks first, so its plate appears and the others are turned off.
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1012];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // The right character is brought in only when its own line starts.
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1014];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ----------------   關閉過場	--------------
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);

        // 改成後清
        GameManager.instance.Skip_Red[0] = true;
        // The flag is set before Share_02 because Share_02 performs the save.
        Share_02();

        yield return new WaitForSecondsRealtime(1.0f);

        // For 0.1 s the camera uses a 1.0 x margin and smoothing of 15, then returns to 0 margin
        // and 30; the seven intros end the same way.
        M_Camera.xMargin = 1.0f;
        M_Camera.xSmooth = 15f;
        yield return new WaitForSecondsRealtime(0.1f);
        M_Camera.xMargin = 0f;
        M_Camera.xSmooth = 30f;
    }

    /// <summary>
    /// Orange world intro. SyouMei in the back-left slot speaks rows 1111 and 1112 while MaOu
    /// stands on the left, then P02_Orange enters on the right for row 1114. It ends like the other
    /// intros, with Skip_Orange[0].
    /// </summary>
    IEnumerator Dialog_Show_Orange_07()
    {
        Share_01();

        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P02_Orange;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);

        // The back-left character starts in the off pose, turned right and moved left, before
        // entering with the left slot 2 s later.
        C_Lb_anim.SetTrigger("say_OFF");
        C_Lb_anim.SetTrigger("trun_R");
        C_Lb_anim.SetTrigger("go_L");

        // 開始第一句
        yield return new WaitForSecondsRealtime(2.0f);
        C_L_anim.SetTrigger("go_IN");
        C_Lb_anim.SetTrigger("go_IN");
        // The left plate uses row 100 because the back-left speaker, not MaOu, is the one talking.
        Csv_Name_R = csvDataDic[1113];
        Csv_Name_L = csvDataDic[100];

        yield return new WaitForSecondsRealtime(2.0f);

        C_Lb_anim.SetTrigger("go_Lb");
        anim.SetTrigger("Stretch");

        // Say_switch is given the back-left animator but the left plate; Name_L serves both left
        // positions.
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1111];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[1112];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // The right slot enters only for its own line, as in the red intro.
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1114];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ----------------   關閉過場	--------------
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);

        // 改成後清

        GameManager.instance.Skip_Orange[0] = true;
        Share_02();

        yield return new WaitForSecondsRealtime(1.0f);

        M_Camera.xMargin = 1.0f;
        M_Camera.xSmooth = 15f;
        yield return new WaitForSecondsRealtime(0.1f);
        M_Camera.xMargin = 0f;
        M_Camera.xSmooth = 30f;
    }

    /// <summary>
    /// Yellow world intro. SyouMei on the left speaks rows 1211 and 1212 and then exits; after a 2
    /// s pause, P03_Yellow enters angry on the right for row 1214. It ends with Skip_Yellow[0].
    /// </summary>
    IEnumerator Dialog_Show_Yellow_07()
    {
        Share_01();

        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P03_Yellow;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.SyouMei);

        // 開始第一句
        yield return new WaitForSecondsRealtime(2.0f);
        // The left character turns right, moves left and enters; 2 s later it is placed at go_Lb
        // with a serious face.
        C_L_anim.SetTrigger("trun_R");
        C_L_anim.SetTrigger("go_L");
        C_L_anim.SetTrigger("go_IN");
        Csv_Name_R = csvDataDic[1213];
        Csv_Name_L = csvDataDic[100];

        yield return new WaitForSecondsRealtime(2.0f);
        C_L_anim.SetTrigger("go_Lb");
        C_L_anim.SetTrigger("serious");
        anim.SetTrigger("Stretch");


        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1211];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[1212];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // The left plate is hidden by hand here because the next speaker change comes only after
        // the exit and the pause.
        Name_L.gameObject.SetActive(false);
        C_L_anim.SetTrigger("go_L");
        C_L_anim.SetTrigger("go_OUT");
        anim.SetTrigger("Shrink");
        // Entry 0 blanks the box while it shrinks during the left character's exit.
        Csv_Language = csvDataDic[0];
        Dialog_Language_Update();

        yield return new WaitForSecondsRealtime(2.0f);
        // The box stretches again as the right character enters angry.
        C_R_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("angry");
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1214];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ----------------   關閉過場	--------------
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);

        // 改成後清

        GameManager.instance.Skip_Yellow[0] = true;
        Share_02();

        yield return new WaitForSecondsRealtime(1.0f);

        M_Camera.xMargin = 1.0f;
        M_Camera.xSmooth = 15f;
        yield return new WaitForSecondsRealtime(0.1f);
        M_Camera.xMargin = 0f;
        M_Camera.xSmooth = 30f;
    }

    /// <summary>
    /// Green world intro. Only the right slot is used: P04_Green speaks rows 1311 and 1312. It ends
    /// with Skip_Green[0].
    /// </summary>
    IEnumerator Dialog_Show_Green_07()
    {
        Share_01();

        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P04_Green;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        // This scene waits on the right slot because the left slot is None.
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P04_Green);

        // 開始第一句
        yield return new WaitForSecondsRealtime(2.0f);
        C_R_anim.SetTrigger("go_IN");
        // Only the right name is set. The left plate never appears here, so Csv_Name_L keeps
        // whatever row it last held and only has its TYPE refreshed.
        Csv_Name_R = csvDataDic[1313];

        yield return new WaitForSecondsRealtime(2.0f);
        anim.SetTrigger("Stretch");

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1311];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        Csv_Language = csvDataDic[1312];
        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ----------------   關閉過場	--------------
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);

        // 改成後清

        GameManager.instance.Skip_Green[0] = true;
        Share_02();

        yield return new WaitForSecondsRealtime(1.0f);

        M_Camera.xMargin = 1.0f;
        M_Camera.xSmooth = 15f;
        yield return new WaitForSecondsRealtime(0.1f);
        M_Camera.xMargin = 0f;
        M_Camera.xSmooth = 30f;
    }

    /// <summary>
    /// Blue world intro. NPC_Penguin on the left speaks row 1412, then P05_Blue enters on the right
    /// for row 1414. It ends with Skip_Blue[0].
    /// </summary>
    IEnumerator Dialog_Show_Blue_07()
    {
        Share_01();

        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.NPC_Penguin;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P05_Blue;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.NPC_Penguin);

        // 開始第一句
        yield return new WaitForSecondsRealtime(2.0f);
        // The left character enters with 1411 as its plate row; the box stretches 2 s later.
        C_L_anim.SetTrigger("go_IN");
        Csv_Name_R = csvDataDic[1413];
        Csv_Name_L = csvDataDic[1411];
        yield return new WaitForSecondsRealtime(2.0f);
        anim.SetTrigger("Stretch");


        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1412];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // The right slot enters together with its first line.
        C_R_anim.SetTrigger("go_IN");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1414];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ----------------   關閉過場	--------------
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);

        // 改成後清
        GameManager.instance.Skip_Blue[0] = true;
        Share_02();

        yield return new WaitForSecondsRealtime(1.0f);

        M_Camera.xMargin = 1.0f;
        M_Camera.xSmooth = 15f;
        yield return new WaitForSecondsRealtime(0.1f);
        M_Camera.xMargin = 0f;
        M_Camera.xSmooth = 30f;
    }

    /// <summary>
    /// Indigo world intro. MaOu on the left speaks row 1511, SyouMei in the back-left slot answers
    /// with row 1512, both exit, and P06_Indigo enters angry on the right for row 1514. It ends
    /// with Skip_Indigo[0].
    /// </summary>
    IEnumerator Dialog_Show_Indigo_07()
    {
        Share_01();

        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P06_Indigo;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);

        yield return new WaitForSecondsRealtime(2.0f);

        // The back-left character starts in the off pose and enters turned right, while the right
        // character is moved with go_R before it appears.
        C_Lb_anim.SetTrigger("say_OFF");

        C_L_anim.SetTrigger("go_IN");
        C_Lb_anim.SetTrigger("go_IN");
        C_Lb_anim.SetTrigger("trun_R");

        C_R_anim.SetTrigger("go_R");
        Csv_Name_R = csvDataDic[1513];
        Csv_Name_L = csvDataDic[110];

        yield return new WaitForSecondsRealtime(2.0f);
        anim.SetTrigger("Stretch");

        // 開始第一句
        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1511];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // The left plate row switches from 110 to 100 because the back-left character speaks next
        // through the same Name_L plate.
        Csv_Name_L = csvDataDic[100];
        StartCoroutine(Say_switch(C_Lb_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1512];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // The left plate is hidden by hand, then both left-side characters exit as the box shrinks
        // and is blanked with entry 0.
        Name_L.gameObject.SetActive(false);
        C_L_anim.SetTrigger("go_OUT");
        C_Lb_anim.SetTrigger("go_OUT");
        anim.SetTrigger("Shrink");
        Csv_Language = csvDataDic[0];
        Dialog_Language_Update();
        yield return new WaitForSecondsRealtime(2.0f);

        // The right character enters at go_Rb with an angry face while the box stretches for row
        // 1514.
        C_R_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_Rb");
        C_R_anim.SetTrigger("angry");
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1514];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ----------------   關閉過場	--------------
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);

        // 改成後清

        GameManager.instance.Skip_Indigo[0] = true;
        Share_02();

        yield return new WaitForSecondsRealtime(1.0f);

        M_Camera.xMargin = 1.0f;
        M_Camera.xSmooth = 15f;
        yield return new WaitForSecondsRealtime(0.1f);
        M_Camera.xMargin = 0f;
        M_Camera.xSmooth = 30f;
    }

    /// <summary>
    /// Violet world intro. SyouMei on the left speaks rows 1611 and 1612, the second with a troll
    /// face, then P07_Violet on the right answers in shock with row 1614. It ends with
    /// Skip_Violet[0].
    /// </summary>
    IEnumerator Dialog_Show_Violet_07()
    {
        Share_01();

        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.SyouMei;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P07_Violet;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.SyouMei);

        // 開始第一句
        yield return new WaitForSecondsRealtime(2.0f);
        // Both characters enter together here; the left one turns right and moves left, and the
        // right one is moved right.
        C_L_anim.SetTrigger("trun_R");
        C_L_anim.SetTrigger("go_L");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_R");
        C_R_anim.SetTrigger("go_IN");
        Csv_Name_R = csvDataDic[1613];
        Csv_Name_L = csvDataDic[100];

        yield return new WaitForSecondsRealtime(2.0f);
        C_L_anim.SetTrigger("go_Lb");
        C_L_anim.SetTrigger("serious");
        anim.SetTrigger("Stretch");

        StartCoroutine(Say_switch(C_L_anim, Name_L.gameObject));
        Csv_Language = csvDataDic[1611];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // The face trigger comes before the line so the expression matches the new text.
        C_L_anim.SetTrigger("troll");
        Csv_Language = csvDataDic[1612];
        Dialog_Language_Update();
        ImageNext.enabled = true;
        yield return new WaitUntil(() => NextMessage == true);

        // The right character moves to go_Rb and shows shock as it takes over the speaker plate.
        C_R_anim.SetTrigger("go_Rb");
        C_R_anim.SetTrigger("shock");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Csv_Language = csvDataDic[1614];
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ----------------   關閉過場	--------------
        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(Sec_a);
        _CutScenes_Share_3(); // Player Can Play

        yield return new WaitForSecondsRealtime(Sec_b);

        // 改成後清

        GameManager.instance.Skip_Violet[0] = true;
        Share_02();

        yield return new WaitForSecondsRealtime(1.0f);

        M_Camera.xMargin = 1.0f;
        M_Camera.xSmooth = 15f;
        yield return new WaitForSecondsRealtime(0.1f);
        M_Camera.xMargin = 0f;
        M_Camera.xSmooth = 30f;
    }
    #endregion

    #region ------------ 監獄1~7 --------------

    /// <summary>
    /// Starts the red cage scene. Like the six that follow, it sets Cutscenes, calls UI_Status and
    /// shows UiObject[15] before the coroutine, with no skip check, so the scene plays on every
    /// call.
    /// </summary>
    public void Message_Cage_01_Red() // red
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);

        StartCoroutine(Cage_01_Red());
    }

    /// <summary>
    /// Orange cage scene; same setup as the red one.
    /// </summary>
    public void Message_Cage_02_Orange() // orange
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);

        StartCoroutine(Cage_02_Orange());
    }

    /// <summary>
    /// Yellow cage scene; same setup as the red one.
    /// </summary>
    public void Message_Cage_03_Yellow()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);

        StartCoroutine(Cage_03_Yellow());
    }

    /// <summary>
    /// Green cage scene; same setup as the red one.
    /// </summary>
    public void Message_Cage_04_Green()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);

        StartCoroutine(Cage_04_Green());
    }

    /// <summary>
    /// Blue cage scene; same setup as the red one.
    /// </summary>
    public void Message_Cage_05_Blue()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);

        StartCoroutine(Cage_05_Blue());
    }

    /// <summary>
    /// Indigo cage scene; same setup as the red one.
    /// </summary>
    public void Message_Cage_06_Indigo()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);

        StartCoroutine(Cage_06_Indigo());
    }

    /// <summary>
    /// Violet cage scene; same setup as the red one.
    /// </summary>
    public void Message_Cage_07_Violet()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Cutscenes;
        UI_M.UI_Status();
        UIManager.UI_instance.UiObject[15].SetActive(true);

        StartCoroutine(Cage_07_Violet());
    }

    // --------------------

    private void GoodVibes_01(int line_no)
    {
        // Picks the red character's line for a cage visit from GoodVibes_1. Called with 0, it sets
        // the opening row (1021, 1023 or 1025) and pose for the bands up to 7, 8 to 13, and 14 or
        // more. Called with any other value, it sets the reply row (1022, 1024 or 1026) and pose,
        // rolls the experience for that band, increments the counter, and records whether the
        // level cap rose. Both calls of one visit read the counter before it increases, so they
        // fall in the same band.
        if (line_no == 0)
        {
            if (GM.GoodVibes_1 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("angry");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1021];
            }
            else if (GM.GoodVibes_1 > 7 && GM.GoodVibes_1 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("angry");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1023];
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("serious");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1025];
            }
        }
        else
        {
            // Reply branch. The bands give EXP of 500 to 999, 1000 to 1999 and 2000 to 2999 (int
            // Range excludes the maximum). For example, a counter of 13 selects row 1024 and a
            // roll of 1000 to 1999.
            if (GM.GoodVibes_1 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1022];
                Random_GetEXP = UnityEngine.Random.Range(500, 1000);
            }
            else if (GM.GoodVibes_1 > 7 && GM.GoodVibes_1 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1024];
                Random_GetEXP = UnityEngine.Random.Range(1000, 2000);
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("silence");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1026];
                Random_GetEXP = UnityEngine.Random.Range(2000, 3000);
            }

            // After the increment, the counter reaching 7, 14 or 21 raises player_LVMax by one and
            // shows the indicator. For example, 13 becomes 14: with player_LV 12 and a cap of 15,
            // the label reads "12/16". Every other count hides the indicator and clears the label,
            // which Message_Obj_Down uses to choose its text.
            GM.GoodVibes_1++;
            EXP_i = Random_GetEXP;

            if (GM.GoodVibes_1 == 21 || GM.GoodVibes_1 == 14 || GM.GoodVibes_1 == 7)
            {
                GM.Player_P.player_LVMax++;
                _03_LvUp[4].enabled = true;
                _03_LvUp[5].text = GM.Player_P.player_LV + "/" + GM.Player_P.player_LVMax;
            }
            else
            {
                _03_LvUp[4].enabled = false;
                _03_LvUp[5].text = "";
            }
        }
    }

    /// <summary>
    /// Same scheme as GoodVibes_01, but for the orange character: it uses GoodVibes_2, opening rows
    /// 1121, 1123 and 1125, and reply rows 1122, 1124 and 1126. The poses differ: normal, silence
    /// and serious for the openings, lying, smile and enjoy for the replies, all facing left.
    /// </summary>
    private void GoodVibes_02(int line_no)
    {
        if (line_no == 0)
        {
            if (GM.GoodVibes_2 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("normal");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1121];
            }
            else if (GM.GoodVibes_2 > 7 && GM.GoodVibes_2 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("silence");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1123];
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("serious");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1125];
            }
        }
        else
        {
            // The reply bands roll 500 to 999, 1000 to 1999 or 2000 to 2999; for example, a
            // counter of 3 selects row 1122 with a 500 to 999 roll.
            if (GM.GoodVibes_2 <= 7)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1122];
                Random_GetEXP = UnityEngine.Random.Range(500, 1000);
            }
            else if (GM.GoodVibes_2 > 7 && GM.GoodVibes_2 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("smile");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1124];
                Random_GetEXP = UnityEngine.Random.Range(1000, 2000);
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("enjoy");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1126];
                Random_GetEXP = UnityEngine.Random.Range(2000, 3000);
            }

            // The cap rises when the counter reaches 7, 14 or 21, exactly as in GoodVibes_01; for
            // example, 6 becomes 7 and raises the cap.
            GM.GoodVibes_2++;
            EXP_i = Random_GetEXP;

            if (GM.GoodVibes_2 == 21 || GM.GoodVibes_2 == 14 || GM.GoodVibes_2 == 7)
            {
                GM.Player_P.player_LVMax++;
                _03_LvUp[4].enabled = true;
                _03_LvUp[5].text = GM.Player_P.player_LV + "/" + GM.Player_P.player_LVMax;
            }
            else
            {
                _03_LvUp[4].enabled = false;
                _03_LvUp[5].text = "";
            }
        }
    }

    /// <summary>
    /// Same scheme for the yellow character: it uses GoodVibes_3, opening rows 1221, 1223 and 1225,
    /// and reply rows 1222, 1224 and 1226. Both lower bands open with the same Body, normal,
    /// facing-left pose; only the text row differs.
    /// </summary>
    private void GoodVibes_03(int line_no)
    {
        if (line_no == 0)
        {
            if (GM.GoodVibes_3 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("normal");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1221];
            }
            else if (GM.GoodVibes_3 > 7 && GM.GoodVibes_3 < 14)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("normal");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1223];
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("angry");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1225];
            }
        }
        else
        {
            // Reply rows and EXP bands follow the same thresholds; for example, a counter of 20
            // falls in the 14-or-more band, giving row 1226 and a roll of 2000 to 2999.
            if (GM.GoodVibes_3 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1222];
                Random_GetEXP = UnityEngine.Random.Range(500, 1000);
            }
            else if (GM.GoodVibes_3 > 7 && GM.GoodVibes_3 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1224];
                Random_GetEXP = UnityEngine.Random.Range(1000, 2000);
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("enjoy");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1226];
                Random_GetEXP = UnityEngine.Random.Range(2000, 3000);
            }

            // Going from 20 to 21 is the last increment that raises the cap; from 22 on, the
            // indicator stays hidden.
            GM.GoodVibes_3++;
            EXP_i = Random_GetEXP;

            if (GM.GoodVibes_3 == 21 || GM.GoodVibes_3 == 14 || GM.GoodVibes_3 == 7)
            {
                GM.Player_P.player_LVMax++;
                _03_LvUp[4].enabled = true;
                _03_LvUp[5].text = GM.Player_P.player_LV + "/" + GM.Player_P.player_LVMax;
            }
            else
            {
                _03_LvUp[4].enabled = false;
                _03_LvUp[5].text = "";
            }
        }
    }

    /// <summary>
    /// Same scheme for the green character: it uses GoodVibes_4, opening rows 1321, 1323 and 1325,
    /// and reply rows 1322, 1324 and 1326. The lowest band faces right and the others face left.
    /// </summary>
    private void GoodVibes_04(int line_no)
    {
        if (line_no == 0)
        {
            if (GM.GoodVibes_4 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1321];
            }
            else if (GM.GoodVibes_4 > 7 && GM.GoodVibes_4 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("serious");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1323];
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1325];
            }
        }
        else
        {
            // In the lowest band the reply switches to Body_Shy with silence, unlike the plain
            // Body opening; the two upper bands share the enjoy pose.
            if (GM.GoodVibes_4 <= 7)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("silence");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1322];
                Random_GetEXP = UnityEngine.Random.Range(500, 1000);
            }
            else if (GM.GoodVibes_4 > 7 && GM.GoodVibes_4 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("enjoy");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1324];
                Random_GetEXP = UnityEngine.Random.Range(1000, 2000);
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("enjoy");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1326];
                Random_GetEXP = UnityEngine.Random.Range(2000, 3000);
            }

            // Cap check as in GoodVibes_01: counts 7, 14 and 21 raise it by one, and every other
            // count hides the indicator.
            GM.GoodVibes_4++;
            EXP_i = Random_GetEXP;

            if (GM.GoodVibes_4 == 21 || GM.GoodVibes_4 == 14 || GM.GoodVibes_4 == 7)
            {
                GM.Player_P.player_LVMax++;
                _03_LvUp[4].enabled = true;
                _03_LvUp[5].text = GM.Player_P.player_LV + "/" + GM.Player_P.player_LVMax;
            }
            else
            {
                _03_LvUp[4].enabled = false;
                _03_LvUp[5].text = "";
            }
        }
    }

    /// <summary>
    /// Same scheme for the blue character: it uses GoodVibes_5, opening rows 1421, 1423 and 1425,
    /// and reply rows 1422, 1424 and 1426, with every pose facing left.
    /// </summary>
    private void GoodVibes_05(int line_no)
    {
        if (line_no == 0)
        {
            if (GM.GoodVibes_5 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("silence");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1421];
            }
            else if (GM.GoodVibes_5 > 7 && GM.GoodVibes_5 < 14)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("troll");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1423];
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("normal");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1425];
            }
        }
        else
        {
            // Reply faces by band are smile, shock and enjoy, rolling 500 to 999, 1000 to 1999 and
            // 2000 to 2999 respectively.
            if (GM.GoodVibes_5 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("smile");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1422];
                Random_GetEXP = UnityEngine.Random.Range(500, 1000);
            }
            else if (GM.GoodVibes_5 > 7 && GM.GoodVibes_5 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("shock");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1424];
                Random_GetEXP = UnityEngine.Random.Range(1000, 2000);
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("enjoy");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1426];
                Random_GetEXP = UnityEngine.Random.Range(2000, 3000);
            }

            // Cap check as in GoodVibes_01: counts 7, 14 and 21 raise it by one.
            GM.GoodVibes_5++;
            EXP_i = Random_GetEXP;

            if (GM.GoodVibes_5 == 21 || GM.GoodVibes_5 == 14 || GM.GoodVibes_5 == 7)
            {
                GM.Player_P.player_LVMax++;
                _03_LvUp[4].enabled = true;
                _03_LvUp[5].text = GM.Player_P.player_LV + "/" + GM.Player_P.player_LVMax;
            }
            else
            {
                _03_LvUp[4].enabled = false;
                _03_LvUp[5].text = "";
            }
        }
    }

    /// <summary>
    /// Same scheme for the indigo character: it uses GoodVibes_6, opening rows 1521, 1523 and 1525,
    /// and reply rows 1522, 1524 and 1526. The lowest band faces right in both lines.
    /// </summary>
    private void GoodVibes_06(int line_no)
    {
        if (line_no == 0)
        {
            if (GM.GoodVibes_6 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("normal");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1521];
            }
            else if (GM.GoodVibes_6 > 7 && GM.GoodVibes_6 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("silence");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1523];
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("troll");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1525];
            }
        }
        else
        {
            // The reply faces are lying, lying and enjoy; the middle band switches to Body_Shy and
            // faces left.
            if (GM.GoodVibes_6 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1522];
                Random_GetEXP = UnityEngine.Random.Range(500, 1000);
            }
            else if (GM.GoodVibes_6 > 7 && GM.GoodVibes_6 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1524];
                Random_GetEXP = UnityEngine.Random.Range(1000, 2000);
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("enjoy");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1526];
                Random_GetEXP = UnityEngine.Random.Range(2000, 3000);
            }

            // Cap check as in GoodVibes_01: counts 7, 14 and 21 raise it by one.
            GM.GoodVibes_6++;
            EXP_i = Random_GetEXP;

            if (GM.GoodVibes_6 == 21 || GM.GoodVibes_6 == 14 || GM.GoodVibes_6 == 7)
            {
                GM.Player_P.player_LVMax++;
                _03_LvUp[4].enabled = true;
                _03_LvUp[5].text = GM.Player_P.player_LV + "/" + GM.Player_P.player_LVMax;
            }
            else
            {
                _03_LvUp[4].enabled = false;
                _03_LvUp[5].text = "";
            }
        }
    }

    /// <summary>
    /// Same scheme for the violet character: it uses GoodVibes_7, opening rows 1621, 1623 and 1625,
    /// and reply rows 1622, 1624 and 1626. The opening faces are shock, lying and angry.
    /// </summary>
    private void GoodVibes_07(int line_no)
    {
        if (line_no == 0)
        {
            if (GM.GoodVibes_7 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("shock");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1621];
            }
            else if (GM.GoodVibes_7 > 7 && GM.GoodVibes_7 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("lying");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1623];
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("angry");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1625];
            }
        }
        else
        {
            // The lowest-band reply turns right with an angry face, while the other two face left.
            if (GM.GoodVibes_7 <= 7)
            {
                C_R_anim.SetTrigger("Body");
                C_R_anim.SetTrigger("angry");
                C_R_anim.SetTrigger("trun_R");
                Csv_Language = csvDataDic[1622];
                Random_GetEXP = UnityEngine.Random.Range(500, 1000);
            }
            else if (GM.GoodVibes_7 > 7 && GM.GoodVibes_7 < 14)
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("normal");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1624];
                Random_GetEXP = UnityEngine.Random.Range(1000, 2000);
            }
            else
            {
                C_R_anim.SetTrigger("Body_Shy");
                C_R_anim.SetTrigger("enjoy");
                C_R_anim.SetTrigger("trun_L");
                Csv_Language = csvDataDic[1626];
                Random_GetEXP = UnityEngine.Random.Range(2000, 3000);
            }

            // Cap check as in GoodVibes_01: counts 7, 14 and 21 raise it by one.
            GM.GoodVibes_7++;
            EXP_i = Random_GetEXP;

            if (GM.GoodVibes_7 == 21 || GM.GoodVibes_7 == 14 || GM.GoodVibes_7 == 7)
            {
                GM.Player_P.player_LVMax++;
                _03_LvUp[4].enabled = true;
                _03_LvUp[5].text = GM.Player_P.player_LV + "/" + GM.Player_P.player_LVMax;
            }
            else
            {
                _03_LvUp[4].enabled = false;
                _03_LvUp[5].text = "";
            }
        }
    }

    /// <summary>
    /// Shows the cage reward and applies it. It returns to Readying and unpauses, reveals the
    /// reward panel, flashes green, and writes the label plus the amount into _03_LvUp[3], which
    /// overwrites the rank text set by UI_AllText. The same amount is added to player_EXP and the
    /// state is saved. It has to run after a GoodVibes_ reply, which sets EXP_i and the level-cap
    /// indicator.
    /// </summary>
    private void Message_Obj_Down()
    {
        UIManager.UI_instance.Game_Status = UIManager.G_Status.Readying;
        UI_M.UI_Status();
        UIManager.UI_instance.GamePaused = false;
        Message_Obj.transform.GetChild(0).gameObject.SetActive(false);
        Message_Obj.transform.GetChild(1).gameObject.SetActive(true);
        Mask_Obj.gameObject.transform.localPosition = new Vector2(0, 0);

        Flash_FX_image.enabled = true;
        Flash_FX_image.color = new Color32(0, 200, 0, 255); // 綠色
        Flash_FX.enabled = true;
        Flash_FX.SetTrigger("Flash");

        // Row 402 is used when the last reply raised the level cap, and row 401 otherwise.
        if (_03_LvUp[4].enabled == true)
        {
            Csv_Language = csvDataDic[402];
            Language_Update();
        }
        else
        {
            Csv_Language = csvDataDic[401];
            Language_Update();
        }

        // The amount is EXP_i plus all seven counters. For example, EXP_i 1500 with counters 14,
        // 3, 0, 0, 0, 0, 0 gives 1517, appended directly after the label text.
        _03_LvUp[3].text = Csv_Language.TYPE + (EXP_i + GM.GoodVibes_1 + GM.GoodVibes_2 + GM.GoodVibes_3
                                             + GM.GoodVibes_4 + GM.GoodVibes_5 + GM.GoodVibes_6 + GM.GoodVibes_7);
        words = _03_LvUp[3].text;
        _03_LvUp[3].text = words.Replace("\\n", "\n");
        // The same sum is credited, so the shown and the granted amounts always match.
        GM.Player_P.player_EXP += EXP_i + GM.GoodVibes_1 + GM.GoodVibes_2 + GM.GoodVibes_3
                               + GM.GoodVibes_4 + GM.GoodVibes_5 + GM.GoodVibes_6 + GM.GoodVibes_7;

        Message_Obj.gameObject.transform.localPosition = new Vector2(0, 0);

        Message_Obj_button.Select();
        GM.PlayerDataSave();

    }

    /// <summary>
    /// Red cage scene. MaOu appears on the left and P01_Red on the right; both enter in the off
    /// pose. GoodVibes_01(0) sets the opening line, and after a press a white flash accompanies
    /// GoodVibes_01(1) with the reply and reward. Once the characters leave, Message_Obj_Down
    /// grants the experience, and Cage_room_Open[0] is set to 180.
    /// </summary>
    IEnumerator Cage_01_Red()
    {
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P01_Red;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        // Both waits continue once the slots hold the values assigned above; the right slot is
        // checked as well, unlike in the stage intros.
        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P01_Red);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");
        // Row 110 names MaOu's plate in every cage scene, and the right plate uses the character's
        // row from its stage intro.
        Csv_Name_R = csvDataDic[1013];
        Csv_Name_L = csvDataDic[110];

        // ------------------------------------------
        // ------------------------------------------
        GoodVibes_01(0);
        // The opening line's row is chosen before the 0.5 s wait, but it reaches the screen only
        // in the Dialog_Language_Update after the box stretches.
        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Dialog_Language_Update(); ImageNext.enabled = true;

        yield return new WaitUntil(() => NextMessage == true);
        // The flash starts on the press, and GoodVibes_01(1) then swaps in the reply row before it
        // is displayed.
        Show_Flash_FX(0.01f, new Color32(255, 255, 255, 255));

        GoodVibes_01(1);
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ------------------    關閉過場	----------------

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        // The cage scenes wait 1 s instead of Sec_a before hiding the characters.
        yield return new WaitForSecondsRealtime(1.0f);
        _CutScenes_Share_3(); // Player Can Play

        // Message_Obj_Down runs before UiObject[15] is hidden, so the reward panel is already up
        // when the scene overlay goes away.
        Message_Obj_Down();
        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        UI_M.Cage_room_Open[0] = 180f;

        yield return new WaitForSecondsRealtime(0.25f);
        // The flash object is deactivated 0.25 s later; Dialog_Flash_FX reactivates it on the next
        // use.
        Flash_FX.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Orange cage scene, the same sequence with P02_Orange, GoodVibes_02 and row 1113 on the right
    /// plate; it ends by setting Cage_room_Open[1] to 180.
    /// </summary>
    IEnumerator Cage_02_Orange()
    {
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P02_Orange;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P02_Orange);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");
        // Right plate row 1113 and left plate row 110, as in the other cage scenes.
        Csv_Name_R = csvDataDic[1113];
        Csv_Name_L = csvDataDic[110];

        // ------------------------------------------
        // ------------------------------------------
        GoodVibes_02(0);
        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Dialog_Language_Update(); ImageNext.enabled = true;

        yield return new WaitUntil(() => NextMessage == true);
        // White flash on the press, then the orange reply and reward roll.
        Show_Flash_FX(0.01f, new Color32(255, 255, 255, 255));
        GoodVibes_02(1);
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ------------------    關閉過場	----------------

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close

        yield return new WaitForSecondsRealtime(1.0f);
        _CutScenes_Share_3(); // Player Can Play

        Message_Obj_Down();
        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        // Index 1 corresponds to the orange cage in this ordering.
        UI_M.Cage_room_Open[1] = 180f;

        yield return new WaitForSecondsRealtime(0.25f);
        Flash_FX.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Yellow cage scene, the same sequence with P03_Yellow, GoodVibes_03 and row 1213 on the right
    /// plate; it ends by setting Cage_room_Open[2] to 180.
    /// </summary>
    IEnumerator Cage_03_Yellow()
    {
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P03_Yellow;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P03_Yellow);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");
        Csv_Name_R = csvDataDic[1213];
        Csv_Name_L = csvDataDic[110];

        // ------------------------------------------
        // ------------------------------------------
        GoodVibes_03(0);
        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Dialog_Language_Update(); ImageNext.enabled = true;

        yield return new WaitUntil(() => NextMessage == true);
        // White flash on the press, then the yellow reply and reward roll.
        Show_Flash_FX(0.01f, new Color32( 255, 255, 255, 255));

        GoodVibes_03(1);
        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ------------------    關閉過場	----------------

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close
        yield return new WaitForSecondsRealtime(1.0f);
        _CutScenes_Share_3(); // Player Can Play

        Message_Obj_Down();
        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        // Index 2 for the yellow cage; 180F is the same float value as the 180f used elsewhere.
        UI_M.Cage_room_Open[2] = 180F;

        yield return new WaitForSecondsRealtime(0.25f);
        Flash_FX.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Green cage scene, the same sequence with P04_Green, GoodVibes_04 and row 1313 on the right
    /// plate; it ends by setting Cage_room_Open[3] to 180.
    /// </summary>
    IEnumerator Cage_04_Green()
    {
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P04_Green;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P04_Green);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");
        Csv_Name_R = csvDataDic[1313];
        Csv_Name_L = csvDataDic[110];

        // ------------------------------------------
        // ------------------------------------------

        GoodVibes_04(0);
        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("Stretch");
        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Dialog_Language_Update(); ImageNext.enabled = true;

        yield return new WaitUntil(() => NextMessage == true);
        // White flash on the press, then the green reply and reward roll.
        Show_Flash_FX(0.01f, new Color32(255, 255, 255, 255));
        GoodVibes_04(1);

        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ------------------    關閉過場	----------------

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close
        yield return new WaitForSecondsRealtime(1.0f);
        _CutScenes_Share_3(); // Player Can Play

        Message_Obj_Down();
        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        // Index 3 for the green cage.
        UI_M.Cage_room_Open[3] = 180f;

        yield return new WaitForSecondsRealtime(0.25f);
        Flash_FX.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Blue cage scene, the same sequence with P05_Blue, GoodVibes_05 and row 1413 on the right
    /// plate; it ends by setting Cage_room_Open[4] to 180.
    /// </summary>
    IEnumerator Cage_05_Blue()
    {
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P05_Blue;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P05_Blue);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");
        Csv_Name_R = csvDataDic[1413];
        Csv_Name_L = csvDataDic[110];

        // ------------------------------------------
        // ------------------------------------------

        GoodVibes_05(0);
        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("Stretch");

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Dialog_Language_Update(); ImageNext.enabled = true;

        yield return new WaitUntil(() => NextMessage == true);
        // White flash on the press, then the blue reply and reward roll.
        Show_Flash_FX(0.01f, new Color32(255, 255, 255, 255));
        GoodVibes_05(1);

        Dialog_Language_Update();
        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ------------------    關閉過場	----------------

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close
        yield return new WaitForSecondsRealtime(1.0f);
        _CutScenes_Share_3(); // Player Can Play

        Message_Obj_Down();
        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        // Index 4 for the blue cage.
        UI_M.Cage_room_Open[4] = 180f;

        yield return new WaitForSecondsRealtime(0.25f);
        Flash_FX.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Indigo cage scene, the same sequence with P06_Indigo, GoodVibes_06 and row 1513 on the right
    /// plate; it ends by setting Cage_room_Open[5] to 180.
    /// </summary>
    IEnumerator Cage_06_Indigo()
    {
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P06_Indigo;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P06_Indigo);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");
        Csv_Name_R = csvDataDic[1513];
        Csv_Name_L = csvDataDic[110];

        // ------------------------------------------
        // ------------------------------------------

        GoodVibes_06(0);
        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("Stretch");

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Dialog_Language_Update(); ImageNext.enabled = true;

        yield return new WaitUntil(() => NextMessage == true);
        // White flash on the press, then the indigo reply and reward roll.
        Show_Flash_FX(0.01f, new Color32(255, 255, 255, 255));
        GoodVibes_06(1);

        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ------------------    關閉過場	----------------

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close
        yield return new WaitForSecondsRealtime(1.0f);
        _CutScenes_Share_3(); // Player Can Play

        Message_Obj_Down();
        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        // Index 5 for the indigo cage.
        UI_M.Cage_room_Open[5] = 180f;

        yield return new WaitForSecondsRealtime(0.25f);
        Flash_FX.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Violet cage scene, the same sequence with P07_Violet, GoodVibes_07 and row 1613 on the right
    /// plate; it ends by setting Cage_room_Open[6] to 180.
    /// </summary>
    IEnumerator Cage_07_Violet()
    {
        Character_L.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.MaOu;
        Character_R.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.P07_Violet;
        Character_Rb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        Character_Lb.gameObject.GetComponent<UI_Character>().Character_is = UI_Character.Character_NO.None;
        _CutScenes_Share_1();

        yield return new WaitUntil(() => Character_L.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.MaOu);
        yield return new WaitUntil(() => Character_R.gameObject.GetComponent<UI_Character>().Character_is == UI_Character.Character_NO.P07_Violet);

        C_L_anim.SetTrigger("go_Lb");
        C_R_anim.SetTrigger("go_Rb");
        C_L_anim.SetTrigger("go_IN");
        C_R_anim.SetTrigger("go_IN");
        C_L_anim.SetTrigger("say_OFF");
        C_R_anim.SetTrigger("say_OFF");
        Csv_Name_R = csvDataDic[1613];
        Csv_Name_L = csvDataDic[110];

        // ------------------------------------------
        // ------------------------------------------

        GoodVibes_07(0);
        yield return new WaitForSecondsRealtime(0.5f);
        anim.SetTrigger("Stretch");

        StartCoroutine(Say_switch(C_R_anim, Name_R.gameObject));
        Dialog_Language_Update(); ImageNext.enabled = true;

        yield return new WaitUntil(() => NextMessage == true);

        // White flash on the press, then the violet reply and reward roll.
        Show_Flash_FX(0.01f, new Color32(255, 255, 255, 255));
        GoodVibes_07(1);

        Dialog_Language_Update();

        yield return new WaitUntil(() => NextMessage == true);

        // ------------------------------------------
        // ------------------------------------------

        // ------------------    關閉過場	----------------

        NextMessage = false; ImageNext.enabled = false;
        _CutScenes_Share_2(); // Cutscenes Close
        yield return new WaitForSecondsRealtime(1.0f);
        _CutScenes_Share_3(); // Player Can Play

        Message_Obj_Down();
        yield return new WaitForSecondsRealtime(Sec_b);
        UIManager.UI_instance.UiObject[15].SetActive(false);
        // Index 6 for the violet cage, the last of the seven.
        UI_M.Cage_room_Open[6] = 180f;

        yield return new WaitForSecondsRealtime(0.25f);
        Flash_FX.transform.gameObject.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Fills every static label in the current language by pointing Csv_Language at a fixed row,
    /// calling Language_Update and copying TYPE into the widget. Some groups also convert literal
    /// "\n" sequences into line breaks. It also rolls the loading tip. Start calls it after
    /// Language_TAB; calling it again after a language change relabels the interface and rolls a
    /// new tip.
    /// </summary>
    public void UI_AllText()
    {
        // ---- 01_Title // 遊戲標題
        Csv_Language = csvDataDic[2];
        Language_Update();
        _01_Title[0].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[3];
        Language_Update();
        _01_Title[1].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[4];
        Language_Update();
        _01_Title[2].text = Csv_Language.TYPE;

        // ---- 03_Toggle // 稀有度Toggle
        Csv_Language = csvDataDic[10];
        Language_Update();
        _03_Toggle[0].text = Csv_Language.TYPE;
        words = _03_Toggle[0].text;
        _03_Toggle[0].text = words.Replace("\\n", "\n");

        Csv_Language = csvDataDic[11];
        Language_Update();
        _03_Toggle[1].text = Csv_Language.TYPE;
        words = _03_Toggle[1].text;
        _03_Toggle[1].text = words.Replace("\\n", "\n");

        Csv_Language = csvDataDic[12];
        Language_Update();
        _03_Toggle[2].text = Csv_Language.TYPE;
        words = _03_Toggle[2].text;
        _03_Toggle[2].text = words.Replace("\\n", "\n");

        Csv_Language = csvDataDic[13];
        Language_Update();
        _03_Toggle[3].text = Csv_Language.TYPE;
        words = _03_Toggle[3].text;
        _03_Toggle[3].text = words.Replace("\\n", "\n");

        // ---- 03_LvUp // 等級提升
        Csv_Language = csvDataDic[41];
        Language_Update();
        _03_LvUp[0].text = Csv_Language.TYPE;
        words = _03_LvUp[0].text;
        _03_LvUp[0].text = words.Replace("\\n", "\n");


        Csv_Language = csvDataDic[42];
        Language_Update();
        _03_LvUp[1].text = Csv_Language.TYPE;
        words = _03_LvUp[1].text;
        _03_LvUp[1].text = words.Replace("\\n", "\n");


        Csv_Language = csvDataDic[43];
        Language_Update();
        _03_LvUp[2].text = Csv_Language.TYPE;
        words = _03_LvUp[2].text;
        _03_LvUp[2].text = words.Replace("\\n", "\n");

        // Stronghold levels 1 to 10 select rows 151 to 160; for example, level 3 shows row 153.
        // Any other level matches no case, so Csv_Language still holds row 43 and _03_LvUp[3]
        // repeats that text.
        switch (GM.Stronghold_LV) // 等級
        {
            case (1):
                Csv_Language = csvDataDic[151];
                Language_Update();
                break;

            case (2):
                Csv_Language = csvDataDic[152];
                Language_Update();
                break;

            case (3):
                Csv_Language = csvDataDic[153];
                Language_Update();
                break;

            case (4):
                Csv_Language = csvDataDic[154];
                Language_Update();
                break;

            case (5):
                Csv_Language = csvDataDic[155];
                Language_Update();
                break;

            case (6):
                Csv_Language = csvDataDic[156];
                Language_Update();
                break;

            case (7):
                Csv_Language = csvDataDic[157];
                Language_Update();
                break;

            case (8):
                Csv_Language = csvDataDic[158];
                Language_Update();
                break;

            case (9):
                Csv_Language = csvDataDic[159];
                Language_Update();
                break;

            case (10):
                Csv_Language = csvDataDic[160];
                Language_Update();
                break;
        }

        // This rank text is what Message_Obj_Down later overwrites with the reward amount.
        _03_LvUp[3].text = Csv_Language.TYPE;
        words = _03_LvUp[3].text;
        _03_LvUp[3].text = words.Replace("\\n", "\n");

        // ---- LvUp // 選單

        Csv_Language = csvDataDic[20];
        Language_Update();
        _02_Option[0].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[21];
        Language_Update();
        _02_Option[1].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[22];
        Language_Update();
        _02_Option[2].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[23];
        Language_Update();
        _02_Option[3].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[24];
        Language_Update();
        _02_Option[4].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[25];
        Language_Update();
        _02_Option[5].text = Csv_Language.TYPE;
        words = _02_Option[5].text;
        _02_Option[5].text = words.Replace("\\n", "\n");

        Csv_Language = csvDataDic[26];
        Language_Update();
        _02_Option[6].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[27];
        Language_Update();
        _02_Option[7].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[28];
        Language_Update();
        _02_Option[8].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[29];
        Language_Update();
        _02_Option[9].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[30];
        Language_Update();
        _02_Option[10].text = Csv_Language.TYPE;

        // ---- 03_Stage // 挑戰選單

        Csv_Language = csvDataDic[31];
        Language_Update();
        _03_Stage[0].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[32];
        Language_Update();
        _03_Stage[1].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[33];
        Language_Update();
        _03_Stage[2].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[34];
        Language_Update();
        _03_Stage[3].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[35];
        Language_Update();
        _03_Stage[4].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[36];
        Language_Update();
        _03_Stage[5].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[37];
        Language_Update();
        _03_Stage[6].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[38];
        Language_Update();
        _03_Stage[7].text = Csv_Language.TYPE;

        // ---- 04_WIN // 獲勝標題

        Csv_Language = csvDataDic[44];
        Language_Update(); // 挑戰成功
        _04_WIN[0].text = Csv_Language.TYPE;


        // ---- 05_LOSE // 失敗標題

        Csv_Language = csvDataDic[47]; //返回 / [47]
        // Row 47 labels the second button of the win, lose and pause screens alike.
        Language_Update();
        _04_WIN[1].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[45]; // 挑戰失敗 / [45]
        Language_Update();
        _05_LOSE[0].text = Csv_Language.TYPE;


        // ---- 06_Pause // 暫停
        Csv_Language = csvDataDic[47];
        Language_Update();
        _05_LOSE[1].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[46];
        Language_Update();
        _06_Pause[0].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[47];
        Language_Update();
        _06_Pause[1].text = Csv_Language.TYPE;

        // ---- 07_Loading // 載入
        Csv_Language = csvDataDic[70];
        Language_Update();
        _07_Loading[0].text = Csv_Language.TYPE;

        // 隨機小提示
        TipsChance = UnityEngine.Random.Range(71, 90);

        // Random.Range(71, 90) yields 71 to 89. For controller players, 86 and 87 both become row
        // 8687 and 88 and 89 become row 8889; for example, a roll of 87 shows row 8687.
        if (UIManager.UI_instance.Player_Use_Controller == true)
        {
            if (TipsChance == 86 || TipsChance == 87)
            {
                TipsChance = 8687;
            }

            if (TipsChance == 88 || TipsChance == 89)
            {
                TipsChance = 8889;
            }
        }

        // Every possible value must exist as a table row, or this lookup throws.
        Csv_Language = csvDataDic[TipsChance];
        Language_Update();
        Loading_Tips.text = Csv_Language.TYPE;

        // ---- 08_Playing // 戰鬥相關

        Csv_Language = csvDataDic[140];
        Language_Update();
        _08_Playing[0].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[141];
        Language_Update();
        _08_Playing[1].text = Csv_Language.TYPE;

        Csv_Language = csvDataDic[142];
        Language_Update();
        _08_Playing[2].text = Csv_Language.TYPE;
    }
}
