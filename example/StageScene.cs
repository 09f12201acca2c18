using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stage's own content, the way the stage scene and its prefabs hold it (Scenes.BuildStage places it beside the
/// scene's managers, EventSystem and main camera): CameraFollow on the main camera with its two targets, the ground,
/// the player with its attack holder and the 18 skill objects PlayerAttackMOD switches, BulletsPool with its
/// prefabs, and the builders of the stage's minion spawner, enemy waves and level boundary. Scene-supplied art and
/// values are blank placeholders. Prefabs sit under an inactive "Prefabs" holder, so their copies start active.
///
/// Units are built as their prefabs are: a trigger body on a Rigidbody2D that stands (FreezePositionY stands in for
/// the ground the solver-less stand-in lacks; death releases it), the attack holder as child 0 in front of the body,
/// the body sprite as child 1 (where hits stick), the part hidden at death as child 2, hurt/heal canvases, five
/// ailment particles and frontCheck. Enemies face left, minions right.
/// </summary>
public class StageScene
{
    public GameManager GM => GameManager.instance;
    public UIManager UI => UIManager.UI_instance;
    public Language_UI LangUI => UI.GetComponent<Language_UI>();
    public AudioManager Audio => AudioManager.Singleton;
    public UIHpBar HpBar => UI.GetComponentInChildren<UIHpBar>(true);
    public UIMpBar MpBar => UI.GetComponentInChildren<UIMpBar>(true);
    public BulletsPool Pool;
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

    public Enemy Enemy;             // an enemy placed by hand (CreateEnemy); a stage's own come in waves

    // Prefab templates the skills throw.
    public GameObject SlimePrefab, SlimePuddlePrefab, FireballPrefab, BarrierPrefab, BarrierWallPrefab, SwirlPrefab,
        RockPrefab, GasBallPrefab, GasCloudPrefab, LaserPrefab, HealZonePrefab, MeteorPrefab, BlackHolePrefab,
        ExplosionPrefab, HurtTextPrefab, HealTextPrefab;

    /// <summary>The stage's own content, built into the scene being built (its main camera must be there).</summary>
    public static StageScene Create()
    {
        var s = new StageScene();
        Engine.Build(s.CreateAll);
        return s;
    }

    void CreateAll()
    {
        Prefabs = new GameObject("Prefabs");
        Prefabs.SetActive(false);
        CreateCamera();
        Ground = new GameObject("Ground") { tag = "ground", layer = 8 };
        Ground.transform.position = new Vector3(0f, -1.5f, 0f);
        Ground.AddComponent<BoxCollider2D>().size = new Vector2(200f, 1f);
        CreatePrefabs();
        CreatePool();
        PoolHits();
        CreatePlayer();
        CreateCameraTargets();
    }

