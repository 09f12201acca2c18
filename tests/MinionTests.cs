using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Jobs 14 (summon minions from cards) and 15 (minions fight), on the stage scene.
public class MinionTests
{
    static Minions[] Minions() => Object.FindObjectsOfType<Minions>();

    [Fact]
    public void Job14_DigitKeysSpendMpAndSpawnTheCardsMinion()
    {
        var s = StageFight.Build();
        var (spawner, _) = s.Summoner(0, 3, mp: 20, total: 5, lv: 3, hp: 80f, atk: 12f);
        s.Frame();

        Input.TapKey(KeyCode.Alpha1);
        s.Frame();
        Minions m = Assert.Single(Minions());
        Assert.Equal((80f, 12f, 3f, 3), (m.HP_Max, m.ATK_f, m.MOVE_f, m.LV_int));
        Assert.Equal(new Vector3(-3f, 1f, 0.5f), m.transform.position);
        Assert.Equal(80f, s.GM.Player_P.player_MpNow);
        Assert.Equal((1, 1), (s.GM.minions_in_stage, s.GM.MainHand_Click));
        s.Frame();
        Assert.Equal((80f, 3), (m.HP_f, m.GetComponent<Animator>().GetInteger("Lv")));
        Assert.Equal(15, m.GetComponentInChildren<Minions_attackMOD>().Fire_LV);    // a level-3 card of minion 3 burns at 15

        Input.SetKey(KeyCode.LeftControl, true);
        Input.TapKey(KeyCode.Keypad1);
        s.Frame();
        Input.SetKey(KeyCode.LeftControl, false);
        Minions left = Minions().Single(x => x != m);
        Assert.True(left.SEEK_left && left.transform.localScale.x < 0);
        Assert.Equal(60f, s.GM.Player_P.player_MpNow);
        Assert.True(spawner.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(15f, 5)]    // MP short of the card's 20
    [InlineData(100f, 0)]   // the stage already holds minions_total
    public void SummonIsRefusedWithoutMpOrAtTheCap(float mp, int total)
    {
        var s = StageFight.Build();
        s.Summoner(0, 3, mp: 20, total: total);
        s.GM.Player_P.player_MpNow = mp;
        s.Frame();
        Input.TapKey(KeyCode.Alpha1);
        s.Frame();
        Assert.Empty(Minions());
        Assert.Equal((mp, 0, 0), (s.GM.Player_P.player_MpNow, s.GM.minions_in_stage, s.GM.MainHand_Click));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Card12SummonsOnceUntilItsMinionFalls()
    {
        var s = StageFight.Build();
        s.Summoner(1, 12, mp: 10, total: 5);
        s.Frame();
        Input.TapKey(KeyCode.Alpha2);
        s.Frame();
        Input.TapKey(KeyCode.Alpha2);
        s.Frame();
        Minions first = Assert.Single(Minions());
        Assert.Equal((90f, true, 1), (s.GM.Player_P.player_MpNow, s.GM.SyouMei_One, s.GM.OffHand_Click));

        first.HP_f = 0f;
        s.Frame();
        Assert.True(first.dead);
        Assert.False(s.GM.SyouMei_One);
        Input.TapKey(KeyCode.Alpha2);
        s.Frame();
        Assert.Equal(2, Minions().Length);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RightClickWithUseTenSummonsFlippedMinionsUpToTheCapWithTheSummonSound()
    {
        var s = StageFight.Build();
        var (_, card) = s.Summoner(0, 5, mp: 5, total: 3);
        s.Audio._AudioList.Add(new AudioManager.AudioInfo { _AudioID = "se_Summon", _AudioClip = StageScene.Clip("se_Summon") });
        Input.SetKey(KeyCode.LeftShift, true);      // shift held: a pop counts ten
        s.Frame();
        PointerHost.Click(card.gameObject, PointerEventData.InputButton.Right);
        Assert.Equal(3, Minions().Length);
        Assert.All(Minions(), m => Assert.True(m.transform.localScale.x < 0));
        Assert.Equal(85f, s.GM.Player_P.player_MpNow);
        Assert.Equal("se_Summon", s.Audio._AudioSourceList[0]._AudioSource.clip.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Job15_MinionWalksUpKillsAnEnemyThroughThePoolWalksOnAndFalls()
    {
        var s = StageFight.Build();
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(1, global::Minions.Attack_Status.Melee), 6f);
        (m.HP_Max, m.ATK_f, m.MOVE_f) = (50f, 60f, 3f);
        Enemy prey = StageFight.Spawn<Enemy>(s.EnemyPrefab(3, Enemy.Attack_Status.None), 10f);
        Enemy brute = StageFight.Spawn<Enemy>(s.EnemyPrefab(4, Enemy.Attack_Status.Melee), 16f);
        brute.ATK_f = 100f;
        Assert.True(s.Until(() => prey.HP_f < 100f, 3f));
        Assert.True(m.attacking && m.Target_Attack == prey.gameObject);
        Assert.Equal(40f, prey.HP_f);

        Assert.True(s.Until(() => prey.dead, 2f));
        Assert.Equal(10f, s.GM.Player_P.player_EXP);
        Assert.True(s.Until(() => m.moving && m.GetComponent<Rigidbody2D>().velocity.x > 0f, 2f));

        Assert.True(s.Until(() => m.dead, 5f));
        Assert.True(s.GM.Die_Minions_Bonus);
        Assert.Equal(RigidbodyConstraints2D.None, m.GetComponent<Rigidbody2D>().constraints);
        Assert.Empty(Engine.Exceptions);
    }

    // A full-health ally standing against a fighting minion has nothing to be healed: the minion keeps its target
    // and fights where it stands, instead of walking on through the enemy.
    [Fact]
    public void AFullHealthAllyAgainstAFightingMinionLeavesItFighting()
    {
        var s = StageFight.Build();
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(1, global::Minions.Attack_Status.Melee), 9f);
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(3, Enemy.Attack_Status.None), 10f);
        Minions ally = StageFight.Spawn<Minions>(s.MinionPrefab(5, global::Minions.Attack_Status.Melee), 8.5f);
        (m.HP_Max, m.ATK_f, m.MOVE_f, ally.HP_Max, ally.MOVE_f) = (50f, 20f, 3f, 50f, 0f);
        Assert.True(s.Until(() => e.HP_f < 100f, 3f));
        Assert.True(m.attacking && !m.moving && m.Target_Attack == e.gameObject);
        Assert.InRange(m.transform.position.x, 9f, 9.1f);
        Assert.Empty(Engine.Exceptions);
    }

    // The damaged look is for low health: not at full health; at the last point of health; the dead sprite once fallen.
    [Fact]
    public void TheDamagedSpriteShowsOnlyAtLowHealth()
    {
        var s = StageFight.Build();
        GameObject prefab = s.MinionPrefab(1, global::Minions.Attack_Status.Melee);
        (Sprite damaged, Sprite dead) = (Sprite.Placeholder("damaged"), Sprite.Placeholder("dead"));
        (prefab.GetComponent<Minions>().damagedMinions, prefab.GetComponent<Minions>().deadMinions) = (damaged, dead);
        Minions m = StageFight.Spawn<Minions>(prefab, 6f);
        (m.HP_Max, m.MOVE_f) = (50f, 0f);
        SpriteRenderer body = m.transform.GetChild(1).GetComponent<SpriteRenderer>();
        s.Frame(3);
        Assert.Null(body.sprite);
        m.HP_f = 0.5f;
        s.Frame();
        Assert.Same(damaged, body.sprite);
        m.HP_f = 0f;
        s.Frame(3);
        Assert.Same(dead, body.sprite);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(global::Minions.Attack_Status.Melee)]
    [InlineData(global::Minions.Attack_Status.Ranged)]
    [InlineData(global::Minions.Attack_Status.Ranged_S_P)]
    [InlineData(global::Minions.Attack_Status.Ranged_R2D)]
    public void EachAttackTypeCarriesTheMinionsHitAndAilmentToTheEnemy(global::Minions.Attack_Status type)
    {
        var s = StageFight.Build();
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(2, type), 9f);
        (m.HP_Max, m.ATK_f) = (50f, 25f);
        m.GetComponentInChildren<Minions_attackMOD>().Freez_Time = 2f;
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(3, Enemy.Attack_Status.None), 10f);
        Assert.True(s.Until(() => e.HP_f < 100f, 2f));
        Assert.Equal(75f, e.HP_f);
        Assert.True(e.Freezing);
        Assert.Empty(Engine.Exceptions);
    }

