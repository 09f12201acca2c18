using System.Linq;
using UnityEngine;
using Xunit;

// Job 16 (enemy waves and enemies fight), on the stage scene.
public class EnemyTests
{
    static Enemy[] Enemies() => Object.FindObjectsOfType<Enemy>();

    [Fact]
    public void Job16_WavesSetTheGoalSpawnOnTheirTimersAndTheirEnemyHitsThePlayer()
    {
        var s = StageFight.Build();
        GameObject walker = s.EnemyPrefab(1, Enemy.Attack_Status.Melee);
        walker.GetComponent<Enemy>().MOVE_f = 2f;
        walker.GetComponent<Enemy>().ATK_f = 20f;
        GameObject archer = s.EnemyPrefab(9, Enemy.Attack_Status.Ranged);
        Spawner_E sp = s.WaveSpawner(6f, w =>
        {
            w.spawnDelay = 0.5f;
            (w.EnemiesTypeNo1, w.IntervalTime_1, w.TotalPopTime_1) = (Spawner_E.Enemies_Type.E01_公雞, 1f, 3f);
            (w.EnemiesTypeNo2, w.IntervalTime_2, w.TotalPopTime_2, w.SEEK_right_2) = (Spawner_E.Enemies_Type.E02_村民, 2f, 4f, true);
            w.IntervalTime_3 = w.IntervalTime_4 = w.IntervalTime_5 = w.IntervalTime_6 = 1f;
        }, walker, archer);
        s.GM.enemy_total = 10;
        s.Frame();
        Assert.Equal(3 + 2, s.GM.Stage_Target);
        Assert.Empty(Enemies());
        s.Run(0.5f);
        Assert.Equal(2, Enemies().Length);
        Assert.True(sp.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        s.Run(1.1f);
        Assert.Equal(3, Enemies().Length);
        s.Run(3f);
        Assert.Equal((3, 2), (Enemies().Count(e => e.NO_int == 1), Enemies().Count(e => e.NO_int == 9)));
        Assert.Equal(5, s.GM.enemies_in_stage);
        Assert.All(Enemies().Where(e => e.NO_int == 9), e => Assert.True(e.SEEK_right));

        Assert.True(s.Until(() => s.GM.Player_P.player_HpNow < 100f, 3f));
        // the first two walkers stop at the player together (neither walks on through it) and strike at once
        Assert.Equal(100f - 2 * 20f * 0.9f, s.GM.Player_P.player_HpNow, 3);
        Assert.True(Enemies().Count(e => e.attacking && e.Target_Attack == s.Player) == 2);
        Assert.Empty(Engine.Exceptions);
    }

    // The wave raises its flying types only: the falcon (E10) 2.5 and the butterfly (E_26) 1.5 above the spawner.
    [Theory]
    [InlineData(Spawner_E.Enemies_Type.E01_公雞, 0f)]
    [InlineData(Spawner_E.Enemies_Type.E10_獵鷹, 2.5f)]
    [InlineData(Spawner_E.Enemies_Type.E_26蝴蝶, 1.5f)]
    public void WaveEnemiesSpawnAtTheirTypesHeight(Spawner_E.Enemies_Type type, float y)
    {
        var s = StageFight.Build();
        var byType = new GameObject[30];
        byType[0] = s.EnemyPrefab(1, Enemy.Attack_Status.Melee);
        byType[9] = s.EnemyPrefab(10, Enemy.Attack_Status.Ranged);
        byType[25] = s.EnemyPrefab(26, Enemy.Attack_Status.Melee);
        s.WaveSpawner(12f, w =>
        {
            w.spawnDelay = 0.5f;
            (w.EnemiesTypeNo1, w.IntervalTime_1, w.TotalPopTime_1) = (type, 1f, 1f);
            w.IntervalTime_2 = w.IntervalTime_3 = w.IntervalTime_4 = w.IntervalTime_5 = w.IntervalTime_6 = 1f;
        }, byType);
        s.GM.enemy_total = 10;
        s.Run(0.6f);
        Enemy e = Assert.Single(Enemies());
        Assert.Equal(y, e.transform.position.y);
        Assert.Empty(Engine.Exceptions);
    }

    // A spawner with the default 3 s delay, its one type in a one-slot list and its later waves left at zero: the
    // goal counts the first wave's three, and the wave spawns all three after the delay.
    [Fact]
    public void ARuleWaveAfterTheDefaultDelaySpawnsTheGoalItCounts()
    {
        var s = StageFight.Build();
        GameObject stander = s.EnemyPrefab(1, Enemy.Attack_Status.None);
        s.WaveSpawner(12f, w => (w.enemies, w.IntervalTime_1, w.TotalPopTime_1) = (new[] { stander }, 1f, 3f), stander);
        s.GM.enemy_total = 10;
        s.Frame();
        Assert.Equal(3, s.GM.Stage_Target);
        s.Run(6.5f);
        Assert.Equal((3, 3), (Enemies().Length, s.GM.enemies_in_stage));
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(Enemy.Attack_Status.Melee)]
    [InlineData(Enemy.Attack_Status.Ranged)]
    [InlineData(Enemy.Attack_Status.Ranged_S_P)]
    [InlineData(Enemy.Attack_Status.Ranged_R2D)]
    public void EachAttackTypeCarriesTheEnemysHitAndAilmentToTheMinion(Enemy.Attack_Status type)
    {
        var s = StageFight.Build();
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(2, type), 10f);
        e.ATK_f = 15f;
        e.GetComponentInChildren<Enemy_attackMOD>().Freez_Time = 2f;
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.None), 9f);
        m.HP_Max = 50f;
        s.Frame();
        Assert.True(s.Until(() => m.HP_f < 50f, 2f));
        Assert.Equal(35f, m.HP_f);
        Assert.True(m.Freezing);
        Assert.Empty(Engine.Exceptions);
    }

    // A full-health ally standing against a fighting enemy has nothing to be healed: the enemy keeps its target and
    // fights where it stands, instead of walking on through the minion.
    [Fact]
    public void AFullHealthAllyAgainstAFightingEnemyLeavesItFighting()
    {
        var s = StageFight.Build();
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(2, Enemy.Attack_Status.Melee), 10f);
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.None), 9f);
        Enemy ally = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 10.5f);
        (e.ATK_f, e.MOVE_f, m.HP_Max, m.MOVE_f, ally.MOVE_f) = (5f, 3f, 500f, 0f, 0f);
        s.Frame();
        Assert.True(s.Until(() => m.HP_f < 500f, 3f));
        Assert.True(e.attacking && !e.moving && e.Target_Attack == m.gameObject);
        Assert.InRange(e.transform.position.x, 9.9f, 10f);
        Assert.Empty(Engine.Exceptions);
    }

    // With a locked pool that holds no copies, an attack or heal sends nothing, as does Boss 4's volley with no
    // ailment to pick its shot; nothing throws and the target is untouched.
    [Theory]
    [InlineData(Enemy.Attack_Status.Melee)]
    [InlineData(Enemy.Attack_Status.Boss_03)]
    [InlineData(Enemy.Attack_Status.Boss_04)]
    [InlineData(Enemy.Attack_Status.Heal)]
    public void AnAttackThePoolCannotServeSendsNothing(Enemy.Attack_Status type)
    {
        var s = StageFight.Build();
        (s.Pool.pooledAmount, s.Pool.lockPoolSize) = (0, true);
        StageFight.Spawn<Enemy>(s.EnemyPrefab(2, type), 10f).ATK_f = 15f;
        Enemy ally = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 9f);
        Minions m = type == Enemy.Attack_Status.Heal ? null : StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.None), 9f);
        if (m != null) m.HP_Max = 50f;
        s.Frame();
        ally.HP_f = 40f;
        s.Run(2.5f);
        Assert.Equal(m != null ? 50f : 40f, m != null ? m.HP_f : ally.HP_f);
        Assert.Empty(Engine.Exceptions);
    }

    // A healer heals the hurt enemy it touches through the pool; while the healer is poisoned its heal hurts.
    [Theory]
    [InlineData(false, 70f)]
    [InlineData(true, 10f)]
    public void EnemyHealerHealsTheHurtEnemyOrHurtsItWhilePoisoned(bool poisoned, float hp)
    {
        var s = StageFight.Build();
        Enemy healer = StageFight.Spawn<Enemy>(s.EnemyPrefab(6, Enemy.Attack_Status.Heal), 10f);
        healer.HEAL_f = 15f;
        healer.No_Poisoning = !poisoned;
        healer.Poison_LV = poisoned ? 1 : 0;
        Enemy hurt = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 9f);
        s.Frame();
        hurt.HP_f = 40f;
        Assert.True(s.Until(() => hurt.HP_f != 40f, 2f));
        s.Frame(5);
        Assert.True(healer.healing && healer.Target_Heal == hurt.gameObject);
        Assert.Equal(hp, hurt.HP_f);     // the effect acts as it starts and again as it touches its target
        Assert.Empty(Engine.Exceptions);
    }

    // A pooled heal effect first enabled with its target set heals it once, away from it, puts itself away after
    // its time, and heals once more when taken again; a single heal is spent on an enemy only, not on the player
    // touching it first, and an empty sound list (an inspector left blank) is no fault.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APooledHealEffectHealsOnceAndItsSingleHealIsAnEnemys(bool single)
    {
        var s = StageFight.Build();
        Enemy hurt = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 10f);
        s.Frame();
        hurt.HP_f = 40f;
        GameObject fx = s.Pool.GetPooled_E_Heal_One();
        Enemy_Heal heal = fx.GetComponent<Enemy_Heal>();
        (heal.SE_Clips, heal.HEAL_f, heal.ATK_Speed_f) = (new AudioClip[0], 15f, single ? 5f : 0.5f);
        if (!single) (heal.Target_Heal, fx.transform.position) = (hurt.gameObject, new Vector3(20f, 0f, 0f));
        fx.SetActive(true);            // a single heal at the player's feet (x = 0)
        s.Frame(2);
        if (single) fx.transform.position = hurt.transform.position;
        s.Frame(2);
        Assert.Equal(55f, hurt.HP_f);
        s.Run(0.6f);
        Assert.Equal(single, fx.activeSelf);
        if (!single) fx.SetActive(true);  // taken again from the pool: it heals its target once more
        s.Frame(2);
        Assert.Equal(single ? 55f : 70f, hurt.HP_f);
        Assert.Empty(Engine.Exceptions);
    }

    // A hybrid healer whose shot is loosed as its heal effect ends (at 30 frames a second) puts that effect away
    // and keeps the shot flying.
    [Fact]
    public void AHybridHealersShotLoosedAsItsHealEndsKeepsFlying()
    {
        var s = StageFight.Build();
        Enemy healer = StageFight.Spawn<Enemy>(s.EnemyPrefab(6, Enemy.Attack_Status.Heal_Ranged), 10f);
        healer.GetComponentInChildren<Enemy_attackMOD>().Freez_Time = 0.1f;
        Enemy hurt = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 9f);
        s.Frame();
        hurt.HP_f = 50f;
        Assert.True(s.Until(() => healer.GetComponent<Animator>().GetBool("Heal"), 2f));
        StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.None), 10.5f).HP_Max = 100f;
        s.Run(1.6f, 1f / 30f);
        Assert.Empty(Object.FindObjectsOfType<Enemy_Heal>());
        Assert.Single(Object.FindObjectsOfType<Trajectory>());
        Assert.Empty(Engine.Exceptions);
    }

    // Burning takes its level every second from the start, poison 2% of max HP per level every 2 s, bleeding its
    // level every 0.25 s from 0.5 s; each wears off and gives back what it took from attack or healing.
    [Theory]
    [InlineData("Fire_LV", 2, 2.5f, 6f)]
    [InlineData("Poison_LV", 1, 3f, 4f)]
    [InlineData("Bleeding_LV", 3, 1.1f, 9f)]
    public void DamageAilmentsTickByLevelThenWearOff(string field, int lv, float seconds, float damage)
    {
        var s = StageFight.Build();
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 10f);
        (e.ATK_f, e.HEAL_f) = (20f, 8f);
        s.Frame();
        typeof(Enemy).GetField(field).SetValue(e, lv);
        s.Run(seconds);
        Assert.Equal(100f - damage, e.HP_f, 3);
        Assert.Equal(field == "Poison_LV" ? 15f : 20f, e.ATK_f);
        Assert.Equal(field == "Bleeding_LV" ? 6f : 8f, e.HEAL_f);
        Assert.NotEmpty(e.hurt_Obj.GetComponentsInChildren<hurt_Text>());
        s.Run(10f);
        Assert.False(e.Burning || e.Poisoning || e.Bleeding);
        Assert.Equal(0, (int)typeof(Enemy).GetField(field).GetValue(e));
        Assert.Equal((20f, 8f), (e.ATK_f, e.HEAL_f));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FreezeHoldsTheEnemyThenItIsImmuneForItsLevelInSeconds()
    {
        var s = StageFight.Build();
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.Melee), 10f);
        (e.LV_int, e.MOVE_f) = (2, 2f);
        s.Frame();
        e.Freez_Time = 1f;
        s.Run(0.1f);
        Assert.True(e.Freezing && !e.GetComponent<Animator>().enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, e.R2D.constraints);
        Assert.Equal(0f, e.R2D.velocity.x);
        s.Run(1f);
        Assert.True(!e.Freezing && e.No_Freezing && e.GetComponent<Animator>().enabled);
        e.Freez_Time = 1f;
        s.Run(1f);
        Assert.False(e.Freezing);
        s.Run(1.1f);
        Assert.True(e.Freezing);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KnockbackGreysAndStopsTheEnemyForItsTimeAndDragHoldsSixSeconds()
    {
        var s = StageFight.Build();
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.Melee), 10f);
        e.MOVE_f = 2f;
        s.Frame();
        (e.Knockback_Time, e.Dragging_Time) = (1f, 1f);
        s.Run(0.1f);
        SpriteRenderer body = e.transform.Find("body").GetComponent<SpriteRenderer>();
        Assert.True(e.Knockback && !e.moving);
        Assert.Equal((Color)new Color32(125, 125, 125, 255), body.color);
        Assert.Equal(100f, e.R2D.drag);
        s.Run(1f);
        Assert.True(!e.Knockback && e.moving);
        Assert.Equal(Color.red, body.color);        // the Red world's tint again
        Assert.True(e.R2D.velocity.x < 0f);
        s.Run(5f);
        Assert.Equal(0f, e.R2D.drag);
        Assert.False(e.Dragging);
        Assert.Empty(Engine.Exceptions);
    }

    // The damaged body sprite shows at low health (the last point), not at full health or once hurt.
    [Fact]
    public void TheDamagedSpriteShowsOnlyAtLowHealth()
    {
        var s = StageFight.Build();
        GameObject prefab = s.EnemyPrefab(1, Enemy.Attack_Status.None);
        prefab.GetComponent<Enemy>().damagedEnemy = Sprite.Placeholder("damaged");
        Enemy e = StageFight.Spawn<Enemy>(prefab, 10f);
        SpriteRenderer body = e.transform.Find("body").GetComponent<SpriteRenderer>();
        s.Frame(3);
        Assert.NotEqual("damaged", body.sprite?.name);
        e.HP_f = 60f;
        s.Frame(2);
        Assert.NotEqual("damaged", body.sprite?.name);
        e.HP_f = 0.5f;
        s.Frame(2);
        Assert.Equal("damaged", body.sprite.name);
        Assert.Empty(Engine.Exceptions);
    }

    // In random mode the spawner picks from its list every spawnTime after spawnDelay until enemy_total is reached.
    [Fact]
    public void RandomModeSpawnsOnItsTimerUpToTheEnemyTotal()
    {
        var s = StageFight.Build();
        s.WaveSpawner(12f, w => (w.Enemies_POP, w.spawnDelay, w.spawnTime) = (Spawner_E.POP_Status.PopRandom, 0.5f, 1f),
            s.EnemyPrefab(1, Enemy.Attack_Status.None));
        s.GM.enemy_total = 3;
        s.Run(0.6f);
        Assert.Single(Enemies());
        s.Run(1f);
        Assert.Equal(2, Enemies().Length);
        s.Run(3f);
        Assert.Equal((3, 3), (Enemies().Length, s.GM.enemies_in_stage));
        Assert.Empty(Engine.Exceptions);
    }

    // Boss_01 hands its attack to its Define_Range: eight boss rocks from the pool held over the datum point, their
    // attack raised by their height, let fall a second later.
    [Fact]
    public void BossVolleyHoldsEightPooledRocksThenDropsThem()
    {
        var s = StageFight.Build();
        Random.InitState(2);   // the volley's random places, fixed so every run takes the same path
        GameObject prefab = s.EnemyPrefab(101, Enemy.Attack_Status.Boss_01);
        GameObject range = StageScene.Child(prefab, "Define_Range");
        Define_Range volley = range.AddComponent<Define_Range>();
        (volley.Datum_Point, volley.leftSpawnPosX, volley.rightSpawnPosX, volley.minSpawnPosY, volley.maxSpawnPosY) = (range.transform, -3f, 3f, 4f, 6f);
        prefab.GetComponentInChildren<Enemy_attackMOD>(true).Flight_object = range;
        Enemy boss = StageFight.Spawn<Enemy>(prefab, 10f);
        boss.ATK_f = 20f;
        StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.None), 9f).HP_Max = 500f;
        s.Frame();
        Assert.True(s.Until(() => s.Pool.Pooled_Boss_1.Count(r => r.activeSelf) == 8, 2f));
        Transform datum = boss.transform.Find("Define_Range");
        GameObject[] rocks = s.Pool.Pooled_Boss_1.Where(r => r.activeSelf).ToArray();
        foreach (GameObject rock in rocks)
        {
            Assert.Equal(datum, rock.transform.parent);
            Assert.InRange(rock.transform.position.x, 7f, 13f);
            Assert.Equal(20f + Mathf.RoundToInt(rock.transform.position.y), rock.GetComponent<Enemy_Melee>().ATK_f);
        }
        s.Run(1.1f);
        Assert.All(rocks, r => Assert.True(r.transform.parent == null && r.GetComponent<Rigidbody2D>().gravityScale == 1f));
        Assert.Empty(Engine.Exceptions);
    }

    // Boss 5's and 6's shots from the pool strike the minion they touch and burst into their explosion.
    [Theory]
    [InlineData(5)]
    [InlineData(6)]
    public void BossShotsStrikeAMinionAndExplode(int boss)
    {
        var s = StageFight.Build();
        Minions minion = StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.None), 9f);
        minion.HP_Max = 100f;
        s.Frame();
        GameObject shot = boss == 5 ? s.Pool.GetPooled_Boss_5() : s.Pool.GetPooled_Boss_6();
        shot.GetComponent<Enemy_Melee>().ATK_f = 30f;
        shot.transform.position = minion.transform.position;
        shot.SetActive(true);
        s.Frame(3);
        Assert.True(minion.HP_f < 100f);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    // LookBack's sprite faces as the enemy does (left: a right-facing sprite flipped). Its cone turned behind
    // (viewDirection 180) sees the player there and turns the enemy round once; a player seen in front keeps it so.
    [Theory]
    [InlineData(-5f, 180f, true)]
    [InlineData(-15f, 180f, false)]     // beyond viewDistance
    [InlineData(5f, 0f, false)]         // seen in front
    public void LookBackTurnsTheEnemyToThePlayerSeenBehindIt(float x, float viewDirection, bool turns)
    {
        var s = StageFight.Build();
        GameObject prefab = s.EnemyPrefab(5, Enemy.Attack_Status.None);
        GameObject eye = StageScene.Child(prefab, "LookBack");
        eye.AddComponent<SpriteRenderer>().flipX = true;
        LookBack look = eye.AddComponent<LookBack>();
        (look.Enemy_script, look.viewDirection, look.viewFov, look.viewDistance) = (prefab.GetComponent<Enemy>(), viewDirection, 90f, 10f);
        Enemy e = StageFight.Spawn<Enemy>(prefab, x);
        s.Frame(10);
        Assert.Equal(turns, e.SEEK_right);
        Assert.Equal(turns ? -1f : 1f, e.transform.localScale.x);
        Assert.Empty(Engine.Exceptions);
    }

    // The enemy vending machine shows an inert preview of the chosen enemy and pops live copies of it.
    [Fact]
    public void VendingShowsAnInertPreviewAndPopsALiveEnemy()
    {
        var s = StageFight.Build();
        Vending_E vending = null;
        Engine.Build(() =>
        {
            vending = new GameObject("Vending_E").AddComponent<Vending_E>();
            vending.transform.position = new Vector3(12f, 0f, 0f);
            vending.enemies = new[] { s.EnemyPrefab(1, Enemy.Attack_Status.None), s.EnemyPrefab(2, Enemy.Attack_Status.None) };
        });
        s.Frame();
        vending.NO_plus();
        vending.NO_plus();
        Assert.Equal(1, vending.NO_E);
        Rigidbody2D shown = Assert.Single(Object.FindObjectsOfType<Rigidbody2D>(), b => !b.simulated);
        Assert.Equal(("Enemy_2(Clone)", false), (shown.name, shown.GetComponent<BoxCollider2D>().enabled));
        Assert.Empty(Enemies());            // the preview's Enemy is switched off
        vending.Enemies_POP();
        s.Frame();
        Enemy live = Assert.Single(Enemies());
        Assert.Equal((2, 12f), (live.NO_int, live.transform.position.x));
        Assert.Equal(0, s.GM.enemies_in_stage);
        Assert.Empty(Engine.Exceptions);
    }
}
