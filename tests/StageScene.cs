using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A stage scene built the way the stage and its prefabs are: the kept managers (GameManager, AudioManager,
// UIManager's object with Language_UI and the HP/MP bars) as the title left them, the EventSystem, the main
// camera with CameraFollow and its two targets, the ground, the player with its attack holder and the 18 skill
// objects PlayerAttackMOD switches, BulletsPool with its prefabs, and one enemy to hit. Scene-supplied art and
// panels are blank placeholders. Prefabs sit under an inactive "Prefabs" holder, so their copies start active.
//
// Use: var s = StageScene.Build(); s.Equip(...); s.Frame(); ... Other authors may append builders below.
public class StageScene
{
    public GameManager GM;
    public UIManager UI;
    public Language_UI LangUI;
    public AudioManager Audio;
    public BulletsPool Pool;
    public UIHpBar HpBar;
    public UIMpBar MpBar;
    public GameObject Prefabs;      // inactive holder of the prefab templates
    public GameObject Ground;       // tag "ground", layer Ground, top at y = -1

    public GameObject Player;
    public PlayerControl Control;
    public Rigidbody2D PlayerBody;
    public Animator PlayerAnim;
    public PlayerAttackMOD AttackMod;
    public GameObject[] Skills = new GameObject[18];   // PlayerAttackMOD.SkillObject, by index
    public hurt_Canvas PlayerHurt;
    public heal_Canvas PlayerHeal;

    public Camera Camera;
    public CameraFollow Follow;
    public Transform TargetA, TargetB;

    public Enemy Enemy;             // a standing enemy (AtkType None) in front of the player

    // Prefab templates the skills throw.
    public GameObject SlimePrefab, SlimePuddlePrefab, FireballPrefab, BarrierPrefab, BarrierWallPrefab, SwirlPrefab,
        RockPrefab, GasBallPrefab, GasCloudPrefab, LaserPrefab, HealZonePrefab, MeteorPrefab, BlackHolePrefab,
        ExplosionPrefab, HurtTextPrefab, HealTextPrefab;

    public static StageScene Build()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(0);   // the game's random rolls fixed, so every run takes the same path
        GameManager.instance = null;
        UIManager.UI_instance = null;
        PlayerControl.player_ctrl = null;
        BulletsPool.bulletsPoolInstance = null;
        typeof(AudioManager).GetField("singleton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var s = new StageScene();
        Engine.Build(s.Create);
        return s;
    }

    /// <summary>One frame of a fixed step's length, so FixedUpdate runs once per frame.</summary>
    public void Frame(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(0.02f); }

    /// <summary>Runs frames for the given seconds, by default of a fixed step's length.</summary>
    public void Run(float seconds, float dt = 0.02f) { Engine.Run(seconds, dt); }

    /// <summary>
    /// The loadout the ready space leaves: the skill in each slot, its card in slot A/B/C (the card number PlayerBuff
    /// maps to that skill) with level and MP cost. Call before the first frame, as PlayerAttackMOD reads it in Start.
    /// </summary>
    public void Equip(GameManager.AttackSkill main = GameManager.AttackSkill.None, GameManager.AttackSkill off = GameManager.AttackSkill.None,
        GameManager.AttackSkill head = GameManager.AttackSkill.None, int level = 0, int mp = 10)
    {
        GM.MainHandSkill = main; GM.OffHandSkill = off; GM.HeadSkill = head;
        GM.Buff_A_NO = (int)main; GM.Buff_B_NO = (int)off; GM.Buff_C_NO = HeadCard(head);
        GM.Buff_A_LV = GM.Buff_B_LV = GM.Buff_C_LV = level;
        GM.Buff_A_MP = GM.Buff_B_MP = mp;
    }

    /// <summary>The slot-C card number whose head skill this is (PlayerBuff's Minion_02/04/06/08/10).</summary>
    public static int HeadCard(GameManager.AttackSkill head)
    {
        return head == GameManager.AttackSkill.None ? 0 : 2 * ((int)head - (int)GameManager.AttackSkill.AoePoisonGas + 1);
    }

    void Create()
    {
        Prefabs = new GameObject("Prefabs");
        Prefabs.SetActive(false);
        CreateManagers();
        CreateUI();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        CreateCamera();
        Ground = new GameObject("Ground") { tag = "ground", layer = 8 };
        Ground.transform.position = new Vector3(0f, -1.5f, 0f);
        Ground.AddComponent<BoxCollider2D>().size = new Vector2(200f, 1f);
        CreatePrefabs();
        CreatePool();
        CreatePlayer();
        Enemy = CreateEnemy(new Vector3(5f, 0f, 0f));
        CreateCameraTargets();
    }

    void CreateManagers()
    {
        GM = new GameObject("GameManager").AddComponent<GameManager>();
        foreach (FieldInfo f in typeof(GameManager).GetFields())
            if (f.FieldType == typeof(bool[]) && f.GetValue(GM) == null) f.SetValue(GM, new bool[12]);
        GM.Player_P = new GameManager.PlayerParameter
        {
            player_LV = 1, player_HpMax = 100, player_HpNow = 100, player_MpMax = 100, player_MpNow = 100,
            player_Attack = 20, player_Heal = 10, player_Move_Force = 365, player_Move_Speed = 5, player_Jump = 1000,
        };
        GM.Buff_MpUse = 1f; GM.MainHandSkill_UseMp = GM.OffHandSkill_UseMp = GM.HeadSkill_UseMp = 1f;
        GM.Red_now = 1; GM.Stage_Target = 999;   // the wave spawner sets the goal; none is reached here

        GameObject am = new GameObject("AudioManager");
        am.AddComponent<AudioSource>();
        Audio = am.AddComponent<AudioManager>();
        Audio._AudioList = new List<AudioManager.AudioInfo>();
        Audio._AudioSourceList = new List<AudioManager.AudioSetting>();
        for (int i = 0; i < 40; i++)
            Audio._AudioSourceList.Add(new AudioManager.AudioSetting { _AudioSource = Child(am, "Channel" + i).AddComponent<AudioSource>() });
    }

    void CreateUI()
    {
        GameObject ui = new GameObject("UI");
        ui.AddComponent<Animator>();
        ui.AddComponent<AudioSource>();
        UI = ui.AddComponent<UIManager>();
        LangUI = ui.AddComponent<Language_UI>();
        UI.Game_Status = UIManager.G_Status.Playing;
        UI.WhatWorld = UIManager.StageWorld.Red;
        UI.Cage_room_Open = new float[7] { 900, 900, 900, 900, 900, 900, 900 };

        Child(ui, "BuildPanel");                             // child 0: the panel UI_Status hides in play
        GameObject music = Child(ui, "stage_music");
        music.AddComponent<AudioSource>();
        music.AddComponent<UI_music>();
        UI.stage_music = music;

        GameObject hp = Child(ui, "HpBar");
        HpBar = hp.AddComponent<UIHpBar>();
        Placeholders(HpBar, null);
        GameObject mp = Child(ui, "MpBar");
        MpBar = mp.AddComponent<UIMpBar>();
        Placeholders(MpBar, null);
        UI.HpBar_Hp_max_temp = HpBar.Hp_max_temp.gameObject; UI.HpBar_Hp_max = HpBar.Hp_max.gameObject; UI.HpBar_Hp_now = HpBar.Hp_now.gameObject;
        UI.MpBar_Mp_max_temp = Child(mp, "Mp_max_temp").AddComponent<Image>().gameObject;
        UI.MpBar_Mp_max = MpBar.Mp_max.gameObject; UI.MpBar_Mp_now = MpBar.Mp_now.gameObject;

        var lengths = new Dictionary<string, int>
        {
            ["UiObject"] = 20, ["UI_Top_Card"] = 12, ["UI_Down_Card"] = 5, ["WorldCountry"] = 8, ["Stronghold_Scene"] = 8,
            ["Red_Scene"] = 7, ["Orange_Scene"] = 7, ["Yellow_Scene"] = 7, ["Green_Scene"] = 7, ["Blue_Scene"] = 7,
            ["Indigo_Scene"] = 7, ["Violet_Scene"] = 7,
        };
        Placeholders(UI, lengths);
        for (int i = 8; i < 20; i++) UI.UiObject[i].SetActive(false);   // result, dialogue and cage panels stay shut in play
        foreach (GameObject slot in UI.UI_Down_Card)                      // slot > cell > card > marker image
            Child(Child(slot.transform.GetChild(0).gameObject, "card"), "marker").AddComponent<Image>();
        Child(UI.View_port.gameObject, "content").AddComponent<Image>();
        Placeholders(LangUI, new Dictionary<string, int>
        {
            ["CountryBall"] = 3, ["_01_Title"] = 3, ["_02_Option"] = 11, ["_03_Toggle"] = 4, ["_03_LvUp"] = 6, ["_03_Stage"] = 8,
            ["_04_WIN"] = 2, ["_05_LOSE"] = 2, ["_06_Pause"] = 2, ["_07_Loading"] = 1, ["_08_Playing"] = 3,
        });
        foreach (GameObject ball in LangUI.CountryBall) ball.AddComponent<Toggle>();
        LangUI.Flash_FX.gameObject.AddComponent<Image>();    // the flash is an animated image
        foreach (string c in new[] { "Character_R", "Character_L", "Character_Rb", "Character_Lb" })
        {
            GameObject portrait = (GameObject)typeof(Language_UI).GetField(c).GetValue(LangUI);
            portrait.AddComponent<Animator>();
            Placeholders(portrait.AddComponent<UI_Character>(), new Dictionary<string, int> { ["Character_List"] = 12 });
        }
        var clips = new Dictionary<string, int> { ["BGM_Ending_Clips"] = 2 };
        foreach (string w in Enum.GetNames(typeof(UIManager.StageWorld))) clips["BGM_" + w + "_Clips"] = 2;
        Placeholders(music.GetComponent<UI_music>(), clips);
    }

    void CreateCamera()
    {
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0f, 0f, -50f);
        Camera = cam.AddComponent<Camera>();
        Follow = cam.AddComponent<CameraFollow>();
        Follow.shakeDuration = 0f;
        Follow.decreaseFactor = 1f;
        Follow.maxXAndY = new Vector2(30f, 10f);
        Follow.minXAndY = new Vector2(-30f, -10f);
    }

    void CreateCameraTargets()
    {
        GameObject a = Child(Player, "Camera_Target_A");
        a.tag = "CameraFollowTarget";
        TargetA = a.transform;
        TargetB = new GameObject("Camera_Target_B").transform;
    }

    void CreatePrefabs()
    {
        HurtTextPrefab = Prefab("hurt_Text");
        HurtTextPrefab.AddComponent<Text>();
        HurtTextPrefab.AddComponent<hurt_Text>();
        HealTextPrefab = Prefab("heal_Text");
        HealTextPrefab.AddComponent<Text>();
        HealTextPrefab.AddComponent<heal_Text>();
        Child(HealTextPrefab, "icon").AddComponent<SpriteRenderer>();
        ExplosionPrefab = Prefab("Explosion");

        SlimePuddlePrefab = Prefab("SlimePuddle");
        GameObject puddle = Child(SlimePuddlePrefab, "Puddle");
        puddle.AddComponent<SlimeGround>();
        Trigger(puddle, 2f);
        SlimePrefab = Projectile("Slime", false);
        SlimePrefab.AddComponent<Animator>();
        SlimePrefab.AddComponent<AudioSource>();
        SlimePrefab.AddComponent<SlimeFly>().explosion = SlimePuddlePrefab;

        FireballPrefab = Projectile("Fireball", true);
        FireballPrefab.GetComponent<Rigidbody2D>().gravityScale = 0f;
        FireballPrefab.AddComponent<Shot_Object>().explosion = ExplosionPrefab;

        BarrierWallPrefab = Prefab("BarrierWall");
        BarrierWallPrefab.tag = "Obstacle_M";
        BarrierWallPrefab.AddComponent<BoxCollider2D>().size = new Vector2(1f, 3f);
        BarrierWallPrefab.AddComponent<AudioSource>();
        Obstacle wall = BarrierWallPrefab.AddComponent<Obstacle>();
        wall.HP_f = wall.HP_Max = 100f;
        wall.hurt_Obj = Child(BarrierWallPrefab, "hurt_Canvas").AddComponent<hurt_Canvas>();
        wall.hurt_Obj.hudText = HurtTextPrefab;
        wall.heal_Obj = Child(BarrierWallPrefab, "heal_Canvas").AddComponent<heal_Canvas>();
        wall.heal_Obj.HudText = HealTextPrefab;
        BarrierPrefab = Projectile("Barrier", false);
        BarrierPrefab.AddComponent<Void_Throw>().explosion = BarrierWallPrefab;

        SwirlPrefab = Projectile("Swirl", true);
        SwirlPrefab.GetComponent<Rigidbody2D>().gravityScale = 0f;
        SwirlPrefab.AddComponent<Swirl>();

        RockPrefab = Projectile("Rock", true);
        RockPrefab.AddComponent<Catapult_Rock>().explosion = ExplosionPrefab;

        GasCloudPrefab = Prefab("Particle_PoisonGas");
        GasCloudPrefab.AddComponent<ParticleSystem>();
        GasBallPrefab = Projectile("PoisonGasBall", false);
        GasBallPrefab.AddComponent<PoisonGasBall>().explosion = GasCloudPrefab;

        LaserPrefab = Projectile("EyeLaser", true);
        LaserPrefab.GetComponent<Rigidbody2D>().gravityScale = 0f;

        HealZonePrefab = Prefab("AOE_Heal");
        HealZonePrefab.AddComponent<AOE_Heal>();
        Trigger(HealZonePrefab, 6f);

        MeteorPrefab = Prefab("AOE_Meteor");
        Child(MeteorPrefab, "MeteorShower").AddComponent<ParticleSystem>();

        BlackHolePrefab = Prefab("BlackHole");
        BlackHolePrefab.tag = "BlackHole";
        BlackHolePrefab.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
        BlackHolePrefab.GetComponent<PolygonCollider2D>().isTrigger = true;
        BlackHolePrefab.AddComponent<BlackHole>();
    }

    void CreatePool()
    {
        GameObject go = new GameObject("BulletsPool");
        Pool = go.AddComponent<BulletsPool>();
        Pool.pooledAmount = 2;
        foreach (FieldInfo f in typeof(BulletsPool).GetFields())
            if (f.FieldType == typeof(GameObject) && f.GetValue(Pool) == null)
            {
                GameObject p = Prefab(f.Name);
                if (f.Name.StartsWith("E_"))
                {
                    Enemy_Melee hit = p.AddComponent<Enemy_Melee>();
                    hit.SE_Clips = new AudioClip[0];
                    Trigger(p, 1f);
                }
                f.SetValue(Pool, p);
            }
    }

    void CreatePlayer()
    {
        Player = new GameObject("Player") { tag = "Player" };
        PlayerBody = Player.AddComponent<Rigidbody2D>();
        PlayerBody.gravityScale = 0f;          // stands on the ground: the stand-in has no solver to hold it up
        Player.AddComponent<CapsuleCollider2D>().size = new Vector2(1f, 2f);
        PlayerAnim = Player.AddComponent<Animator>();
        Player.AddComponent<AudioSource>();

        GameObject atk = Child(Player, "AttackMOD");        // child 0: PlayerControl's atk_mod
        atk.transform.localPosition = new Vector3(1f, 0f, 0f);
        Control = Player.AddComponent<PlayerControl>();
        Control.Specify_Color = new[] { Child(Player, "eye_L").AddComponent<SpriteRenderer>(), Child(Player, "eye_R").AddComponent<SpriteRenderer>() };
        PlayerHurt = Control.hurt_Obj = Child(Player, "hurt_Canvas").AddComponent<hurt_Canvas>();
        PlayerHurt.hudText = HurtTextPrefab;
        PlayerHeal = Control.heal_Obj = Child(Player, "heal_Canvas").AddComponent<heal_Canvas>();
        PlayerHeal.HudText = HealTextPrefab;
        Control.DeBuff_Status = new ParticleSystem[5];
        for (int i = 0; i < 5; i++) Control.DeBuff_Status[i] = Child(Player, "DeBuff_" + i).AddComponent<ParticleSystem>();
        Control.groundCheck = Child(Player, "groundCheck").transform;
        Control.groundCheck.localPosition = new Vector3(0f, -1.2f, 0f);
        Control.rayLength = 1f;
        Control.hit_Layer = 1 << 8;
        Control.jumpClips = new[] { Clip("jump") };
        Control.deathClips = Clip("death");
        Control.ouchClips = new[] { Clip("ouch") };
        Control.taunts = new[] { Clip("taunt") };

        for (int i = 0; i < 18; i++) Skills[i] = Child(atk, "Skill_" + i);
        Skill<Ranged_Slime>(1).ShotTrackObject = SlimePrefab.GetComponent<Rigidbody2D>();
        Hitbox(Skill<Melee_Claw>(2).gameObject);
        Ranged_Fireball fireball = Skill<Ranged_Fireball>(3);
        fireball.ShotTrackObject = FireballPrefab.GetComponent<Rigidbody2D>();
        fireball.ShotTrackSpeed = 10f;
        Special_BatSplit bat = Skill<Special_BatSplit>(4);
        bat.par_top = Child(Skills[4], "par_top").AddComponent<ParticleSystem>();
        bat.par_down = Child(Skills[4], "par_down").AddComponent<ParticleSystem>();
        Skill<Ranged_Barrier>(5).ShotTrackObject = BarrierPrefab.GetComponent<Rigidbody2D>();
        Skill<Melee_Heal>(6).Skill_CdTime = 1f;
        Skill<Ranged_Swirl>(7).ShotTrackObject = SwirlPrefab.GetComponent<Rigidbody2D>();
        Skill<Ranged_Catapult>(8).ShotTrackObject = RockPrefab.GetComponent<Rigidbody2D>();
        Skills[9].AddComponent<Animator>();                  // the wind blade's animator is its holder's
        GameObject blade = Child(Skills[9], "WindBlade");
        blade.AddComponent<AudioSource>();
        Placeholders(blade.AddComponent<Melee_WindBlade>(), null);
        Hitbox(blade);
        Ranged7DeadlySins sins = Skill<Ranged7DeadlySins>(10);
        sins.SinObject = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            sins.SinObject[i] = Child(Skills[10], "Sin_" + i);
            GameObject zone = Child(sins.SinObject[i], "zone");
            zone.AddComponent<Sin_7>().R7DS = sins;
            Trigger(zone, 2f);
            sins.SinObject[i].SetActive(false);
        }
        Skill<Special_CallOfGlory>(11);
        Skill<AoePoisonGas>(13).ShotTrackObject = GasBallPrefab.GetComponent<Rigidbody2D>();
        Shot_Track laser = Skill<Shot_Track>(14);
        laser.ShotTrackObject = LaserPrefab.GetComponent<Rigidbody2D>();
        laser.ShotTrackSpeed = 20f;
        Skill<AOE_BlackHolyLight>(15).HealObject = HealZonePrefab;
        Skill<AOE_Meteor>(16).ShotTrackObject = MeteorPrefab;
        Skill<AOE_BlackHole>(17).BlackHoleObject = BlackHolePrefab;
        AttackMod = atk.AddComponent<PlayerAttackMOD>();
        AttackMod.SkillObject = Skills;
    }

    /// <summary>An enemy standing at the position: body parts, hurt/heal canvases, ailment particles, on the Enemies layer.</summary>
    public Enemy CreateEnemy(Vector3 position)
    {
        GameObject go = new GameObject("Enemy") { tag = "Enemy", layer = 9 };
        go.transform.position = position;
        Child(go, "EnemySL");
        Child(go, "body").AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY;   // stands on the ground (no solver here)
        go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        go.AddComponent<Animator>();
        go.AddComponent<ChangeGravityPoint>().enabled = false;
        Enemy e = go.AddComponent<Enemy>();
        e.HP_f = e.HP_Max = 1000f;
        e.EXP_f = 10f;
        e.hurt_Obj = Child(go, "hurt_Canvas").AddComponent<hurt_Canvas>();
        e.hurt_Obj.hudText = HurtTextPrefab;
        e.heal_Obj = Child(go, "heal_Canvas").AddComponent<heal_Canvas>();
        e.heal_Obj.HudText = HealTextPrefab;
        e.DeBuff_Status = new ParticleSystem[5];
        for (int i = 0; i < 5; i++) e.DeBuff_Status[i] = Child(go, "DeBuff_" + i).AddComponent<ParticleSystem>();
        e.frontCheck = Child(go, "frontCheck").transform;
        e.EnemyHat = e.EnemyHead = e.EnemyBody = e.EnemyEq_R = e.EnemyEq_L = new Sprite[0];
        return e;
    }

    /// <summary>The skill script on SkillObject[index], with its sound, animator, clips and charge bar.</summary>
    public T Skill<T>(int index) where T : MonoBehaviour
    {
        GameObject go = Skills[index];
        if (go.GetComponent<AudioSource>() == null) go.AddComponent<AudioSource>();
        if (go.GetComponent<Animator>() == null) go.AddComponent<Animator>();
        T skill = go.GetComponent<T>() ?? go.AddComponent<T>();
        Placeholders(skill, null);
        return skill;
    }

    // ---- small builders ----

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public GameObject Prefab(string name) { return Child(Prefabs, name); }

    public static AudioClip Clip(string name) { return AudioClip.Create(name, 4410, 1, 44100, false); }

    public static BoxCollider2D Trigger(GameObject go, float size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = true;
        return box;
    }

    /// <summary>A melee skill's hitbox: a trigger off until its swing turns it on (the clip's part; tests do it).</summary>
    static void Hitbox(GameObject go) { Trigger(go, 2f).enabled = false; }

    GameObject Projectile(string name, bool trigger)
    {
        GameObject go = Prefab(name);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CircleCollider2D>().isTrigger = trigger;
        return go;
    }

    static readonly HashSet<string> engineAssemblies = new HashSet<string> { "UnityEngine", "TextMeshPro" };

    /// <summary>
    /// Gives every unset scene field of an engine type (GameObject, Image, Text, Animator, AudioClip, ...) a blank
    /// placeholder under the owner, as the scene's own objects and art would fill them; arrays get the given lengths.
    /// Placeholder GameObjects carry a first child with an Image, as the scene's panels do.
    /// </summary>
    public static void Placeholders(MonoBehaviour owner, Dictionary<string, int> lengths)
    {
        for (Type t = owner.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
                if (!engineAssemblies.Contains(et.Assembly.GetName().Name) && et != typeof(float)) continue;
                if (ft.IsArray)
                {
                    Array arr = (Array)f.GetValue(owner);
                    if (arr == null && lengths != null && lengths.TryGetValue(f.Name, out int n)) f.SetValue(owner, arr = Array.CreateInstance(et, n));
                    if (arr == null || et == typeof(float)) continue;
                    for (int i = 0; i < arr.Length; i++)
                        if (arr.GetValue(i) == null) arr.SetValue(Placeholder(owner.gameObject, f.Name + i, et), i);
                }
                else if (et != typeof(float) && (f.GetValue(owner) as UnityEngine.Object) == null)
                {
                    object v = Placeholder(owner.gameObject, f.Name, et);
                    if (v != null) f.SetValue(owner, v);
                }
            }
    }

    static object Placeholder(GameObject owner, string name, Type t)
    {
        if (t == typeof(AudioClip)) return Clip(name);
        if (t == typeof(Sprite)) return Sprite.Placeholder(name);
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            if (t.IsAbstract || t == typeof(Rigidbody2D) || typeof(Collider2D).IsAssignableFrom(t)) return null;
            GameObject go = Child(owner, name);
            if (t == typeof(GameObject)) Child(go, "0").AddComponent<Image>();
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform)) return go.transform;
            return go.GetComponent(t) ?? go.AddComponent(t);
        }
        return null;
    }
}

