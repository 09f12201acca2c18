/*
 * Keeps a list of integers that UI buttons add to, clear, sort, reverse and trim, and redraws the
 * list into a Text every frame, one value per line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
public class ListDemo : MonoBehaviour
{
    public List<int> myList = new List<int>();
    public Text t;


    void Start()
    {
        float a=25.5f;
      
        Mathf.RoundToInt(a);
        
        // Mathf.RoundToInt rounds a half to the even neighbour, so 25.5 gives 26 and the log shows
        // ===26.
        int b = Mathf.RoundToInt(a);

        print("==="+b);
    }

    public void Update()
    {
        // The text is rebuilt from scratch each frame, so any list change shows on the next frame
        // with no extra call.
        t.text = "";

        foreach (int i in myList)
        {
            t.text += i + "\n";
        }
    }



    public void Add()
    {
        // The int overload of Range excludes its maximum, so the values run from 0 to 99.
        int rand = UnityEngine.Random.Range(0, 100);

        myList.Add(rand);

        print("增加" + myList.Count);
    }
    public void Clear()
    {
        myList.Clear();
        print("清除" + myList.Count);
    }

    public void Sort()
    {
        myList.Sort();
        print("排序");
    }

    public void Reverse()
    {
        myList.Reverse();
    }

    public void RemoveAt()
    {
        // An empty list is left as it is.
        if (myList.Count > 0)
        {
            myList.RemoveAt(0);
        }
    }

    public void RemoveLast()
    {
        if (myList.Count > 0)
        {
            myList.RemoveAt(myList.Count - 1);
        }
    }
}
