using UnityEngine;

public class LayBombs : MonoBehaviour
{
    /// <summary>
    /// Hidden from the Inspector, so it is set only from code.
    /// </summary>
    [HideInInspector] public bool bombLaid = false;

    public AudioClip bombsAway;
    public GameObject bomb;

    /// <summary>
    /// Empty hooks; Unity still calls them, Awake once and Update every frame.
    /// </summary>
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
