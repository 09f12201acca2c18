using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scenes' content, as Unity would load it: builders for 01_game_title, 02_CutScenes and 03_ready_space
/// (build order). Every scene holds its own copies of the managers (GameManager, AudioManager and UIManager's
/// object); the title's copies are kept across loads and a later scene's copies destroy themselves in Awake.
/// Art and scene-supplied values are blank placeholders; buttons call the scripts' methods as the scene wires them.
/// </summary>
public static class Scenes
{
    public const string Title = "01_game_title", CutScenes = "02_CutScenes", ReadySpace = "03_ready_space";

    public static readonly string[] Worlds = { "Stronghold", "Red", "Orange", "Yellow", "Green", "Blue", "Indigo", "Violet" };

    /// <summary>The sound IDs the scripts play through AudioManager.PlayAudio, each with a blank clip.</summary>
    public static readonly string[] SoundIds =
    {
        "se_Button_1", "se_Button_2", "se_Button_3", "se_Button_6", "se_Click", "se_Dark", "se_FlipPage_L",
        "se_FlipPage_R", "se_Kacha", "se_Push_IronGate", "se_Summon", "se_THRIVE",
    };

    /// <summary>Registers the scene builders in build order.</summary>
    public static void Register()
    {
        Engine.RegisterScene(Title, BuildTitle);
        Engine.RegisterScene(CutScenes, BuildCutScenes);
        Engine.RegisterScene(ReadySpace, BuildReadySpace);
        foreach (string w in Worlds.Skip(1)) Engine.RegisterScene("CutScenes_" + w, BuildCutScenes);
        Engine.RegisterScene(Ending, BuildEnding);
        Engine.RegisterScene(StageName(0, 1), () => BuildStage(0, 1));
        for (int w = 1; w < 8; w++)
            for (int s = 1; s < 8; s++) { int world = w, stage = s; Engine.RegisterScene(StageName(w, s), () => BuildStage(world, stage)); }
    }

    /// <summary>
    /// A fresh start: clears the engine and the game's manager singletons (Engine.Reset does not), points
    /// persistentDataPath at dataPath (a new empty folder when null), sets the system language to English and
    /// registers the scenes. Load the first scene with Engine.LoadScene(Scenes.Title).
    /// </summary>
    public static void ResetGame(string dataPath = null)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(0);   // the game's random rolls fixed, so every test run takes the same path
        GameManager.instance = null;
        UIManager.UI_instance = null;
        typeof(AudioManager).GetField("singleton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
        Application.systemLanguage = SystemLanguage.English;
        // CustomButton's statics outlive a scene, as they do in Unity, but not a restart of the game.
        ((List<CustomButton>)typeof(CustomButton).GetField("buttonList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        CustomButton.tempList.Clear();
        CustomButton.currentButton = null;
        CustomButton.isWaitingForKey = false;
        Register();
    }

    /// <summary>The first object of that name under any root, active or not (null when none).</summary>
    public static GameObject Named(string name)
    {
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            var found = root.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name);
            if (found != null) return found.gameObject;
        }
        return null;
    }

    public static void BuildTitle()
    {
        Managers();
        SceneBasics();
    }

    public static void BuildCutScenes()
    {
        Managers();
        SceneBasics();
        CutSceneDialog();
    }

    public static void BuildReadySpace()
    {
        Managers();
        SceneBasics();
    }

    /// <summary>The managers each scene holds: GameManager, AudioManager and UIManager's object.</summary>
    public static void Managers()
    {
        BuildGameManager();
        BuildAudioManager();
        BuildUIManager();
    }

