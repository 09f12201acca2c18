/*
 * Slows and poisons enemies that enter a slime splash; the splash's parent object is destroyed 5
 * seconds after it appears.
 */
using UnityEngine;

public class SlimeGround : MonoBehaviour
{
    private GameManager GM;
    public  int Local_LV;

    // Start is called before the first frame update
    void Start()
    {
        GM = GameManager.instance;
        Destroy(gameObject.transform.parent.gameObject, 5f);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            Enemy enemy_scr = col.gameObject.GetComponent<Enemy>();

            // At each level, drag is 100 times the drag time; for example, level 4 gives 1.4 s and
            // a drag of 140. Levels 3 to 5 add poison 1 to 3. Level 0 or above 5 has no effect,
            // and only the tag "Enemy" is matched.
            if (Local_LV == 1)
            {
                enemy_scr.Dragging_Time = 1.0f;
                enemy_scr.R2D.drag = 100f;
            }
            else if (Local_LV == 2)
            {
                enemy_scr.Dragging_Time = 1.2f;
                enemy_scr.R2D.drag = 120f;
            }
            else if (Local_LV == 3)
            {
                enemy_scr.Dragging_Time = 1.3f;
                enemy_scr.R2D.drag = 130f;
                enemy_scr.Poison_LV = 1;
            }
            else if (Local_LV == 4)
            {
                enemy_scr.Dragging_Time = 1.4f;
                enemy_scr.R2D.drag = 140f;
                enemy_scr.Poison_LV = 2;
            }
            else if (Local_LV == 5)
            {
                enemy_scr.Dragging_Time = 1.5f;
                enemy_scr.R2D.drag = 150f;
                enemy_scr.Poison_LV = 3;
            }
        }
    }
}