// ---- Minions, enemies, waves and world objects (ENEMIES author, jobs 14-18) ----
// Units are built as their prefabs are: a trigger body on a Rigidbody2D that stands (FreezePositionY stands in for
// the ground the solver-less stand-in lacks; death releases it), the attack holder as child 0 in front of the body,
// the body sprite as child 1 (where hits stick), the part hidden at death as child 2, hurt/heal canvases, five
// ailment particles and frontCheck. Enemies face left, minions right.
public static class StageFight
{
    /// <summary>The stage scene with the pool's minion, heal and boss prefabs carrying their hit scripts.</summary>
    public static StageScene Build()
    {
        StageScene s = StageScene.Build();
        BulletsPool p = s.Pool;
        s.Enemy.gameObject.SetActive(false);     // the player's practice enemy stays out of the fights
        foreach (GameObject hit in new[] { p.M_Melee_One, p.M_Melee_Double }) MinionHit(hit, 0.8f);
        foreach (GameObject hit in new[] { p.E_Melee_One, p.E_Melee_Double }) hit.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        foreach (FieldInfo f in typeof(BulletsPool).GetFields())
            if (f.Name.StartsWith("E_") && f.GetValue(p) is GameObject e && e.GetComponent<Enemy_Melee>() != null) e.GetComponent<Enemy_Melee>().SE_Clips = Clips(8);
        foreach (GameObject shot in new[] { p.M_Ranged_Rock, p.M_Ranged_Mud, p.M_Ranged_Ice, p.M_Ranged_Fire, p.M_Ranged_Poison, p.M_Ranged_Bleed })
            MinionHit(shot, 0.5f).gameObject.AddComponent<Trajectory>().E_M_Type = Trajectory.Enemy_Minion.Minion_s;
        foreach (GameObject shot in new[] { p.E_Ranged_Rock, p.E_Ranged_Mud, p.E_Ranged_Ice, p.E_Ranged_Fire, p.E_Ranged_Poison, p.E_Ranged_Bleed })
            shot.AddComponent<Trajectory>();
        foreach (GameObject heal in new[] { p.M_Heal_One, p.M_Heal_Zone }) StageScene.Trigger(heal, 2f).gameObject.AddComponent<Minion_Heal>();
        p.E_Heal_One = EnemyHeal(s, "E_Heal_One");
        p.E_Heal_Zone = EnemyHeal(s, "E_Heal_Zone");
        foreach (GameObject rock in new[] { p.Boss_1, p.Boss_5, p.Boss_6 })
        {
            rock.AddComponent<Rigidbody2D>().gravityScale = 0f;
            StageScene.Trigger(rock, 1f);
            rock.AddComponent<Enemy_Melee>().SE_Clips = Clips(8);
        }
        return s;
    }

