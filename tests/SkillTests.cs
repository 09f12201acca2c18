/*
 * Drives the stage scene through simulated input and frames to check the hand skills and the head
 * skills. A loadout is equipped, buttons are tapped, held or released, and the scene is stepped by
 * frames or seconds. The tests then read MP, HP, enemy state, spawned clones and UI text. Stage
 * builds and equips a scene and runs one frame before any input. Charge and Cast wrap the press
 * patterns, and Spawned finds a prefab's clone by name. Many tests end by asserting that
 * Engine.Exceptions is empty, so an error thrown in any frame fails them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Skill = GameManager.AttackSkill;

// Jobs 12 (hand skills) and 13 (head skills), on the stage scene.
public class SkillTests
{
    /// <summary>
    /// The defaults leave the off-hand and head slots empty at skill level 1. The closing Frame
    /// lets one frame run after Equip, so the loadout has been applied before a test sends its
    /// first press.
    /// </summary>
    static StageScene Stage(Skill main, Skill off = Skill.None, Skill head = Skill.None, int level = 1)
    {
        var s = StageFight.Build(true);
        s.Equip(main, off, head, level);
        s.Frame();
        return s;
    }

    /// <summary>Holds a button for the given frames, then lets go.</summary>
    static void Charge(StageScene s, string button, int frames)
    {
        // The button reads as held for exactly the given number of frames. The extra frame after
        // letting go runs the release handling before Charge returns, which is why callers assert
        // the spent MP straight after it.
        Input.SetButton(button, true);
        s.Frame(frames);
        Input.SetButton(button, false);
        s.Frame();
    }

    /// <summary>
    /// Unity names an instantiated copy after its prefab with a "(Clone)" suffix, so this finds a
    /// spawned object by that name. SingleOrDefault gives null when there is none, which the tests
    /// use to check that a shot has gone. It throws if two clones share the name.
    /// </summary>
    static GameObject Spawned(string prefab) => Object.FindObjectsOfType<GameObject>().SingleOrDefault(g => g.name == prefab + "(Clone)");

    [Fact]
    public void Job12_ChargedFireballCostsMpFliesAndBurnsTheEnemy()
    {
        var s = Stage(Skill.RangedFireball);
        // Thirty charge frames: MP drops from 100 to 90 at the release, and the same 30 frames set
        // the ball's 1.3 scale and the 30 × 1.2 charge part of its damage.
        Charge(s, "X", 30);
        Assert.Equal(90f, s.GM.Player_P.player_MpNow);
        // The ball is only looked for about half a second after the release, and it has gone again
        // half a second later.
        s.Run(0.52f);
        GameObject ball = Spawned("Fireball");
        Assert.Equal(10f, ball.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1.3f, ball.transform.localScale.x, 3);          // 1% bigger per charge frame
        s.Run(0.5f);
        Assert.Null(Spawned("Fireball"));
        Assert.True(s.Enemy.Burning);                                 // Fire_LV = skill level 1, first tick at once
        // Worked through: the hit is 1 + 20 + 36 = 57, and the first burn tick takes 1 more, so
        // the enemy goes from 1000 to 942 HP.
        Assert.Equal(1000f - (1 + 20 + 30 * 1.2f) - 1f, s.Enemy.HP_f, 3);  // level + attack + charge x LV_1x
        Assert.Equal("1 Hit!", s.UI.Combo_Text.text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Each row lists, in ascending order, the indices into s.Skills that must be active for that
    /// loadout. Putting RangedSlime in both hands turns on the single object 1, and an empty
    /// loadout leaves all of them off.
    /// </summary>
    [Theory]
    [InlineData(Skill.MeleeClaw, Skill.RangedSwirl, Skill.AoeMeteor, new[] { 2, 7, 16 })]
    [InlineData(Skill.RangedSlime, Skill.RangedSlime, Skill.AoePoisonGas, new[] { 1, 13 })]
    [InlineData(Skill.RangedFireball, Skill.MeleeHeal, Skill.AoeBlackHolyLight, new[] { 3, 6, 15 })]
    [InlineData(Skill.SpecialBatSplit, Skill.RangedBarrier, Skill.AoeBlackHole, new[] { 4, 5, 17 })]
    [InlineData(Skill.RangedCatapult, Skill.MeleeWindBlade, Skill.AoeEyeLaser, new[] { 8, 9, 14 })]
    [InlineData(Skill.Ranged7DeadlySins, Skill.SpecialCallOfGlory, Skill.None, new[] { 10, 11 })]
    [InlineData(Skill.None, Skill.None, Skill.None, new int[0])]
    public void LoadoutSwitchesOnOnlyTheEquippedSkills(Skill main, Skill off, Skill head, int[] on)
    {
        var s = Stage(main, off, head);
        // Where keeps the indices in order, so the active set is compared as an ordered sequence
        // over indices 0 to 17. Either an extra active object or a missing one fails the test.
        Assert.Equal(on, Enumerable.Range(0, 18).Where(i => s.Skills[i].activeSelf));
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData("X", 1f, 0, 0f, 10f)]                 // 10 MP from slot A
    [InlineData("Y", 0.7f, 1200, 0f, 10f * 0.7f * 0.8f)]   // card buff 0.7, 1200 uses: 0.8
    [InlineData("X", 1f, 2600, 0.5f, 10f * 0.5f)]      // 2500+ uses: 0.5; half the spent MP comes back as HP
    public void MpCostTakesTheBuffAndUseCountMultipliers_AndRefundsHp(string button, float buff, int uses, float refund, float cost)
    {
        // The same skill goes into the main slot for X and into the off slot for Y, and the other
        // slot stays empty. Each row therefore presses exactly one slot.
        var s = Stage(button == "X" ? Skill.MeleeClaw : Skill.None, button == "Y" ? Skill.MeleeClaw : Skill.None);
        s.GM.Buff_MpUse = buff;
        // Both use counters get the same value, so the use-count multiplier applies whichever slot
        // is pressed.
        s.GM.MainHand_Click = s.GM.OffHand_Click = uses;
        s.GM.minusMP_plusHP = refund;
        s.GM.Player_P.player_HpNow = 50f;
        // A frame runs after the overrides and before the tap.
        s.Frame();
        Input.TapButton(button);
        s.Frame();
        // For the Y row the cost is 10 × 0.7 × 0.8 = 5.6, which leaves 94.4 MP. In the last row
        // the cost of 5 with a refund of 0.5 raises HP from 50 to 52.5.
        Assert.Equal(100f - cost, s.GM.Player_P.player_MpNow, 3);
        Assert.Equal(50f + cost * refund, s.GM.Player_P.player_HpNow, 3);
        Assert.Equal(1, s.GM.UseSkill_in_stage);
    }

    [Fact]
    public void WithoutEnoughMpTheSkillFailsWithTheLackSound()
    {
        // 9 MP is below the 10 this skill costs. The tap spends nothing and counts no use, and the
        // lack-of-MP clip plays on the skill's own AudioSource.
        var s = Stage(Skill.SpecialCallOfGlory);
        s.GM.Player_P.player_MpNow = 9f;
        Input.TapButton("X");
        s.Frame();
        Assert.Equal(9f, s.GM.Player_P.player_MpNow, 3);
        Assert.Equal(0, s.GM.UseSkill_in_stage);
        AudioSource se = s.Skills[11].GetComponent<AudioSource>();
        Assert.Equal("se_LackMp", se.clip.name);
        Assert.True(se.isPlaying);
    }

    [Fact]
    public void CallOfGloryWakesAndCoolsDownForThreeSeconds()
    {
        var s = Stage(Skill.SpecialCallOfGlory);
        Input.TapButton("X");
        s.Frame();
        Assert.Equal(90f, s.GM.Player_P.player_MpNow, 3);
        Assert.True(s.Skills[11].GetComponent<Animator>().GetBool("wakeup"));
        Assert.True(s.Skills[11].GetComponent<Special_CallOfGlory>().facingRight);
        // At 2.8 s the skill is still inside its three-second cooldown. The press spends nothing,
        // and buff_A shows grey at half alpha.
        s.Run(2.8f);
        Input.TapButton("X");
        s.Frame();
        Assert.Equal(90f, s.GM.Player_P.player_MpNow, 3);       // still cooling
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), s.UI.buff_A.color);
        // The extra 0.3 s brings the time to 3.1 s, past the cooldown, so the next press costs 10
        // MP again.
        s.Run(0.3f);
        Input.TapButton("X");
        s.Frame();
        Assert.Equal(80f, s.GM.Player_P.player_MpNow, 3);
    }

    [Theory]
    [InlineData(Skill.MeleeClaw, "X")]
    [InlineData(Skill.Ranged7DeadlySins, "Mouse_L")]
    [InlineData(Skill.SpecialBatSplit, "X")]
    [InlineData(Skill.SpecialCallOfGlory, "X")]
    [InlineData(Skill.MeleeHeal, "Y")]
    public void TappedSkillsCastOnAPressBetweenFixedSteps(Skill skill, string button)
    {
        var s = button == "Y" ? Stage(Skill.None, skill) : Stage(skill);
        Input.TapButton(button);
        Engine.Frame(0.01f);                                     // a short frame: no fixed step runs in it
        // The normal frame after the short one must not lose the press or handle it twice. MP at
        // 90 and one counted use show that it was taken once.
        s.Frame();
        Assert.Equal(90f, s.GM.Player_P.player_MpNow, 3);
        Assert.Equal(1, s.GM.UseSkill_in_stage);
    }

    [Theory]
    [InlineData(1, "Slime", 40, 21, 5f, 0f)]           // thrown 0.4 s after the release
    [InlineData(5, "Barrier", 40, 2, 5f, 0f)]          // at once
    [InlineData(7, "Swirl", 120, 21, 10f, 0f)]         // speed 1 + charge / 10, capped at 10
    [InlineData(8, "Rock", 40, 16, 5f, 5f)]            // after 0.3 s, up at 45 degrees
    public void ThrownSkillsChargeThenThrowAtTheChargedSpeed(int index, string prefab, int frames, int delay, float vx, float vy)
    {
        // The row's index is cast straight to Skill, so the same number picks the equipped skill.
        var s = Stage((Skill)index);
        Charge(s, "X", frames);
        Assert.Equal(90f, s.GM.Player_P.player_MpNow, 3);
        // The delay is counted in frames after the release. The row comments give it in seconds.
        s.Frame(delay);
        Rigidbody2D thrown = Spawned(prefab).GetComponent<Rigidbody2D>();
        // Worked through for Swirl: 120 frames give 1 + 120 / 10 = 13, which is capped to 10,
        // while Slime's 40 frames give 5. The x velocity is compared to one decimal place and the
        // y velocity only to a whole number.
        Assert.Equal(vx, thrown.velocity.x, 1);
        Assert.Equal(vy, thrown.velocity.y, 0);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(Skill.MeleeWindBlade, "X", false)]
    [InlineData(Skill.MeleeWindBlade, "Y", true)]
    [InlineData(Skill.RangedBarrier, "X", false)]
    [InlineData(Skill.RangedBarrier, "Y", false)]
    [InlineData(Skill.RangedSwirl, "X", false)]
    [InlineData(Skill.RangedSwirl, "Y", true)]          // inside a combo the throw is free, and still one use
    public void ChargedSkillsCountOneUsePerRelease(Skill skill, string button, bool combo)
    {
        var s = button == "Y" ? Stage(Skill.None, skill) : Stage(skill);
        // addCombo, Combo_Time and then a frame put the UI into a running combo before the charge
        // begins.
        if (combo)
        {
            s.UI.addCombo();
            s.UI.Combo_Time();
            s.Frame();
        }
        Charge(s, button, 30);
        // Inside a combo the charged release leaves MP at 100, yet UseSkill_in_stage still reads
        // 1.
        Assert.Equal(combo ? 100f : 90f, s.GM.Player_P.player_MpNow, 3);
        Assert.Equal(1, s.GM.UseSkill_in_stage);
    }

    [Fact]
    public void SlimeLandsInThreePuddlesThatSlowAndPoisonTheEnemy()
    {
        var s = Stage(Skill.RangedSlime, level: 3);
        // The enemy at 2.5 units is within reach of a 20-frame throw.
        s.Enemy.transform.position = new Vector3(2.5f, 0f, 0f);
        Charge(s, "X", 20);
        s.Run(2.5f);                                             // splashes 0.1, 0.35 and 0.85 s after landing
        // Count is used here because three puddle clones are expected, and Spawned would throw on
        // more than one.
        Assert.Equal(3, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "SlimePuddle(Clone)"));
        Assert.Null(Spawned("Slime"));
        Assert.True(s.Enemy.Dragging);
        Assert.Equal(1.3f, s.Enemy.Dragging_Time);               // level 3
        Assert.True(s.Enemy.Poisoning);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BarrierRaisesAWallOfItsLevelWhereItLands()
    {
        var s = Stage(Skill.RangedBarrier, level: 2);
        Charge(s, "X", 10);
        s.Run(1f);
        Assert.Null(Spawned("Barrier"));
        Obstacle wall = Spawned("BarrierWall").GetComponent<Obstacle>();
        Assert.Equal(2, wall.LV_int);
        // At level 2 the wall's maximum HP is 100 × 1.4 = 140.
        Assert.Equal(100f * 1.4f, wall.HP_Max, 3);
        // A friendly melee minion starts 1.5 units left of the wall and runs toward it for 1.5 s.
        // It is destroyed before the enemy is placed.
        Minions minion = StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.Melee), wall.transform.position.x - 1.5f);
        (minion.HP_Max, minion.MOVE_f) = (100f, 2f);
        s.Run(1.5f);                                           // walks into the player's own wall
        Object.Destroy(minion.gameObject);
        // The enemy starts 1.5 units right of the wall with 100 attack, so its blows are what
        // bring the wall down.
        Enemy enemy = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.Melee), wall.transform.position.x + 1.5f);
        (enemy.HP_Max, enemy.HP_f, enemy.MOVE_f, enemy.ATK_f) = (1000f, 1000f, 2f, 100f);
        // Vector3 is a struct, so stood keeps the standing position even as the wall later falls.
        Vector3 stood = wall.transform.position;
        Assert.True(s.Until(() => wall.GetComponent<Rigidbody2D>().gravityScale == 10f, 5f));   // its blows bring the wall down
        // Unity's overloaded == treats a destroyed wall as null, so either destruction or a drop
        // of more than 3 units ends the wait.
        Assert.True(s.Until(() => wall == null || wall.transform.position.y < stood.y - 3f, 2f));   // the broken wall drops out of reach
        Assert.True(s.Until(() => enemy.Target_Attack == s.Player.gameObject, 5f));              // and the enemy walks on to the player behind it
        // The enemy ends more than half a unit left of where the wall stood, so it has passed the
        // wall's spot.
        Assert.True(enemy.transform.position.x < stood.x - 0.5f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SwirlCutsTheEnemyEveryQuarterSecondItStaysIn()
    {
        var s = Stage(Skill.RangedSwirl, level: 2);
        s.Enemy.transform.position = new Vector3(3f, 0f, 0f);
        Charge(s, "X", 10);                                  // speed 2: about a second inside the enemy
        s.Run(2.2f);
        // One cut is 20 attack × 1.4 at level 2, which is 28.
        float cut = 20f * 1.4f;
        Assert.True(s.Enemy.HP_f < 1000f);
        // The damage must come in whole cuts. Four cuts, for example, remove 112 HP and make the
        // combo text read "4 Hit!".
        Assert.Equal(0f, (1000f - s.Enemy.HP_f) % cut, 3);
        Assert.Equal((int)((1000f - s.Enemy.HP_f) / cut) + " Hit!", s.UI.Combo_Text.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SwirlCutsTwoEnemiesStandingTogetherAlike()
    {
        var s = Stage(Skill.RangedSwirl, level: 2);
        s.Enemy.transform.position = new Vector3(3f, 0f, 0f);
        Enemy other = null;
        // Both enemies stand at x 3, so the swirl passes through them together.
        Engine.Build(() => other = s.CreateEnemy(new Vector3(3f, 0f, 0f)));
        Charge(s, "X", 10);
        s.Run(2.2f);
        Assert.True(s.Enemy.HP_f < 1000f);
        Assert.Equal(s.Enemy.HP_f, other.HP_f, 3);               // each on its own quarter-second clock
    }

    [Fact]
    public void CatapultRockHitsTheEnemyFromTheFront()
    {
        var s = Stage(Skill.RangedCatapult);
        // The card buff of 10 adds 10 × 1.2 = 12 to the 20 attack, so one hit is 32 and leaves 968
        // HP. Backstab is set to 2, yet the expected figure contains no backstab factor.
        s.GM.Buff_A_ATK = 10f;
        s.GM.Backstab = 2f;
        s.Enemy.transform.position = new Vector3(6.5f, 0f, 0f);
        Charge(s, "X", 40);
        s.Run(1.6f);
        Assert.Null(Spawned("Rock"));
        Assert.Equal(1000f - (20f + 10f * 1.2f), s.Enemy.HP_f, 3);   // the enemy faces the player: no backstab
        Assert.NotNull(Spawned("Explosion"));
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData("Rock", 1f, 1f)]                      // half a unit to the enemy x force 100, over one 0.02 s step
    [InlineData("Rock", 0f, 0f)]                      // a body off gravity 1 takes no push
    [InlineData("Fireball", 1f, 1f)]
    [InlineData("Fireball", 0f, 0f)]
    public void ThrownShotsPushOnlyGravityOneEnemies_Once(string prefab, float gravity, float vx)
    {
        var s = Stage(Skill.None);
        s.Enemy.R2D.gravityScale = gravity;
        // The shot is placed 0.5 units left of the enemy rather than thrown by a skill. Its attack
        // of 10 and force of 100 are set by hand.
        GameObject shot = StageFight.Spawn<Transform>(prefab == "Rock" ? s.RockPrefab : s.FireballPrefab, s.Enemy.transform.position.x - 0.5f).gameObject;
        if (prefab == "Rock") (shot.GetComponent<Catapult_Rock>().ATK_f, shot.GetComponent<Catapult_Rock>().ATK_Force_f) = (10f, 100f);
        else (shot.GetComponent<Shot_Object>().ATK_f, shot.GetComponent<Shot_Object>().ATK_Force_f) = (10f, 100f);
        // 990 HP after two frames means one 10-point hit, not two. The x velocity then shows
        // whether the push applied for the enemy's gravity scale.
        s.Frame(2);
        Assert.Equal(990f, s.Enemy.HP_f, 3);
        Assert.Equal(vx, s.Enemy.R2D.velocity.x, 3);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ClawSwingsAThreeHitComboAndItsHitboxCuts()
    {
        var s = Stage(Skill.MeleeClaw);
        Animator claw = s.Skills[2].GetComponent<Animator>();
        s.Enemy.transform.position = new Vector3(2f, 0f, 0f);
        // hits records the animator's Hit value after each of four taps.
        var hits = new int[4];
        for (int i = 0; i < 4; i++)
        {
            Input.TapButton("Mouse_L");
            s.Frame();
            hits[i] = claw.GetInteger("Hit");
            s.Skills[2].GetComponent<Collider2D>().enabled = true;   // the swing's frames turn the hitbox on
            s.Frame(3);
        }
        Assert.Equal(new[] { 2, 3, 1, 2 }, hits);                // the first cut starts the combo that keeps the count
        // Four taps at 10 MP each take MP from 100 to 60.
        Assert.Equal(60f, s.GM.Player_P.player_MpNow, 3);
        // Only one cut of 20 × 1.2 = 24 lands over the four swings, matching the single "1 Hit!".
        Assert.Equal(1000f - 20f * 1.2f, s.Enemy.HP_f, 3);
        Assert.Equal("1 Hit!", s.UI.Combo_Text.text);
        s.Run(1.5f);
        Assert.Equal(0, claw.GetInteger("Hit"));                  // the combo ran out
        Assert.Equal("", s.UI.Combo_Text.text);
    }

    [Fact]
    public void HealRestoresHpASecondAfterTheCast()
    {
        var s = Stage(Skill.None, Skill.MeleeHeal);
        s.GM.Player_P.player_HpNow = 50f;
        Input.TapButton("Y");
        s.Frame();
        Assert.Equal(90f, s.GM.Player_P.player_MpNow, 3);
        Assert.True(s.Skills[6].GetComponent<Animator>().GetBool("heal"));
        // At 0.9 s after the cast HP is still 50. By 1.1 s it has risen by 10 × 1.2 = 12, which
        // the floating heal text shows as +12.
        s.Run(0.9f);
        Assert.Equal(50f, s.GM.Player_P.player_HpNow, 3);
        s.Run(0.2f);
        Assert.Equal(50f + 10f * 1.2f, s.GM.Player_P.player_HpNow, 3);
        Assert.Equal("+12", s.PlayerHeal.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void BatSplitShedsAilmentsAndHidesThePlayerForItsTime()
    {
        var s = Stage(Skill.SpecialBatSplit);
        // Setting Fire_LV and Freez_Time, then running a frame, gives the player burning and
        // freezing before the cast.
        s.GM.Fire_LV = 1;
        s.GM.Freez_Time = 5f;
        s.Frame();
        Input.TapButton("X");
        s.Frame(2);
        Assert.False(s.GM.Burning || s.GM.Freezing);
        Assert.False(s.Player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(0.5f, s.PlayerBody.gravityScale);
        Assert.True(s.PlayerAnim.GetBool("BatSplit"));
        s.Run(1.8f);                                             // level 1: 1.5 s, then 0.2 s
        Assert.True(s.Player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(1f, s.PlayerBody.gravityScale);
        Assert.False(s.PlayerAnim.GetBool("BatSplit"));
    }

    [Fact]
    public void SevenSinsShowsTheNextSinEachPress_AndItsZoneHurts()
    {
        var s = Stage(Skill.Ranged7DeadlySins);
        var sins = s.Skills[10].GetComponent<Ranged7DeadlySins>();
        s.Enemy.transform.position = new Vector3(2f, 0f, 0f);
        Input.TapButton("X");
        s.Frame();
        Assert.True(sins.SinObject[0].activeSelf);
        Assert.Equal(1, sins.combo_count_now);
        s.Run(0.6f);
        // Worked through for the first press: combo count 1 plus level 1 plus 1 makes 3 damage,
        // leaving 997 HP.
        Assert.Equal(1000f - (1 + 1 + 1), s.Enemy.HP_f, 3);       // 1 + combo count + level
        for (int i = 1; i < 7; i++)
        {
            Input.TapButton("X");
            s.Run(0.52f);
        }
        Assert.True(sins.SinObject[6].activeSelf);
        Assert.Equal(0, sins.combo_count_now);                    // the seventh press starts over
        Assert.Equal(90f, s.GM.Player_P.player_MpNow, 3);         // presses inside the combo are free
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SevenSinsZoneHurtsEachEnemyOfACrowdEveryHalfSecond()
    {
        var s = Stage(Skill.Ranged7DeadlySins);
        s.Enemy.transform.position = new Vector3(2f, 0f, 0f);
        // crowd[0] is the scene's own enemy. The other three are created at the same point.
        var crowd = new[] { s.Enemy, null, null, null };
        Engine.Build(() => { for (int i = 1; i < 4; i++) crowd[i] = s.CreateEnemy(new Vector3(2f, 0f, 0f)); });
        Input.TapButton("X");
        s.Frame();
        s.Run(1.1f);                                             // the zone also lies on the ground
        // Each enemy loses 2 × 3 = 6 HP in 1.1 s.
        Assert.All(crowd, e => Assert.Equal(1000f - 2 * 3f, e.HP_f, 3));   // twice each, 1 + combo count + level
    }

    [Fact]
    public void WindBladeSwingsOnReleaseAndItsHitboxCuts()
    {
        var s = Stage(Skill.MeleeWindBlade);
        Charge(s, "X", 10);
        Assert.Equal(90f, s.GM.Player_P.player_MpNow, 3);
        Assert.True(s.Skills[9].GetComponent<Animator>().GetBool("fight"));
        s.Enemy.transform.position = new Vector3(2f, 0f, 0f);
        // The blade's hitbox on the first child is switched on directly, as in the claw test. The
        // next frame's contact does 20 × 1.2 = 24 damage.
        s.Skills[9].transform.GetChild(0).GetComponent<Collider2D>().enabled = true;
        s.Frame();
        Assert.Equal(1000f - 20f * 1.2f, s.Enemy.HP_f, 3);
        Assert.Equal("1 Hit!", s.UI.Combo_Text.text);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>Holds up and taps the button, as a head skill is cast.</summary>
    static void Cast(StageScene s, string button = "X")
    {
        // The Vertical axis at 1 is the up input. It is set before the tap, so both are read in
        // the same frame.
        Input.SetAxis("Vertical", 1f);
        Input.TapButton(button);
        s.Frame();
    }

    [Fact]
    public void Job13_UpAndAttackDropsTheMeteorThatCrushesTheEnemy()
    {
        var s = Stage(Skill.None, head: Skill.AoeMeteor);
        Cast(s);
        Assert.Equal(70f, s.GM.Player_P.player_MpNow, 3);                 // 30% of max MP
        GameObject meteor = Spawned("AOE_Meteor");
        Assert.Equal(new Vector3(1f, 20f, 0f), meteor.transform.position);  // 20 above the attack point
        Assert.Equal(5f, s.Follow.shakeDuration, 1);
        Assert.Equal(1, s.GM.Aoe_Skill_4);
        // The hit is delivered by sending OnParticleCollision with the MeteorShower child, which
        // is the callback Unity calls for a particle hit.
        s.Enemy.SendMessage("OnParticleCollision", meteor.transform.Find("MeteorShower").gameObject);
        // At level 1: 20 × 0.5 + 120 = 130, leaving 870 HP.
        Assert.Equal(1000f - (20f * 0.5f + 120f), s.Enemy.HP_f, 3);     // attack x level / 2 + 120
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(400f, 0f, 120f, 0f)]              // 30% of max
    [InlineData(600f, 0f, 300f, 0f)]              // from 500 max MP on, a flat 300
    [InlineData(600f, 0.5f, 300f, 150f)]          // the spent MP partly back as HP
    public void HeadSkillsCostThirtyPercent_OrAFlat300(float mpMax, float refund, float cost, float hp)
    {
        var s = Stage(Skill.None, head: Skill.AoeBlackHolyLight);
        // Worked through: 30% of 400 is 120, a 600 maximum costs the flat 300, and a refund of 0.5
        // of 300 gives back 150 HP.
        s.GM.Player_P.player_MpMax = s.GM.Player_P.player_MpNow = mpMax;
        // A maximum HP of 1000 leaves room to add the 150 refund to the 10 HP.
        s.GM.Player_P.player_HpMax = 1000f;
        s.GM.Player_P.player_HpNow = 10f;
        s.GM.minusMP_plusHP = refund;
        Cast(s, "Mouse_R");
        Assert.Equal(mpMax - cost, s.GM.Player_P.player_MpNow, 3);
        Assert.Equal(10f + hp, s.GM.Player_P.player_HpNow, 3);
        Assert.Equal(1, s.GM.Aoe_Skill_3);
    }

    [Theory]
    [InlineData(Skill.AoeBlackHolyLight)]
    [InlineData(Skill.AoeMeteor)]
    [InlineData(Skill.AoeEyeLaser)]
    public void HeadSkillCastsOnAFrameThatRunsNoFixedStep(Skill head)
    {
        var s = Stage(Skill.None, head: head);
        Input.SetAxis("Vertical", 1f);
        Input.TapButton("X");
        Engine.Frame(0.01f);                                            // shorter than the fixed step: none runs
        // MP already reads 70 after that one short frame, with no normal frame after it.
        Assert.Equal(70f, s.GM.Player_P.player_MpNow, 3);
    }

    [Theory]
    [InlineData(Skill.AoePoisonGas, 10)]
    [InlineData(Skill.AoeEyeLaser, 10)]
    [InlineData(Skill.AoeBlackHolyLight, 10)]
    [InlineData(Skill.AoeMeteor, 10)]
    [InlineData(Skill.AoeBlackHole, 2)]
    public void AHeadSkillLeftOnUnderAnotherSlotCCardShowsItsCooldown(Skill head, int card)
    {
        // another card in slot C below the stronghold level of its own head skill: PlayerBuff leaves the earlier one on
        var s = StageFight.Build(true);
        s.Equip(Skill.None, head: head);
        // Every row sets card 10 in slot C, except Black Hole, which is given card 2.
        s.GM.Buff_C_NO = card;
        s.Frame();
        Assert.Equal(0.5f, s.UI.buff_C.color.a);                        // grey: cooling down from 0
        // The 5.1 s covers the cooldown that started from zero.
        s.Run(5.1f);
        Assert.Equal(1f, s.UI.buff_C.color.a);                          // orange: ready
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BlackHolyLightHealsTheMinionsInItsArea()
    {
        var s = Stage(Skill.None, head: Skill.AoeBlackHolyLight);
        Minions minion = null;
        // A minion that doesn't attack, at x 2, lies inside the heal's area.
        Engine.Build(() => minion = Object.Instantiate(s.MinionPrefab(1, Minions.Attack_Status.None), new Vector3(2f, 0f, 0f), Quaternion.identity).GetComponent<Minions>());
        // HP_Max is set and a frame runs before HP drops to 50, which leaves room for the 10 heal.
        minion.HP_Max = 100f;
        s.Frame();
        minion.HP_f = 50f;
        s.Frame();
        Cast(s);
        Assert.NotNull(Spawned("AOE_Heal"));
        s.Run(1.1f);
        Assert.Equal(60f, minion.HP_f, 3);                             // player_Heal 10
        s.Run(2f);
        Assert.Null(Spawned("AOE_Heal"));                              // gone after 3 s
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PoisonGasThrowsABallThatPoisonsThenBurstsIntoACloud()
    {
        var s = Stage(Skill.None, head: Skill.AoePoisonGas);
        s.Enemy.transform.position = new Vector3(6.5f, 0f, 0f);
        Input.SetAxis("Vertical", 1f);
        // Up is held through the charge, which makes this the head skill's charged cast rather
        // than a hand skill's.
        Charge(s, "X", 40);
        Assert.Equal(80f, s.GM.Player_P.player_MpNow, 3);               // 20% of max
        s.Frame(17);                                             // thrown 0.3 s after the release
        Assert.Equal(5f, Spawned("PoisonGasBall").GetComponent<Rigidbody2D>().velocity.x, 1);
        s.Run(1.2f);
        // Worked through: 1000 − 20 − 20 = 960 HP.
        Assert.Equal(1000f - 20f - 1000f * 0.02f, s.Enemy.HP_f, 3);    // the ball's attack, then a poison tick
        Assert.True(s.Enemy.Poisoning);
        s.Run(1.8f);
        GameObject cloud = Spawned("Particle_PoisonGas");
        Assert.Equal(1, s.GM.Aoe_Skill_1);
        Enemy other = null;
        // The second enemy at x −5 is created after the cloud exists. It takes poison level 1 from
        // a direct particle message.
        Engine.Build(() => other = s.CreateEnemy(new Vector3(-5f, 0f, 0f)));
        other.SendMessage("OnParticleCollision", cloud);
        Assert.Equal(1, other.Poison_LV);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EyeLaserFiresABeamAndCoolsDownFourSeconds()
    {
        var s = Stage(Skill.None, head: Skill.AoeEyeLaser);
        Cast(s, "Y");
        Assert.Equal(70f, s.GM.Player_P.player_MpNow, 3);
        Assert.Equal(20f, Spawned("EyeLaser").GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(s.Skills[14].GetComponent<Animator>().GetBool("Shoot"));
        Assert.Equal(1, s.GM.Aoe_Skill_2);
        // 3.5 s after the cast a press costs nothing. At 4.1 s the next press costs 30, taking MP
        // from 70 to 40.
        s.Run(3.5f);
        Cast(s, "Y");
        Assert.Equal(70f, s.GM.Player_P.player_MpNow, 3);
        s.Run(0.6f);
        Cast(s, "Y");
        Assert.Equal(40f, s.GM.Player_P.player_MpNow, 3);
    }

    [Fact]
    public void BlackHoleHurtsAndPullsTheEnemiesAroundThenLetsGo()
    {
        var s = Stage(Skill.None, head: Skill.AoeBlackHole);
        Cast(s);
        s.Frame();                                                       // the hole pulls from its Start
        Assert.Equal(70f, s.GM.Player_P.player_MpNow, 3);
        Assert.Equal(3.5f, s.Follow.shakeDuration, 1);
        // The pull's first hit is 20 × 1.2 = 24.
        Assert.Equal(1000f - 20f * 1.2f, s.Enemy.HP_f, 3);
        // The bleed level works out as (1 + 1) × 20 = 40.
        Assert.Equal(40, s.Enemy.Bleeding_LV);                         // (level + 1) x attack
        Assert.Equal(0f, s.Enemy.R2D.gravityScale);
        Assert.True(s.Enemy.GetComponent<ChangeGravityPoint>().enabled);
        float x = s.Enemy.transform.position.x;
        s.Run(1f);
        Assert.True(s.Enemy.transform.position.x < x);                 // drawn toward the hole
        // By 3.05 s the pull has ended: ChangeGravityPoint is off and gravity is back to 1.
        s.Run(2.05f);
        Assert.False(s.Enemy.GetComponent<ChangeGravityPoint>().enabled);
        Assert.Equal(1f, s.Enemy.R2D.gravityScale);
        s.Run(0.6f);
        Assert.True(s.Enemy.Bleeding);                                  // the bleed it was given starts once let go
        // From the 976 left after the first hit, the bleed takes its 40, leaving 936.
        Assert.Equal(976f - 40f, s.Enemy.HP_f, 3);
        Assert.Null(Spawned("BlackHole"));
    }
}
