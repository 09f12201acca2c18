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
        s.RedStage(2);
        StageFight.Boundary(-30f, 30f, -5f, 12f);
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

        Assert.True(s.Until(() => s.GM.Stage_Kill == 2, 9f));
        Assert.Equal((0, 2, 20f), (s.GM.enemies_in_stage, s.GM.Total_KillsEnemy_i, s.GM.Player_P.player_EXP));
        Assert.Equal(UIManager.G_Status.Playing, s.UI.Game_Status);    // not before ten seconds of stage time

        Assert.True(s.Until(() => s.UI.Game_Status == UIManager.G_Status.Win, 10f));
        Assert.Equal(10, s.UI.Stage_time_i);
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
}