    /// <summary>The scene's own EventSystem and main camera.</summary>
    public static void SceneBasics()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
    }

    /// <summary>The starter cards in the slots the story opens: two top cards and lower slots A and B.</summary>
    static readonly (string slot, int number)[] StarterCards = { ("T_01", 2), ("T_02", 4), ("A", 1), ("B", 3) };

    static void BuildGameManager()
    {
        var gm = new GameObject("GameManager").AddComponent<GameManager>();
        // Array sizes as the scene serializes them: two skip flags and seven stages per world, one training stage,
        // eight worlds, twelve top and five lower cards, five level-up soul costs per card.
        foreach (string w in Worlds.Skip(1))
        {
            Set(gm, "Skip_" + w, new bool[2]);
            Set(gm, w + "_Clear", new bool[7]);
        }
        gm.Stronghold_Clear = new bool[1];
        gm.World_Country = new bool[8];
        gm.TopCard = new bool[12];
        gm.DownCard = new bool[5];
        gm.Player_P = new GameManager.PlayerParameter
        {
            player_LV = 1, player_HpMax = 100, player_HpNow = 100, player_MpMax = 100, player_MpNow = 100,
            player_Attack = 20, player_Heal = 10, player_Move_Force = 365, player_Move_Speed = 5, player_Jump = 1000,
        };
        gm.minions_total = 20;   // the stronghold's first level; later levels raise it by 5
        gm.enemy_total = 50;
        foreach (var f in typeof(GameManager).GetFields().Where(f => f.FieldType == typeof(int[]) && f.GetValue(gm) == null))
            f.SetValue(gm, new int[5]);
        foreach (var (slot, number) in StarterCards) PutCard(gm, slot, number);
    }

    /// <summary>Fills a slot in GameManager as a saved card would be: number, level, stats, MP cost and soul costs 10-50.</summary>
    public static void PutCard(GameManager gm, string slot, int number, int lv = 0, float hp = 100, float atk = 10, int mp = 20)
    {
        string p = slot.Length == 1 ? "Buff_" + slot : slot;
        void F(string f, object v) => typeof(GameManager).GetField(p + f).SetValue(gm, v);
        F("_NO", number); F("_LV", lv); F("_HPmax", hp); F("_MPmax", hp / 2); F("_HEAL_f", 1f); F("_ATK", atk);
        F("_ATK_Force_f", 2f); F("_MOVE", 3f); F("_MP", mp); F("_Up", new[] { 10, 20, 30, 40, 50 });
        if (slot.Length == 1) typeof(GameManager).GetField(p).SetValue(gm, number != 0);
    }

    static void BuildAudioManager()
    {
        var go = new GameObject("AudioManager");
        go.AddComponent<AudioSource>();
        var am = go.AddComponent<AudioManager>();
        am._AudioList = SoundIds.Select(id => new AudioManager.AudioInfo { _AudioID = id, _AudioClip = Clip(id) }).ToList();
        // 37 channels: 0 for the UI sounds, the rest for the player's and the stage's (25-36 muted outside play).
        am._AudioSourceList = Enumerable.Range(0, 37)
            .Select(i => new AudioManager.AudioSetting { _AudioSource = go.AddComponent<AudioSource>() }).ToList();
    }

    static void BuildUIManager()
    {
        var root = new GameObject("UIManager", typeof(Canvas));
        var r = root.transform;
        var ui = root.AddComponent<UIManager>();
        var focus = root.AddComponent<UI_focus>();
        var scenes = root.AddComponent<Game_Scenes>();
        root.AddComponent<Game_Scenes_Button>();
        var every = root.AddComponent<EveryButton>();
        var lang = root.AddComponent<Language_UI>();
        root.AddComponent<Use_Controller>();
        root.AddComponent<Animator>();
        root.AddComponent<AudioSource>();

        // Child 0: the title menu. Children 1 to childCount-12 are the panels hidden on the title; the last 11
        // children keep their state.
        var title = Panel("Title", r);
        focus.focus_Start = Button("NewGame", title, scenes.UI_Start_Button_SE, scenes.GoToReadyingScene);
        Button("Option", title, scenes.UI_Option_Button_SE, every.canvas_Option);
        Button("Quit", title, every.Quit_Game);
        Button("Logo", title, every.Logo_CatPaw);
        lang._01_Title = new[] { "NewGame", "Option", "Quit" }.Select(b => Text(b + "_Text", title.Find(b))).ToArray();

        var p = ui.UiObject = new GameObject[19];
        p[0] = Panel("TopCards", r).gameObject;
        for (int i = 2; i < 16; i++) p[i] = Panel("UiObject_" + i, r).gameObject;
        p[17] = Panel("UiObject_17", r).gameObject;
        p[18] = Panel("Cage_Show", r).gameObject;
        p[1] = Panel("Achievement", r).gameObject;
        p[16] = Panel("Loading_Black", r, false).gameObject;
        ui.Copyright = Panel("Copyright", r).gameObject;
        ui.Copyright.AddComponent<Animator>();
        Add<AudioSource>("Copyright_Sound", ui.Copyright.transform);
        ui.GM_MOD = Panel("GM_MOD", r).gameObject;
        ui.stage_music = Panel("stage_music", r).gameObject;
        ui.M_E_show = Panel("M_E_show", r).gameObject;
        Add<Image>("Enemy_Status", ui.M_E_show.transform);
        ui.ColorInWorld = Panel("ColorInWorld", r).gameObject;
        lang.Flash_FX = Panel("Flash_FX", r, false).gameObject.AddComponent<Animator>();
        ui.AddCardFX = Panel("AddCardFX", r).gameObject.AddComponent<ParticleSystem>();
        ui.AddCardFX.gameObject.AddComponent<AudioSource>();
        lang.Mask_Obj = Panel("Mask_Obj", r).gameObject;
        lang.Message_Obj = Panel("Message_Obj", r).gameObject;
        lang.Mask_Obj.transform.localPosition = lang.Message_Obj.transform.localPosition = new Vector2(0, 3000);   // off-screen until shown
        lang.Message_Obj.AddComponent<Button>();
        Panel("Message_Cage", lang.Message_Obj.transform);
        Panel("Message_Reward", lang.Message_Obj.transform, false);

        var music = ui.stage_music.AddComponent<UI_music>();
        ui.stage_music.AddComponent<AudioSource>();
        music.BGM_title = Clip("BGM_title");
        foreach (string w in Worlds.Append("Ending"))
            Set(music, "BGM_" + w + "_Clips", new[] { Clip("BGM_" + w + "_0"), Clip("BGM_" + w + "_1") });

        CardRows(ui, focus, p[0].transform, Panel("DownCards", p[0].transform));   // the lower row stays shown in play
        Tabs(every, focus, lang, p);
        Hud(ui, lang, p[6].transform, p[0].transform);
        StageSelect(ui, focus, lang, p[9].transform);
        Options(every, focus, scenes, lang, p[10].transform);
        focus.focus_CutScenes = Speakers(lang, "Message_Box", p[15].transform, lang.UI_Next_Message);   // the dialogue box

        lang._03_LvUp = Texts("LvUp_Text", 6, p[8].transform);   // 4 and 5: a cage visit's level-cap note
        focus.focus_Lv_Soul = Button("Lv_Soul", p[8].transform);
        focus.focus_Lv = Button("Lv", p[8].transform);
        focus.focus_Lv_Stronghold = Button("Lv_Stronghold", p[8].transform);
        focus.focus_Secret_Room = Button("Secret_Room", p[8].transform, every.Secret_Room);
        focus.LvUp_canvas = p[8];

        lang._07_Loading = Texts("Loading_Text", 1, p[11].transform);
        lang.Loading_Tips = Add<TextMeshProUGUI>("Loading_Tips", p[11].transform);

        // Win, lose and pause: title, then the result with its text and the button back (children 1 and 2, hidden for the
        // first seconds of a win and until a defeat's lines end) - a won stage to the stage select, a lost one to the
        // ready space; a paused one is reset.
        lang._04_WIN = new[] { Text("Win_Text_0", p[12].transform), Text("Win_Text_1", Panel("Win_Result", p[12].transform)) };
        focus.Win_ComeBack = Button("Win_ComeBack", p[12].transform, scenes.WinToSelectStage);
        lang._05_LOSE = new[] { Text("Lose_Text_0", p[13].transform), Text("Lose_Text_1", Panel("Lose_Result", p[13].transform, false)) };
        focus.Lose_ComeBack = Button("Lose_ComeBack", p[13].transform, scenes.GoToReadyingScene);
        focus.Lose_ComeBack.gameObject.SetActive(false);
        lang._06_Pause = Texts("Pause_Text", 2, p[14].transform);
        focus.Pause_ComeBack = Button("Pause_ComeBack", p[14].transform, scenes.ResetScene);

        ui.P_room = new GameObject[7];
        ui.reciprocal = new Text[7];
        focus.focus_Room = new UnityEngine.UI.Button[7];
        for (int i = 0; i < 7; i++)
        {
            focus.focus_Room[i] = Button("P_room_" + (i + 1), p[18].transform);
            ui.P_room[i] = focus.focus_Room[i].gameObject;
            ui.P_room[i].SetActive(false);
            ui.reciprocal[i] = Text("Countdown", ui.P_room[i].transform);
        }
        ui.Cage_room_Open = new float[7];
        focus.Room_Canvas = p[18];
        DeveloperPanel(ui, every, lang);
        // Only the kept manager's (the first scene's) card rows carry their scripts: a later scene's copy would wake
        // them before it is gone, and their OnEnable acts on the kept UI_focus.
        if (UIManager.UI_instance == null)
        {
            CardParts(ui, focus, lang);
            MenuParts(ui, focus);
        }
    }

    // The twelve top cards in a scrolled view and the five lower cards: holder (selectable) > cell > card.
    static void CardRows(UIManager ui, UI_focus focus, Transform top, Transform down)
    {
        var sprites = Enumerable.Range(0, 13).Select(i => Sprite.Placeholder("minion_" + i)).ToArray();
        ui.View_port = Add<ScrollRect>("View_port", top);
        var content = Panel("Content", ui.View_port.transform);
        ui.Target_Handle = Add<Image>("Target_Handle", top);
        focus.Top_bar = Add<Scrollbar>("Top_bar", top);
        focus.focus_L_arrow = Button("button_L", top);
        focus.focus_R_arrow = Button("button_R", top);
        ui.button_L = focus.focus_L_arrow.gameObject;
        ui.button_R = focus.focus_R_arrow.gameObject;

        ui.UI_Top_Card = new GameObject[12];
        focus.focus_Tcard = new UnityEngine.UI.Button[12];
        for (int i = 0; i < 12; i++)
        {
            string slot = "T_" + (i + 1).ToString("00");
            focus.focus_Tcard[i] = Button("Top_Card_" + (i + 1), content);
            ui.UI_Top_Card[i] = focus.focus_Tcard[i].gameObject;
            Set(ui, slot, Card(slot, ui.UI_Top_Card[i].transform, sprites));
        }
        ui.UI_Down_Card = new GameObject[5];
        focus.focus_Dcard = new UnityEngine.UI.Button[5];
        for (int i = 0; i < 5; i++)
        {
            string slot = "ABCDE".Substring(i, 1);
            focus.focus_Dcard[i] = Button("D_card(" + slot + ")", down);   // the name UI_Dcard_Navigation knows it by
            ui.UI_Down_Card[i] = focus.focus_Dcard[i].gameObject;
            Set(ui, "drop_" + slot, Card(slot, ui.UI_Down_Card[i].transform, sprites));
            Set(ui, "buff_" + slot, Add<Image>("buff_" + slot, down));
        }
    }

    static GameObject Card(string slot, Transform holder, Sprite[] sprites)
    {
        var cell = Add<DragAndDropCell>("Cell_" + slot, holder);
        cell.in_ABCDE = slot;
        var card = Add<Image>(slot, cell.transform).gameObject;
        var item = card.AddComponent<DragAndDropItem>();
        card.AddComponent<UI_ClickableObject>();
        item.card_number = StarterCards.FirstOrDefault(c => c.slot == slot).number;   // as the scene holds it
        Add<Image>("SyouMei_Mark", card.transform);
        item.LV_Text = Text("LV_Text", card.transform);
        item.MP_Text = Text("MP_Text", card.transform);
        item.Hp_Atk_Move_Text = Text("Hp_Atk_Move_Text", card.transform);
        item.image_X_Y = Add<Image>("X_Y", card.transform);
        item.minions_NO = sprites;
        item.minions_Void = Sprite.Placeholder("minions_Void");
        item.sprite_X = Sprite.Placeholder("X");
        item.sprite_Y = Sprite.Placeholder("Y");
        return card;
    }

    // The four tab toggles (UiObject 2-5: Readying, LevelUp, StageSelect, Option), one group, each with its click sound.
    static void Tabs(EveryButton every, UI_focus focus, Language_UI lang, GameObject[] p)
    {
        var group = p[0].AddComponent<ToggleGroup>();
        UnityAction[] canvas = { every.canvas_Readying, every.canvas_LevelUp, every.canvas_StageSelect, every.canvas_Option };
        var toggles = new Toggle[4];
        for (int i = 0; i < 4; i++)
        {
            toggles[i] = p[i + 2].AddComponent<Toggle>();
            var sound = p[i + 2].AddComponent<AudioSource>();
            var show = canvas[i];
            toggles[i].isOn = i == 0;
            toggles[i].group = group;
            toggles[i].onValueChanged.AddListener(_ => sound.Play());
            toggles[i].onValueChanged.AddListener(_ => show());
        }
        toggles[2].onValueChanged.AddListener(_ => focus.OnButton_Toggle_R1());
        lang._03_Toggle = toggles.Select(t => Text("Tab_Text", t.transform)).ToArray();
        focus.focus_Toggle_L1 = toggles[0];
        focus.focus_Toggle_L2 = toggles[1];
        focus.focus_Toggle_R1 = toggles[2];
        focus.focus_Toggle_R2 = toggles[3];
        focus.Toggle_L1_LB = Add<Image>("LB", toggles[0].transform);
        focus.Toggle_L2_LT = Add<Image>("LT", toggles[1].transform);
        focus.Toggle_R1_RB = Add<Image>("RB", toggles[2].transform);
        focus.Toggle_R2_RT = Add<Image>("RT", toggles[3].transform);
    }

    // The play HUD: the HP and MP bars on the top panel (UiObject 0, shown in play), the readouts on UiObject 6; the
    // developer readouts sit on the GM_MOD panel.
    static void Hud(UIManager ui, Language_UI lang, Transform hud, Transform top)
    {
        var hp = Add<UIHpBar>("HpBar", top);
        WireNew(ui, hp.transform, "HpBar_Hp_max_temp", "HpBar_Hp_max", "HpBar_Hp_now");
        (hp.Hp_max_temp, hp.Hp_max, hp.Hp_now) = (ui.HpBar_Hp_max_temp.GetComponent<Image>(), ui.HpBar_Hp_max.GetComponent<Image>(), ui.HpBar_Hp_now.GetComponent<Image>());
        var mp = Add<UIMpBar>("MpBar", top);
        WireNew(ui, mp.transform, "MpBar_Mp_max_temp", "MpBar_Mp_max", "MpBar_Mp_now");
        (mp.Mp_max, mp.Mp_now) = (ui.MpBar_Mp_max.GetComponent<Image>(), ui.MpBar_Mp_now.GetComponent<Image>());
        WireNew(ui, hud, "Combo_Text", "world_Text", "E_total_Text", "M_total_Text", "S_T_total_Text", "LvText",
            "time_Text", "stage_Text", "HpText", "HpBuff", "HpSec", "HpSecPlus", "MpText", "MpBuff", "MpSec",
            "MpSecPlus", "AtkText", "AtkBuff", "MoveText", "MoveBuff", "MoveForce", "MoveForceBuff", "JumpText",
            "JumpBuff", "ExpText", "ExpBuff", "Soul_Text", "BuffMessage");
        WireNew(ui, ui.GM_MOD.transform, "TotalPlay_Text", "Moving_Text", "UI_status", "UI_foucs_Text", "UI_particle",
            "UI_paused", "Backstab_Text", "M_Follow_Text", "KillBonus_Text", "DieBonus_Text", "UseSkill_stage_Text",
            "only_Minions_Clear_Text", "only_Maou_Clear_Text", "Skill_stage_Text", "Minions_stage_Text");
        lang._08_Playing = Texts("Playing_Text", 3, hud);
    }

    // Stage select (UiObject 9): the eight world buttons, each opening its zone of stage buttons.
    static void StageSelect(UIManager ui, UI_focus focus, Language_UI lang, Transform panel)
    {
        focus.Stage_canvas = panel.gameObject;
        lang._03_Stage = Texts("Stage_Text", 8, panel);
        var zones = Worlds.Select(w => Panel(w + "_Zone", panel, false).gameObject).ToArray();
        ui.GetComponent<Game_Scenes_Button>().SatgeZone = zones;   // UIManager's own closes them on a pad's B
        ui.WorldCountry = new GameObject[8];
        for (int w = 0; w < 8; w++)
        {
            var world = Button("World_" + Worlds[w], panel);
            var gsb = world.gameObject.AddComponent<Game_Scenes_Button>();
            gsb.SatgeZone = zones;
            var select = typeof(Game_Scenes_Button).GetMethod(w == 0 ? "Select_Stronghold" : "SelectWorld_" + Worlds[w]);
            world.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), gsb, select));
            Panel("Selected", world.transform, false);
            ui.WorldCountry[w] = world.gameObject;
            if (w == 0) focus.focus_Stronghold = world;   // the stage tab's default, always shown
            if (w > 0) ui.WorldCountry[w].SetActive(false);
        }
        // Stronghold: 0 is the world map, 1 the training stage; each world has seven stages.
        ui.Stronghold_Scene = new[] { Panel("WorldMap", zones[0].transform).gameObject, Stage(zones[0].transform, 0, 1, "04_Stronghold_01") };
        ui.Stronghold_Scene[1].SetActive(true);   // the training stage is always open (nothing in the code unlocks it)
        for (int w = 1; w < 8; w++)
            Set(ui, Worlds[w] + "_Scene", Enumerable.Range(1, 7)
                .Select(s => Stage(zones[w].transform, w, s, (9 + w) + "_" + Worlds[w] + "_" + s.ToString("00"))).ToArray());
    }

    static GameObject Stage(Transform zone, int world, int stage, string scene)
    {
        var holder = Panel(Worlds[world] + "_" + stage, zone, false);
        var button = Button(scene, holder);   // named after the scene it loads
        var gsb = button.gameObject.AddComponent<Game_Scenes_Button>();
        gsb.WorldName = (UIManager.StageWorld)world;
        gsb.GoToStage = stage;
        gsb.SceneName = scene;
        button.onClick.AddListener(gsb.GoToScene_Button);
        return holder.gameObject;
    }

    // Options (UiObject 10): resolution and quality, language, delete save behind a warning, back to the title; on the
    // kept manager, the volume sliders (AudioOutput on the manager's object, so its Start applies the saved volumes)
    // and the key bindings (CustomKey).
    static void Options(EveryButton every, UI_focus focus, Game_Scenes scenes, Language_UI lang, Transform panel)
    {
        focus.Option_canvas = panel.gameObject;
        lang._02_Option = Texts("Option_Text", 11, panel);
        every.dropdown_R = Add<Dropdown>("Resolution", panel);
        every.dropdown_R.AddOptions(new[] { "1280x720", "1600x900", "1920x1080 Window", "1920x1080 Maximized", "1920x1080 FullScreen", "1920x1080 144Hz" }
            .Select(o => new Dropdown.OptionData(o)).ToList());
        every.dropdown_R.onValueChanged.AddListener(every.Set_Resolution);
        every.dropdown_Q = Add<Dropdown>("Quality", panel);
        every.dropdown_Q.onValueChanged.AddListener(every.Set_Quality);

        var group = panel.gameObject.AddComponent<ToggleGroup>();
        UnityAction[] language = { every.Language_US, every.Language_TW, every.Language_JP };
        lang.CountryBall = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var ball = Add<Toggle>(new[] { "US", "TW", "JP" }[i], panel);
            var pick = language[i];
            ball.isOn = i == 0;
            ball.group = group;
            ball.onValueChanged.AddListener(_ => pick());
            lang.CountryBall[i] = ball.gameObject;
        }
        focus.focus_US = lang.CountryBall[0].GetComponent<Toggle>();

        focus.Windows_Warning = Panel("Windows_Warning", panel, false).gameObject;
        var warning = focus.Windows_Warning;
        focus.focus_Delete = Button("Delete", panel, () => warning.SetActive(true), focus.Warning_On);
        Button("Delete_Yes", warning.transform, every.DeletePlayerData, () => warning.SetActive(false), focus.Warning_Off);
        focus.focus_Warning_NO = Button("Delete_No", warning.transform, () => warning.SetActive(false), focus.Warning_Off);
        focus.focus_To_title = Button("To_Title", panel, scenes.GoToGameTitleScene);

        if (UIManager.UI_instance != null) return;   // a later scene's copy would wake them before it is gone
        var volume = panel.parent.gameObject.AddComponent<AudioOutput>();
        volume.audioMixer = new AudioMixer();
        volume.Slider_Sound = Slider("Slider_Sound", panel, volume.SetMasterVolume);
        volume.Slider_BGM = Slider("Slider_BGM", panel, volume.SetMusicVolume);
        volume.Slider_SE = Slider("Slider_SE", panel, volume.SetSoundEffectVolume);
        var keys = Add<CustomKey>("KeyBinding", panel);
        foreach (string name in new[] { "resetBtn", "jumpBtn", "getDownBtn", "leftHeadBtn", "rightHeadBtn", "musicSwitchBtn" })
        {
            var button = Button(name, keys.transform);
            Text("Text", button.transform);   // the label CustomKey and CustomButton look for
            Set(keys, name, button);
        }
    }

    // A volume slider in decibels, at full volume until moved.
    static Slider Slider(string name, Transform parent, UnityAction<float> onChange)
    {
        var slider = Add<Slider>(name, parent);
        slider.minValue = -80;
        slider.maxValue = 0;
        slider.onValueChanged.AddListener(onChange);
        return slider;
    }

    // What Language_UI and Language both show a dialogue with: the message box (animated, with its click sound; a
    // click calls next) holding the text and the next arrow, the two name plates and the four portrait slots.
    static UnityEngine.UI.Button Speakers(object dialog, string boxName, Transform parent, UnityAction next)
    {
        var box = Panel(boxName, parent);
        box.gameObject.AddComponent<Animator>();
        box.gameObject.AddComponent<AudioSource>();
        var button = box.gameObject.AddComponent<UnityEngine.UI.Button>();
        button.onClick.AddListener(next);
        Set(dialog, "Text_Message", Add<TextMeshProUGUI>("Text_Message", box));
        Set(dialog, "ImageNext", Add<Image>("ImageNext", box));
        foreach (string side in new[] { "R", "L" })
        {
            var plate = Add<Image>("Name_" + side, parent);
            Set(dialog, "Name_" + side, plate);
            Set(dialog, "Text_Name_" + side, Text("Text_Name_" + side, plate.transform));
        }
        Set(dialog, "Image_Pc", Sprite.Placeholder("Image_Pc"));
        Set(dialog, "Image_Xbox", Sprite.Placeholder("Image_Xbox"));
        foreach (string slot in new[] { "Character_Rb", "Character_R", "Character_Lb", "Character_L" })
            Set(dialog, slot, Portraits(slot, parent));
        return button;
    }

    // A portrait slot: UI_Character with one portrait (an animated image) per Character_NO, all hidden.
    static GameObject Portraits(string name, Transform parent)
    {
        var slot = Add<UI_Character>(name, parent);
        slot.Character_List = Enum.GetNames(typeof(UI_Character.Character_NO)).Select(n =>
        {
            var portrait = Add<Image>(n, slot.transform).gameObject;
            portrait.AddComponent<Animator>();
            portrait.SetActive(false);
            return portrait;
        }).ToArray();
        return slot.gameObject;
    }

    // The story cutscene's own dialogue (Language) on its canvas; the message window advances it.
    static void CutSceneDialog()
    {
        var canvas = new GameObject("CutScenes_Canvas", typeof(Canvas)).transform;
        var language = Add<Language>("Language", canvas);
        language.gameObject.AddComponent<AudioSource>();
        language.SE_Clips = Enumerable.Range(0, 7).Select(i => Clip("SE_" + i)).ToArray();
        language.CutScenes_Message = Speakers(language, "CutScenes_Message", canvas, language.Next_Message).gameObject;
        language.CutScenes_Message.tag = "Message_Windows";
        language.Target_Box_T = Panel("Target_Box_T", canvas).gameObject;
        language.Target_Box_D = Panel("Target_Box_D", canvas).gameObject;
        language.ThanksList_Obj = Panel("ThanksList", canvas).gameObject;
        WireNew(language, language.ThanksList_Obj.transform, "Text_Program", "Text_Translation", "Text_Stage", "Text_API",
            "Text_TestPlay", "Text_Music", "Text_BGMList");
        language.End_Sprite_Full_Black = Add<SpriteRenderer>("End_Sprite_Full_Black", canvas);
    }

    // ---- small builders ----

    static T Add<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static Transform Panel(string name, Transform parent, bool active = true)
    {
        var t = Add<Image>(name, parent).transform;
        t.gameObject.SetActive(active);
        return t;
    }

    static Text Text(string name, Transform parent) { return Add<Text>(name, parent); }

    static Text[] Texts(string name, int count, Transform parent)
    {
        return Enumerable.Range(0, count).Select(i => Text(name + "_" + i, parent)).ToArray();
    }

    static UnityEngine.UI.Button Button(string name, Transform parent, params UnityAction[] onClick)
    {
        var b = Add<UnityEngine.UI.Button>(name, parent);
        b.gameObject.AddComponent<Image>();
        foreach (var a in onClick) b.onClick.AddListener(a);
        return b;
    }

    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

    // Gives each named field a new object of its own type (a GameObject or a component on one), named after it.
    static void WireNew(object target, Transform parent, params string[] fields)
    {
        foreach (string name in fields)
        {
            var f = target.GetType().GetField(name);
            if (f.FieldType == typeof(GameObject)) f.SetValue(target, Panel(name, parent).gameObject);
            else
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                f.SetValue(target, go.AddComponent(f.FieldType));
            }
        }
    }

    // ---- the stages, the world cutscenes, the ending and the developer panel (scene flow) ----

    /// <summary>The stage scene a world's stage button loads (world 0: the stronghold's training stage).</summary>
    public static string StageName(int world, int stage) =>
        world == 0 ? "04_Stronghold_01" : (9 + world) + "_" + Worlds[world] + "_" + stage.ToString("00");

    /// <summary>
    /// A stage as the scene flow meets it: its own managers, the EventSystem, the main camera, the stage's content
    /// (StageScene: ground, player, pool, camera targets), the minion spawner with a prefab for each card's minion,
    /// the wave spawner that the stage's intro starts and the level boundary. Its one wave brings three placeholder
    /// enemies, the stage's goal, each leaving a grave; from Orange on, stage 7 adds its boss, the boss goal, who drops
    /// a heal.
    /// </summary>
    public static void BuildStage(int world, int stage)
    {
        Managers();
        SceneBasics();
        var s = StageScene.Create();
        var minions = Enumerable.Range(1, 12).Select(n => s.MinionPrefab(n, Minions.Attack_Status.Melee)).ToArray();
        s.MinionSpawner(-3f, minions);
        bool boss = world > 1 && stage == 7;
        var byType = new GameObject[26];   // the walker (type 1), the boss (type 2), the two flying types the spawner raises
        (byType[0], byType[1]) = (Walker(s.EnemyPrefab(1, Enemy.Attack_Status.Melee)), Walker(s.EnemyPrefab(101, Enemy.Attack_Status.Melee)));
        byType[0].GetComponent<Enemy>().EnemyGrave = s.GravePrefab(minions[0]);   // a fallen walker's grave raises a minion
        (byType[1].GetComponent<Enemy>().LootItem, byType[1].GetComponent<Enemy>().GetLootItemProbability) = (new[] { s.LootPrefab(LootItem.ItemType.HpItem) }, new[] { 100 });
        (byType[9], byType[25]) = (s.EnemyPrefab(10, Enemy.Attack_Status.Melee), s.EnemyPrefab(26, Enemy.Attack_Status.Melee));
        s.WaveSpawner(16f, w =>
        {
            w.spawnDelay = 0.5f;
            (w.EnemiesTypeNo1, w.IntervalTime_1, w.TotalPopTime_1) = (Spawner_E.Enemies_Type.E01_公雞, 1f, 3f);
            w.IntervalTime_2 = w.IntervalTime_3 = w.IntervalTime_4 = w.IntervalTime_5 = w.IntervalTime_6 = 1f;
            if (boss) (w.Stage_Boss_i, w.EnemiesTypeNo2, w.IntervalTime_2, w.TotalPopTime_2) = (1, Spawner_E.Enemies_Type.E02_村民, 3f, 3f);
        }, byType);
        StageScene.Boundary(-30f, 30f, -5f, 12f);
    }

    // A wave's enemy: 10 HP, walks at the player and hits for 5.
    static GameObject Walker(GameObject prefab)
    {
        var e = prefab.GetComponent<Enemy>();
        (e.HP_f, e.HP_Max, e.MOVE_f, e.ATK_f) = (10f, 10f, 2f, 5f);
        return prefab;
    }

    public const string Ending = "05_Ending";

    /// <summary>
    /// The ending: the cutscene's objects (Language plays the ending by the scene's name, to the end of its
    /// song), the credits and the throne scene (Ending_Show) with its two animated figures.
    /// </summary>
    public static void BuildEnding()
    {
        BuildCutScenes();
        GameObject.Find("Language").GetComponent<AudioSource>().clip = AudioClip.Create("Ending_Song", 44100 * 30, 1, 44100, false);
        var show = new GameObject("Ending_Show").AddComponent<Ending_Show>();
        show.Throne_anim = Add<Animator>("Throne", show.transform);
        show.Maou_anim = Add<Animator>("Maou", show.transform);
    }

    // The developer panel, kept off-screen below the view but in the ending scene's view (its developer mode): jumps to
    // each cutscene and tutorial, EXP and souls.
    static void DeveloperPanel(UIManager ui, EveryButton every, Language_UI lang)
    {
        ui.GM_MOD.transform.localPosition = new Vector2(0f, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Ending ? 0f : -2000f);
        var gm = ui.GM_MOD.AddComponent<GM_MOD>();
        gm.Flash_FX = lang.Flash_FX;
        for (int i = 0; i <= 8; i++) { int n = i; Button("CutScenes_" + n, ui.GM_MOD.transform, () => gm.CutScenes_(n)); }
        for (int i = 9; i <= 23; i++) { int n = i; Button("CutScenes_in_UI_" + n, ui.GM_MOD.transform, () => gm.CutScenes_in_UI(n)); }
        Button("GM_Add_EXP", ui.GM_MOD.transform, every.GM_Add_EXP);
        Button("GM_Add_Soul", ui.GM_MOD.transform, every.GM_Add_Soul);
    }

    // What the card rows and the level-up page carry (jobs 21-24): each holder its navigation script and the swap
    // sound, each card its swap animator and, in its cell, the level-up button (UP) LvUp_Minions shows when the card
    // may rise; PlayerBuff; the level-up page's LvUp_Player.
    static void CardParts(UIManager ui, UI_focus focus, Language_UI lang)
    {
        for (int i = 0; i < 12; i++)
        {
            ui.UI_Top_Card[i].AddComponent<UI_Tcard_Navigation>().No_ = i;
            CardHolder(ui.UI_Top_Card[i]);
        }
        foreach (var holder in ui.UI_Down_Card)
        {
            holder.AddComponent<UI_Dcard_Navigation>();
            CardHolder(holder);
        }
        ui.gameObject.AddComponent<PlayerBuff>();
        LevelUpPage(ui, focus, lang);
    }

    // What the kept manager's menus carry (jobs 25-27): UI_focus_null on the title menu and the options panel (they
    // drop the selection when they close), the achievement panel's SteamAchievement with its 50 entries (off-screen),
    // PageView on the two page arrows, the cage button's (focus_Cage) Princess_Zone with its room (closed; UI_focus and
    // the lower cards find the zone above Room_Canvas) and the seven room buttons that open the rooms, and the four
    // tabs' explicit navigation with UseToggle_close_PZone.
    static void MenuParts(UIManager ui, UI_focus focus)
    {
        ui.transform.GetChild(0).gameObject.AddComponent<UI_focus_null>();
        ui.UiObject[10].AddComponent<UI_focus_null>();

        var panel = ui.UiObject[1];
        panel.transform.localPosition = new Vector3(0f, -4000f, 0f);
        var achievements = panel.AddComponent<SteamAchievement>();
        for (int i = 0; i < 50; i++)
        {
            var entry = Add<Image>("Achievement_" + i, panel.transform).gameObject;
            Add<Image>("Got", entry.transform).enabled = false;
            Add<Image>("Locked", entry.transform);
            Text("Name", entry.transform).text = "???";
            achievements.A_obj[i] = entry;
        }

        var pages = ui.View_port.transform.GetChild(0).GetComponent<RectTransform>();
        foreach (var (arrow, to) in new[] { (focus.focus_L_arrow, 0f), (focus.focus_R_arrow, -1200f) })
        {
            var page = arrow.gameObject.AddComponent<PageView>();
            page.UI_Target = pages;
            page.button_L = focus.focus_L_arrow.gameObject;
            page.button_R = focus.focus_R_arrow.gameObject;
            page.LLL = focus.focus_L_arrow;
            page.RRR = focus.focus_R_arrow;
            page.MoveTo = to;
            arrow.onClick.AddListener(page.GotoPos);
        }

        var cage = focus.focus_Cage = Button("Cage_Zone", ui.UiObject[18].transform);
        var zone = cage.gameObject.AddComponent<Princess_Zone>();
        zone.Cage_Canvas = cage.gameObject;
        cage.gameObject.AddComponent<Animator>();
        zone.Room_Canvas = focus.Room_Canvas = Panel("Room_Canvas", cage.transform, false).gameObject;
        zone.Red_Room = focus.focus_Room[0];
        zone.CutScenes_Message = focus.focus_CutScenes;
        cage.onClick.AddListener(zone.Princess_Room);
        for (int i = 0; i < 7; i++)   // each room's button opens its room (Princess_Room_1..7), with its pad links
        {
            focus.focus_Room[i].onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), zone, "Princess_Room_" + (i + 1)));
            focus.focus_Room[i].gameObject.AddComponent<UI_Room_Navigation>().No_ = i;
        }

        foreach (var tab in new Selectable[] { focus.focus_Toggle_L1, focus.focus_Toggle_L2, focus.focus_Toggle_R1, focus.focus_Toggle_R2 })
        {
            tab.navigation = new Navigation { mode = Navigation.Mode.Explicit };
            tab.gameObject.AddComponent<UseToggle_close_PZone>().P_Zone = zone;
        }
    }

    // holder > cell > (card, LvUp > UP)
    static void CardHolder(GameObject holder)
    {
        holder.GetComponent<Selectable>().navigation = new Navigation { mode = Navigation.Mode.Explicit };   // the script's links
        holder.AddComponent<AudioSource>().clip = Clip("Swap_SE");   // the sound of a swap
        var card = holder.GetComponentInChildren<DragAndDropItem>();
        card.gameObject.AddComponent<Animator>();
        var lv = Add<LvUp_Minions>("LvUp", card.transform.parent);
        lv.gameObject.AddComponent<AudioSource>();
        lv.DADI_object = card.gameObject;
        lv.SE_Clips = new[] { Clip("LvUp_Minions_SE_0"), Clip("LvUp_Minions_SE_1") };
        lv.UP_object = Button("UP", lv.transform, lv.LvUp).gameObject;
    }

    // UiObject 8: EXP to levels (Lv), EXP to souls (ExpToSoul, from player level 5), souls to stronghold levels
    // (StrongholdUp, from level 10); the secret room's button shows at stronghold level 9. Costs are placeholders:
    // level n+1 takes 100(n+1) EXP, stronghold level n+1 takes 10(n+1) souls.
    static void LevelUpPage(UIManager ui, UI_focus focus, Language_UI lang)
    {
        var page = ui.UiObject[8].transform;
        var lv = page.gameObject.AddComponent<LvUp_Player>();
        lv.Flash_FX = lang.Flash_FX;
        lv.Message_Obj = lang.Message_Obj;
        lv.Mask_Obj = lang.Mask_Obj;
        lang.Message_Obj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(lv.Off_Message_Obj);   // the level-up's and the cage's message close
        lv.Secret_Obj = focus.focus_Secret_Room.gameObject;
        lv.Secret_Obj.SetActive(false);
        lv.Minions_info = Text("Minions_info", page);
        lv.LvNeedEXP = Enumerable.Range(1, 50).Select(i => i * 100).ToArray();
        lv.LvNeed_EXP = Text("LvNeed_EXP", page);
        lv.UpNeedSoul = Enumerable.Range(1, 10).Select(i => i * 10).ToArray();
        lv.UpNeed_Soul = Text("UpNeed_Soul", page);
        lv.Particle_Obj = Enumerable.Range(0, 3).Select(i => Add<ParticleSystem>("LvUp_FX_" + i, page)).ToArray();
        foreach (var fx in lv.Particle_Obj) { var main = fx.main; main.loop = false; }   // one burst: LvUp_Player waits for its end
        lv.SE_Clips = Enumerable.Range(0, 3).Select(i => Clip("LvUp_Player_SE_" + i)).ToArray();
        focus.focus_Lv.onClick.AddListener(lv.EXPtoLV);
        focus.focus_Lv.gameObject.AddComponent<LvUpButton_Navigation>();

        lv.ExpToSoulObject = Panel("ExpToSoul", page, false).gameObject;
        focus.focus_Lv_Soul.transform.SetParent(lv.ExpToSoulObject.transform, false);
        focus.focus_Lv_Soul.onClick.AddListener(lv.EXPtoSOUL_1);
        Button("ExpToSoul_10", lv.ExpToSoulObject.transform, lv.EXPtoSOUL_10);
        Button("ExpToSoul_100", lv.ExpToSoulObject.transform, lv.EXPtoSOUL_100);

        lv.StrongholdUpObject = Panel("StrongholdUp", page, false).gameObject;
        focus.focus_Lv_Stronghold.transform.SetParent(lv.StrongholdUpObject.transform, false);
        focus.focus_Lv_Stronghold.onClick.AddListener(lv.SOULtoStronghold);
    }
}