    void CreateCamera()
    {
        GameObject cam = GameObject.FindWithTag("MainCamera");
        cam.transform.position = new Vector3(0f, 0f, -50f);
        Camera = cam.GetComponent<Camera>();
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
        BarrierWallPrefab.AddComponent<Minions>().enabled = false;   // what an Obstacle_M's hitters read; the wall does not act
        BarrierWallPrefab.AddComponent<BoxCollider2D>().size = new Vector2(1f, 3f);
        Rigidbody2D wallBody = BarrierWallPrefab.AddComponent<Rigidbody2D>();
        wallBody.gravityScale = 0f;            // stands on the ground, as the player: Obstacle's own gravity 10 drops it when it breaks
        wallBody.constraints = RigidbodyConstraints2D.FreezeRotation;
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
        PlayerBody.drag = 10f;                 // stops when the stick is let go, as the ground's friction would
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

    // The pool's minion, heal and boss prefabs carry their hit scripts; enemy hits their sound lists.
    void PoolHits()
    {
        BulletsPool p = Pool;
        foreach (GameObject hit in new[] { p.M_Melee_One, p.M_Melee_Double }) MinionHit(hit, 0.8f);
        foreach (GameObject hit in new[] { p.E_Melee_One, p.E_Melee_Double }) hit.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        foreach (FieldInfo f in typeof(BulletsPool).GetFields())
            if (f.Name.StartsWith("E_") && f.GetValue(p) is GameObject e && e.GetComponent<Enemy_Melee>() != null) e.GetComponent<Enemy_Melee>().SE_Clips = Clips(8);
        foreach (GameObject shot in new[] { p.M_Ranged_Rock, p.M_Ranged_Mud, p.M_Ranged_Ice, p.M_Ranged_Fire, p.M_Ranged_Poison, p.M_Ranged_Bleed })
            MinionHit(shot, 0.5f).gameObject.AddComponent<Trajectory>().E_M_Type = Trajectory.Enemy_Minion.Minion_s;
        foreach (GameObject shot in new[] { p.E_Ranged_Rock, p.E_Ranged_Mud, p.E_Ranged_Ice, p.E_Ranged_Fire, p.E_Ranged_Poison, p.E_Ranged_Bleed })
            shot.AddComponent<Trajectory>();
        foreach (GameObject heal in new[] { p.M_Heal_One, p.M_Heal_Zone }) Trigger(heal, 2f).gameObject.AddComponent<Minion_Heal>();
        p.E_Heal_One = EnemyHeal("E_Heal_One");
        p.E_Heal_Zone = EnemyHeal("E_Heal_Zone");
        foreach (GameObject rock in new[] { p.Boss_1, p.Boss_5, p.Boss_6 })
        {
            rock.AddComponent<Rigidbody2D>().gravityScale = 0f;
            Trigger(rock, 1f);
            rock.AddComponent<Enemy_Melee>().SE_Clips = Clips(8);
        }
        p.Boss_5.GetComponent<Enemy_Melee>().explosion = p.Boss_6.GetComponent<Enemy_Melee>().explosion = ExplosionPrefab;
    }

    /// <summary>A hit's sound list: n blank clips (the scripts pick theirs by index).</summary>
    public static AudioClip[] Clips(int n)
    {
        var clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = Clip("se" + i);
        return clips;
    }

    static Minion_Melee MinionHit(GameObject go, float size)
    {
        Trigger(go, size);
        Minion_Melee hit = go.AddComponent<Minion_Melee>();
        hit.SE_Clips = Clips(9);
        return hit;
    }

    GameObject EnemyHeal(string name)
    {
        GameObject go = Prefab(name);
        Trigger(go, 2f);
        go.AddComponent<Enemy_Heal>();
        return go;
    }

    /// <summary>A minion prefab (number, attack type, seconds between attacks), as Spawner_M and graves copy it.</summary>
    public GameObject MinionPrefab(int no, Minions.Attack_Status type, float atkSpeed = 1f)
    {
        GameObject go = Prefab("Minion_" + no);
        go.tag = "Minions";
        Minions m = go.AddComponent<Minions>();
        Body(go, 1.1f, out m.hurt_Obj, out m.heal_Obj, out m.DeBuff_Status, out m.frontCheck);
        m.NO_int = no;
        m.AtkType = type;
        m.ATK_Speed_f = atkSpeed;
        Minions_attackMOD mod = go.transform.GetChild(0).gameObject.AddComponent<Minions_attackMOD>();
        mod.MaxRange_object = Child(mod.gameObject, "MaxRange").transform;
        mod.MaxRange_object.localPosition = new Vector3(5f, 0f, 0f);
        mod.speed_x = 10f;
        GameObject arc = Prefab("Arc_" + no);
        MinionHit(arc, 0.5f).gameObject.AddComponent<Trajectory>().F_Type = Trajectory.Flight_Type.parabola;
        arc.GetComponent<Trajectory>().E_M_Type = Trajectory.Enemy_Minion.Minion_s;
        mod.Flight_object = arc;
        GameObject thrown = Prefab("Thrown_" + no);
        MinionHit(thrown, 0.5f).auto_destroy = true;
        mod.R2D_Flight_object = thrown.AddComponent<Rigidbody2D>();
        return go;
    }

    /// <summary>An enemy prefab (number, attack type, seconds between attacks; from 101 a boss), as the wave spawner copies it.</summary>
    public GameObject EnemyPrefab(int no, Enemy.Attack_Status type, float atkSpeed = 1f)
    {
        Enemy e = null;
        Engine.Build(() => { e = CreateEnemy(Vector3.zero); e.transform.SetParent(Prefabs.transform, false); });
        GameObject go = e.gameObject;
        go.name = "Enemy_" + no;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        go.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        e.frontCheck.localPosition = new Vector3(-0.6f, 0f, 0f);
        e.NO_int = no;
        e.AtkType = type;
        e.ATK_Speed_f = atkSpeed;
        e.HP_f = e.HP_Max = 100f;
        GameObject atk = Child(go, "attack");
        atk.transform.localPosition = new Vector3(-1.1f, 0f, 0f);
        Enemy_attackMOD mod = atk.AddComponent<Enemy_attackMOD>();
        mod.MaxRange_object = Child(atk, "MaxRange").transform;
        mod.MaxRange_object.localPosition = new Vector3(-5f, 0f, 0f);
        mod.speed_x = 10f;
        GameObject arc = Prefab("E_Arc_" + no);
        Trigger(arc, 0.5f);
        arc.AddComponent<Enemy_Melee>().SE_Clips = Clips(8);
        arc.AddComponent<Trajectory>().F_Type = Trajectory.Flight_Type.parabola;
        mod.Flight_object = arc;
        GameObject thrown = Prefab("E_Thrown_" + no);
        Trigger(thrown, 0.5f);
        Enemy_Melee knife = thrown.AddComponent<Enemy_Melee>();
        knife.SE_Clips = Clips(8);
        knife.auto_destroy = true;
        mod.R2D_Flight_object = thrown.AddComponent<Rigidbody2D>();
        return go;
    }

    // A unit's shared parts (see the header). The attack holder sits `reach` in front, outside the body.
    void Body(GameObject go, float reach, out hurt_Canvas hurt, out heal_Canvas heal, out ParticleSystem[] ailments, out Transform front)
    {
        go.layer = 9;
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        Trigger(go, 1f).size = new Vector2(1f, 2f);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        Child(go, "attack").transform.localPosition = new Vector3(reach, 0f, 0f);
        Child(go, "body").AddComponent<SpriteRenderer>();
        Child(go, "shadow");
        hurt = Child(go, "hurt_Canvas").AddComponent<hurt_Canvas>();
        hurt.hudText = HurtTextPrefab;
        heal = Child(go, "heal_Canvas").AddComponent<heal_Canvas>();
        heal.HudText = HealTextPrefab;
        ailments = new ParticleSystem[5];
        for (int i = 0; i < 5; i++) ailments[i] = Child(go, "DeBuff_" + i).AddComponent<ParticleSystem>();
        front = Child(go, "frontCheck").transform;
        front.localPosition = new Vector3(0.6f, 0f, 0f);
    }

    /// <summary>A grave (SkullReborn) prefab raising `minion`: smoke particles, body and its sprite as children 0-2, a falling trigger body.</summary>
    public GameObject GravePrefab(GameObject minion)
    {
        GameObject go = Prefab("Grave");
        Child(go, "Pop").AddComponent<ParticleSystem>();
        Child(go, "body");
        Child(go, "skull").AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        Trigger(go, 1f);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        SkullReborn grave = go.AddComponent<SkullReborn>();
        grave.minions = new[] { minion };
        (grave.HP_Max, grave.MP_Max, grave.HEAL_f, grave.ATK_f, grave.ATK_Force_f, grave.MOVE_f) = (100f, 10f, 5f, 10f, 2f, 1f);
        return go;
    }
    /// <summary>A loot prefab: the falling root body, the LootItem on its trigger child, the seven pick-up sounds.</summary>
    public GameObject LootPrefab(LootItem.ItemType type)
    {
        GameObject go = Prefab("Loot_" + type);
        go.AddComponent<Rigidbody2D>();
        GameObject item = Child(go, "item");
        Trigger(item, 0.5f);
        LootItem loot = item.AddComponent<LootItem>();
        (loot.LootItemType, loot.pickupClip) = (type, Clips(7));
        return go;
    }

    // A spawner standing at x, its spawn particles as child 0.
    static T SpawnerAt<T>(string name, float x) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0f, 0f);
        Child(go, "SpawnFX").AddComponent<ParticleSystem>();
        return go.AddComponent<T>();
    }

    /// <summary>The scene's minion spawner ("spawner_M"), its spawn particles as child 0, minions[] by card number.</summary>
    public Spawner_M MinionSpawner(float x, params GameObject[] byNumber)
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
    /// The stage's wave spawner ("spawner_E"): spawn particles as child 0, the 30 enemy slots filled (slot i with
    /// byType[i] when given, else the first prefab), waves set by configure before its Awake/Start.
    /// </summary>
    public Spawner_E WaveSpawner(float x, Action<Spawner_E> configure, params GameObject[] byType)
    {
        Spawner_E sp = null;
        Engine.Build(() =>
        {
            sp = SpawnerAt<Spawner_E>("spawner_E", x);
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
        Trigger(go, 1f).size = new Vector2(x1 - x0, y1 - y0);
        return go.AddComponent<Remover>();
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

