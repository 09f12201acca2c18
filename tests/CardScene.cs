using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The ready space with its card rows for the CARDS author's tests (jobs 21-24): a save as a previous session
/// left it, the title, New Game, and the ready space in the Readying state.
/// </summary>
public static class CardScene
{
    /// <summary>Writes a save (story seen, the given slots), restarts from it and goes through the title into the ready space.</summary>
    public static GameManager ReadySpace(Action<GameManager> save)
    {
        Register(null);
        Engine.LoadScene(Scenes.Title);
        Engine.Frame();
        var gm = GameManager.instance;
        gm.Skip_Story = true;
        save(gm);
        gm.PlayerDataSave();
        gm.CardDataSave();

        Restart();
        PointerHost.Click(Scenes.Named("NewGame"));
        for (int i = 0; i < 600 && (SceneManager.GetActiveScene().name != Scenes.ReadySpace || UIManager.UI_instance.ShowLoading); i++)
            Engine.Frame();
        Engine.Frame();
        return GameManager.instance;
    }

    /// <summary>A new session on the same save folder: the title loads, its GameManager and UIManager read the saves.</summary>
    public static GameManager Restart()
    {
        Register(Application.persistentDataPath);
        Engine.LoadScene(Scenes.Title);
        Engine.Frame();
        return GameManager.instance;
    }

    // A fresh start whose title builds the card rows' parts too (the title's UIManager is the one kept).
    static void Register(string dataPath)
    {
        Scenes.ResetGame(dataPath);
        Engine.RegisterScene(Scenes.Title, () => { Scenes.BuildTitle(); Parts(); });
        Engine.RegisterScene(Scenes.CutScenes, Scenes.BuildCutScenes);
        Engine.RegisterScene(Scenes.ReadySpace, Scenes.BuildReadySpace);
    }

    // What the title's UIManager carries beyond Scenes' card rows: each holder its navigation script and swap sound,
    // each card its animator and level-up button; PlayerBuff; the level-up page's LvUp_Player.
    static void Parts()
    {
        var ui = UnityEngine.Object.FindObjectsOfType<UIManager>().Single();
        for (int i = 0; i < 12; i++)
        {
            ui.UI_Top_Card[i].AddComponent<UI_Tcard_Navigation>().No_ = i;
            Holder(ui.UI_Top_Card[i]);
        }
        for (int i = 0; i < 5; i++)
        {
            ui.UI_Down_Card[i].name = "D_card(" + "ABCDE"[i] + ")";
            ui.UI_Down_Card[i].AddComponent<UI_Dcard_Navigation>();
            Holder(ui.UI_Down_Card[i]);
        }
        ui.gameObject.AddComponent<PlayerBuff>();
        LevelUpPage(ui, ui.GetComponent<UI_focus>(), ui.GetComponent<Language_UI>());
    }

    // holder > cell > (card, LvUp > UP, the level-up button LvUp_Minions shows when the card may rise)
    static void Holder(GameObject holder)
    {
        holder.AddComponent<AudioSource>();
        var card = holder.GetComponentInChildren<DragAndDropItem>();
        card.gameObject.AddComponent<Animator>();
        var lv = Add<LvUp_Minions>("LvUp", card.transform.parent);
        lv.gameObject.AddComponent<AudioSource>();
        lv.DADI_object = card.gameObject;
        lv.SE_Clips = Clips("LvUp_Minions_SE", 2);
        var up = Add<Button>("UP", lv.transform);
        up.gameObject.AddComponent<Image>();
        up.onClick.AddListener(lv.LvUp);
        lv.UP_object = up.gameObject;
    }

