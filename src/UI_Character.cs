/*
 * Shows one character object from an inspector list, chosen by an enum whose integer value is used
 * as the array index. The list's order must match the enum, with the None object at index 0. The
 * list needs at least as many entries as the highest value used.
 */
using UnityEngine;

public class UI_Character : MonoBehaviour
{
    public enum Character_NO
    {
        None,
        SyouMei,
        MaOu,
        NPC_Soldier,
        NPC_Penguin,
        P01_Red,
        P02_Orange,
        P03_Yellow,
        P04_Green,
        P05_Blue,
        P06_Indigo,
        P07_Violet
    }

    public Character_NO Character_is;

    public GameObject[] Character_List;

    void Start()
    {
        // If Character_is is None, this activates index 0, and the next line deactivates it again.
        Character_List[(int)Character_is].SetActive(true);
        Character_List[0].SetActive(false);
    }

    public void Show_Character()
    {
        Character_List[(int)Character_is].SetActive(true);
    }

    public void Closed_Character()
    {
        Character_List[(int)Character_is].SetActive(false);
    }

    /// <summary>
    /// Hides every entry first, so after a change to Character_is only the new selection stays
    /// visible.
    /// </summary>
    public void Closed_AllCharacter_Show_NewCharacter()
    {
        for (int i = 0; i < Character_List.Length; i++)
        {
            Character_List[i].SetActive(false);
        }

        Character_List[(int)Character_is].SetActive(true);
    }
}
