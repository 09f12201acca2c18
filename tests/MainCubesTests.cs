using System.IO;
using UnityEngine;
using Xunit;

// Job 28: the cube save/load demo (main.cs).
public class MainCubesTests
{
    [Fact]
    public void StartSpawnsCubes_S_SavesThem_L_LoadsThemBack()
    {
        Engine.Reset();
        // A fresh temp directory keeps JSON.txt from meeting files left by other tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        main demo = null;
        Engine.Build(() =>
        {
            var cube = new GameObject("Cube");
            // The template stays inactive; the spawned cubes must be active.
            cube.SetActive(false);
            demo = new GameObject("Main").AddComponent<main>();
            demo.cube = cube;
            demo.number = 3;
        });
        Engine.Frame();
        Assert.Equal(3, demo.cubeList.Length);
        Assert.All(demo.cubeList, c => Assert.True(c.activeSelf));

        Input.TapKey(KeyCode.S);
        Engine.Frame();
        string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "JSON.txt"));
        var saved = JsonUtility.FromJson<slot>(json);
        Assert.Equal(3, saved.position.Count);
        Assert.Equal(demo.cubeList[1].transform.position, saved.position[1]);
        Assert.Equal(demo.cubeList[2].transform.rotation.eulerAngles.y, saved.rotate[2].eulerAngles.y, 3);

        Input.TapKey(KeyCode.L);
        Engine.Frame();
        var clones = GameObject.FindObjectsOfType<GameObject>();
        // Loading adds three clones beside the three spawned at start, for six in all.
        Assert.Equal(6, System.Array.FindAll(clones, g => g.name == "Cube(Clone)").Length);
        Assert.Empty(Engine.Exceptions);
    }
}