    /// <summary>A hit's sound list: n blank clips (the scripts pick theirs by index).</summary>
    public static AudioClip[] Clips(int n)
    {
        var clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = StageScene.Clip("se" + i);
        return clips;
    }

    static Minion_Melee MinionHit(GameObject go, float size)
    {
        StageScene.Trigger(go, size);
        Minion_Melee hit = go.AddComponent<Minion_Melee>();
        hit.SE_Clips = Clips(9);
        return hit;
    }

    static GameObject EnemyHeal(StageScene s, string name)
    {
        GameObject go = s.Prefab(name);
        StageScene.Trigger(go, 2f);
        go.AddComponent<Enemy_Heal>();
        return go;
    }

    /// <summary>A minion prefab (number, attack type, seconds between attacks), as Spawner_M and graves copy it.</summary>
    public static GameObject MinionPrefab(this StageScene s, int no, Minions.Attack_Status type, float atkSpeed = 1f)
    {
        GameObject go = s.Prefab("Minion_" + no);
        go.tag = "Minions";
        Minions m = go.AddComponent<Minions>();
        Body(s, go, 1.1f, out m.hurt_Obj, out m.heal_Obj, out m.DeBuff_Status, out m.frontCheck);
        m.NO_int = no;
        m.AtkType = type;
        m.ATK_Speed_f = atkSpeed;
        Minions_attackMOD mod = go.transform.GetChild(0).gameObject.AddComponent<Minions_attackMOD>();
        mod.MaxRange_object = StageScene.Child(mod.gameObject, "MaxRange").transform;
        mod.MaxRange_object.localPosition = new Vector3(5f, 0f, 0f);
        mod.speed_x = 10f;
        GameObject arc = s.Prefab("Arc_" + no);
        MinionHit(arc, 0.5f).gameObject.AddComponent<Trajectory>().F_Type = Trajectory.Flight_Type.parabola;
        arc.GetComponent<Trajectory>().E_M_Type = Trajectory.Enemy_Minion.Minion_s;
        mod.Flight_object = arc;
        GameObject thrown = s.Prefab("Thrown_" + no);
        MinionHit(thrown, 0.5f).auto_destroy = true;
        mod.R2D_Flight_object = thrown.AddComponent<Rigidbody2D>();
        return go;
    }

