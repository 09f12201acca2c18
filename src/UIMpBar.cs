/*
 * Shows the player's current MP as a bar fill and regenerates MP once per second while it is below
 * the effective max. The effective max is the sum of GameManager's player_MpMax, Buff_MpMax and
 * temp_MpMax. Each frame Update clamps the value to that max. It then starts or cancels the
 * repeating regen call, using run_mp so that only one repeating invoke runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMpBar : MonoBehaviour
{
    GameManager GM;

    public Image Mp_max;
    public Image Mp_now;

    public bool run_mp;

    void Start()
    {
        GM = GameManager.instance;
    }

    /// <summary>
    /// Cancels the regen loop but leaves run_mp true, so Update does not start the loop again while
    /// MP is below the max.
    /// </summary>
    public void MpNoPlus()
    {
        CancelInvoke("Mp_Plus_Loop");
    }

    void Mp_Plus_Loop()
    {
        // Adds base plus buffed regen. This can overshoot the max; the next Update clamps it.
        GM.Player_P.player_MpNow += (GM.MpSecPlus + GM.Buff_MpSecPlus);
    }

    void Update()
    {
        if (GM.Player_P.player_MpNow >= (GM.Player_P.player_MpMax + GM.Buff_MpMax + GM.temp_MpMax))
        {
            GM.Player_P.player_MpNow = (GM.Player_P.player_MpMax + GM.Buff_MpMax + GM.temp_MpMax);

            if (run_mp)
            {
                CancelInvoke("Mp_Plus_Loop");
                run_mp = false;
            }
        }
        else if(!run_mp)
        {
            InvokeRepeating("Mp_Plus_Loop", 1, 1);
            run_mp = true;
        }

        // For example, now 30 with max 100 + 20 + 0 gives a fill of 0.25.
        Mp_now.fillAmount = GM.Player_P.player_MpNow / (GM.Player_P.player_MpMax + GM.Buff_MpMax + GM.temp_MpMax);
    }


}
