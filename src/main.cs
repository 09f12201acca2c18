/*
 * Spawns number copies of a template cube at random spots on the ground plane, then saves or loads
 * their layout as JSON. Pressing S collects the position and rotation of each cube spawned in
 * Start into a slot and overwrites JSON.txt under the persistent data path. Pressing L reads that
 * file and spawns extra cubes at the saved poses, leaving the existing ones in place.
 */
using System.Collections.Generic;
using UnityEngine;


using System;
using System.IO;

public class main : MonoBehaviour
{
    public GameObject cube;
    public GameObject[] cubeList;
    public int number;

    // Start is called before the first frame update
    void Start()
    {
        cubeList = new GameObject[number];
        for (int i = 0; i < number; i++)
        {
            cubeList[i] = Instantiate(cube);
            cubeList[i].SetActive(true);
            Vector3 pos;
            // The integer overload of Random.Range excludes its maximum, so x and z take whole
            // values from -10 to 9.
            pos.x = UnityEngine.Random.Range(-10, 10);
            pos.y = 0;
            pos.z = UnityEngine.Random.Range(-10, 10);
            cubeList[i].transform.position = pos;
            cubeList[i].transform.Rotate(0, UnityEngine.Random.Range(0f, 360f), 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            slot jsonclass = new slot();
            string json;
            for (int i = 0; i < number; i++)
            {
                jsonclass.position.Add(cubeList[i].transform.position);
                jsonclass.rotate.Add(cubeList[i].transform.rotation);
            }
            json = JsonUtility.ToJson(jsonclass);
            print(Path.Combine(Application.persistentDataPath, "JSON.txt"));
            StreamWriter file = new StreamWriter(Path.Combine(Application.persistentDataPath, "JSON.txt"));
            file.Write(json);
            file.Close();
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            // Before any save exists, StreamReader throws FileNotFoundException.
            StreamReader reader = new StreamReader(Path.Combine(Application.persistentDataPath, "JSON.txt"));
            string ld = reader.ReadToEnd();
            reader.Close();
            slot sd = new slot();
            sd = JsonUtility.FromJson<slot>(ld);
            // The count comes from rotate while position is indexed in step, since both lists are
            // filled pair by pair.
            for (int i = 0; i < sd.rotate.Count; i++)
            {
                GameObject temp;
                temp = Instantiate(cube);
                temp.SetActive(true);
                temp.transform.position = sd.position[i];
                temp.transform.rotation = sd.rotate[i];
            }
        }
    }
}

/// <summary>
/// Serialized by JsonUtility as two parallel lists, where index i of each list describes the same
/// cube.
/// </summary>
public class slot
{
    public List<Vector3> position = new List<Vector3>();
    public List<Quaternion> rotate = new List<Quaternion>();
}