    /// <summary>An enemy prefab (number, attack type, seconds between attacks), as the wave spawner copies it.</summary>
    public static GameObject EnemyPrefab(this StageScene s, int no, Enemy.Attack_Status type, float atkSpeed = 1f)
    {
        Enemy e = null;
        Engine.Build(() => { e = s.CreateEnemy(Vector3.zero); e.transform.SetParent(s.Prefabs.transform, false); });
        GameObject go = e.gameObject;
        go.name = "Enemy_" + no;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        go.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        e.frontCheck.localPosition = new Vector3(-0.6f, 0f, 0f);
        e.NO_int = no;
        e.AtkType = type;
        e.ATK_Speed_f = atkSpeed;
        e.HP_f = e.HP_Max = 100f;
        GameObject atk = StageScene.Child(go, "attack");
        atk.transform.localPosition = new Vector3(-1.1f, 0f, 0f);
        Enemy_attackMOD mod = atk.AddComponent<Enemy_attackMOD>();
        mod.MaxRange_object = StageScene.Child(atk, "MaxRange").transform;
        mod.MaxRange_object.localPosition = new Vector3(-5f, 0f, 0f);
        mod.speed_x = 10f;
        GameObject arc = s.Prefab("E_Arc_" + no);
        StageScene.Trigger(arc, 0.5f);
        arc.AddComponent<Enemy_Melee>().SE_Clips = Clips(8);
        arc.AddComponent<Trajectory>().F_Type = Trajectory.Flight_Type.parabola;
        mod.Flight_object = arc;
        GameObject thrown = s.Prefab("E_Thrown_" + no);
        StageScene.Trigger(thrown, 0.5f);
        Enemy_Melee knife = thrown.AddComponent<Enemy_Melee>();
        knife.SE_Clips = Clips(8);
        knife.auto_destroy = true;
        mod.R2D_Flight_object = thrown.AddComponent<Rigidbody2D>();
        return go;
    }

