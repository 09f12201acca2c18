using System.Linq;
using UnityEngine;
using Xunit;

// Job 18 (world objects: walls, graves, loot, bombs), on the stage scene.
public class WorldObjectTests
{
    [Fact]
    public void Job18_EnemyBreaksAWallAndWalksOn_ItsGraveRaisesAMinionAtThePlayersTouch()
    {
        var s = StageFight.Build();
        Obstacle wall = StageFight.Spawn<Obstacle>(s.WallPrefab("Obstacle_M", 60f), 6f);
        GameObject prefab = s.EnemyPrefab(1, Enemy.Attack_Status.Melee);
        prefab.GetComponent<Enemy>().EnemyGrave = s.GravePrefab(s.MinionPrefab(11, Minions.Attack_Status.Melee));
        Enemy e = StageFight.Spawn<Enemy>(prefab, 9f);
        (e.ATK_f, e.MOVE_f) = (25f, 3f);
        s.GM.SkullReborn = true;
        s.GM.minions_total = 5;
        Assert.True(s.Until(() => wall.HP_f < 60f, 3f));
        Assert.Equal(35f, wall.HP_f);
        Assert.True(s.Until(() => wall.HP_f <= 0f, 3f));
        s.Frame();
        Assert.True(wall.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(10f, wall.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal("collapse", wall.GetComponent<AudioSource>().clip.name);
        Assert.True(s.Until(() => e.moving && e.R2D.velocity.x < 0f, 2f));

        Assert.True(s.Until(() => e.transform.position.x < 4f, 2f));
        e.HP_f = 0f;                                   // a blow fells it; its grave drops where it fell
        Assert.True(s.Until(() => Object.FindObjectOfType<SkullReborn>() != null, 1f));
        SkullReborn grave = Object.FindObjectOfType<SkullReborn>();
        Input.SetAxis("Horizontal", 1f);              // the player walks onto it
        Assert.True(s.Until(() => grave.RePop_one, 2f));
        Input.SetAxis("Horizontal", 0f);
        s.Run(2.1f);
        Assert.Empty(Object.FindObjectsOfType<Minions>());
        grave.transform.GetChild(1).gameObject.SetActive(false);   // the Reborn clip hides the body
        s.Frame(2);
        Minions risen = Assert.Single(Object.FindObjectsOfType<Minions>());
        Assert.Equal((11, 100f, 10f), (risen.NO_int, risen.HP_Max, risen.ATK_f));
        Assert.Equal((1, 1), (s.GM.minions_in_stage, s.GM.HIDDEN_SkullReborn));
        Assert.Empty(Engine.Exceptions);
    }

    // Who may wake a grave: the player once GameManager.SkullReborn is earned, a minion numbered 11; not at the cap.
    // The risen minion takes the grave's stats scaled once by the SkullReborn level (1.4 at level 4).
    [Theory]
    [InlineData("player", true, 4, 5, 140f)]
    [InlineData("player", false, 0, 5, 0f)]
    [InlineData("minion11", false, 0, 5, 100f)]
    [InlineData("minion3", false, 0, 5, 0f)]
    [InlineData("minion11", false, 0, 0, 0f)]
    public void GravesRiseForTheirWakersBelowTheCap(string waker, bool earned, int lv, int cap, float hp)
    {
        var s = StageFight.Build();
        (s.GM.SkullReborn, s.GM.SkullReborn_LV, s.GM.minions_total) = (earned, lv, cap);
        SkullReborn grave = StageFight.Spawn<SkullReborn>(s.GravePrefab(s.MinionPrefab(1, Minions.Attack_Status.None)), waker == "player" ? 1f : 10f, -0.5f);
        if (waker != "player")
        {
            Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(waker == "minion11" ? 11 : 3, Minions.Attack_Status.None), 9f);
            m.MOVE_f = 0f;
        }
        s.Frame();
        grave.transform.position = new Vector3(grave.transform.position.x - 0.5f, -0.5f, 0f);   // slides into touch
        s.Run(2.1f);
        grave.transform.GetChild(1).gameObject.SetActive(false);
        s.Frame(2);
        Minions risen = Object.FindObjectsOfType<Minions>().SingleOrDefault(x => x.NO_int == 1);
        Assert.Equal(hp, risen == null ? 0f : risen.HP_Max, 3);
        Assert.Equal(hp != 0f, grave.RePop_one);
        Assert.Empty(Engine.Exceptions);
    }

    // Loot touched by the player: its effect (scaled by ItemEffect), then the whole loot is gone.
    [Theory]
    [InlineData(LootItem.ItemType.HpItem, 45f, 20f, 0)]
    [InlineData(LootItem.ItemType.MpItem, 20f, 45f, 0)]
    [InlineData(LootItem.ItemType.HpMpItem, 35f, 35f, 0)]
    [InlineData(LootItem.ItemType.MeatItem, 70f, 20f, 0)]
    [InlineData(LootItem.ItemType.SoulItem, 20f, 20f, 1)]
    [InlineData(LootItem.ItemType.CrystalItem, 20f, 20f, 100)]
    public void LootGivesItsEffectToThePlayerAndIsGone(LootItem.ItemType type, float hp, float mp, int souls)
    {
        var s = StageFight.Build();
        GameObject prefab = s.LootPrefab(type);
        prefab.GetComponentInChildren<LootItem>(true).CrystalItem_i = 3;
        s.GM.ItemEffect = 0.5f;
        s.Frame();
        (s.GM.Player_P.player_HpNow, s.GM.Player_P.player_MpNow) = (20f, 20f);
        Rigidbody2D loot = StageFight.Spawn<Rigidbody2D>(prefab, 0f, 1f);
        Assert.True(s.Until(() => loot == null, 1f));
        Assert.Equal((hp, mp, souls), (s.GM.Player_P.player_HpNow, s.GM.Player_P.player_MpNow, s.GM.Player_P.SoulCount));
        Assert.Equal(type == LootItem.ItemType.CrystalItem, s.GM.HIDDEN_Crystal_03_Yellow);
        Assert.Empty(Engine.Exceptions);
    }

    // Loot falling onto the ground rests there; a crystal already found is gone at start.
    [Fact]
    public void LootRestsOnTheGroundAndAFoundCrystalIsGone()
    {
        var s = StageFight.Build();
        s.GM.HIDDEN_Crystal_02_Orange = true;
        GameObject crystal = s.LootPrefab(LootItem.ItemType.CrystalItem);
        crystal.GetComponentInChildren<LootItem>(true).CrystalItem_i = 2;
        Rigidbody2D found = StageFight.Spawn<Rigidbody2D>(crystal, 12f, 3f);
        Rigidbody2D meat = StageFight.Spawn<Rigidbody2D>(s.LootPrefab(LootItem.ItemType.MeatItem), 10f, 3f);
        Assert.True(s.Until(() => meat.gravityScale == 0f, 2f));
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, meat.constraints);
        float y = meat.transform.position.y;
        s.Run(0.5f);
        Assert.Equal(y, meat.transform.position.y);
        Assert.True(found == null);
        Assert.Empty(Engine.Exceptions);
    }