    // UiObject 8: EXP to levels (Lv), EXP to souls (ExpToSoul, from level 5), souls to stronghold levels (StrongholdUp,
    // from level 10).
    static void LevelUpPage(UIManager ui, UI_focus focus, Language_UI lang)
    {
        var page = ui.UiObject[8].transform;
        var lv = page.gameObject.AddComponent<LvUp_Player>();
        lv.Flash_FX = lang.Flash_FX;
        lv.Message_Obj = lang.Message_Obj;
        lv.Mask_Obj = lang.Mask_Obj;
        lv.Secret_Obj = focus.focus_Secret_Room.gameObject;
        lv.Secret_Obj.SetActive(false);
        lv.Minions_info = Add<Text>("Minions_info", page);
        lv.LvNeedEXP = Enumerable.Range(1, 50).Select(i => i * 100).ToArray();
        lv.LvNeed_EXP = Add<Text>("LvNeed_EXP", page);
        lv.UpNeedSoul = Enumerable.Range(1, 10).Select(i => i * 10).ToArray();
        lv.UpNeed_Soul = Add<Text>("UpNeed_Soul", page);
        lv.Particle_Obj = Enumerable.Range(0, 3).Select(i => Add<ParticleSystem>("LvUp_FX_" + i, page)).ToArray();
        lv.SE_Clips = Clips("LvUp_Player_SE", 3);
        focus.focus_Lv.onClick.AddListener(lv.EXPtoLV);
        focus.focus_Lv.gameObject.AddComponent<LvUpButton_Navigation>();

        lv.ExpToSoulObject = Add<Image>("ExpToSoul", page).gameObject;
        focus.focus_Lv_Soul.transform.SetParent(lv.ExpToSoulObject.transform, false);
        focus.focus_Lv_Soul.onClick.AddListener(lv.EXPtoSOUL_1);
        Add<Button>("ExpToSoul_10", lv.ExpToSoulObject.transform).onClick.AddListener(lv.EXPtoSOUL_10);
        Add<Button>("ExpToSoul_100", lv.ExpToSoulObject.transform).onClick.AddListener(lv.EXPtoSOUL_100);
        lv.ExpToSoulObject.SetActive(false);

        lv.StrongholdUpObject = Add<Image>("StrongholdUp", page).gameObject;
        focus.focus_Lv_Stronghold.transform.SetParent(lv.StrongholdUpObject.transform, false);
        focus.focus_Lv_Stronghold.onClick.AddListener(lv.SOULtoStronghold);
        lv.StrongholdUpObject.SetActive(false);
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static AudioClip[] Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => AudioClip.Create(name + i, 44100, 1, 44100, false)).ToArray();
    }

    /// <summary>The card (DragAndDropItem) in slot "T_01".."T_12" or "A".."E".</summary>
    public static DragAndDropItem Card(string slot)
    {
        var card = (GameObject)typeof(UIManager).GetField(slot.Length == 1 ? "drop_" + slot : slot).GetValue(UIManager.UI_instance);
        return card.GetComponent<DragAndDropItem>();
    }

    /// <summary>The level-up button (UP) of a slot's card.</summary>
    public static GameObject Up(string slot) { return Card(slot).transform.parent.Find("LvUp/UP").gameObject; }

    /// <summary>The selectable that holds a slot's cell.</summary>
    public static GameObject Holder(string slot) { return Card(slot).transform.parent.parent.gameObject; }

    /// <summary>Fills a slot in GameManager as a saved card would be: number, level, stats, MP cost and soul costs.</summary>
    public static void Put(GameManager gm, string slot, int number, int lv = 0, float hp = 100, float atk = 10, int mp = 20)
    {
        string p = slot.Length == 1 ? "Buff_" + slot : slot;
        void F(string f, object v) => typeof(GameManager).GetField(p + f).SetValue(gm, v);
        F("_NO", number); F("_LV", lv); F("_HPmax", hp); F("_MPmax", hp / 2); F("_HEAL_f", 1f); F("_ATK", atk);
        F("_ATK_Force_f", 2f); F("_MOVE", 3f); F("_MP", mp); F("_Up", new[] { 10, 20, 30, 40, 50 });
        if (slot.Length == 1) typeof(GameManager).GetField(p).SetValue(gm, number != 0);
    }
}