    // With a locked pool that holds no copies, an attack or heal sends nothing; nothing throws and the target is
    // untouched.
    [Theory]
    [InlineData(global::Minions.Attack_Status.Melee)]
    [InlineData(global::Minions.Attack_Status.Ranged)]
    [InlineData(global::Minions.Attack_Status.Heal)]
    public void AnAttackThePoolCannotServeSendsNothing(global::Minions.Attack_Status type)
    {
        var s = StageFight.Build();
        (s.Pool.pooledAmount, s.Pool.lockPoolSize) = (0, true);
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(2, type), 9f);
        Minions ally = StageFight.Spawn<Minions>(s.MinionPrefab(1, global::Minions.Attack_Status.None), 9.5f);
        Enemy e = type == global::Minions.Attack_Status.Heal ? null : StageFight.Spawn<Enemy>(s.EnemyPrefab(3, Enemy.Attack_Status.None), 10f);
        (m.HP_Max, m.ATK_f, ally.HP_Max, ally.MOVE_f) = (50f, 25f, 50f, 0f);
        s.Frame();
        ally.HP_f = 40f;
        s.Run(2.5f);
        Assert.Equal(e != null ? 100f : 40f, e != null ? e.HP_f : ally.HP_f);
        Assert.Empty(Engine.Exceptions);
    }

    // A ranged minion with no ailment set throws a plain shot (the pool's rock), one per attack.
    [Fact]
    public void ARangedMinionWithNoAilmentThrowsAPlainShotEachAttack()
    {
        var s = StageFight.Build();
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(2, global::Minions.Attack_Status.Ranged), 9f);
        (m.HP_Max, m.ATK_f) = (50f, 25f);
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(3, Enemy.Attack_Status.None), 10f);
        Assert.True(s.Until(() => e.HP_f <= 50f, 3f));
        Assert.Equal(50f, e.HP_f);
        Assert.False(e.Knockback || e.Freezing);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HealerHealsTheHurtMinionItTouchesThroughThePool()
    {
        var s = StageFight.Build();
        Minions healer = StageFight.Spawn<Minions>(s.MinionPrefab(6, global::Minions.Attack_Status.Heal), 9f);
        (healer.HP_Max, healer.HEAL_f, healer.MOVE_f) = (50f, 15f, 0f);
        Minions hurt = StageFight.Spawn<Minions>(s.MinionPrefab(1, global::Minions.Attack_Status.Melee), 10f);
        (hurt.HP_Max, hurt.MOVE_f) = (50f, 0f);
        s.Frame();
        hurt.HP_f = 10f;
        Assert.True(s.Until(() => hurt.HP_f > 10f, 2f));
        s.Frame(5);
        Assert.True(healer.healing && healer.Target_Heal == hurt.gameObject);
        Assert.Equal(40f, hurt.HP_f);     // the effect heals as it starts and again as it touches its target
        Assert.Equal(1, s.Pool.M_Heal_One_Index);
        Assert.Empty(Engine.Exceptions);
    }

    // Each pooled heal heals the minion it is cast on, once as it starts and once at its touch, with no sound clips
    // set (the inspector's empty list): a reused effect heals its new target, not the one it healed before.
    [Fact]
    public void EachPooledHealHealsTheTargetItIsCastOn()
    {
        var s = StageFight.Build();
        s.Pool.M_Heal_One.GetComponent<Minion_Heal>().SE_Clips = new AudioClip[0];
        Minions healer = StageFight.Spawn<Minions>(s.MinionPrefab(6, global::Minions.Attack_Status.Heal), 9f);
        (healer.HP_Max, healer.HEAL_f, healer.MOVE_f) = (50f, 15f, 0f);
        Minions a = StageFight.Spawn<Minions>(s.MinionPrefab(1, global::Minions.Attack_Status.Melee), 10f);
        Minions b = StageFight.Spawn<Minions>(s.MinionPrefab(2, global::Minions.Attack_Status.Melee), 8f);
        (a.HP_Max, a.MOVE_f, b.HP_Max, b.MOVE_f) = (50f, 0f, 50f, 0f);
        s.Frame();
        a.HP_f = 25f;
        Assert.True(s.Until(() => a.HP_f == 50f, 2f));     // the first effect, on a
        s.Frame(25);
        b.HP_f = 1f;
        Assert.True(s.Until(() => b.HP_f > 31f, 3f));      // the second effect on b, then the first again
        s.Frame(5);
        Assert.Equal(50f, b.HP_f);
        Assert.Empty(Engine.Exceptions);
    }

    // A pooled heal effect shown on its own (its healer gone before putting it away) puts itself away after its time.
    [Fact]
    public void APooledHealEffectPutsItselfAwayAfterItsTime()
    {
        var s = StageFight.Build();
        s.Frame();
        GameObject fx = s.Pool.GetPooled_M_Heal_One();
        fx.GetComponent<Minion_Heal>().ATK_Speed_f = 0.5f;
        fx.SetActive(true);
        s.Run(0.6f);
        Assert.False(fx.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // A shot made with the pool's hit effect leaves its own side's hit where it lands, not an enemy's (an enemy's
    // pooled hit would strike the minions around it).
    [Fact]
    public void AShotsPooledHitEffectIsTheMinionsOwn()
    {
        var s = StageFight.Build();
        s.Pool.M_Ranged_Mud.GetComponent<Minion_Melee>().Use_Pool_FX = true;
        Minions m = StageFight.Spawn<Minions>(s.MinionPrefab(4, global::Minions.Attack_Status.Ranged), 9f);
        (m.HP_Max, m.ATK_f) = (50f, 10f);
        m.GetComponentInChildren<Minions_attackMOD>().Dragging_Time = 1f;
        Enemy e = StageFight.Spawn<Enemy>(s.EnemyPrefab(3, Enemy.Attack_Status.None), 10f);
        Assert.True(s.Until(() => e.HP_f < 100f, 2f));
        Assert.Empty(Object.FindObjectsOfType<Enemy_Melee>());
        Minion_Melee effect = Assert.Single(Object.FindObjectsOfType<Minion_Melee>(), h => h.name == "M_Melee_One(Clone)");
        Assert.InRange(effect.transform.position.x, 9.5f, 10.5f);      // on the enemy it struck
        Assert.Empty(Engine.Exceptions);
    }
}