    // A unit's shared parts (see the header). The attack holder sits `reach` in front, outside the body.
    static void Body(StageScene s, GameObject go, float reach, out hurt_Canvas hurt, out heal_Canvas heal, out ParticleSystem[] ailments, out Transform front)
    {
        go.layer = 9;
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        StageScene.Trigger(go, 1f).size = new Vector2(1f, 2f);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        StageScene.Child(go, "attack").transform.localPosition = new Vector3(reach, 0f, 0f);
        StageScene.Child(go, "body").AddComponent<SpriteRenderer>();
        StageScene.Child(go, "shadow");
        hurt = StageScene.Child(go, "hurt_Canvas").AddComponent<hurt_Canvas>();
        hurt.hudText = s.HurtTextPrefab;
        heal = StageScene.Child(go, "heal_Canvas").AddComponent<heal_Canvas>();
        heal.HudText = s.HealTextPrefab;
        ailments = new ParticleSystem[5];
        for (int i = 0; i < 5; i++) ailments[i] = StageScene.Child(go, "DeBuff_" + i).AddComponent<ParticleSystem>();
        front = StageScene.Child(go, "frontCheck").transform;
        front.localPosition = new Vector3(0.6f, 0f, 0f);
    }

    /// <summary>
    /// Playing stage `stage` of the Red world, reached with the stages before it cleared: the select buttons past it
    /// still locked (shut), the win panel with its two result children.
    /// </summary>
    public static void RedStage(this StageScene s, int stage)
    {
        (s.GM.Red_now, s.GM.Red_max) = (stage, stage - 1);
        for (int i = 0; i < 7; i++) s.UI.Red_Scene[i].SetActive(i < stage);
        GameObject win = s.UI.UiObject[12];
        while (win.transform.childCount < 3) StageScene.Child(win, "Result_" + win.transform.childCount);
    }

