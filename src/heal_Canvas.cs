/*
 * Spawns floating "+value" texts as children and turns the canvas toward the main camera every
 * frame. Each HUD method sets HPorMP to 0, 1 or 2, and heal_Text uses that value to choose
 * colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class heal_Canvas : MonoBehaviour
{
    public GameObject HudText;

    void Update()
    {
        Rotation();
    }


    public void HUD_heal(float getheal)
    {
        GameObject T = Instantiate(HudText, transform);
        T.GetComponent<heal_Text>().HPorMP = 0;
        // The "0" format rounds to a whole number, so 12.6 shows as "+13".
        T.GetComponent<Text>().text = "+" + getheal.ToString("0"); ;
        // Enables the first child's renderer, so the prefab needs at least one child.
        T.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
    }

    public void HUD_mana(float getmana)
    {
        GameObject T = Instantiate(HudText, transform);
        T.GetComponent<heal_Text>().HPorMP = 1;
        T.GetComponent<Text>().text = "+" + getmana.ToString("0");
        T.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
    }

    public void HUD_HealMana(float getHealMana)
    {
        GameObject T = Instantiate(HudText, transform);
        T.GetComponent<heal_Text>().HPorMP = 2;
        T.GetComponent<Text>().text = "+" + getHealMana.ToString("0");
        T.transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
    }

    private void Rotation()
    {
        transform.LookAt(Camera.main.transform);
    }
}
