/*
 * Runs the game's persistent UI as a single surviving instance. Each frame it counts down the
 * cage-room timers, tracks combo and play time, and turns GamePaused into Time.timeScale; it also
 * reads keyboard, gamepad and trigger input, advances the stage timer, checks stage-clear
 * conditions and rewrites every on-screen stat text. Nearly all game state lives on GameManager
 * (GM): this class reads it to build texts and panels, and writes back clear flags, per-stage
 * minion and skill counts, card unlocks and slot contents. Game_Status selects what UI_Status
 * shows and which per-frame branches run. A clear starts a coroutine that sets Win, saves, shows
 * the win panel, zeroes the stage counters and rebuilds the stage buttons. Start needs
 * GameManager.instance to exist, because it loads or creates the card save and fills the card
 * slots from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

using System.IO;


/// <summary>
/// Lives on a persistent UI root. That object must also carry UI_focus, Game_Scenes_Button,
/// Animator, Language_UI and Game_Scenes, with UIHpBar and UIMpBar somewhere below it. Start and
/// the win coroutines look these up by type and use them without null checks.
/// </summary>
public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Set by Awake to the first instance that wakes. Several methods here reach fields through it,
    /// such as UI_instance.GM_MOD and UI_instance.UiObject; once duplicates are destroyed, these
    /// resolve to this same object.
    /// </summary>
    public static UIManager UI_instance;

    //GameManager   
    private GameManager GM;

    //視覺化按鈕
    private Game_Scenes_Button GS_Button;
    //控制模式
    public bool Player_Use_Controller;
    //最新選取的世界按鈕
    public Button Last_Select_World_Button;
    //最新選取的關卡按鈕
    public Button Last_Select_Stage_Button;

    //先進來看看
    private UI_focus UIfocus;

    //文字淡化
    private Animator anim;

    //血量UI
    private UIHpBar UI_HpBar;
    //魔力UI
    private UIMpBar UI_MpBar;
    //血量
    public GameObject HpBar_Hp_max_temp;
    /// <summary>
    /// text_Update sets these bar widths directly from stat totals. The *_max bars use base plus
    /// buff, while the *_max_temp and *_now bars also add the temporary bonus. So 100 base HP with
    /// 20 buff and 10 temp gives widths 130, 120 and 130.
    /// </summary>
    public GameObject HpBar_Hp_max;
    public GameObject HpBar_Hp_now;
    //魔力
    public GameObject MpBar_Mp_max_temp;
    /// <summary>
    /// Same width scheme as the HP bars, driven by the MP base, buff and temporary totals.
    /// </summary>
    public GameObject MpBar_Mp_max;
    public GameObject MpBar_Mp_now;
    //開局展示版權
    public GameObject Copyright;
    //UI物件
    public GameObject[]     UiObject; 

    // 0.UIObject_Manager                                         
    // 1.Scenes_Manager                                           
    // 2.Trigger_Manager                                          
    // 3.EndPoint_Manager                                         
    // 4.Platform_Manager                                         
    // 5.Slope_Manager                                            
    // 6.Game_UI                                                  
    // 7.GameTitle_UI                                             
    // 8.LevelUp_UI                                               
    // 9.StageSelect_UI                                           
    // 10.Option_UI                                               
    // 11.Loading_UI                                              
    // 12.Game_Win                                                
    // 13.Catch_Lose                                              
    // 14.Pause_UI                                                
    // 15.UI_AddCard                                              
    // 16.Message_BG                                              
    // 17.Setting_UI                                              
    // 18.Cage_Show                                               
    // 19.Player                                                  
    
    public GameObject[] WorldCountry;//force ,-1 12
    /// <summary>
    /// Only element 0 is used in this class: it is hidden when a stage becomes Readying and shown
    /// again when the status turns Win.
    /// </summary>
    public GameObject[] Stronghold_Scene; //-1
    /// <summary>
    /// One stage button per stage, indexed from 0. world_Stage_data and OnSatgeButton activate and
    /// grey entries up to index 6, so each of these seven world arrays needs at least seven
    /// elements.
    /// </summary>
    public GameObject[] Red_Scene;//-1 6
    public GameObject[] Orange_Scene;//-1 13
    public GameObject[] Yellow_Scene;//-1 9
    public GameObject[] Green_Scene;//-1 9
    public GameObject[] Blue_Scene;
    public GameObject[] Indigo_Scene;
    public GameObject[] Violet_Scene;
    /// <summary>
    /// In most states this panel is moved off-screen to y -2000 rather than deactivated, and it
    /// moves back to y 40 while Playing. Its first child is the boss counter, which UI_Status shows
    /// only for a small nonzero boss target and which UI_ColorPart tints.
    /// </summary>
    public GameObject M_E_show;
    /// <summary>
    /// Root whose Images UI_ColorPart tints with the current world's color each time UI_Status runs
    /// in Playing.
    /// </summary>
    public GameObject ColorInWorld;
    /// <summary>
    /// Developer panel. The M key hides it by moving it to y -2000 and shows it by moving it back
    /// to the origin. Start activates it in the ending scene, and UI_Status activates it on the
    /// title screen.
    /// </summary>
    [SerializeField,Header("GM_MOD")]       public GameObject GM_MOD;
    
    /// <summary>
    /// Running combo clock that Update advances only while Combo_Hit_i is nonzero. Nothing in this
    /// class resets it, so addCombo sets the deadline relative to whatever value it has reached.
    /// </summary>
    public float ComboCount_time_f = 0.45f;   //延遲

    //Game UI
    //遊戲時間
    public Text TotalPlay_Text;
    /// <summary>
    /// Moving_Text through Minions_stage_Text are debug readouts of GameManager values, rewritten
    /// every frame by text_Update.
    /// </summary>
    public Text Moving_Text;
    public Text UI_status;
    public Text UI_foucs_Text;
    public Text UI_particle;
    public Text UI_paused;
    public Text Backstab_Text;
    public Text M_Follow_Text;
    public Text KillBonus_Text;
    public Text DieBonus_Text;
    public Text UseSkill_stage_Text;
    public Text only_Minions_Clear_Text;
    public Text only_Maou_Clear_Text;
    public Text Skill_stage_Text;
    public Text Minions_stage_Text;
    [SerializeField,Space(10)]
    public Text Combo_Text;
    public Text world_Text;
    public Text E_total_Text;
    public Text M_total_Text;
    public Text S_T_total_Text;
    public Text LvText;
    public Text time_Text;
    public Text stage_Text;

    //hp,mp,at,mo,fo,ju
    public Text HpText;
    public Text HpBuff;
    public Text HpSec;
    public Text HpSecPlus;
    public Text MpText;
    public Text MpBuff;
    public Text MpSec;
    public Text MpSecPlus;
    public Text AtkText;
    public Text AtkBuff;
    public Text MoveText;
    public Text MoveBuff;
    public Text MoveForce;
    public Text MoveForceBuff;
    public Text JumpText;
    public Text JumpBuff;
    public Text ExpText;
    public Text ExpBuff;
    /// <summary>
    /// Seven cage rooms in world order Red to Violet. Check_Cage_P_Room activates room i when that
    /// world's Skip array has index 1 set, and Update drives one countdown per room.
    /// </summary>
    public GameObject[] P_room = new GameObject[7];
    /// <summary>
    /// Countdown label per room. Update writes it as minutes and zero-padded seconds, or as OPEN
    /// once that room's timer value has reached -1.
    /// </summary>
    public Text[] reciprocal = new Text[7];

    //sec用
    public float Real_Time;
    /// <summary>
    /// Seconds spent in the current stage, advanced only while the status is Playing. StageReset
    /// sets it back to 0, and Stage_time_i is its floor.
    /// </summary>
    public float Stage_time_f;
        
    //用來輸出用的秒數
    [HideInInspector]
    public int Stage_time_i;
    /// <summary>
    /// Combo deadline on the ComboCount_time_f clock; is_combo stays true while the clock has not
    /// passed it. addCombo pushes it one second past the current clock, and activateComboTime sets
    /// it to 0.5 when a combo ends.
    /// </summary>
    public float ComboInput_f;

    [HideInInspector]    
    public int Combo_Hit_i;
    
    //卡片預置格        
    private DragAndDropItem Set_T_01;    
    /// <summary>
    /// Each Set_T_nn caches the DragAndDropItem on the matching top slot T_nn. Start fills them
    /// once, card_updata pushes saved card data into them, and prior_data reads their data back
    /// into GameManager.
    /// </summary>
    private DragAndDropItem Set_T_02;    
    private DragAndDropItem Set_T_03;    
    private DragAndDropItem Set_T_04;    
    private DragAndDropItem Set_T_05;    
    private DragAndDropItem Set_T_06;    
    private DragAndDropItem Set_T_07;    
    private DragAndDropItem Set_T_08;    
    private DragAndDropItem Set_T_09;    
    private DragAndDropItem Set_T_10;       
    private DragAndDropItem Set_T_11;       
    private DragAndDropItem Set_T_12;       

    //上排卡物件    
    public ParticleSystem AddCardFX;

    //抓上方卡片位置
    public GameObject[] UI_Top_Card;   
    /// <summary>
    /// T_01 to T_12 are hidden in the Inspector, yet Start reads components from each without a
    /// null check. All twelve must therefore already hold objects when Start runs.
    /// </summary>
    [HideInInspector]
    public GameObject T_01;     
    [HideInInspector]
    public GameObject T_02;     
    [HideInInspector]
    public GameObject T_03;     
    [HideInInspector]
    public GameObject T_04;     
    [HideInInspector]
    public GameObject T_05;     
    [HideInInspector]
    public GameObject T_06;     
    [HideInInspector]
    public GameObject T_07;     
    [HideInInspector]
    public GameObject T_08;     
    [HideInInspector]
    public GameObject T_09;  
    [HideInInspector]
    public GameObject T_10;     
    [HideInInspector]
    public GameObject T_11;     
    [HideInInspector]
    public GameObject T_12;   

    //抓卡片圖片
    private Image T_01i;
    /// <summary>
    /// Image of each top slot. Its sprite is chosen by indexing that slot's minions_NO array with
    /// the slot's card number.
    /// </summary>
    private Image T_02i;
    private Image T_03i;
    private Image T_04i;
    private Image T_05i;
    private Image T_06i;
    private Image T_07i;
    private Image T_08i;
    private Image T_09i;
    private Image T_10i;
    private Image T_11i;
    private Image T_12i;

    //下排卡物件
    //卡片預置格
    private DragAndDropItem Set_drop_A;
    /// <summary>
    /// Cached bottom-slot components. Input_KeyCode re-fetches each one from UI_Down_Card right
    /// before use, so a card moved between slots is still found.
    /// </summary>
    private DragAndDropItem Set_drop_B;
    private DragAndDropItem Set_drop_C;
    private DragAndDropItem Set_drop_D;
    private DragAndDropItem Set_drop_E;
    //抓下方卡片位置
    public GameObject[] UI_Down_Card;
    /// <summary>
    /// First child of each UI_Down_Card entry, cached in Start. text_Update takes this child's own
    /// first child as drop_A to drop_E every frame.
    /// </summary>
    private GameObject D_Card_Child_A;
    private GameObject D_Card_Child_B;
    private GameObject D_Card_Child_C;
    private GameObject D_Card_Child_D;
    private GameObject D_Card_Child_E;
    /// <summary>
    /// Reassigned every frame in text_Update, so a value set in the Inspector only matters until
    /// the first Update. Input_KeyCode skips a slot while its drop object is null.
    /// </summary>
    public GameObject drop_A;
    public GameObject drop_B;
    public GameObject drop_C;
    public GameObject drop_D;
    public GameObject drop_E;
    //抓下方卡片
    private Image drop_Ai;
    private Image drop_Bi;
    private Image drop_Ci;
    private Image drop_Di;
    private Image drop_Ei;
    /// <summary>
    /// Buff indicator per bottom slot. text_Update enables it while that slot's card number is
    /// nonzero, and UI_Status resets its color when a stage becomes Readying.
    /// </summary>
    public Image buff_A;
    public Image buff_B;
    public Image buff_C;
    public Image buff_D;
    public Image buff_E;

    //手術
    public Text Soul_Text;
    public Text BuffMessage;
    /// <summary>
    /// Update copies this into Time.timeScale every frame: true gives 0 and false gives 1. Anything
    /// driven by Time.deltaTime halts while it is true, including the stage timer, play clock and
    /// cage countdowns.
    /// </summary>
    public bool GamePaused;
    public bool Camera_Tab_AB;

    
    //遊戲狀態
    public G_Status Game_Status;
    [System.Serializable]
    public enum G_Status
    {
        /// <summary>
        /// UI_Status and Update branch on these values. The win coroutines set Win before their
        /// first yield, so the per-frame clear check, which requires Playing, cannot start a second
        /// coroutine for the same clear.
        /// </summary>
        GameTitle,
        Loading,
        Cutscenes,
        Readying,
        LevelUp,
        StageSelect,
        Option,
        Playing,
        Pausing,
        Win,
        Lose,
        GameOver
    }

    //世界狀態 0.主城 1.紅世界 2.橙世界 3.黃世界 4.綠世界 5.青世界 6.藍世界 7.紫世界 
    public StageWorld WhatWorld;
    /// <summary>
    /// world_Text and the debug status text print the member name, so renaming a member changes
    /// on-screen text. ColorPart and UI_ColorPart map each member to a tint, and Stronghold falls
    /// through to white.
    /// </summary>
    public enum StageWorld
    {
        Stronghold,
        Red,  // 1
        Orange, // 2
        Yellow, // 3
        Green,  // 4 
        Blue,   // 5
        Indigo, // 6
        Violet  // 7
    }

    /// <summary>
    /// PlayStageTarget requires Stage_time_i to exceed this. With 9, a stage can clear at 10 whole
    /// seconds at the earliest, even if the kill target is met sooner.
    /// </summary>
    private int least_ClearTime = 9;
    //計時用參數 
    private int hour=0;//h
    /// <summary>
    /// hour, minute, second and millisecond are recomputed from Real_Time every Update; text_Update
    /// displays hour, minute and second.
    /// </summary>
    private int minute=0;//m
    private int second=0;//s
    private int millisecond=0;//s

    //選關用
    public bool ShowLoading=false;
    public bool ClosLoading=false;
    //傀儡140
    public GameObject button_L;
    /// <summary>
    /// Right scroll button. UI_Top_Update shows it only when at least one of the seventh to twelfth
    /// top cards is unlocked.
    /// </summary>
    public GameObject button_R;
    /// <summary>
    /// UI_Top_Update enables this ScrollRect only when a top card beyond the first six is unlocked.
    /// Otherwise it pins the first child of this object to a fixed size and position.
    /// </summary>
    public ScrollRect View_port;      //滾動區域
    public Image Target_Handle;       //放入水平條位置    

    //Loading_UI    
    private Language_UI L_UI; 
    /// <summary>
    /// Guards the scene change in SaveWinBlahblah_NextCutscenes so GoToWinsCutscenesScene is called
    /// once. This class only ever sets it to true.
    /// </summary>
    public bool NextCutscenes_show; // 下個過場
    
    //BGM
    public GameObject stage_music;//bgm
    /// <summary>
    /// Cached in Start from stage_music. UI_Status pauses it in the Pausing state, and
    /// RealTime_UI_Status unpauses it every frame while Playing.
    /// </summary>
    private AudioSource stage_music_AudioSource;//bgm

    /// <summary>
    /// Update mirrors ShowLoading into this and se_action_one every frame, so a value written
    /// elsewhere lasts only until the next Update.
    /// </summary>
    public bool click_action_one;//點擊避免重複執行
    public bool se_action_one;//se避免重複執行

    //動畫一幀問題
    public bool is_combo;//動畫一幀問題Combo

    //獄中人windowsADV
    public float[] Cage_room_Open;
    /// <summary>
    /// Scratch arrays for the seven cage countdowns, recomputed every frame from Cage_room_Open,
    /// which must also hold at least seven entries.
    /// </summary>
    private int[] Cage_Minute = new int[7] { 0, 0, 0, 0, 0, 0, 0 };
    private float[] Cage_Seconds = new float[7] { 0f, 0f, 0f, 0f, 0f, 0f, 0f };
    /// <summary>
    /// Per-room accumulator of Time.deltaTime. Each time it reaches one second, it is zeroed and
    /// that room's Cage_room_Open drops by one.
    /// </summary>
    private float[] P_room_timer = new float[7] { 0f, 0f, 0f, 0f, 0f, 0f, 0f };


    //xinput
    private float LT;
    private float RT;
    /// <summary>
    /// Trigger latches. Each is set when a trigger pull fires an action and cleared only once the
    /// trigger falls back under the 0.05 dead zone, so a held trigger acts once.
    /// </summary>
    private bool LT_one = false;
    private bool RT_one = false;



    //一開始
    void Awake()
    {
        // Keeps one UIManager across scene loads. The first instance becomes UI_instance and
        // persists; any later one destroys its whole GameObject, children included.
        if (UI_instance == null)
        {
            UI_instance = this;
            this.name = "最初的UI管理";
            // DontDestroyOnLoad on a component applies to its GameObject, and Unity only keeps
            // root objects alive this way.
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != UI_instance)
            {
                // The instance already kept wins, so a copy placed in a newly loaded scene is
                // removed together with its children.
                Destroy(this.gameObject);
            }
        }
    }


    // Use this for initialization
    void Start()
    {
        //非本物件組件取得  
        GM = GameManager.instance;
        //BGM
        stage_music_AudioSource = stage_music.GetComponent<AudioSource>();

        // Sibling components are fetched by type without null checks; input and status code later
        // dereferences them directly.
        UIfocus = GetComponent<UI_focus>();
        GS_Button = GetComponent<Game_Scenes_Button>();

        // Searched among this object and its children, returning the first match.
        UI_HpBar = GetComponentInChildren<UIHpBar>();
        UI_MpBar = GetComponentInChildren<UIMpBar>();
        anim = GetComponent<Animator>();

        // Read through UI_instance rather than this; for the surviving instance both refer to the
        // same object.
        L_UI = UI_instance.GetComponent<Language_UI>();

        // Continues the play-time clock from the total kept on GameManager; Update writes the
        // grown value back every frame.
        Real_Time = GM.TotalPlay_time_f;

        // Only on the title screen, this hides children from index 1 up to childCount - 12. Child
        // 0 and the last eleven children are left untouched; with 20 children, indices 1 to 8 are
        // hidden.
        if (Game_Status == G_Status.GameTitle)//開局改為G_Status.GameTitle，取消選單UI
        {
            for (int i = 1; i < transform.childCount-11 ; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        //結局準完整開發者模式
        if (SceneManager.GetActiveScene().name == "05_Ending")
        {
            // In the ending scene every UI panel and child 0 are hidden first. Then only the
            // developer panel and UiObject 0, 1 and 6 are turned back on.
            for (int i = 0; i < UiObject.Length; i++)
            {
                UiObject[i].SetActive(false);
            }
            transform.GetChild(0).gameObject.SetActive(false);
            GM_MOD.SetActive(true);
            UiObject[0].SetActive(true);
            UiObject[1].SetActive(true);
            UiObject[6].SetActive(true);
        }


        //UI面板 只獲取物件組件         out   
        //上排卡      
        Set_T_01 = T_01.GetComponent<DragAndDropItem>();
        // All these component lookups must come before card_updata below, which writes through
        // every cached slot component and image.
        T_01i = T_01.GetComponent<Image>();
        Set_T_02 = T_02.GetComponent<DragAndDropItem>();
        T_02i = T_02.GetComponent<Image>();
        Set_T_03 = T_03.GetComponent<DragAndDropItem>();
        T_03i = T_03.GetComponent<Image>();
        Set_T_04 = T_04.GetComponent<DragAndDropItem>();
        T_04i = T_04.GetComponent<Image>();
        Set_T_05 = T_05.GetComponent<DragAndDropItem>();
        T_05i = T_05.GetComponent<Image>();
        Set_T_06 = T_06.GetComponent<DragAndDropItem>();
        T_06i = T_06.GetComponent<Image>();
        Set_T_07 = T_07.GetComponent<DragAndDropItem>();
        T_07i = T_07.GetComponent<Image>();
        Set_T_08 = T_08.GetComponent<DragAndDropItem>();
        T_08i = T_08.GetComponent<Image>();
        Set_T_09 = T_09.GetComponent<DragAndDropItem>();
        T_09i = T_09.GetComponent<Image>();
        Set_T_10 = T_10.GetComponent<DragAndDropItem>();
        T_10i = T_10.GetComponent<Image>();
        Set_T_11 = T_11.GetComponent<DragAndDropItem>();
        T_11i = T_11.GetComponent<Image>();
        Set_T_12 = T_12.GetComponent<DragAndDropItem>();
        T_12i = T_12.GetComponent<Image>();

        //下排卡      
        Set_drop_A = drop_A.GetComponent<DragAndDropItem>();
        drop_Ai = drop_A.GetComponent<Image>();
        Set_drop_B = drop_B.GetComponent<DragAndDropItem>();
        drop_Bi = drop_B.GetComponent<Image>();
        Set_drop_C = drop_C.GetComponent<DragAndDropItem>();
        drop_Ci = drop_C.GetComponent<Image>();
        Set_drop_D = drop_D.GetComponent<DragAndDropItem>();
        drop_Di = drop_D.GetComponent<Image>();
        Set_drop_E = drop_E.GetComponent<DragAndDropItem>();
        drop_Ei = drop_E.GetComponent<Image>();

        // Each UI_Down_Card entry needs at least one child. text_Update later goes one level
        // further down from here to reach each drop slot.
        D_Card_Child_A = UI_Down_Card[0].transform.GetChild(0).gameObject;
        D_Card_Child_B = UI_Down_Card[1].transform.GetChild(0).gameObject;
        D_Card_Child_C = UI_Down_Card[2].transform.GetChild(0).gameObject;
        D_Card_Child_D = UI_Down_Card[3].transform.GetChild(0).gameObject;
        D_Card_Child_E = UI_Down_Card[4].transform.GetChild(0).gameObject;


        //讀取存檔(存檔內容含卡片數量)
        if (File.Exists(Application.persistentDataPath + "/card_data.txt")) //確認是否存在存檔文件
        {
            // With a save file present, GameManager loads the card data and card_updata copies it
            // into the slots.
            GM.CardDataLoad();
            card_updata();
        }
        else //不存在建立存檔文件並寫入
        {
            // Without a save file, GameManager writes one from its current values, and the slots
            // keep the state they have in the scene.
            GM.CardDataSave();
        }

        // The calls below rebuild, all from GameManager state: the cage rooms, stage buttons,
        // top-row scroll state, slot visibility, and the panels for the starting status.
        Check_Cage_P_Room();
        //視覺化章節關卡條
        OnSatgeButton();
        UI_Top_Update();
        Player_Card_Bool();
        UI_Status();
    }//Start End


    //確認牢籠狀態
    public void Check_Cage_P_Room()
    {
        // Each world whose Skip array has index 1 set shows the cage panel and that world's room.
        // The method only activates objects, so a room already shown stays shown even if its flag
        // is later cleared.
        if (GM.Skip_Red[1])
        {
            UiObject[18].SetActive(true);
            P_room[0].SetActive(true);
        }
        if (GM.Skip_Orange[1])
        {
            UiObject[18].SetActive(true);
            P_room[1].SetActive(true);
        }
        if (GM.Skip_Yellow[1])
        {
            UiObject[18].SetActive(true);
            P_room[2].SetActive(true);
        }
        if (GM.Skip_Green[1])
        {
            UiObject[18].SetActive(true);
            P_room[3].SetActive(true);
        }
        if (GM.Skip_Blue[1])
        {
            UiObject[18].SetActive(true);
            P_room[4].SetActive(true);
        }
        if (GM.Skip_Indigo[1])
        {
            UiObject[18].SetActive(true);
            P_room[5].SetActive(true);
        }
        if (GM.Skip_Violet[1])
        {
            UiObject[18].SetActive(true);
            P_room[6].SetActive(true);
        }
    }

    /// <summary>
    /// Counts a hit and moves the deadline to one second past the current combo clock. With the
    /// clock at 3.2, the deadline becomes 4.2, and the combo holds until about one more second of
    /// frames has passed.
    /// </summary>
    public void addCombo()
    {
        Combo_Hit_i = Combo_Hit_i + 1;
        ComboInput_f = ComboCount_time_f + 1;

    }

    /// <summary>
    /// Starts the watcher that clears the combo once its window closes. Each call starts another
    /// coroutine, and every one of them ends on the same condition.
    /// </summary>
    public void Combo_Time()
    {
        StartCoroutine(activateComboTime());
    }

    IEnumerator activateComboTime()
    {

        // Waits one frame so Update has recomputed is_combo after the latest hit before the
        // condition is first tested.
        yield return null;
        // Resumes on the first frame Update finds the combo clock past ComboInput_f.
        yield return new WaitWhile(()=>is_combo);

        // Zeroing the hit count also stops Update from advancing the combo clock.
        Combo_Hit_i = 0;
        // The deadline becomes 0.5 on a clock that has already passed it, so is_combo stays false
        // until addCombo raises the deadline again.
        ComboInput_f = 0.5f;

    }

    /// <summary>
    /// Per-frame work runs in a fixed order: cage countdowns, input-repeat flags, combo state,
    /// pause, play clock, input, stage timer, clear checks, and last every text readout. The texts
    /// therefore reflect this frame's changes.
    /// </summary>
    void Update()//用於功能計時
    {
        //每秒倒數一次 for 24
        for (int i = 0; i < 7; i++)
        {
            // Splits the remaining seconds into minutes and seconds. The int cast truncates toward
            // zero, so 125 gives 2 and 5. For -1 it gives 0 and -1, because C# % keeps the sign of
            // the dividend.
            Cage_Minute[i] = (int)(Cage_room_Open[i] / 60);
            Cage_Seconds[i] = Cage_room_Open[i] % 60;
            P_room_timer[i] += Time.deltaTime;
            // A room counts as open once its value reaches -1. From then on the else branch no
            // longer runs, so the value stops decreasing.
            if (Cage_Minute[i] == 0 && Cage_Seconds[i] == -1)
            {
                reciprocal[i].text = "OPEN";
            }
            else
            {
                // Ticks once per accumulated second. The label uses the minutes and seconds
                // computed before the decrement: with 125 it shows 2：05 and the value becomes 124.
                // At 0 it shows 0：00, the value drops to -1, and the label reads OPEN from the
                // next frame.
                if (P_room_timer[i] >= 1)
                {
                    P_room_timer[i] = 0;
                    Cage_room_Open[i] -= 1;
                    reciprocal[i].text = Cage_Minute[i] + "：" + string.Format("{0:00}", Cage_Seconds[i]);
                }
            }
        }
        //防止重複
        if (ShowLoading)//ClosLoading即將關閉
        {
            // While a loading screen is requested, both repeat guards are held true. They drop to
            // false on the first frame ShowLoading is false.
            click_action_one = true;
            se_action_one = true;
        }
        else
        {
            click_action_one = false;
            se_action_one = false;
        }

        // The combo clock only runs while there are hits, so an idle clock keeps its value until
        // the next hit.
        if (Combo_Hit_i != 0)
        {
            ComboCount_time_f += Time.deltaTime;
        }

        // is_combo is true while the clock has not passed the deadline; activateComboTime waits
        // for it to turn false.
        if (ComboCount_time_f > ComboInput_f)
        {
            is_combo = false;
        }
        else
        {
            is_combo = true;
        }



        //暫停功能
        if (GamePaused)
            Time.timeScale = 0;

        else
            Time.timeScale = 1;

        //遊戲時間
        Real_Time += Time.deltaTime;
        // (int)Real_Time is taken before dividing, so these are integer divisions. 3725.6 seconds
        // gives 1 hour, (3725 - 3600) / 60 = 2 minutes, 3725 - 3600 - 120 = 5 seconds and 600
        // milliseconds.
        hour = (int)Real_Time / 3600;
        minute = ((int)Real_Time - hour * 3600) / 60;
        second = (int)Real_Time - hour * 3600 - minute * 60;
        millisecond = (int)((Real_Time - (int)Real_Time) * 1000);
        // Writes the total back so GameManager holds the current play time for saving and for the
        // next Start.
        GM.TotalPlay_time_f = Real_Time;


        // Input is read before the stage timer and the clear check. A pause pressed this frame is
        // already in Game_Status when RealTime_UI_Status and PlayStageTarget test it.
        Input_KeyCode();

        RealTime_UI_Status();

        //過關按鈕
        PlayStageTarget();

        //show
        text_Update();


    }//Update End

    /// <summary>
    /// Reads every keyboard, gamepad and trigger binding each frame. Card, pause, stage-select and
    /// secret-room input depend on Game_Status, while the screenshot, developer, achievement and
    /// Shift keys work in any state.
    /// </summary>
    void Input_KeyCode()
    {
        //裝飾用截圖
        if (Input.GetButtonDown("HV_L_Press"))
        {
            // The screenshot is requested only once the Steam API has initialised.
            if (SteamManager.Initialized)
            {
                Steamworks.SteamScreenshots.TriggerScreenshot();
            }
        }

        //開始暫停鈕
        if (Input.GetButtonDown("Start")||Input.GetKeyDown(KeyCode.Escape))
        {
            // Start or Escape toggles only between Playing and Pausing. In any other status the
            // press changes nothing except re-running UI_Status.
            if (Game_Status == G_Status.Playing)
            {
                Game_Status = G_Status.Pausing;
                // The flip relies on GamePaused being false while Playing; the next Update turns
                // true into timeScale 0.
                GamePaused = !GamePaused;

                if (GamePaused)
                    UiObject[14].SetActive(true);
                else
                    UiObject[14].SetActive(false);


            }
            else if (Game_Status == G_Status.Pausing)
            {
                // Resuming hides the pause panel. For controller play, it also moves selection to
                // the first bottom card so trigger input has a target.
                Game_Status = G_Status.Playing;
                GamePaused = !GamePaused;

                if (GamePaused)
                    UiObject[14].SetActive(true);
                else
                {
                    UiObject[14].SetActive(false);

                    if (Player_Use_Controller)
                    {
                        EventSystem.current.SetSelectedGameObject(UIfocus.focus_Dcard[0].gameObject);

                    }
                }

            }
            // Applies panels and focus for the new status. Pausing selects the resume button and
            // pauses the music; Playing retints and shows the game UI.
            UI_Status();
        }

        //世界選單退出
        if (Game_Status == G_Status.StageSelect && Player_Use_Controller && Input.GetButtonDown("B"))
        {
            // Controller B in stage select closes the stage zone and returns focus to the last
            // selected world button, if one was recorded.
            GS_Button.SatgeZone_OFF();
            if (Last_Select_World_Button!=null)
            {
                Last_Select_World_Button.Select();
            }
        }


        //下排卡片點擊
        if (Game_Status == G_Status.Playing)
        {
            // Number keys 1 to 5, on the top row or keypad, act on bottom slots A to E. With
            // either Control held they call POP_Get_Right; otherwise they call POP_Get_Left.
            if (Input.GetKey("left control") || Input.GetKey("right control"))
            {
                if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
                {
                    if (drop_A != null)
                    {
                        // The component is fetched again from the slot on each press, since the
                        // card object under UI_Down_Card may have changed since Start.
                        Set_drop_A = UI_Down_Card[0].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_A.POP_Get_Right();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
                {
                    if (drop_B != null)
                    {
                        Set_drop_B = UI_Down_Card[1].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_B.POP_Get_Right();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
                {
                    if (drop_C != null)
                    {
                        Set_drop_C = UI_Down_Card[2].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_C.POP_Get_Right();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
                {
                    if (drop_D != null)
                    {
                        Set_drop_D = UI_Down_Card[3].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_D.POP_Get_Right();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
                {
                    if (drop_E != null)
                    {
                        Set_drop_E = UI_Down_Card[4].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_E.POP_Get_Right();
                    }
                }
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
                {
                    if (drop_A != null)
                    {
                        Set_drop_A = UI_Down_Card[0].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_A.POP_Get_Left();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
                {
                    if (drop_B != null)
                    {
                        Set_drop_B = UI_Down_Card[1].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_B.POP_Get_Left();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
                {
                    if (drop_C != null)
                    {
                        Set_drop_C = UI_Down_Card[2].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_C.POP_Get_Left();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
                {
                    if (drop_D != null)
                    {
                        Set_drop_D = UI_Down_Card[3].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_D.POP_Get_Left();
                    }
                }
                if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
                {
                    if (drop_E != null)
                    {
                        Set_drop_E = UI_Down_Card[4].GetComponentInChildren<DragAndDropItem>();
                        Set_drop_E.POP_Get_Left();
                    }
                }
            }

            // Gamepad triggers act on whichever bottom slot currently has UI focus. RT calls
            // POP_Get_Left and LT calls POP_Get_Right, matching the plain and Control number keys.
            if (Player_Use_Controller)
            {
                LT = Input.GetAxis("LT");
                RT = Input.GetAxis("RT");

                // Falling under the 0.05 dead zone re-arms that trigger for its next pull.
                if (Mathf.Abs(LT) < 0.05f)
                {
                    LT_one = false;
                }
                if (Mathf.Abs(RT) < 0.05f)
                {
                    RT_one = false;
                }

                if (EventSystem.current.currentSelectedGameObject == UI_Down_Card[0])
                {
                    // Mathf.Abs lets either axis sign count as pressed. The latch limits each pull
                    // to one action even when the trigger is held across many frames.
                    if (Mathf.Abs(RT) > 0.05f) 
                    {
                        if (!RT_one)
                        {
                            RT_one = true;
                            if (drop_A != null)
                            {
                                Set_drop_A = UI_Down_Card[0].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_A.POP_Get_Left();
                            }
                        }
                    }
                    if (Mathf.Abs(LT) > 0.05f) 
                    {
                        if (!LT_one)
                        {
                            LT_one = true;
                            if (drop_A != null)
                            {
                                Set_drop_A = UI_Down_Card[0].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_A.POP_Get_Right();
                            }
                        }
                    }
                }
                if (EventSystem.current.currentSelectedGameObject == UI_Down_Card[1])
                {
                    if (Mathf.Abs(RT) > 0.05f) 
                    {
                        if (!RT_one)
                        {
                            RT_one = true;
                            if (drop_B != null)
                            {
                                Set_drop_B = UI_Down_Card[1].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_B.POP_Get_Left();
                            }
                        }
                    }
                    if (Mathf.Abs(LT) > 0.05f) 
                    {
                        if (!LT_one)
                        {
                            LT_one = true;
                            if (drop_B != null)
                            {
                                Set_drop_B = UI_Down_Card[1].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_B.POP_Get_Right();
                            }
                        }
                    }
                }
                if (EventSystem.current.currentSelectedGameObject == UI_Down_Card[2])
                {
                    if (Mathf.Abs(RT) > 0.05f) 
                    {
                        if (!RT_one)
                        {
                            RT_one = true;
                            if (drop_C != null)
                            {
                                Set_drop_C = UI_Down_Card[2].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_C.POP_Get_Left();
                            }
                        }
                    }
                    if (Mathf.Abs(LT) > 0.05f) 
                    {
                        if (!LT_one)
                        {
                            LT_one = true;
                            if (drop_C != null)
                            {
                                Set_drop_C = UI_Down_Card[2].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_C.POP_Get_Right();
                            }
                        }
                    }
                }
                if (EventSystem.current.currentSelectedGameObject == UI_Down_Card[3])
                {
                    if (Mathf.Abs(RT) > 0.05f) 
                    {
                        if (!RT_one)
                        {
                            RT_one = true;
                            if (drop_D != null)
                            {
                                Set_drop_D = UI_Down_Card[3].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_D.POP_Get_Left();
                            }
                        }
                    }
                    if (Mathf.Abs(LT) > 0.05f) 
                    { 
                        if (!LT_one)
                        {
                            LT_one = true;
                            if (drop_D != null)
                            {
                                Set_drop_D = UI_Down_Card[3].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_D.POP_Get_Right();
                            }
                        }
                    }
                }
                if (EventSystem.current.currentSelectedGameObject == UI_Down_Card[4])
                {
                    if (Mathf.Abs(RT) > 0.05f) 
                    {
                        if (!RT_one)
                        {
                            RT_one = true;
                            if (drop_E != null)
                            {
                                Set_drop_E = UI_Down_Card[4].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_E.POP_Get_Left();
                            }
                        }
                    }
                    if (Mathf.Abs(LT) > 0.05f) 
                    {
                        if (!LT_one)
                        {
                            LT_one = true;
                            if (drop_E != null)
                            {
                                Set_drop_E = UI_Down_Card[4].GetComponentInChildren<DragAndDropItem>();
                                Set_drop_E.POP_Get_Right();
                            }
                        }
                    }

                }
            }
        }

        //過關focus_Secret_Room移動
        if (Game_Status == G_Status.LevelUp)
        {
            // On the level-up screen, the right stick button jumps focus to the secret-room
            // button. This happens only in controller mode, while that button is active and
            // Skip_Secret_Room is false.
            if (UIfocus.focus_Secret_Room.gameObject.activeSelf)
            {
                if (Player_Use_Controller)
                {
                    if (!GM.Skip_Secret_Room)
                    {
                        if (Input.GetButtonDown("HV_R_Press"))
                        {
                            UIfocus.focus_Secret_Room.Select();
                        }
                    }
                }
            }
        }





        //功能鍵 建構模式  M 鍵
        if (Input.GetKeyDown(KeyCode.M))
        {
            // The developer panel toggles only when Steam is initialised and the player's persona
            // name equals one fixed name.
            if (SteamManager.Initialized)
            {
                if (Steamworks.SteamFriends.GetPersonaName() == "calbenia")
                {
                    if (GM.GM_MOD_See)
                    {
                        GM.GM_MOD_See = false;
                        // Hiding moves the panel far below the screen instead of deactivating it.
                        // Showing moves it back to the origin and activates it in case it was
                        // inactive.
                        UI_instance.GM_MOD.gameObject.transform.localPosition = new Vector2(0f, -2000f);
                    }
                    else
                    {
                        GM.GM_MOD_See = true;
                        UI_instance.GM_MOD.gameObject.transform.localPosition = new Vector2(0f, 0f);
                        UI_instance.GM_MOD.gameObject.SetActive(true);
                    }

                }
            }
        }

        //功能鍵 成就界面    //ctrl + A key          select
        if ((Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.A)) || Input.GetButtonDown("Back")) 
        {
            // Refreshes the achievement list on UiObject[1] before toggling, so the panel shows
            // current data when opened. Control+A or Back toggles it between y -4000 and the
            // origin.
            UI_instance.UiObject[1].gameObject.GetComponent<SteamAchievement>().Get_ACHIEVEMENT_List();
            if (GM.ACHIEVEMENT_See)
            {
                GM.ACHIEVEMENT_See = false;
                UI_instance.UiObject[1].gameObject.transform.localPosition = new Vector2(0f, -4000f);
            }
            else
            {
                GM.ACHIEVEMENT_See = true;
                UI_instance.UiObject[1].gameObject.transform.localPosition = new Vector2(0f, 0f);
                UI_instance.UiObject[1].gameObject.SetActive(true);
            }
        }


        //功能鍵 變速
        if (Input.GetKey("left shift") || Input.GetKey("right shift")) 
        {
            // GM.Use_Ten follows the Shift keys every frame and is false on any frame neither is
            // held.
            GM.Use_Ten = true;
        }
        else 
        {
            GM.Use_Ten = false;
        }


    }//Input_KeyCode End




    /// <summary>
    /// Enables top-row scrolling only when a top card beyond the first six is unlocked. Otherwise
    /// the scroll bar is hidden and the row returns to its start.
    /// </summary>
    public void UI_Top_Update()
    {
        // TopCard indices 6 to 11 are the seventh to twelfth top slots; the first six are handled
        // without scrolling.
        if (GM.TopCard[6] || GM.TopCard[7] || GM.TopCard[8] || GM.TopCard[9] || GM.TopCard[10] || GM.TopCard[11])
        {
            button_R.SetActive(true);
            View_port.transform.gameObject.GetComponent<ScrollRect>().enabled = true;    //水平捲動狀態條 開啟
            Target_Handle.transform.gameObject.GetComponent<Image>().enabled = true;     //水平捲動狀態條 顯示

        }
        else
        {
            // With scrolling off, the first child of View_port is fixed at 3840 by 400 and
            // returned to anchored position 0, so a previously scrolled row snaps back.
            button_R.SetActive(false);
            View_port.transform.gameObject.GetComponent<ScrollRect>().enabled = false;    //水平捲動狀態條 關閉
            Target_Handle.transform.gameObject.GetComponent<Image>().enabled = false;     //水平捲動狀態條 關閉
                                                                                          //水平捲動區域 固定
            View_port.transform.GetChild(0).gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(3840, 400);
            View_port.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
    }

    //訓練用
    public void UI_CardAddFX(GameObject newadd_card)
    {
        // Entry point for revealing a newly unlocked card; the coroutine handles the timed effect.
        StartCoroutine(UI_AddCard(newadd_card));
    }

    /// <summary>
    /// Decides whether to open the card-add panel, waits for loading to end, and plays the effect.
    /// It then reveals the card and refreshes both rows.
    /// </summary>
    IEnumerator UI_AddCard(GameObject add_card)
    {
        // Tested in order: Red_Clear[1] (Red stage 2) while Skip_T_CardAdd is false, then
        // Red_Clear[3] (stage 4) once only Skip_T_CardAdd is set, then Orange_Clear[1] once both
        // skip flags are set. Only the first match opens panel 15.
        if (!GM.Skip_T_CardAdd && GM.Red_Clear[1])
        {
            UI_instance.UiObject[15].SetActive(true);
        }
        else if (GM.Skip_T_CardAdd && !GM.Skip_D_CardAdd && GM.Red_Clear[3])
        {
            UI_instance.UiObject[15].SetActive(true);
        }
        else if (GM.Skip_T_CardAdd && GM.Skip_D_CardAdd && GM.Orange_Clear[1])
        {
            UI_instance.UiObject[15].SetActive(true);
        }


        // Clears the flag that PlayStageTarget raises on a card unlock.
        GM.UI_Particle_Shot = false;
        // The effect waits until no loading screen is requested, so it plays where the player can
        // see it.
        yield return new WaitWhile(() => ShowLoading);

        AddCardFX.Play();
        AddCardFX.transform.GetComponent<AudioSource>().Play();
        // A realtime wait keeps the one-second delay even while timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);

        // The card object is activated here. Player_Card_Bool then re-applies every slot from
        // GameManager's TopCard and DownCard flags.
        add_card.SetActive(true);
        Player_Card_Bool();
        UI_Top_Update();

        // Picks the message text for the panel opened above, or closes the panel when no case
        // matches.
        Check_LoseMessage();

    }

    public void Check_LoseMessage()
    {
        // Mirrors the checks in UI_AddCard, except that the last case also requires
        // Skip_New_CardAdd to be false. When it is true, the panel is closed instead.
        if (!GM.Skip_T_CardAdd && GM.Red_Clear[1])
        {
            L_UI.Message_Add_T_Card();
        }
        else if (GM.Skip_T_CardAdd && !GM.Skip_D_CardAdd && GM.Red_Clear[3])
        {
            L_UI.Message_Add_D_Card();
        }
        else if (GM.Skip_T_CardAdd && GM.Skip_D_CardAdd && !GM.Skip_New_CardAdd && GM.Orange_Clear[1])
        {
            L_UI.Message_Add_New_Card();
        }
        else
        {
            UI_instance.UiObject[15].SetActive(false);
        }
    }

    //開關卡片for上方卡
    public void Player_Card_Bool()
    {
        //T
        for (int i = 0; i < UI_Top_Card.Length; i++)
        {
            // Each slot's active state copies GameManager's flag at the same index, so TopCard and
            // DownCard must be at least as long as UI_Top_Card and UI_Down_Card.
            if (GameManager.instance.TopCard[i])
            {
                UI_Top_Card[i].SetActive(true);
            }
            else
            {
                UI_Top_Card[i].SetActive(false);
            }
        }

        //D
        for (int i = 0; i < UI_Down_Card.Length; i++)
        {
            if (GameManager.instance.DownCard[i])
            {
                UI_Down_Card[i].SetActive(true);
            }
            else
            {
                UI_Down_Card[i].SetActive(false);
            }
        }
    }

    //開關世界帝國
    public void World_Country_Bool()
    {
        // Starts at 1, so WorldCountry[0] is never switched by this method.
        for (int i = 1; i < WorldCountry.Length; i++)
        {
            if (GameManager.instance.World_Country[i])
            {
                WorldCountry[i].SetActive(true);
            }
            else
            {
                WorldCountry[i].SetActive(false);
            }
        }
    }

    //獲取世界彩蛋  
    private void PlayStageTarget()
    {

        // Runs every frame but only acts while Playing. For the current world and stage number, it
        // compares kills with the target, records the stage's minion and skill counts, and marks
        // the stage cleared. It may also unlock a card, then starts a win coroutine that sets Win
        // at once.
        if (Game_Status == G_Status.Playing)
        {
            //主城
            if (WhatWorld == StageWorld.Stronghold)
            {
                // A clear needs more than least_ClearTime whole seconds in the stage as well as
                // the kill target.
                if (Stage_time_i > least_ClearTime)
                {
                    //訓練一
                    if (GM.Stronghold_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            // The Stronghold keeps single counts instead of per-stage arrays, and
                            // only its stage 1 is checked.
                            GM.M_Stage_0 = GM.minions_in_stage;
                            GM.Use_Skill_0 = GM.UseSkill_in_stage;
                            // Stronghold_now is 1 here, so this marks index 0.
                            GM.Stronghold_Clear[GM.Stronghold_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }
                }

            }

            //紅世界
            if (WhatWorld == StageWorld.Red)
            {
                //計時器開始
                if (Stage_time_i > least_ClearTime)
                {
                    //第一關
                    if (GM.Red_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            // Per-world arrays are indexed by stage number minus one, so Red stage
                            // 1 writes index 0 of M_Stage_1 and Use_Skill_1. only_M_Clear later
                            // scans these arrays.
                            GM.M_Stage_1[0] = GM.minions_in_stage;
                            GM.Use_Skill_1[0] = GM.UseSkill_in_stage;
                            GM.Red_Clear[GM.Red_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }


                    //第二關
                    if (GM.Red_now == 2)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_1[1] = GM.minions_in_stage;
                            GM.Use_Skill_1[1] = GM.UseSkill_in_stage;
                            // A card flag is set only if not already owned, so UI_Particle_Shot is
                            // raised only on the first unlock. Red stage 2 unlocks top card 2,
                            // stage 4 bottom card 2, and stage 6 top card 3.
                            if (!GM.TopCard[2])
                            {
                                GM.TopCard[2] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Red_Clear[GM.Red_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }
                    //第三關
                    if (GM.Red_now == 3)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_1[2] = GM.minions_in_stage;
                            GM.Use_Skill_1[2] = GM.UseSkill_in_stage;
                            GM.Red_Clear[GM.Red_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第四關
                    if (GM.Red_now == 4)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_1[3] = GM.minions_in_stage;
                            GM.Use_Skill_1[3] = GM.UseSkill_in_stage;
                            if (!GM.DownCard[2])
                            {
                                GM.DownCard[2] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Red_Clear[GM.Red_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第五關
                    if (GM.Red_now == 5)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_1[4] = GM.minions_in_stage;
                            GM.Use_Skill_1[4] = GM.UseSkill_in_stage;
                            GM.Red_Clear[GM.Red_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第六關
                    if (GM.Red_now == 6)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_1[5] = GM.minions_in_stage;
                            GM.Use_Skill_1[5] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[3])
                            {
                                GM.TopCard[3] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Red_Clear[GM.Red_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第七關
                    if (GM.Red_now == 7)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_1[6] = GM.minions_in_stage;
                            GM.Use_Skill_1[6] = GM.UseSkill_in_stage;
                            GM.Red_Clear[GM.Red_now - 1] = true;
                            // The last Red stage takes the cutscene route only while Skip_Red[1]
                            // is false; once it is set, the ordinary win route is used.
                            // Check_Cage_P_Room uses the same flag to show the Red cage room.
                            if (!GameManager.instance.Skip_Red[1])
                            {
                                StartCoroutine(SaveWinBlahblah_NextCutscenes());//過場
                            }
                            else
                            {
                                StartCoroutine(SaveWinBlahblah()); //過關
                            }
                        }
                    }
                }
            }


            //橙世界
            else if (WhatWorld == StageWorld.Orange)
            {
                // Orange to Violet follow Red's layout. Their unlocks are Orange 2 bottom 3,
                // Orange 4 top 4, Orange 6 bottom 4, Yellow 2 top 5, Yellow 6 top 8, Green 2 top
                // 6, Green 6 top 9, Blue 2 top 7 and Blue 6 top 10; Indigo and Violet unlock none.
                if (Stage_time_i > least_ClearTime)
                {
                    //第一關
                    if (GM.Orange_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_2[0] = GM.minions_in_stage;
                            GM.Use_Skill_2[0] = GM.UseSkill_in_stage;
                            GM.Orange_Clear[GM.Orange_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }


                    //第二關
                    if (GM.Orange_now == 2)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_2[1] = GM.minions_in_stage;
                            GM.Use_Skill_2[1] = GM.UseSkill_in_stage;
                            if (!GM.DownCard[3])
                            {
                                GM.DownCard[3] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Orange_Clear[GM.Orange_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }
                    //第三關
                    if (GM.Orange_now == 3)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_2[2] = GM.minions_in_stage;
                            GM.Use_Skill_2[2] = GM.UseSkill_in_stage;
                            GM.Orange_Clear[GM.Orange_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第四關
                    if (GM.Orange_now == 4)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_2[3] = GM.minions_in_stage;
                            GM.Use_Skill_2[3] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[4])
                            {
                                GM.TopCard[4] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Orange_Clear[GM.Orange_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第五關
                    if (GM.Orange_now == 5)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_2[4] = GM.minions_in_stage;
                            GM.Use_Skill_2[4] = GM.UseSkill_in_stage;
                            GM.Orange_Clear[GM.Orange_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第六關
                    if (GM.Orange_now == 6)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_2[5] = GM.minions_in_stage;
                            GM.Use_Skill_2[5] = GM.UseSkill_in_stage;
                            if (!GM.DownCard[4])
                            {
                                GM.DownCard[4] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Orange_Clear[GM.Orange_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第七關
                    if (GM.Orange_now == 7)
                    {
                        // From Orange onward, stage 7 compares the boss kill count with the boss
                        // target instead of the regular kill target.
                        if (GM.Stage_Kill_boss >= GM.Stage_Target_Boss)
                        {
                            GM.M_Stage_2[6] = GM.minions_in_stage;
                            GM.Use_Skill_2[6] = GM.UseSkill_in_stage;
                            GM.Orange_Clear[GM.Orange_now - 1] = true;
                            if (!GameManager.instance.Skip_Orange[1])
                            {
                                StartCoroutine(SaveWinBlahblah_NextCutscenes());//過場
                            }
                            else
                            {
                                StartCoroutine(SaveWinBlahblah()); //過關
                            }
                        }
                    }
                }
            }

            //黃世界
            else if (WhatWorld == StageWorld.Yellow)
            {
                //計時器開始
                if (Stage_time_i > least_ClearTime)
                {
                    //第一關
                    if (GM.Yellow_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_3[0] = GM.minions_in_stage;
                            GM.Use_Skill_3[0] = GM.UseSkill_in_stage;
                            GM.Yellow_Clear[GM.Yellow_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }


                    //第二關
                    if (GM.Yellow_now == 2)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_3[1] = GM.minions_in_stage;
                            GM.Use_Skill_3[1] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[5])
                            {
                                GM.TopCard[5] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Yellow_Clear[GM.Yellow_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }
                    //第三關
                    if (GM.Yellow_now == 3)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_3[2] = GM.minions_in_stage;
                            GM.Use_Skill_3[2] = GM.UseSkill_in_stage;
                            GM.Yellow_Clear[GM.Yellow_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第四關
                    if (GM.Yellow_now == 4)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_3[3] = GM.minions_in_stage;
                            GM.Use_Skill_3[3] = GM.UseSkill_in_stage;
                            GM.Yellow_Clear[GM.Yellow_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第五關
                    if (GM.Yellow_now == 5)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_3[4] = GM.minions_in_stage;
                            GM.Use_Skill_3[4] = GM.UseSkill_in_stage;
                            GM.Yellow_Clear[GM.Yellow_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第六關
                    if (GM.Yellow_now == 6)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_3[5] = GM.minions_in_stage;
                            GM.Use_Skill_3[5] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[8])
                            {
                                GM.TopCard[8] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Yellow_Clear[GM.Yellow_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第七關
                    if (GM.Yellow_now == 7)
                    {
                        if (GM.Stage_Kill_boss >= GM.Stage_Target_Boss)
                        {
                            GM.M_Stage_3[6] = GM.minions_in_stage;
                            GM.Use_Skill_3[6] = GM.UseSkill_in_stage;
                            GM.Yellow_Clear[GM.Yellow_now - 1] = true;
                            if (!GameManager.instance.Skip_Yellow[1])
                            {
                                StartCoroutine(SaveWinBlahblah_NextCutscenes());//過場
                            }
                            else
                            {
                                StartCoroutine(SaveWinBlahblah()); //過關
                            }
                        }
                    }
                }
            }

            //綠世界
            else if (WhatWorld == StageWorld.Green)
            {
                //計時器開始
                if (Stage_time_i > least_ClearTime)
                {
                    //第一關
                    if (GM.Green_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_4[0] = GM.minions_in_stage;
                            GM.Use_Skill_4[0] = GM.UseSkill_in_stage;
                            GM.Green_Clear[GM.Green_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }


                    //第二關
                    if (GM.Green_now == 2)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_4[1] = GM.minions_in_stage;
                            GM.Use_Skill_4[1] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[6])
                            {
                                GM.TopCard[6] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Green_Clear[GM.Green_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第三關
                    if (GM.Green_now == 3)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_4[2] = GM.minions_in_stage;
                            GM.Use_Skill_4[2] = GM.UseSkill_in_stage;
                            GM.Green_Clear[GM.Green_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第四關
                    if (GM.Green_now == 4)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_4[3] = GM.minions_in_stage;
                            GM.Use_Skill_4[3] = GM.UseSkill_in_stage;
                            GM.Green_Clear[GM.Green_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第五關
                    if (GM.Green_now == 5)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_4[4] = GM.minions_in_stage;
                            GM.Use_Skill_4[4] = GM.UseSkill_in_stage;
                            GM.Green_Clear[GM.Green_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第六關
                    if (GM.Green_now == 6)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_4[5] = GM.minions_in_stage;
                            GM.Use_Skill_4[5] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[9])
                            {
                                GM.TopCard[9] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Green_Clear[GM.Green_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第七關
                    if (GM.Green_now == 7)
                    {
                        if (GM.Stage_Kill_boss >= GM.Stage_Target_Boss)
                        {
                            GM.M_Stage_4[6] = GM.minions_in_stage;
                            GM.Use_Skill_4[6] = GM.UseSkill_in_stage;
                            GM.Green_Clear[GM.Green_now - 1] = true;
                            if (!GameManager.instance.Skip_Green[1])
                            {
                                StartCoroutine(SaveWinBlahblah_NextCutscenes());//過場
                            }
                            else
                            {
                                StartCoroutine(SaveWinBlahblah()); //過關
                            }
                        }
                    }
                }
            }

            //青世界
            else if (WhatWorld == StageWorld.Blue)
            {
                if (Stage_time_i > least_ClearTime)
                {
                    //第一關
                    if (GM.Blue_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_5[0] = GM.minions_in_stage;
                            GM.Use_Skill_5[0] = GM.UseSkill_in_stage;
                            GM.Blue_Clear[GM.Blue_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }


                    //第二關
                    if (GM.Blue_now == 2)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_5[1] = GM.minions_in_stage;
                            GM.Use_Skill_5[1] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[7])
                            {
                                GM.TopCard[7] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Blue_Clear[GM.Blue_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }
                    //第三關
                    if (GM.Blue_now == 3)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_5[2] = GM.minions_in_stage;
                            GM.Use_Skill_5[2] = GM.UseSkill_in_stage;
                            GM.Blue_Clear[GM.Blue_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第四關
                    if (GM.Blue_now == 4)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_5[3] = GM.minions_in_stage;
                            GM.Use_Skill_5[3] = GM.UseSkill_in_stage;
                            GM.Blue_Clear[GM.Blue_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第五關
                    if (GM.Blue_now == 5)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_5[4] = GM.minions_in_stage;
                            GM.Use_Skill_5[4] = GM.UseSkill_in_stage;
                            GM.Blue_Clear[GM.Blue_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第六關
                    if (GM.Blue_now == 6)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_5[5] = GM.minions_in_stage;
                            GM.Use_Skill_5[5] = GM.UseSkill_in_stage;
                            if (!GM.TopCard[10])
                            {
                                GM.TopCard[10] = true;
                                GM.UI_Particle_Shot = true;
                            }
                            GM.Blue_Clear[GM.Blue_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第七關
                    if (GM.Blue_now == 7)
                    {
                        if (GM.Stage_Kill_boss >= GM.Stage_Target_Boss)
                        {
                            GM.M_Stage_5[6] = GM.minions_in_stage;
                            GM.Use_Skill_5[6] = GM.UseSkill_in_stage;
                            GM.Blue_Clear[GM.Blue_now - 1] = true;
                            if (!GameManager.instance.Skip_Blue[1])
                            {
                                StartCoroutine(SaveWinBlahblah_NextCutscenes());//過場
                            }
                            else
                            {
                                StartCoroutine(SaveWinBlahblah()); //過關
                            }
                        }
                    }
                }
            }

            //靛世界
            else if (WhatWorld == StageWorld.Indigo)
            {
                //計時器開始
                if (Stage_time_i > least_ClearTime)
                {
                    //第一關
                    if (GM.Indigo_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_6[0] = GM.minions_in_stage;
                            GM.Use_Skill_6[0] = GM.UseSkill_in_stage;
                            GM.Indigo_Clear[GM.Indigo_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }


                    //第二關
                    if (GM.Indigo_now == 2)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_6[1] = GM.minions_in_stage;
                            GM.Use_Skill_6[1] = GM.UseSkill_in_stage;
                            GM.Indigo_Clear[GM.Indigo_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }
                    //第三關
                    if (GM.Indigo_now == 3)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_6[2] = GM.minions_in_stage;
                            GM.Use_Skill_6[2] = GM.UseSkill_in_stage;
                            GM.Indigo_Clear[GM.Indigo_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第四關
                    if (GM.Indigo_now == 4)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_6[3] = GM.minions_in_stage;
                            GM.Use_Skill_6[3] = GM.UseSkill_in_stage;
                            GM.Indigo_Clear[GM.Indigo_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第五關
                    if (GM.Indigo_now == 5)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_6[4] = GM.minions_in_stage;
                            GM.Use_Skill_6[4] = GM.UseSkill_in_stage;
                            GM.Indigo_Clear[GM.Indigo_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第六關
                    if (GM.Indigo_now == 6)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_6[5] = GM.minions_in_stage;
                            GM.Use_Skill_6[5] = GM.UseSkill_in_stage;
                            GM.Indigo_Clear[GM.Indigo_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第七關
                    if (GM.Indigo_now == 7)
                    {
                        if (GM.Stage_Kill_boss >= GM.Stage_Target_Boss)
                        {
                            GM.M_Stage_6[6] = GM.minions_in_stage;
                            GM.Use_Skill_6[6] = GM.UseSkill_in_stage;
                            GM.Indigo_Clear[GM.Indigo_now - 1] = true;
                            if (!GameManager.instance.Skip_Indigo[1])
                            {
                                StartCoroutine(SaveWinBlahblah_NextCutscenes());//過場
                            }
                            else
                            {
                                StartCoroutine(SaveWinBlahblah()); //過關
                            }
                        }
                    }
                }
            }

            //紫世界
            else if (WhatWorld == StageWorld.Violet)
            {
                //計時器開始
                if (Stage_time_i > least_ClearTime)
                {
                    //第一關
                    if (GM.Violet_now == 1)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_7[0] = GM.minions_in_stage;
                            GM.Use_Skill_7[0] = GM.UseSkill_in_stage;
                            GM.Violet_Clear[GM.Violet_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }


                    //第二關
                    if (GM.Violet_now == 2)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_7[1] = GM.minions_in_stage;
                            GM.Use_Skill_7[1] = GM.UseSkill_in_stage;
                            GM.Violet_Clear[GM.Violet_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }
                    //第三關
                    if (GM.Violet_now == 3)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_7[2] = GM.minions_in_stage;
                            GM.Use_Skill_7[2] = GM.UseSkill_in_stage;
                            GM.Violet_Clear[GM.Violet_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第四關
                    if (GM.Violet_now == 4)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_7[3] = GM.minions_in_stage;
                            GM.Use_Skill_7[3] = GM.UseSkill_in_stage;
                            GM.Violet_Clear[GM.Violet_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第五關
                    if (GM.Violet_now == 5)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_7[4] = GM.minions_in_stage;
                            GM.Use_Skill_7[4] = GM.UseSkill_in_stage;
                            GM.Violet_Clear[GM.Violet_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第六關
                    if (GM.Violet_now == 6)
                    {
                        if (GM.Stage_Kill >= GM.Stage_Target)
                        {
                            GM.M_Stage_7[5] = GM.minions_in_stage;
                            GM.Use_Skill_7[5] = GM.UseSkill_in_stage;
                            GM.Violet_Clear[GM.Violet_now - 1] = true;
                            StartCoroutine(SaveWinBlahblah());
                        }
                    }

                    //第七關
                    if (GM.Violet_now == 7)
                    {
                        if (GM.Stage_Kill_boss >= GM.Stage_Target_Boss)
                        {
                            GM.M_Stage_7[6] = GM.minions_in_stage;
                            GM.Use_Skill_7[6] = GM.UseSkill_in_stage;
                            GM.Violet_Clear[GM.Violet_now - 1] = true;
                            // Violet_Clear[6] has just been set above. only_M_Clear, run first in
                            // the coroutine, requires that flag before it evaluates the all-world
                            // records.
                            if (!GameManager.instance.Skip_Violet[1])
                            {
                                StartCoroutine(SaveWinBlahblah_NextCutscenes());//過場    
                            }
                            else
                            {
                                StartCoroutine(SaveWinBlahblah()); //過關
                            }
                        }
                    }
                }
            }

        }
    }


    //過場UI
    IEnumerator SaveWinBlahblah()
    {
        // Runs before the status changes. It only sets the only_Maou_Clear and only_Minions_Clear
        // flags once Violet stage 7 is cleared.
        only_M_Clear();

        // Set before the first yield, so from the next frame PlayStageTarget no longer sees
        // Playing and cannot start this coroutine again.
        Game_Status = G_Status.Win;
        // Unlocks the next stage button and records the furthest stage before the save below.
        world_Stage_data();


        // Saves while the per-stage counters still hold this stage's values; they are zeroed only
        // after the wait.
        GM.PlayerDataSave();
        UiObject[12].SetActive(true);//Win過關UI   
        // Children 1 and 2 of the win panel stay hidden for the first five seconds and are shown
        // after the wait.
        UiObject[12].transform.GetChild(1).gameObject.SetActive(false);//過關隱藏
        UiObject[12].transform.GetChild(2).gameObject.SetActive(false);//過關隱藏
        // A realtime wait, so the delay stays five seconds regardless of timeScale.
        yield return new WaitForSecondsRealtime(5f);
        // Game_Status is still Win here, so this focuses the win panel's return button for
        // controller play and shows the world map root.
        UI_Status();


        for (int i = 1; i < 37; i++)
        {
            AudioManager.Singleton.LocalPlayAudio(null, i);
        }//關閉所有player聲音

        UiObject[12].transform.GetChild(1).gameObject.SetActive(true);//過閉隱藏
        UiObject[12].transform.GetChild(2).gameObject.SetActive(true);//過閉隱藏

        // Pauses the game under the win panel; the next Update turns this into timeScale 0.
        GamePaused = true; //暫停狀態


        //關卡數復原
        Combo_Hit_i = 0;
        // Stage counters are zeroed here. The stage timer is left as it is; StageReset clears it.
        GM.Stage_Kill = 0;
        GM.Stage_Kill_boss = 0;
        GM.minions_in_stage = 0;
        GM.UseSkill_in_stage = 0;
        //關卡復原
        OnSatgeButton();
    }//過關戰鬥

    //過場UI
    IEnumerator SaveWinBlahblah_NextCutscenes()
    {
        // Same opening as SaveWinBlahblah, used when a world's last stage leads into a cutscene
        // instead of the win panel's buttons.
        only_M_Clear();
        Game_Status = G_Status.Win;
        world_Stage_data();


        GM.PlayerDataSave();
        UiObject[12].SetActive(true);//Win過關UI   
        UiObject[12].transform.GetChild(1).gameObject.SetActive(false);//過關隱藏
        UiObject[12].transform.GetChild(2).gameObject.SetActive(false);//過關隱藏
        // Halfway through the five seconds, the stage music is handed to UI_music to close it.
        yield return new WaitForSecondsRealtime(2.5f);
        stage_music.GetComponent<UI_music>().GSuse_AudioToClos(stage_music_AudioSource);
        yield return new WaitForSecondsRealtime(2.5f);

        for (int i = 1; i < 37; i++)
        {
            AudioManager.Singleton.LocalPlayAudio(null, i);
        }//關閉所有player聲音



        //關卡數復原
        Combo_Hit_i = 0;
        GM.Stage_Kill = 0;
        GM.Stage_Kill_boss = 0;
        GM.minions_in_stage = 0;
        GM.UseSkill_in_stage = 0;
        //過關轉換
        if (!NextCutscenes_show)
        {
            // The flag is set first, so any later run of this coroutine skips the scene change.
            NextCutscenes_show = true;
            // GoToWinsCutscenesScene comes from the Game_Scenes component on this object. Unlike
            // the ordinary win route, this path does not set GamePaused or call UI_Status.
            this.GetComponent<Game_Scenes>().GoToWinsCutscenesScene();
        }
        //關卡復原
        OnSatgeButton();
    }//過場戰鬥


    //記錄是否只用小兵或魔王
    private void only_M_Clear() 
    {
        // Evaluated only once Violet_Clear[6] is true, which PlayStageTarget sets just before a
        // Violet stage 7 win; every later win runs it again.
        if (GM.Violet_Clear[6] == true)
        {
            //只用小兵過關
            int zero_M = 0, zero_Skill = 0;
            for (int i = 0; i < 7; i++)
            {
                // For each stage position i, both counts look at that same position across all
                // seven worlds. A flag is set only when all seven positions are zero in every world.
                if (GM.M_Stage_1[i] == 0 && GM.M_Stage_2[i] == 0 && GM.M_Stage_3[i] == 0 && GM.M_Stage_4[i] == 0 && GM.M_Stage_5[i] == 0 && GM.M_Stage_6[i] == 0 && GM.M_Stage_7[i] == 0)
                {
                    zero_M++;
                }
                if (GM.Use_Skill_1[i] == 0 && GM.Use_Skill_2[i] == 0 && GM.Use_Skill_3[i] == 0 && GM.Use_Skill_4[i] == 0 && GM.Use_Skill_5[i] == 0 && GM.Use_Skill_6[i] == 0 && GM.Use_Skill_7[i] == 0)
                {
                    zero_Skill++;
                }
            }
            // Seven zero positions mean no minion was recorded in any of the 49 world stages,
            // which sets only_Maou_Clear. The Stronghold counts are not part of the test.
            if (zero_M == 7)
            {
                GM.only_Maou_Clear = true;
            }
            // Likewise, no recorded skill use in any world stage sets only_Minions_Clear. Neither
            // flag is ever set back to false here.
            if (zero_Skill == 7)
            {
                GM.only_Minions_Clear = true;
            }
        }
    }



    //視覺化開關for世界獲得訊息
    private void world_Stage_data()
    {
        // Only the current world is processed, and only when the stage just played is at or past
        // the furthest one recorded. Replaying an earlier stage changes nothing.
        if (WhatWorld == StageWorld.Red)
        {
            if (GM.Red_now >= GM.Red_max)
            {
                // *_now is 1-based, so index *_now in the scene array is the next stage's button.
                // Example: Red_now 3 with Red_max 2 sets Red_max to 3, activates Red_Scene[3] for
                // stage 4, and greys Red_Scene[2].
                GM.Red_max = GM.Red_now;
                // Below 7 the next button is unlocked. At 7 there is no next button, so only the
                // clear check below can grey the current one.
                if (GM.Red_max < 7)
                {
                    Red_Scene[GM.Red_now].SetActive(true);//解鎖關卡
                    Red_Scene[GM.Red_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
                if (GM.Red_Clear[GM.Red_now - 1])
                {
                    Red_Scene[GM.Red_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        // Orange to Violet repeat the same steps with their own counters and scene arrays.
        if (WhatWorld == StageWorld.Orange)
        {
            if (GM.Orange_now >= GM.Orange_max)
            {
                GM.Orange_max = GM.Orange_now;
                if (GM.Orange_max < 7)
                {
                    Orange_Scene[GM.Orange_now].SetActive(true);//解鎖關卡
                    Orange_Scene[GM.Orange_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
                if (GM.Orange_Clear[GM.Orange_now - 1])
                {
                    Orange_Scene[GM.Orange_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        if (WhatWorld == StageWorld.Yellow)
        {
            if (GM.Yellow_now >= GM.Yellow_max)
            {
                GM.Yellow_max = GM.Yellow_now;
                if (GM.Yellow_max < 7)
                {
                    Yellow_Scene[GM.Yellow_now].SetActive(true);//解鎖關卡
                    Yellow_Scene[GM.Yellow_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
                if (GM.Yellow_Clear[GM.Yellow_now - 1])
                {
                    Yellow_Scene[GM.Yellow_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        if (WhatWorld == StageWorld.Green)
        {
            if (GM.Green_now >= GM.Green_max)
            {
                GM.Green_max = GM.Green_now;
                if (GM.Green_max < 7)
                {
                    Green_Scene[GM.Green_now].SetActive(true);//解鎖關卡
                    Green_Scene[GM.Green_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
                if (GM.Green_Clear[GM.Green_now - 1])
                {
                    Green_Scene[GM.Green_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        if (WhatWorld == StageWorld.Blue)
        {
            if (GM.Blue_now >= GM.Blue_max)
            {
                GM.Blue_max = GM.Blue_now;
                if (GM.Blue_max < 7)
                {
                    Blue_Scene[GM.Blue_now].SetActive(true);//解鎖關卡
                    Blue_Scene[GM.Blue_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
                if (GM.Blue_Clear[GM.Blue_now - 1])
                {
                    Blue_Scene[GM.Blue_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        if (WhatWorld == StageWorld.Indigo)
        {
            if (GM.Indigo_now >= GM.Indigo_max)
            {
                GM.Indigo_max = GM.Indigo_now;
                if (GM.Indigo_max < 7)
                {
                    Indigo_Scene[GM.Indigo_now].SetActive(true);//解鎖關卡
                    Indigo_Scene[GM.Indigo_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
                if (GM.Indigo_Clear[GM.Indigo_now - 1])
                {
                    Indigo_Scene[GM.Indigo_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        if (WhatWorld == StageWorld.Violet)
        {
            if (GM.Violet_now >= GM.Violet_max)
            {
                GM.Violet_max = GM.Violet_now;
                if (GM.Violet_max < 7)
                {
                    Violet_Scene[GM.Violet_now].SetActive(true);//解鎖關卡
                    Violet_Scene[GM.Violet_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
                if (GM.Violet_Clear[GM.Violet_now - 1])
                {
                    Violet_Scene[GM.Violet_now - 1].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
    }

    private void RealTime_UI_Status()
    {
        //UI器局展示
        if (Game_Status == G_Status.GameTitle)
        {
            if (UI_instance.Copyright.gameObject.activeSelf)
            {
                if (Player_Use_Controller)
                {
                    if (Input.GetButtonDown("HV_R_Press"))
                    {
                        UI_instance.Copyright.GetComponentInChildren<AudioSource>().Play();
                        GameManager.instance.HIDDEN_CatPaw++;
                        GameManager.instance.PlayerDataSave();
                    }
                }
            }
            // Hides the splash once its animator's base layer is in the state named END.
            if (UI_instance.Copyright.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("END"))
            {
                UI_instance.Copyright.gameObject.SetActive(false);
            }
        }

        else if (Game_Status == G_Status.Playing)
        {
            //過關用
            stage_music_AudioSource.UnPause();

            // Stage time only grows while Playing and while timeScale is nonzero. Stage_time_i is
            // its floor, so 9.99 seconds still counts as 9 for the clear threshold.
            Stage_time_f += Time.deltaTime;
            Stage_time_i = Mathf.FloorToInt(Stage_time_f);
        }
    }

    //視覺化UI
    public void UI_Status()
    {
        // Applies the panels, focus and music for the current Game_Status; callers here run it
        // after changing the status. Each branch only sets what it names, so any other panel keeps
        // its previous state.
        if (Game_Status == G_Status.GameTitle)
        {
            // On the title screen, the developer panel and UiObject[1] are activated. The
            // achievement toggle later hides UiObject[1] by moving it rather than deactivating it.
            if (UI_instance.Copyright.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("END"))
            {
                UI_instance.Copyright.gameObject.SetActive(false);
            }
            GM_MOD.SetActive(true);
            UiObject[1].SetActive(true);
        }

        else if (Game_Status == G_Status.Option)
        {
            // Option hides child 0 and the level-up and stage-select panels, and opens the option
            // panel.
            transform.GetChild(0).gameObject.SetActive(false);
            UiObject[8].SetActive(false);
            UiObject[9].SetActive(false);
            UiObject[10].SetActive(true);

        }
        else if (Game_Status == G_Status.Cutscenes)
        {
            // Cutscenes hide child 0, move the enemy status panel off-screen and resume the music.
            transform.GetChild(0).gameObject.SetActive(false);
            M_E_show.gameObject.transform.localPosition = new Vector2(0, -2000);
            stage_music_AudioSource.UnPause();

        }

        else if (Game_Status == G_Status.Readying)
        {
            // Readying clears UI focus, hides the world map, unpauses, closes panels 8 to 13,
            // shows the game UI and re-shows any unlocked cage rooms.
            EventSystem.current.SetSelectedGameObject(null);

            Stronghold_Scene[0].SetActive(false);//世界地圖
            GamePaused = false;//暫停狀態
            transform.GetChild(0).gameObject.SetActive(false);//選關有關不能暫停
            // Indices 8 to 13 are the level-up, stage select, option, loading, win and lose
            // panels.
            for (int i = 8; i < 14; i++)
            {
                UiObject[i].SetActive(false);
            }//暫停不能看選關和世界

            UiObject[6].SetActive(true);
            // The Playing branch hides the cage panel, so it is shown again here at each stage
            // start.
            Check_Cage_P_Room();


            // The enemy panel goes off-screen, and the five buff icons below are all reset to one
            // fixed color.
            M_E_show.gameObject.transform.localPosition = new Vector2(0, -2000);

            //防止buff
            buff_A.color = new Color(1f, 0.3137255f, 0f, 1f);
            buff_B.color = new Color(1f, 0.3137255f, 0f, 1f);
            buff_C.color = new Color(1f, 0.3137255f, 0f, 1f);
            buff_D.color = new Color(1f, 0.3137255f, 0f, 1f);
            buff_E.color = new Color(1f, 0.3137255f, 0f, 1f);

            stage_music_AudioSource.UnPause();
        }

        else if (Game_Status == G_Status.LevelUp)
        {
            // LevelUp hides the game UI, opens the level-up lobby (8) and panel 11, and closes
            // stage select and option.
            UiObject[6].SetActive(false);//不能看Playing

            UiObject[8].SetActive(true);//過關大廳開啟
            UiObject[9].SetActive(false);//過關選單關閉
            UiObject[10].SetActive(false);//設置關閉
            UiObject[11].SetActive(true);//過關UI

            M_E_show.gameObject.transform.localPosition = new Vector2(0, -2000);
        }
        else if (Game_Status == G_Status.StageSelect)
        {
            UiObject[8].SetActive(false);//過關大廳關閉
            UiObject[9].SetActive(true);//過關選單開啟
            UiObject[10].SetActive(false);//設置關閉
            UiObject[11].SetActive(false);//選關不能看過關UI
            M_E_show.gameObject.transform.localPosition = new Vector2(0, -2000);
        }
        else if (Game_Status == G_Status.Win)
        {
            // Win focuses the return button for controller play and shows the world map root.
            if (Player_Use_Controller)
            {
                EventSystem.current.SetSelectedGameObject(UIfocus.Win_ComeBack.gameObject);
            }
            Stronghold_Scene[0].SetActive(true);//世界地圖

        }
        else if (Game_Status == G_Status.Lose)
        {
            // Lose only sets controller focus; this method does not open the lose panel itself.
            if (Player_Use_Controller)
            {
                EventSystem.current.SetSelectedGameObject(UIfocus.focus_CutScenes.gameObject);
            }
        }
        else if (Game_Status == G_Status.Pausing)
        {
            if (Player_Use_Controller)
            {
                EventSystem.current.SetSelectedGameObject(UIfocus.Pause_ComeBack.gameObject);
            }

            //建造暫停
            transform.GetChild(0).gameObject.SetActive(false);
            // Pausing also hides child 0 and pauses the music, which resumes through UnPause once
            // the status is Playing again.
            stage_music_AudioSource.Pause();
        }
        else if (Game_Status == G_Status.Playing)
        {

            //enemy色改變
            UI_ColorPart(ColorInWorld);
            // Playing retints the world-color objects and the boss panel for the current world,
            // and hides panels 2 to 10 and the cage panel. It then brings the enemy status panel
            // on-screen at y 40.
            UI_ColorPart(M_E_show.transform.GetChild(0).gameObject);//敵人狀態

            transform.GetChild(0).gameObject.SetActive(false);//建構不能看到UI
            for (int i = 2; i < 11; i++)
            {
                UiObject[i].SetActive(false);
            }
            UiObject[18].SetActive(false);

            M_E_show.gameObject.transform.localPosition = new Vector2(0, 40);

            // The boss counter shows only for a nonzero boss target below 100; a target of 0, or
            // of 100 or more, hides it.
            if (GM.Stage_Target_Boss != 0 && GM.Stage_Target_Boss < 100)
            {
                M_E_show.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                M_E_show.transform.GetChild(0).gameObject.SetActive(false);
            }


            stage_music_AudioSource.UnPause();
        }
    }//UI_Status


    //過關初始數值
    public void StageReset()
    {
        // Resets everything a stage changes before the next one starts: status effects, counters,
        // timer, HP and MP, and the end-of-stage panels. It then either refreshes or restarts the
        // music.
        for (int i = 1; i < 37; i++)
        {
            AudioManager.Singleton.LocalPlayAudio(null, i);
        }//關閉所有player聲音
        //其他
        GameManager.instance.WorkTogether = false;
        GameManager.instance.SyouMei_One = false;

        //bad,buff歸0
        GM.Knockback_Time = 0;
        GM.Dragging_Time = 0;
        GM.Freez_Time = 0;
        GM.Fire_LV = 0;
        GM.Poison_LV = 0;
        GM.Bleeding_LV = 0;

        //bad,buff歸false
        GameManager.instance.Knockback = false;
        GameManager.instance.Dragging = false;
        GameManager.instance.Freezing = false;
        GameManager.instance.Burning = false;
        GameManager.instance.Poisoning = false;
        GameManager.instance.Bleeding = false;

        //過關用時數字盤
        GM.Stage_Target = 0;
        // Zeroing the timer re-imposes the least_ClearTime wait for the next stage.
        Stage_time_f = 0;
        Stage_time_i = 0;//時間


        //關卡結束回復血量
        GM.Player_P.player_HpNow = GM.Player_P.player_HpMax + GM.Buff_HpMax;
        // HP above and MP here are refilled to base plus buff maximum. The temporary bonus that
        // text_Update adds to the displayed maximum is not included.
        GM.Player_P.player_MpNow = GM.Player_P.player_MpMax + GM.Buff_MpMax;

        //關卡數復原
        GM.minions_in_stage = 0;
        GM.enemies_in_stage = 0;
        GM.Stage_Kill = 0;
        GM.Stage_Kill_boss = 0;
        Combo_Hit_i = 0;
        UIfocus.LB_Next_RB = 0;

        //關UI
        UiObject[12].SetActive(false);//Win UI
        // Closes the win, lose, pause and card-add panels opened during the last stage.
        UiObject[13].SetActive(false);//Liose UI
        UiObject[14].SetActive(false);//建構暫停UI
        UiObject[15].SetActive(false);//領取卡片



        //開遊戲
        if (Game_Status == G_Status.Playing)
        {
            // If the status is already Playing, controller focus goes to the first bottom card and
            // UI_music refreshes the track. In any other status, the stage music restarts from the
            // beginning.
            if (Player_Use_Controller)
            {
                EventSystem.current.SetSelectedGameObject(UIfocus.focus_Dcard[0].gameObject);
            }
            stage_music.GetComponent<UI_music>().Music_Update();
        }

        else
        {
            stage_music_AudioSource.Play();
        }



    }//StageReset End


    //視覺化Color
    public void ColorPart(GameObject color_to_w)
    {

        //直接子物件用
        foreach (SpriteRenderer spriteRenderer in color_to_w.GetComponentsInChildren<SpriteRenderer>())
        {
            //用這個設置
            if (WhatWorld == StageWorld.Red)
            {
                // Applies one tint per world to every SpriteRenderer under the given object, the
                // object itself included; Stronghold falls through to white.
                spriteRenderer.color = Color.red;
            }
            else if (WhatWorld == StageWorld.Orange)
            {
                spriteRenderer.color = new Color32(255, 180, 100, 255);
            }
            else if (WhatWorld == StageWorld.Yellow)
            {
                spriteRenderer.color = Color.yellow;
            }
            else if (WhatWorld == StageWorld.Green)
            {
                spriteRenderer.color = Color.green;
            }
            else if (WhatWorld == StageWorld.Blue)
            {
                spriteRenderer.color = Color.blue;
            }
            else if (WhatWorld == StageWorld.Indigo)
            {
                spriteRenderer.color = new Color32(120, 120, 255, 255);
            }
            else if (WhatWorld == StageWorld.Violet)
            {
                spriteRenderer.color = new Color32(230, 130, 230, 255);
            }
            else
            {
                spriteRenderer.color = Color.white;
            }
        }
    }//Color End

    //視覺化Color
    public void UI_ColorPart(GameObject UI_color_to_w)
    {

        //直接子物件用
        foreach (Image UI_Image in UI_color_to_w.GetComponentsInChildren<Image>())
        {
            //用這個設置
            if (WhatWorld == StageWorld.Red)
            {
                // Image variant of ColorPart: the same lookup by world, but every tint has alpha
                // 128, roughly half opacity. Red, Yellow, Green and Blue use softer values than in
                // ColorPart.
                UI_Image.color = new Color32(255, 130, 130, 128);
            }
            else if (WhatWorld == StageWorld.Orange)
            {
                UI_Image.color = new Color32(255, 180, 100, 128);
            }
            else if (WhatWorld == StageWorld.Yellow)
            {
                UI_Image.color = new Color32(255, 255, 100, 128);
            }
            else if (WhatWorld == StageWorld.Green)
            {
                UI_Image.color = new Color32(150, 255, 125, 128);
            }
            else if (WhatWorld == StageWorld.Blue)
            {
                UI_Image.color = new Color32(90, 160, 255, 128);
            }
            else if (WhatWorld == StageWorld.Indigo)
            {
                UI_Image.color = new Color32(120, 120, 255, 128);
            }
            else if (WhatWorld == StageWorld.Violet)
            {
                UI_Image.color = new Color32(230, 130, 230, 128);
            }
            else
            {
                UI_Image.color = new Color32(255, 255, 255, 128);
            }
        }
    }//Color End

    //視覺化
    public void OnSatgeButton()
    {
        // Rebuilds every world's stage buttons from GameManager: buttons 0 to *_max are activated
        // and each cleared one is greyed. A max of 3 shows buttons 0 to 3, which leaves one stage
        // past the furthest reached selectable.
        for (int i = 0; i <= GM.Red_max; i++)
        {
            if (i <= 6)
            {
                Red_Scene[i].SetActive(true);//解鎖關卡
                if (GM.Red_Clear[i])
                {
                    Red_Scene[i].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
            // A max of 7 makes the loop reach i = 7, which maps back onto the last button at index
            // 6. No button past index 6 is ever touched.
            if (i == 7)
            {

                Red_Scene[6].SetActive(true);//解鎖關卡
                if (GM.Red_Clear[6])
                {
                    Red_Scene[6].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        // The remaining worlds repeat the same loop over their own max, clear flags and scene
        // arrays.
        for (int i = 0; i <= GM.Orange_max; i++)
        {
            if (i <= 6)
            {
                Orange_Scene[i].SetActive(true);//解鎖關卡
                if (GM.Orange_Clear[i])
                {
                    Orange_Scene[i].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
            if (i == 7)
            {

                Orange_Scene[6].SetActive(true);//解鎖關卡
                if (GM.Orange_Clear[6])
                {
                    Orange_Scene[6].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        for (int i = 0; i <= GM.Yellow_max; i++)
        {
            if (i <= 6)
            {
                Yellow_Scene[i].SetActive(true);//解鎖關卡
                if (GM.Yellow_Clear[i])
                {
                    Yellow_Scene[i].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
            if (i == 7)
            {
                Yellow_Scene[6].SetActive(true);//解鎖關卡
                if (GM.Yellow_Clear[6])
                {
                    Yellow_Scene[6].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        for (int i = 0; i <= GM.Green_max; i++)
        {
            if (i <= 6)
            {
                Green_Scene[i].SetActive(true);//解鎖關卡
                if (GM.Green_Clear[i])
                {
                    Green_Scene[i].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
            if (i == 7)
            {
                Green_Scene[6].SetActive(true);//解鎖關卡
                if (GM.Green_Clear[6])
                {
                    Green_Scene[6].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        for (int i = 0; i <= GM.Blue_max; i++)
        {
            if (i <= 6)
            {
                Blue_Scene[i].SetActive(true);//解鎖關卡
                if (GM.Blue_Clear[i])
                {
                    Blue_Scene[i].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
            if (i == 7)
            {

                Blue_Scene[6].SetActive(true);//解鎖關卡
                if (GM.Blue_Clear[6])
                {
                    Blue_Scene[6].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
        for (int i = 0; i <= GM.Indigo_max; i++)
        {
            if (i <= 6)
            {
                Indigo_Scene[i].SetActive(true);//解鎖關卡
                if (GM.Indigo_Clear[i])
                {
                    Indigo_Scene[i].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
            if (i == 7)
            {

                Indigo_Scene[6].SetActive(true);//解鎖關卡
                if (GM.Indigo_Clear[6])
                {
                    Indigo_Scene[6].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }

            }
        }
        for (int i = 0; i <= GM.Violet_max; i++)
        {
            if (i <= 6)
            {
                Violet_Scene[i].SetActive(true);//解鎖關卡
                if (GM.Violet_Clear[i])
                {
                    Violet_Scene[i].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
            if (i == 7)
            {

                Violet_Scene[6].SetActive(true);//解鎖關卡
                if (GM.Violet_Clear[6])
                {
                    Violet_Scene[6].GetComponentInChildren<Image>().color = new Color32(125, 125, 125, 255);
                }
            }
        }
    }//OnSatgeButton end



    public void text_Update()
    {
        // Current HP is printed without decimals, and as 0 once it drops to 0 or below. It is
        // shown against the base plus buff plus temporary maximum.
        if (GM.Player_P.player_HpNow > 0)
        {
            HpText.text = "ＨＰ：" + GM.Player_P.player_HpNow.ToString("0") + "/" + (GM.Player_P.player_HpMax + GM.Buff_HpMax + GM.temp_HpMax);
        }
        else
        {
            HpText.text = "ＨＰ：" + 0.ToString("0") + "/" + (GM.Player_P.player_HpMax + GM.Buff_HpMax + GM.temp_HpMax);
        }
        // The bonus label appears when either the buff or the temporary maximum is nonzero; values
        // of 20 and 10 give (+30).
        if (GM.Buff_HpMax != 0 || GM.temp_HpMax != 0)
        {
            HpBuff.text = "(+" + (GM.Buff_HpMax + GM.temp_HpMax).ToString("0") + ")";
        }
        else
        {
            HpBuff.text = "";
        }
        // Regeneration shows the total per-second rate with one decimal. A buff of 0.5 on a base
        // of 1 reads HPsec +1.5 with (+0.5) beside it.
        if (GM.Buff_HpSecPlus != 0)
        {
            HpSec.text = "HPsec +" + (GM.HpSecPlus + GM.Buff_HpSecPlus).ToString("0.0");
            HpSecPlus.text = "(+" + GM.Buff_HpSecPlus.ToString("0.0") + ")";
        }
        else
        {
            HpSec.text = "HPsec +" + GM.HpSecPlus.ToString("0.0");
            HpSecPlus.text = "";
        }

        // MP is printed without the floor at 0 that HP uses.
        MpText.text = "ＭＰ：" + GM.Player_P.player_MpNow.ToString("0") + "/" + (GM.Player_P.player_MpMax + GM.Buff_MpMax + GM.temp_MpMax);
        if (GM.Buff_MpMax != 0 || GM.temp_MpMax != 0)
        {
            MpBuff.text = "(+" + (GM.Buff_MpMax + GM.temp_MpMax).ToString("0") + ")";
        }
        else
        {
            MpBuff.text = "";
        }

        if (GM.Buff_MpSecPlus != 0)
        {
            MpSec.text = "MPsec +" + (GM.MpSecPlus + GM.Buff_MpSecPlus).ToString("0.0");
            MpSecPlus.text = "(+" + GM.Buff_MpSecPlus.ToString("0.0") + ")";
        }
        else
        {
            MpSec.text = "MPsec +" + GM.MpSecPlus.ToString("0.0");
            MpSecPlus.text = "";
        }




        LvText.text = "Lv:" + GM.Player_P.player_LV;

        if (Combo_Hit_i != 0)
        {
            Combo_Text.text = Combo_Hit_i + " Hit!";
        }
        else
        {
            Combo_Text.text = "";
        }

        // Prints the StageWorld member name, so the Red world shows as Red.
        world_Text.text = "WORLD" + "\n" + "<size=50>" + WhatWorld + "</size>";

        // Between stages, the stage label changes only in the Stronghold, where it shows the
        // Stronghold level; in other worlds it keeps its last text. The time label is blanked.
        if (Game_Status == G_Status.LevelUp || Game_Status == G_Status.Readying)
        {
            if (WhatWorld == StageWorld.Stronghold)
            {
                stage_Text.text = "LEVEL" + "\n" + "<size=50>" + GM.Stronghold_LV + "</size>";
            }
            time_Text.text = "";
        }
        else if (Game_Status == G_Status.Playing)
        {
            if (WhatWorld == StageWorld.Stronghold)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Stronghold_now + "</size>";
            }
            else if (WhatWorld == StageWorld.Red)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Red_now + "</size>";
            }
            else if (WhatWorld == StageWorld.Orange)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Orange_now + "</size>";
            }
            else if (WhatWorld == StageWorld.Yellow)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Yellow_now + "</size>";
            }
            else if (WhatWorld == StageWorld.Green)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Green_now + "</size>";
            }
            else if (WhatWorld == StageWorld.Blue)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Blue_now + "</size>";
            }
            else if (WhatWorld == StageWorld.Indigo)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Indigo_now + "</size>";
            }
            else if (WhatWorld == StageWorld.Violet)
            {
                stage_Text.text = "STAGE" + "\n" + "<size=50>" + GM.Violet_now + "</size>";
            }

            // Shows whole stage seconds, the same value the clear check compares with
            // least_ClearTime.
            time_Text.text = "TIME" + "\n" + "<size=50>" + Stage_time_i + "</size>";
        }

        // Widths equal the stat totals in canvas units, so a larger maximum gives a longer bar;
        // every bar stays 30 high.
        HpBar_Hp_max_temp.transform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GM.Player_P.player_HpMax + GM.Buff_HpMax + GM.temp_HpMax, 30);
        HpBar_Hp_max.transform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GM.Player_P.player_HpMax + GM.Buff_HpMax, 30);
        HpBar_Hp_now.transform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GM.Player_P.player_HpMax + GM.Buff_HpMax + GM.temp_HpMax, 30);
        MpBar_Mp_max_temp.transform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GM.Player_P.player_MpMax + GM.Buff_MpMax + GM.temp_MpMax, 30);
        MpBar_Mp_max.transform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GM.Player_P.player_MpMax + GM.Buff_MpMax, 30);
        MpBar_Mp_now.transform.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GM.Player_P.player_MpMax + GM.Buff_MpMax + GM.temp_MpMax, 30);
        AtkText.text = "Attack：" + (GM.Player_P.player_Attack + GM.Buff_Attack + GM.temp_Attack);
        if (GM.Buff_Attack != 0 || GM.temp_Attack != 0)
        {
            AtkBuff.text = "(+" + (GM.Buff_Attack + GM.temp_Attack) + ")";
        }
        else
        {
            AtkBuff.text = "";
        }

        MoveText.text = "Speed：" + (GM.Player_P.player_Move_Speed + GM.Buff_Move_Speed + GM.temp_Move_Speed);
        if (GM.Buff_Move_Speed != 0 || GM.temp_Move_Speed != 0)
        {
            MoveBuff.text = "(+" + (GM.Buff_Move_Speed + GM.temp_Move_Speed) + ")";
        }
        else
        {
            MoveBuff.text = "";
        }

        MoveForce.text = "Force：" + (GM.Player_P.player_Move_Force + GM.Buff_Move_Force + GM.temp_Move_Force);
        if (GM.Buff_Move_Force != 0 || GM.temp_Move_Force != 0)
        {
            MoveForceBuff.text = "(+" + (GM.Buff_Move_Force + GM.temp_Move_Force) + ")";
        }
        else
        {
            MoveForceBuff.text = "";
        }

        JumpText.text = "Jump：" + (GM.Player_P.player_Jump + GM.Buff_Jump + GM.temp_Jump);
        if (GM.Buff_Jump != 0 || GM.temp_Jump != 0)
        {
            JumpBuff.text = "(+" + (GM.Buff_Jump + GM.temp_Jump) + ")";
        }
        else
        {
            JumpBuff.text = "";
        }

        ExpText.text = "Exp：" + GM.Player_P.player_EXP.ToString("0");
        // The multiplier label appears for any Buff_EXP other than 1, so 1.5 shows (x1.5).
        if (GM.Buff_EXP != 1)
        {
            ExpBuff.text = "(x" + GM.Buff_EXP + ")";
        }
        else
        {
            ExpBuff.text = "";
        }




        Soul_Text.text = "Soul：" + GM.Player_P.SoulCount.ToString();


        // minions_in_stage over minions_total from GameManager.
        M_total_Text.text = GM.minions_in_stage + "/" + GM.minions_total;
        // Enemies present against kills still needed: a target of 20 with 5 kills and 3 enemies
        // reads 3/15.
        E_total_Text.text = GM.enemies_in_stage + "/" + (GM.Stage_Target - GM.Stage_Kill);


        // Boss kills against the boss target, the pair that stage 7 checks from Orange onward.
        S_T_total_Text.text = GM.Stage_Kill_boss + "/" + GM.Stage_Target_Boss;

        // D2 pads each part to two digits, so 1, 2 and 5 read 01:02:05; an hour count of 100 or
        // more prints in full.
        TotalPlay_Text.text = "總時間：" + string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
        Moving_Text.text = "在移動中：" + GM.Moving;
        Backstab_Text.text = "背刺倍率：" + GM.Backstab;
        UI_status.text = "UI狀態：" + Game_Status + " 世界：" + WhatWorld;
        UI_foucs_Text.text = "當前聚焦物件：" + EventSystem.current.currentSelectedGameObject;
        M_Follow_Text.text = "召喚點跟隨：" + GM.Spawner_M_Follow;
        UI_particle.text = "UI粒子：" + GM.UI_Particle_Shot;
        UI_paused.text = "UI暫停：" + GamePaused;
        KillBonus_Text.text = "敵人擊殺獎勵 C：" + GM.KillBonus_C + " D：" + GM.KillBonus_D;
        DieBonus_Text.text = "小兵死亡獎勵 C：" + GM.DieBonus_C + " D：" + GM.DieBonus_D;
        UseSkill_stage_Text.text = "本場使用技能數：" + GM.UseSkill_in_stage;
        only_Minions_Clear_Text.text = "只用小兵：" + GM.only_Minions_Clear;
        only_Maou_Clear_Text.text = "只用魔王：" + GM.only_Maou_Clear;
        //各關卡使用技能數
        Skill_stage_Text.text = "各關卡使用技能數：" + "黑=" + GM.Use_Skill_0 + "\n" +
                                                "紅1=" + GM.Use_Skill_1[0] + " " + "紅2=" + GM.Use_Skill_1[1] + " " + "紅3=" + GM.Use_Skill_1[2] + " " + "紅4=" + GM.Use_Skill_1[3] + " " + "紅5=" + GM.Use_Skill_1[4] + " " + "紅6=" + GM.Use_Skill_1[5] + " " + "紅7=" + GM.Use_Skill_1[6] + "\n" +
                                                "橙1=" + GM.Use_Skill_2[0] + " " + "橙2=" + GM.Use_Skill_2[1] + " " + "橙3=" + GM.Use_Skill_2[2] + " " + "橙4=" + GM.Use_Skill_2[3] + " " + "橙5=" + GM.Use_Skill_2[4] + " " + "橙6=" + GM.Use_Skill_2[5] + " " + "橙7=" + GM.Use_Skill_2[6] + "\n" +
                                                "黃1=" + GM.Use_Skill_3[0] + " " + "黃2=" + GM.Use_Skill_3[1] + " " + "黃3=" + GM.Use_Skill_3[2] + " " + "黃4=" + GM.Use_Skill_3[3] + " " + "黃5=" + GM.Use_Skill_3[4] + " " + "黃6=" + GM.Use_Skill_3[5] + " " + "黃7=" + GM.Use_Skill_3[6] + "\n" +
                                                "綠1=" + GM.Use_Skill_4[0] + " " + "綠2=" + GM.Use_Skill_4[1] + " " + "綠3=" + GM.Use_Skill_4[2] + " " + "綠4=" + GM.Use_Skill_4[3] + " " + "綠5=" + GM.Use_Skill_4[4] + " " + "綠6=" + GM.Use_Skill_4[5] + " " + "綠7=" + GM.Use_Skill_4[6] + "\n" +
                                                "藍1=" + GM.Use_Skill_5[0] + " " + "藍2=" + GM.Use_Skill_5[1] + " " + "藍3=" + GM.Use_Skill_5[2] + " " + "藍4=" + GM.Use_Skill_5[3] + " " + "藍5=" + GM.Use_Skill_5[4] + " " + "藍6=" + GM.Use_Skill_5[5] + " " + "藍7=" + GM.Use_Skill_5[6] + "\n" +
                                                "靛1=" + GM.Use_Skill_6[0] + " " + "靛2=" + GM.Use_Skill_6[1] + " " + "靛3=" + GM.Use_Skill_6[2] + " " + "靛4=" + GM.Use_Skill_6[3] + " " + "靛5=" + GM.Use_Skill_6[4] + " " + "靛6=" + GM.Use_Skill_6[5] + " " + "靛7=" + GM.Use_Skill_6[6] + "\n" +
                                                "紫1=" + GM.Use_Skill_7[0] + " " + "紫2=" + GM.Use_Skill_7[1] + " " + "紫3=" + GM.Use_Skill_7[2] + " " + "紫4=" + GM.Use_Skill_7[3] + " " + "紫5=" + GM.Use_Skill_7[4] + " " + "紫6=" + GM.Use_Skill_7[5] + " " + "紫7=" + GM.Use_Skill_7[6];

        //各關卡招喚小兵數
        Minions_stage_Text.text = "各關卡小兵招喚數：" + "黑=" + GM.M_Stage_0 + "\n" +
                                                "紅1=" + GM.M_Stage_1[0] + " " + "紅2=" + GM.M_Stage_1[1] + " " + "紅3=" + GM.M_Stage_1[2] + " " + "紅4=" + GM.M_Stage_1[3] + " " + "紅5=" + GM.M_Stage_1[4] + " " + "紅6=" + GM.M_Stage_1[5] + " " + "紅7=" + GM.M_Stage_1[6] + "\n" +
                                                "橙1=" + GM.M_Stage_2[0] + " " + "橙2=" + GM.M_Stage_2[1] + " " + "橙3=" + GM.M_Stage_2[2] + " " + "橙4=" + GM.M_Stage_2[3] + " " + "橙5=" + GM.M_Stage_2[4] + " " + "橙6=" + GM.M_Stage_2[5] + " " + "橙7=" + GM.M_Stage_2[6] + "\n" +
                                                "黃1=" + GM.M_Stage_3[0] + " " + "黃2=" + GM.M_Stage_3[1] + " " + "黃3=" + GM.M_Stage_3[2] + " " + "黃4=" + GM.M_Stage_3[3] + " " + "黃5=" + GM.M_Stage_3[4] + " " + "黃6=" + GM.M_Stage_3[5] + " " + "黃7=" + GM.M_Stage_3[6] + "\n" +
                                                "綠1=" + GM.M_Stage_4[0] + " " + "綠2=" + GM.M_Stage_4[1] + " " + "綠3=" + GM.M_Stage_4[2] + " " + "綠4=" + GM.M_Stage_4[3] + " " + "綠5=" + GM.M_Stage_4[4] + " " + "綠6=" + GM.M_Stage_4[5] + " " + "綠7=" + GM.M_Stage_4[6] + "\n" +
                                                "藍1=" + GM.M_Stage_5[0] + " " + "藍2=" + GM.M_Stage_5[1] + " " + "藍3=" + GM.M_Stage_5[2] + " " + "藍4=" + GM.M_Stage_5[3] + " " + "藍5=" + GM.M_Stage_5[4] + " " + "藍6=" + GM.M_Stage_5[5] + " " + "藍7=" + GM.M_Stage_5[6] + "\n" +
                                                "靛1=" + GM.M_Stage_6[0] + " " + "靛2=" + GM.M_Stage_6[1] + " " + "靛3=" + GM.M_Stage_6[2] + " " + "靛4=" + GM.M_Stage_6[3] + " " + "靛5=" + GM.M_Stage_6[4] + " " + "靛6=" + GM.M_Stage_6[5] + " " + "靛7=" + GM.M_Stage_6[6] + "\n" +
                                                "紫1=" + GM.M_Stage_7[0] + " " + "紫2=" + GM.M_Stage_7[1] + " " + "紫3=" + GM.M_Stage_7[2] + " " + "紫4=" + GM.M_Stage_7[3] + " " + "紫5=" + GM.M_Stage_7[4] + " " + "紫6=" + GM.M_Stage_7[5] + " " + "紫7=" + GM.M_Stage_7[6];

        //裝飾品buff
        if (GM.Buff_A_NO != 0)
        {
            // Each buff icon is enabled while its slot's card number is nonzero; card number 0
            // leaves it off.
            buff_A.enabled = true;
        }
        else
        {
            buff_A.enabled = false;
        }
        if (GM.Buff_B_NO != 0)
        {
            buff_B.enabled = true;
        }
        else
        {
            buff_B.enabled = false;
        }
        if (GM.Buff_C_NO != 0)
        {
            buff_C.enabled = true;
        }
        else
        {
            buff_C.enabled = false;
        }
        if (GM.Buff_D_NO != 0)
        {
            buff_D.enabled = true;
        }
        else
        {
            buff_D.enabled = false;
        }
        if (GM.Buff_E_NO != 0)
        {
            buff_E.enabled = true;
        }
        else
        {
            buff_E.enabled = false;
        }

        // drop_A to drop_E are re-resolved from the cached slot children every frame. The first
        // child of each gets its Image enabled only when that slot holds card number 12 and
        // GameManager's SyouMei_One is true, which StageReset clears.
        if (GM.Buff_A_NO == 12 && GM.SyouMei_One)
        {
            drop_A = D_Card_Child_A.transform.GetChild(0).gameObject;
            drop_A.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }
        else
        {
            drop_A = D_Card_Child_A.transform.GetChild(0).gameObject;
            drop_A.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
        }
        if (GM.Buff_B_NO == 12 && GM.SyouMei_One)
        {
            drop_B = D_Card_Child_B.transform.GetChild(0).gameObject;
            drop_B.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }
        else
        {
            drop_B = D_Card_Child_B.transform.GetChild(0).gameObject;
            drop_B.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
        }
        if (GM.Buff_C_NO == 12 && GM.SyouMei_One)
        {
            drop_C = D_Card_Child_C.transform.GetChild(0).gameObject;
            drop_C.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }
        else
        {
            drop_C = D_Card_Child_C.transform.GetChild(0).gameObject;
            drop_C.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
        }
        if (GM.Buff_D_NO == 12 && GM.SyouMei_One)
        {
            drop_D = D_Card_Child_D.transform.GetChild(0).gameObject;
            drop_D.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }
        else
        {
            drop_D = D_Card_Child_D.transform.GetChild(0).gameObject;
            drop_D.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
        }
        if (GM.Buff_E_NO == 12 && GM.SyouMei_One)
        {
            drop_E = D_Card_Child_E.transform.GetChild(0).gameObject;
            drop_E.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        }
        else
        {
            drop_E = D_Card_Child_E.transform.GetChild(0).gameObject;
            drop_E.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
        }
    }//text_Update End





    /// <summary>
    /// Copies saved card data from GameManager into the twelve top and five bottom slot components;
    /// Start calls it after CardDataLoad. Each card number indexes that slot's minions_NO sprite
    /// array, so a saved number outside the array throws before the later slots are filled.
    /// </summary>
    public void card_updata()
    {

        // Each top slot gets its sprite, number, level and MP from the matching T_nn fields on
        // GameManager.
        T_01i.sprite = Set_T_01.minions_NO[GM.T_01_NO];
        Set_T_01.card_number = GM.T_01_NO;
        Set_T_01.card_LV = GM.T_01_LV;
        Set_T_01.card_MP_int = GM.T_01_MP;

        T_02i.sprite = Set_T_02.minions_NO[GM.T_02_NO];
        Set_T_02.card_number = GM.T_02_NO;
        Set_T_02.card_LV = GM.T_02_LV;
        Set_T_02.card_MP_int = GM.T_02_MP;

        T_03i.sprite = Set_T_03.minions_NO[GM.T_03_NO];
        Set_T_03.card_number = GM.T_03_NO;
        Set_T_03.card_LV = GM.T_03_LV;
        Set_T_03.card_MP_int = GM.T_03_MP;


        T_04i.sprite = Set_T_04.minions_NO[GM.T_04_NO];
        Set_T_04.card_number = GM.T_04_NO;
        Set_T_04.card_LV = GM.T_04_LV;
        Set_T_04.card_MP_int = GM.T_04_MP;


        T_05i.sprite = Set_T_05.minions_NO[GM.T_05_NO];
        Set_T_05.card_number = GM.T_05_NO;
        Set_T_05.card_LV = GM.T_05_LV;
        Set_T_05.card_MP_int = GM.T_05_MP;


        T_06i.sprite = Set_T_06.minions_NO[GM.T_06_NO];
        Set_T_06.card_number = GM.T_06_NO;
        Set_T_06.card_LV = GM.T_06_LV;
        Set_T_06.card_MP_int = GM.T_06_MP;



        T_07i.sprite = Set_T_07.minions_NO[GM.T_07_NO];
        Set_T_07.card_number = GM.T_07_NO;
        Set_T_07.card_LV = GM.T_07_LV;
        Set_T_07.card_MP_int = GM.T_07_MP;


        T_08i.sprite = Set_T_08.minions_NO[GM.T_08_NO];
        Set_T_08.card_number = GM.T_08_NO;
        Set_T_08.card_LV = GM.T_08_LV;
        Set_T_08.card_MP_int = GM.T_08_MP;


        T_09i.sprite = Set_T_09.minions_NO[GM.T_09_NO];
        Set_T_09.card_number = GM.T_09_NO;
        Set_T_09.card_LV = GM.T_09_LV;
        Set_T_09.card_MP_int = GM.T_09_MP;


        T_10i.sprite = Set_T_10.minions_NO[GM.T_10_NO];
        Set_T_10.card_number = GM.T_10_NO;
        Set_T_10.card_LV = GM.T_10_LV;
        Set_T_10.card_MP_int = GM.T_10_MP;

        T_11i.sprite = Set_T_11.minions_NO[GM.T_11_NO];
        Set_T_11.card_number = GM.T_11_NO;
        Set_T_11.card_LV = GM.T_11_LV;
        Set_T_11.card_MP_int = GM.T_11_MP;

        T_12i.sprite = Set_T_12.minions_NO[GM.T_12_NO];
        Set_T_12.card_number = GM.T_12_NO;
        Set_T_12.card_LV = GM.T_12_LV;
        Set_T_12.card_MP_int = GM.T_12_MP;


        // Bottom slots A to E read GameManager's Buff_A to Buff_E number, level and MP fields.
        drop_Ai.sprite = Set_drop_A.minions_NO[GM.Buff_A_NO];
        Set_drop_A.card_number = GM.Buff_A_NO;
        Set_drop_A.card_LV = GM.Buff_A_LV;
        Set_drop_A.card_MP_int = GM.Buff_A_MP;

        drop_Bi.sprite = Set_drop_B.minions_NO[GM.Buff_B_NO];
        Set_drop_B.card_number = GM.Buff_B_NO;
        Set_drop_B.card_LV = GM.Buff_B_LV;
        Set_drop_B.card_MP_int = GM.Buff_B_MP;


        drop_Ci.sprite = Set_drop_C.minions_NO[GM.Buff_C_NO];
        Set_drop_C.card_number = GM.Buff_C_NO;
        Set_drop_C.card_LV = GM.Buff_C_LV;
        Set_drop_C.card_MP_int = GM.Buff_C_MP;


        drop_Di.sprite = Set_drop_D.minions_NO[GM.Buff_D_NO];
        Set_drop_D.card_number = GM.Buff_D_NO;
        Set_drop_D.card_LV = GM.Buff_D_LV;
        Set_drop_D.card_MP_int = GM.Buff_D_MP;


        drop_Ei.sprite = Set_drop_E.minions_NO[GM.Buff_E_NO];
        Set_drop_E.card_number = GM.Buff_E_NO;
        Set_drop_E.card_LV = GM.Buff_E_LV;
        Set_drop_E.card_MP_int = GM.Buff_E_MP;


    }



    /// <summary>
    /// Reverse of card_updata: reads the card each slot now holds back into GameManager and redraws
    /// its sprite. Top slots 1 to 6 copy only the card number. Slots 7 to 12 and the bottom slots
    /// also copy level, MP and LvUpNeedSoul into the *_Up fields.
    /// </summary>
    public void prior_data()
    {
        // The GameManager number is assigned first because the sprite lookup on the next line
        // indexes minions_NO with that same field.
        GM.T_01_NO = Set_T_01.card_number;
        T_01i.sprite = Set_T_01.minions_NO[GM.T_01_NO];
        
        GM.T_02_NO = Set_T_02.card_number;
        T_02i.sprite = Set_T_02.minions_NO[GM.T_02_NO];
        
        GM.T_03_NO = Set_T_03.card_number;
        T_03i.sprite = Set_T_03.minions_NO[GM.T_03_NO];
        
        GM.T_04_NO = Set_T_04.card_number;
        T_04i.sprite = Set_T_04.minions_NO[GM.T_04_NO];
        
        GM.T_05_NO = Set_T_05.card_number;
        T_05i.sprite = Set_T_05.minions_NO[GM.T_05_NO];
        
        GM.T_06_NO = Set_T_06.card_number;
        T_06i.sprite = Set_T_06.minions_NO[GM.T_06_NO];

        GM.T_07_NO = Set_T_07.card_number;
        GM.T_07_LV = Set_T_07.card_LV;
        GM.T_07_MP = Set_T_07.card_MP_int;
        T_07i.sprite = Set_T_07.minions_NO[GM.T_07_NO];
        GM.T_07_Up = Set_T_07.LvUpNeedSoul;

        GM.T_08_NO = Set_T_08.card_number;
        GM.T_08_LV = Set_T_08.card_LV;
        GM.T_08_MP = Set_T_08.card_MP_int;
        T_08i.sprite = Set_T_08.minions_NO[GM.T_08_NO];
        GM.T_08_Up = Set_T_08.LvUpNeedSoul;

        GM.T_09_NO = Set_T_09.card_number;
        GM.T_09_LV = Set_T_09.card_LV;
        GM.T_09_MP = Set_T_09.card_MP_int;
        T_09i.sprite = Set_T_09.minions_NO[GM.T_09_NO];
        GM.T_09_Up = Set_T_09.LvUpNeedSoul;

        GM.T_10_NO = Set_T_10.card_number;
        GM.T_10_LV = Set_T_10.card_LV;
        GM.T_10_MP = Set_T_10.card_MP_int;
        T_10i.sprite = Set_T_10.minions_NO[GM.T_10_NO];
        GM.T_10_Up = Set_T_10.LvUpNeedSoul;

        GM.T_11_NO = Set_T_11.card_number;
        GM.T_11_LV = Set_T_11.card_LV;
        GM.T_11_MP = Set_T_11.card_MP_int;
        T_11i.sprite = Set_T_11.minions_NO[GM.T_11_NO];
        GM.T_11_Up = Set_T_11.LvUpNeedSoul;

        GM.T_12_NO = Set_T_12.card_number;
        GM.T_12_LV = Set_T_12.card_LV;
        GM.T_12_MP = Set_T_12.card_MP_int;
        T_12i.sprite = Set_T_12.minions_NO[GM.T_12_NO];
        GM.T_12_Up = Set_T_12.LvUpNeedSoul;

        //下排
        GM.Buff_A = false;
        // Each bottom slot's Buff_X flag on GameManager is set to false just before its card data
        // is copied.
        GM.Buff_A_NO = Set_drop_A.card_number;
        GM.Buff_A_LV = Set_drop_A.card_LV;
        GM.Buff_A_MP = Set_drop_A.card_MP_int;
        drop_Ai.sprite = Set_drop_A.minions_NO[GM.Buff_A_NO];
        GM.Buff_A_Up = Set_drop_A.LvUpNeedSoul;

        GM.Buff_B = false;
        GM.Buff_B_NO = Set_drop_B.card_number;
        GM.Buff_B_LV = Set_drop_B.card_LV;
        GM.Buff_B_MP = Set_drop_B.card_MP_int;
        drop_Bi.sprite = Set_drop_B.minions_NO[GM.Buff_B_NO];
        GM.Buff_B_Up = Set_drop_B.LvUpNeedSoul;

        GM.Buff_C = false;
        GM.Buff_C_NO = Set_drop_C.card_number;
        GM.Buff_C_LV = Set_drop_C.card_LV;
        GM.Buff_C_MP = Set_drop_C.card_MP_int;
        drop_Ci.sprite = Set_drop_C.minions_NO[GM.Buff_C_NO];
        GM.Buff_C_Up = Set_drop_C.LvUpNeedSoul;

        GM.Buff_D = false;
        GM.Buff_D_NO = Set_drop_D.card_number;
        GM.Buff_D_LV = Set_drop_D.card_LV;
        GM.Buff_D_MP = Set_drop_D.card_MP_int;
        drop_Di.sprite = Set_drop_D.minions_NO[GM.Buff_D_NO];
        GM.Buff_D_Up = Set_drop_D.LvUpNeedSoul;

        GM.Buff_E = false;
        GM.Buff_E_NO = Set_drop_E.card_number;
        GM.Buff_E_LV = Set_drop_E.card_LV;
        GM.Buff_E_MP = Set_drop_E.card_MP_int;
        drop_Ei.sprite = Set_drop_E.minions_NO[GM.Buff_E_NO];
        GM.Buff_E_Up = Set_drop_E.LvUpNeedSoul;

    }











}//UiManager End
