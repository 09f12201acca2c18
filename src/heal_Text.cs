/*
 * Moves the text up 1.5 units per second and fades it and its first child sprite in colours chosen
 * by HPorMP, then destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class heal_Text : MonoBehaviour
{
    SpriteRenderer Sprite_a;
    float speed = 1.5f;
    float DelTime = 1.8f;
    float time;
    public int HPorMP;

    void Update()
    {
        Scroll();
    }

    private void Scroll()
    {
        time += Time.deltaTime;
        transform.Translate(Vector3.up * speed * Time.deltaTime);

        Sprite_a = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();

        // HPorMP values other than 0, 1 or 2 keep the prefab's own colours.
        if (HPorMP == 0)
        {
            // Alpha is 1 minus the elapsed time, so both are fully transparent after 1 s, before
            // the 1.8 s destroy delay runs out.
            gameObject.GetComponent<Text>().color = new Color(0f, 0f, 0f, 1 - time);
            Sprite_a.color = new Color(0.35f, 0.86f, 0f, 1 - time);
        }
        else if (HPorMP == 1)
        {
            gameObject.GetComponent<Text>().color = new Color(0.1f, 0.55f, 0.9f, 1 - time);
            Sprite_a.color = new Color(0.35f, 0.7f, 0.95f, 1 - time);
        }
        else if (HPorMP == 2)
        {
            gameObject.GetComponent<Text>().color = new Color(0.5f, 0f, 0.6f, 1 - time);
            Sprite_a.color = new Color(0.7f, 0.1f, 0.7f, 1 - time);
        }
        Destroy(gameObject, DelTime);
    }
}
