/*
 * Spawns floating "-value" texts as children, one method per colour, and turns the canvas toward
 * the main camera every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class hurt_Canvas : MonoBehaviour
{
    public GameObject hudText;

    void Update()
    {
        Rotation();
    }


    public void HUD_damage(float damage)
    {
        GameObject T = Instantiate(hudText, transform);
        // Only this method sets Text_Size; the other methods leave the prefab's value unchanged.
        T.GetComponent<hurt_Text>().Text_Size = true;
        // The "0" format rounds, so 12.6 shows as "-13".
        T.GetComponent<Text>().text = "-" + damage.ToString("0"); ;
        T.GetComponent<Text>().color = new Color(0f, 0f, 0f, 1f);
    }

    public void HUD_Burning(float damage)
    {
        GameObject T = Instantiate(hudText, transform);
        T.GetComponent<Text>().text = "-" + damage.ToString("0"); ;
        T.GetComponent<Text>().color = new Color(1f, 0.8f, 0f, 1f);
    }

    public void HUD_Poisoning(float damage)
    {
        GameObject T = Instantiate(hudText, transform);
        T.GetComponent<Text>().text = "-" + damage.ToString("0"); ;
        T.GetComponent<Text>().color = new Color(0f, 0.5f, 0f, 1f);
    }
    public void HUD_Bleeding(float damage)
    {
        GameObject T = Instantiate(hudText, transform);
        T.GetComponent<Text>().text = "-" + damage.ToString("0"); ;
        T.GetComponent<Text>().color = new Color(0.5f, 0.0f, 0f, 1f);
    }
    private void Rotation()
    {
        // LookAt points the canvas's forward axis at Camera.main, which is null when no camera
        // carries the MainCamera tag.
        transform.LookAt(Camera.main.transform);
    }
}