    /// <summary>A wall (Obstacle) prefab: a body held by no gravity until it falls, its solid collider, sound, canvases.</summary>
    public static GameObject WallPrefab(this StageScene s, string tag, float hp, int lv = 0)
    {
        GameObject go = s.Prefab("Wall");
        go.tag = tag;
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        StageScene.Trigger(go, 1f).size = new Vector2(1f, 3f);     // solid once it has stood 0.2 s
        go.AddComponent<AudioSource>();
        Obstacle wall = go.AddComponent<Obstacle>();
        (wall.HP_f, wall.HP_Max, wall.LV_int, wall.deathClips) = (hp, hp, lv, StageScene.Clip("collapse"));
        wall.hurt_Obj = StageScene.Child(go, "hurt_Canvas").AddComponent<hurt_Canvas>();
        wall.hurt_Obj.hudText = s.HurtTextPrefab;
        wall.heal_Obj = StageScene.Child(go, "heal_Canvas").AddComponent<heal_Canvas>();
        wall.heal_Obj.HudText = s.HealTextPrefab;
        return go;
    }

    /// <summary>A grave (SkullReborn) prefab raising `minion`: smoke particles, body and its sprite as children 0-2, a falling trigger body.</summary>
    public static GameObject GravePrefab(this StageScene s, GameObject minion)
    {
        GameObject go = s.Prefab("Grave");
        StageScene.Child(go, "Pop").AddComponent<ParticleSystem>();
        StageScene.Child(go, "body");
        StageScene.Child(go, "skull").AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        StageScene.Trigger(go, 1f);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        SkullReborn grave = go.AddComponent<SkullReborn>();
        grave.minions = new[] { minion };
        (grave.HP_Max, grave.MP_Max, grave.HEAL_f, grave.ATK_f, grave.ATK_Force_f, grave.MOVE_f) = (100f, 10f, 5f, 10f, 2f, 1f);
        return go;
    }

