/*
 * Floats text upward at 1.5 units per second while fading it, and destroys the object 1.8 seconds
 * after its first frame. Unless Text_Size is set, the font shrinks by one each frame down to 1.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class hurt_Text : MonoBehaviour
{
    private float speed = 1.5f;
    private float time = 1.8f;
    private float timer;
    public bool Text_Size = false;
    private void Update() {
        Scroll();
    }
    private void Scroll()
    {
        timer += Time.deltaTime;
        transform.Translate(Vector3.up * speed * Time.deltaTime);

        if (GetComponent<Text>().fontSize != 1 && !Text_Size)
        {
            GetComponent<Text>().fontSize -= 1; 
            
        }
        Color CurrentColor_body = GetComponent<Text>().color;
        // Alpha hits zero after one second, for example 0.4 at timer 0.6.
        CurrentColor_body.a = 1 - timer;
        GetComponent<Text>().color = CurrentColor_body;
        
        Destroy(gameObject, time);
    }
}