    // A thrown barrier landing on the ground raises its wall at the thrower's level (HP x LV_2x); the wall turns
    // solid 0.2 s after it rises, and a timed wall collapses by itself after its delay, scaled by the same level.
    [Fact]
    public void AThrownWallRisesAtItsLevelTurnsSolidAndATimedWallCollapses()
    {
        var s = StageFight.Build();
        GameObject wallPrefab = s.WallPrefab("Obstacle_M", 100f);
        (wallPrefab.GetComponent<Obstacle>().TimingDestroy, wallPrefab.GetComponent<Obstacle>().StartDestroyTiming) = (true, 1f);
        GameObject thrown = s.Prefab("Barrier");
        thrown.AddComponent<Rigidbody2D>();
        thrown.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        thrown.AddComponent<Void_Throw>().explosion = wallPrefab;
        Void_Throw barrier = StageFight.Spawn<Void_Throw>(thrown, 12f, 2f);
        barrier.Local_LV = 2;
        Assert.True(s.Until(() => Object.FindObjectOfType<Obstacle>() != null, 2f));
        Obstacle wall = Object.FindObjectOfType<Obstacle>();
        s.Frame(2);
        Assert.True(barrier == null);
        Assert.Equal((2, 140f, 140f), (wall.LV_int, wall.HP_f, wall.HP_Max));
        Assert.True(wall.GetComponent<BoxCollider2D>().isTrigger);
        s.Run(0.25f);
        Assert.False(wall.GetComponent<BoxCollider2D>().isTrigger);
        s.Run(1f);
        Assert.Equal(0f, wall.GetComponent<Rigidbody2D>().gravityScale);
        s.Run(0.2f);
        Assert.Equal(10f, wall.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(wall.GetComponent<BoxCollider2D>().isTrigger && wall.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(140f, wall.HP_f);
        Assert.Empty(Engine.Exceptions);
    }

    static GameObject Bomb(StageScene s, float fuse)
    {
        GameObject bomb = s.Prefab("Bomb");
        void_Bomb b = bomb.AddComponent<void_Bomb>();
        (b.fuseTime, b.explosion) = (fuse, new[] { s.ExplosionPrefab, s.ExplosionPrefab });
        return bomb;
    }

    static int Explosions() => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Explosion(Clone)");

    // A bomb goes off after its fuse, each of its explosions where it lay. A rocket meeting an enemy takes 1 HP and
    // explodes; one meeting a bomb crate sets the bomb off and takes the crate away.
    [Fact]
    public void BombsGoOffOnTheirFuseOrARocketsTouch()
    {
        var s = StageFight.Build();
        void_Bomb bomb = StageFight.Spawn<void_Bomb>(Bomb(s, 1f), 12f);
        GameObject rocketPrefab = s.Prefab("Rocket");
        rocketPrefab.AddComponent<Rigidbody2D>().gravityScale = 0f;
        StageScene.Trigger(rocketPrefab, 0.4f);
        rocketPrefab.AddComponent<Rocket>().explosion = s.ExplosionPrefab;
        GameObject crate = s.Prefab("BombCrate");
        crate.AddComponent<Animator>();
        GameObject crateBomb = StageScene.Child(crate, "bomb");
        crateBomb.tag = "BombPickup";
        StageScene.Trigger(crateBomb, 1f);
        crateBomb.AddComponent<void_Bomb>().explosion = new[] { s.ExplosionPrefab };
        crateBomb.AddComponent<BombPickup>();
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 18f);
        Animator box = StageFight.Spawn<Animator>(crate, 24f, 3f);
        s.Run(0.9f);
        Assert.Equal(0, Explosions());
        s.Run(0.2f);
        Assert.True(bomb == null);
        Assert.Equal(2, Explosions());

        foreach (float x in new[] { 16.5f, 22.5f })
        {
            Rigidbody2D rocket = StageFight.Spawn<Rigidbody2D>(rocketPrefab, x, 3f - (x < 20f ? 3f : 0f));
            rocket.velocity = new Vector2(10f, 0f);
            Assert.True(s.Until(() => rocket == null, 1f));
        }
        Assert.Equal(99f, e.HP_f);
        Assert.True(box == null);
        Assert.Equal(4, Explosions());
        Assert.Empty(Engine.Exceptions);
    }

    // A bomb crate whose bomb touches the ground lands (its Land trigger, the bomb let go with its own body); the
    // player touching the bomb picks it up.
    [Fact]
    public void BombCrateLandsThenThePlayerPicksItUp()
    {
        var s = StageFight.Build();
        GameObject crate = s.Prefab("BombCrate");
        crate.AddComponent<Animator>();
        crate.AddComponent<Rigidbody2D>().gravityScale = 0.5f;
        GameObject bomb = StageScene.Child(crate, "bomb");
        bomb.tag = "BombPickup";
        StageScene.Trigger(bomb, 0.5f);
        bomb.AddComponent<BombPickup>().pickupClip = StageScene.Clip("pickup");
        Animator box = StageFight.Spawn<Animator>(crate, 3f, 3f);
        BombPickup pickup = box.GetComponentInChildren<BombPickup>();
        Assert.True(s.Until(() => box.GetBool("Land"), 3f));
        Assert.True(pickup.transform.parent == null && pickup.GetComponent<Rigidbody2D>() != null);
        s.Player.transform.position = pickup.transform.position;     // the player reaches it
        s.Frame(2);
        Assert.True(pickup == null && box != null);                  // the bomb, now its own root, is taken
        Assert.Empty(Engine.Exceptions);
    }

    // An air drop lays a bomb every AD seconds (real time) 2.5 apart ahead of the player it finds by name, until it
    // is gone after two seconds.
    [Fact]
    public void AirDropLaysBombsAheadOfThePlayerForTwoSeconds()
    {
        var s = StageFight.Build();
        s.Player.name = "maou";                        // the player's name in the stage scenes
        GameObject drop = s.Prefab("AirDrop");
        AirDrop air = drop.AddComponent<AirDrop>();
        air.Void_Bomb = Bomb(s, 10f);
        air.AD_1 = air.AD_2 = air.AD_3 = air.AD_4 = air.AD_5 = air.AD_6 = air.AD_7 = air.AD_8 = air.AD_9 = 0.3f;
        AirDrop live = StageFight.Spawn<AirDrop>(drop, 0f, 6f);
        s.Run(2.5f);
        Assert.True(live == null);
        float[] xs = Object.FindObjectsOfType<void_Bomb>().Select(b => b.transform.position.x).OrderBy(x => x).ToArray();
        Assert.Equal(new[] { 2.5f, 5f, 7.5f, 10f, 12.5f, 15f }, xs);
        Assert.All(Object.FindObjectsOfType<void_Bomb>(), b => Assert.Equal(6f, b.transform.position.y));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WorkTogetherHoldsWhileThePlayerStandsInIt()
    {
        var s = StageFight.Build();
        GameObject zone = new GameObject("WorkTogether");
        StageScene.Trigger(zone, 3f);
        zone.AddComponent<WorkTogether>();
        s.Frame(2);
        Assert.True(s.GM.WorkTogether);
        s.Player.transform.position = new Vector3(8f, 0f, 0f);
        s.Frame(2);
        Assert.False(s.GM.WorkTogether);
        Assert.Empty(Engine.Exceptions);
    }

    // The shock wave strikes an enemy for (attack + buff) x level and a wall for 40 more, and each strike adds a combo hit.
    [Theory]
    [InlineData("Enemy", 950f)]
    [InlineData("Obstacle", 110f)]
    public void ShockWaveStrikesWhatItMeetsAndCountsACombo(string target, float hp)
    {
        var s = StageFight.Build();
        (s.GM.Player_P.player_Attack, s.GM.Buff_Attack, s.GM.Player_P.player_LV) = (20f, 5f, 2);
        Enemy e = null;
        Obstacle wall = null;
        if (target == "Enemy") Engine.Build(() => e = s.CreateEnemy(new Vector3(12f, 0f, 0f)));
        else wall = StageFight.Spawn<Obstacle>(s.WallPrefab("Obstacle", 200f), 12f);
        s.Run(0.3f);
        GameObject wave = s.Prefab("ShockWave");
        wave.AddComponent<CircleCollider2D>().radius = 1f;
        StageScene.Child(wave, "ring");
        wave.AddComponent<AOE_ShockWave>();
        StageFight.Spawn<AOE_ShockWave>(wave, 11f);
        s.Frame(2);
        Assert.Equal(hp, e != null ? e.HP_f : wall.HP_f);
        Assert.Equal(1, s.UI.Combo_Hit_i);
        Assert.Empty(Engine.Exceptions);
    }
}
