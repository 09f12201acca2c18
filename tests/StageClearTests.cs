/*
 * Runs stage scenes to check kills, the stage win and its rewards, and how units that leave the
 * stage are counted. In the first test a wave spawner sends weak enemies at a strong guard minion
 * until the kill target is met and ten seconds have passed. It then checks the win flags, the save
 * file, that PlayerDataLoad restores them, and the result screen shown five seconds later. The
 * other tests drop single units out of a boundary or into a RecyclePool and check the counters for
 * each kind. The last one loads a stage through FlowScene to see that the player falling out
 * reloads it with its counts cleared.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 17 (kills, stage clear and rewards), on the stage scene.
public class StageClearTests
{
    [Fact]
    public void Job17_FallenEnemiesReachTheGoal_TheStageIsWonUnlockingTheNextGrantingItsCardAndSaved()
    {
        var s = StageFight.Build();
        // After the frame below, Stage_Target reads 2 and stage 2's marker is still off.
        s.RedStage(2);
        StageScene.Boundary(-30f, 30f, -5f, 12f);
        GameObject weak = s.EnemyPrefab(1, Enemy.Attack_Status.Melee);
        (weak.GetComponent<Enemy>().HP_f, weak.GetComponent<Enemy>().MOVE_f) = (10f, 3f);
        s.WaveSpawner(16f, w =>
        {
            w.spawnDelay = 0.5f;
            (w.EnemiesTypeNo1, w.IntervalTime_1, w.TotalPopTime_1) = (Spawner_E.Enemies_Type.E01_公雞, 1f, 2f);
            w.IntervalTime_2 = w.IntervalTime_3 = w.IntervalTime_4 = w.IntervalTime_5 = w.IntervalTime_6 = 1f;
        }, weak);
        s.GM.enemy_total = 10;
        Minions guard = StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.Melee), 10f);
        (guard.HP_Max, guard.ATK_f) = (500f, 50f);
        s.Frame();
        Assert.Equal(2, s.GM.Stage_Target);
        Assert.False(s.UI.Red_Scene[2].activeSelf);

        // Within 9 s the guard has killed two, which leaves none in the stage and the player with
        // 20 EXP.
        Assert.True(s.Until(() => s.GM.Stage_Kill == 2, 9f));
        Assert.Equal((0, 2, 20f), (s.GM.enemies_in_stage, s.GM.Total_KillsEnemy_i, s.GM.Player_P.player_EXP));
        Assert.Equal(UIManager.G_Status.Playing, s.UI.Game_Status);    // not before ten seconds of stage time

        Assert.True(s.Until(() => s.UI.Game_Status == UIManager.G_Status.Win, 10f));
        Assert.Equal(10, s.UI.Stage_time_i);
        // Winning marks stage 1 cleared, grants card 2, raises Red_max to 2 and shows stage 2's
        // marker and UI object 12.
        Assert.True(s.GM.Red_Clear[1] && s.GM.TopCard[2] && s.GM.UI_Particle_Shot);
        Assert.Equal(2, s.GM.Red_max);
        Assert.True(s.UI.Red_Scene[2].activeSelf && s.UI.UiObject[12].activeSelf);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "player_data.txt")));
        (s.GM.Red_Clear[1], s.GM.TopCard[2], s.GM.Red_max) = (false, false, 0);
        s.GM.PlayerDataLoad();
        Assert.True(s.GM.Red_Clear[1] && s.GM.TopCard[2] && s.GM.Red_max == 2);

        s.Run(5.1f);                          // the result shows after five real seconds; the stage counts reset
        Assert.True(s.UI.UiObject[12].transform.GetChild(1).gameObject.activeSelf && s.UI.GamePaused);
        Assert.Equal((0, 0), (s.GM.Stage_Kill, s.GM.minions_in_stage));
        Assert.Empty(Engine.Exceptions);
    }

    // What falls out of the level boundary is counted once, by kind, and removed.
    [Theory]
    [InlineData("enemy", 1, 0, -1, 0)]
    [InlineData("boss", 0, 1, 0, 0)]
    [InlineData("minion", 0, 0, 0, -1)]
    public void WhatFallsOutOfTheBoundaryIsCountedOnceByKind(string kind, int kills, int bossKills, int enemies, int minions)
    {
        var s = StageFight.Build();
        StageScene.Boundary(-30f, 30f, -5f, 12f);
        (s.GM.enemies_in_stage, s.GM.minions_in_stage) = (5, 5);
        // Boss rows use enemy prefab 101 and the other enemy rows use 1. Neither kind attacks.
        Component unit = kind == "minion"
            ? StageFight.Spawn<Minions>(s.MinionPrefab(1, Minions.Attack_Status.None), 10f)
            : StageFight.Spawn<Enemy>(s.EnemyPrefab(kind == "boss" ? 101 : 1, Enemy.Attack_Status.None), 10f);
        s.Frame();
        // HP at 0 makes the unit fall. The wait ends once it is destroyed, and the extra 0.5 s
        // gives a second count the chance to show.
        if (unit is Enemy e) e.HP_f = 0f; else ((Minions)unit).HP_f = 0f;
        Assert.True(s.Until(() => unit == null, 3f));
        s.Run(0.5f);
        // An enemy adds one kill and lowers enemies_in_stage. A boss adds only a boss kill. A
        // minion only lowers minions_in_stage.
        Assert.Equal((kills, bossKills, 5 + enemies, 5 + minions), (s.GM.Stage_Kill, s.GM.Stage_Kill_boss, s.GM.enemies_in_stage, s.GM.minions_in_stage));
        Assert.Equal(kind == "minion" ? 0 : 1, s.GM.Total_KillsEnemy_i);
        Assert.Empty(Engine.Exceptions);
    }

    // RecyclePool counts an enemy entering its zone once and removes it; its leaving the zone as it goes counts nothing.
    [Fact]
    public void RecyclePool_CountsTheEnemyOnceAndRemovesIt()
    {
        var s = StageFight.Build();
        s.GM.enemies_in_stage = 5;
        GameObject pool = new GameObject("RecyclePool");
        pool.transform.position = new Vector3(20f, 0f, 0f);
        // A 2-unit trigger at x 20, with the enemy spawned at its centre.
        StageScene.Trigger(pool, 2f);
        pool.AddComponent<RecyclePool>();
        Enemy enemy = StageFight.Spawn<Enemy>(s.EnemyPrefab(1, Enemy.Attack_Status.None), 20f);
        Assert.True(s.Until(() => enemy == null, 1f));
        s.Frame();
        // One kill, enemies 5 → 4, and a total of one.
        Assert.Equal((1, 4, 1), (s.GM.Stage_Kill, s.GM.enemies_in_stage, s.GM.Total_KillsEnemy_i));
        Assert.Empty(Engine.Exceptions);
    }

    // The player falling out of the boundary stops the camera following, and two seconds later the stage scene is
    // loaded afresh with the stage's counts cleared.
    [Fact]
    public void ThePlayerFallingOutReloadsTheStageWithItsCountsCleared()
    {
        // World 1 is unlocked before stage 1-1 is entered.
        FlowScene.ReadySpace(gm => gm.World_Country[1] = true);
        FlowScene.EnterStage(1, 1);
        string stage = FlowScene.Active;
        // Both objects come from the first load, so each reads null once the scene reloads. The
        // wait for the spawner relies on that.
        GameObject spawner = GameObject.Find("spawner_E"), player = GameObject.FindWithTag("Player");
        (FlowScene.GM.enemies_in_stage, FlowScene.GM.minions_in_stage) = (3, 2);
        player.transform.position = new Vector3(0f, -8f, 0f);   // below the stage's boundary

        Assert.True(FlowScene.RunUntil(() => player == null, 3f));
        Assert.False(GameObject.FindWithTag("MainCamera").GetComponent<CameraFollow>().enabled);
        Assert.True(FlowScene.RunUntil(() => spawner == null, 3f));
        Assert.Equal(stage, FlowScene.Active);
        Assert.NotNull(GameObject.Find("spawner_E"));
        Assert.True(GameObject.FindWithTag("MainCamera").GetComponent<CameraFollow>().enabled);
        // The 3 enemies and 2 minions set before the fall are reset to 0 after the reload.
        Assert.Equal((0, 0), (FlowScene.GM.enemies_in_stage, FlowScene.GM.minions_in_stage));
        Assert.Empty(Engine.Exceptions);
    }
}
