/*
 * Drives the player HP bar each frame. It clamps current HP to the effective maximum (base plus
 * buff plus temporary) and, while below that cap, runs a once-per-second regeneration through
 * InvokeRepeating. The regeneration is cancelled at the cap, and run_hp prevents duplicate
 * invocations.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHpBar : MonoBehaviour
{
    private GameManager GM;
    public Image Hp_max_temp;
    public Image Hp_max;
    public Image Hp_now;
    public bool run_hp;
    // Start is called before the first frame update
    void Start()
    {
        GM = GameManager.instance;
    }
    public void HpNoPlus()
    {//沒Hp恢復取消
        CancelInvoke("Hp_Plus_Loop");
    }
    void Hp_Plus_Loop()
    {
        GM.Player_P.player_HpNow += GM.HpSecPlus + GM.Buff_HpSecPlus;
    }
    void Update()
    {
        if (GM.Player_P.player_HpNow >= GM.Player_P.player_HpMax + GM.Buff_HpMax + GM.temp_HpMax)
        {
            GM.Player_P.player_HpNow = GM.Player_P.player_HpMax + GM.Buff_HpMax + GM.temp_HpMax;
            if (run_hp == true)
            {
                CancelInvoke("Hp_Plus_Loop");
                run_hp = false;
            }
        }
        else if (run_hp == false)
        {
            InvokeRepeating("Hp_Plus_Loop", 1f, 1f);
            run_hp = true;
        }

        Hp_now.fillAmount = GM.Player_P.player_HpNow / (GM.Player_P.player_HpMax + GM.Buff_HpMax + GM.temp_HpMax);
        Hp_max_temp.fillAmount = GM.Player_P.player_HpMax;
        // At 75 HP, t is 0.25, a quarter of the way from green to red; Color.Lerp clamps t, so
        // above 100 HP the bar stays green.
        Hp_now.color = Color.Lerp(Color.green, Color.red, 1 - GM.Player_P.player_HpNow * .01f);

    }
}