    /// <summary>A loot prefab: the falling root body, the LootItem on its trigger child, the seven pick-up sounds.</summary>
    public static GameObject LootPrefab(this StageScene s, LootItem.ItemType type)
    {
        GameObject go = s.Prefab("Loot_" + type);
        go.AddComponent<Rigidbody2D>();
        GameObject item = StageScene.Child(go, "item");
        StageScene.Trigger(item, 0.5f);
        LootItem loot = item.AddComponent<LootItem>();
        (loot.LootItemType, loot.pickupClip) = (type, Clips(7));
        return go;
    }

    /// <summary>Runs frames until done holds or max seconds pass; whether it holds.</summary>
    public static bool Until(this StageScene s, Func<bool> done, float max)
    {
        for (float t = 0f; t < max && !done(); t += 0.02f) s.Frame();
        return done();
    }

    /// <summary>A live copy of a prefab at a position, as a spawner makes it.</summary>
    public static T Spawn<T>(GameObject prefab, float x, float y = 0f) where T : Component
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity).GetComponent<T>();
    }

    // A spawner standing at x, its spawn particles as child 0.
    static T SpawnerAt<T>(string name, float x) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0f, 0f);
        StageScene.Child(go, "SpawnFX").AddComponent<ParticleSystem>();
        return go.AddComponent<T>();
    }

    /// <summary>The scene's minion spawner ("spawner_M"), its spawn particles as child 0, minions[] by card number.</summary>
    public static Spawner_M MinionSpawner(this StageScene s, float x, params GameObject[] byNumber)
    {
        Spawner_M sp = null;
        Engine.Build(() =>
        {
            sp = SpawnerAt<Spawner_M>("spawner_M", x);
            sp.minions = new GameObject[13];
            foreach (GameObject prefab in byNumber) sp.minions[prefab.GetComponent<Minions>().NO_int] = prefab;
        });
        return sp;
    }

    /// <summary>
    /// A lower card (slot 0-4 = A-E) as the ready space left it: its cell, the card with its texts and sprites and the
    /// click handler, the number and level card_updata gave it; its stats come from GameManager's slot (CardScene.Put).
    /// The slot is one the save has unlocked (DownCard).
    /// </summary>
    public static DragAndDropItem SlotCard(this StageScene s, int slot, int number, int lv = 0)
    {
        DragAndDropItem card = null;
        s.GM.DownCard[slot] = true;
        Engine.Build(() =>
        {
            GameObject cell = StageScene.Child(s.UI.UI_Down_Card[slot], "Cell");
            cell.AddComponent<DragAndDropCell>().in_ABCDE = "ABCDE".Substring(slot, 1);
            GameObject go = StageScene.Child(cell, "Card");
            go.AddComponent<Image>();
            card = go.AddComponent<DragAndDropItem>();
            go.AddComponent<UI_ClickableObject>();
            card.LV_Text = StageScene.Child(go, "LV").AddComponent<Text>();
            card.MP_Text = StageScene.Child(go, "MP").AddComponent<Text>();
            card.Hp_Atk_Move_Text = StageScene.Child(go, "Stats").AddComponent<Text>();
            card.image_X_Y = StageScene.Child(go, "X_Y").AddComponent<Image>();
            card.minions_NO = new Sprite[13];
            for (int i = 0; i < 13; i++) card.minions_NO[i] = Sprite.Placeholder("minion_" + i);
            card.card_number = number;
            card.card_LV = lv;
        });
        return card;
    }

    /// <summary>
    /// Summoning as a save and the stage hold it: the card of minion `number` in lower slot `slot` (0-4, its stats in
    /// GameManager's slot), the spawner with that minion's prefab, and minions_total as the cap.
    /// </summary>
    public static (Spawner_M spawner, DragAndDropItem card) Summoner(this StageScene s, int slot, int number, int mp, int total, int lv = 0, float hp = 100f, float atk = 10f)
    {
        Spawner_M spawner = s.MinionSpawner(-3f, s.MinionPrefab(number, Minions.Attack_Status.Melee));
        CardScene.Put(s.GM, "ABCDE".Substring(slot, 1), number, lv, hp, atk, mp);
        DragAndDropItem card = s.SlotCard(slot, number, lv);
        s.GM.minions_total = total;
        return (spawner, card);
    }

    /// <summary>
    /// The stage's wave spawner: spawn particles as child 0, the 30 enemy slots filled (slot i with byType[i] when
    /// given, else the first prefab), waves set by configure before its Awake/Start.
    /// </summary>
    public static Spawner_E WaveSpawner(this StageScene s, float x, Action<Spawner_E> configure, params GameObject[] byType)
    {
        Spawner_E sp = null;
        Engine.Build(() =>
        {
            sp = SpawnerAt<Spawner_E>("Spawner_E", x);
            sp.Enemies_POP = Spawner_E.POP_Status.PopRule;
            sp.enemies = new GameObject[30];
            for (int i = 0; i < 30; i++) sp.enemies[i] = i < byType.Length && byType[i] != null ? byType[i] : byType[0];
            configure(sp);
        });
        return sp;
    }

    /// <summary>The level boundary (Remover): a trigger box around the play area, from x0 to x1 and y0 to y1.</summary>
    public static Remover Boundary(float x0, float x1, float y0, float y1)
    {
        GameObject go = new GameObject("Remover");
        go.transform.position = new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f, 0f);
        StageScene.Trigger(go, 1f).size = new Vector2(x1 - x0, y1 - y0);
        return go.AddComponent<Remover>();
    }
}
