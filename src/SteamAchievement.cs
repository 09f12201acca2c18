using UnityEngine;
using UnityEngine.UI;

#if !(UNITY_DASHBOARD_WIDGET || UNITY_WEBPLAYER || UNITY_WII || UNITY_WEBGL || UNITY_XBOXONE)
using Steamworks;
#endif

public class SteamAchievement : MonoBehaviour
{
    public GameObject[] A_obj = new GameObject[50];

    GameManager GM;
    string[] m_strName = new string[50];
    string[] m_strDescription = new string[50];
    string Steam_name;

    public bool StopUpdate_ACHIEVEMENT;
    float Update_time;
    int ACHIEVEMENT_gettingAll;

    void Start()
    {
        GM = GameManager.instance;

        // 成就列表
        Get_ACHIEVEMENT_List();
        // 取名
        if (SteamManager.Initialized)
        {
            Steam_name = SteamFriends.GetPersonaName();
            SteamApps.GetCurrentGameLanguage();
        }
    }


    // 成就列表
    public void Get_ACHIEVEMENT_List()
    {
        for (int i = 0; i < 15; i++)
        {
            SteamUserStats.GetAchievement("NEW_ACHIEVEMENT_1_" + i, out GM.Player_ACHIEVEMENT_switch[i]);
            if (GM.Player_ACHIEVEMENT_switch[i] == true)
            {
                m_strName[i] = SteamUserStats.GetAchievementDisplayAttribute("NEW_ACHIEVEMENT_1_" + i, "name");
                m_strDescription[i] = SteamUserStats.GetAchievementDisplayAttribute("NEW_ACHIEVEMENT_1_" + i, "desc");
                A_obj[i].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                A_obj[i].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                A_obj[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = m_strName[i] + "\n<size=15>" + m_strDescription[i] + "</size>";
            }
        }

        for (int i = 15; i < 22; i++)
        {
            SteamUserStats.GetAchievement("Castle_" + i, out GM.Player_ACHIEVEMENT_switch[i]);
            if (GM.Player_ACHIEVEMENT_switch[i] == true)
            {
                m_strName[i] = SteamUserStats.GetAchievementDisplayAttribute("Castle_" + i, "name");
                m_strDescription[i] = SteamUserStats.GetAchievementDisplayAttribute("Castle_" + i, "desc");
                A_obj[i].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                A_obj[i].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                A_obj[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = m_strName[i] + "\n<size=15>" + m_strDescription[i] + "</size>";
            }
        }

        for (int i = 22; i < 29; i++)
        {
            SteamUserStats.GetAchievement("HIDDEN_Crystal_" + i, out GM.Player_ACHIEVEMENT_switch[i]);
            if (GM.Player_ACHIEVEMENT_switch[i] == true)
            {
                m_strName[i] = SteamUserStats.GetAchievementDisplayAttribute("HIDDEN_Crystal_" + i, "name");
                m_strDescription[i] = SteamUserStats.GetAchievementDisplayAttribute("HIDDEN_Crystal_" + i, "desc");
                A_obj[i].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                A_obj[i].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                A_obj[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = m_strName[i] + "\n<size=15>" + m_strDescription[i] + "</size>";
            }
        }

        for (int i = 29; i < 50; i++)
        {
            SteamUserStats.GetAchievement("HIDDEN_ACHIEVEMENT_" + i, out GM.Player_ACHIEVEMENT_switch[i]);
            if (GM.Player_ACHIEVEMENT_switch[i] == true)
            {
                m_strName[i] = SteamUserStats.GetAchievementDisplayAttribute("HIDDEN_ACHIEVEMENT_" + i, "name");
                m_strDescription[i] = SteamUserStats.GetAchievementDisplayAttribute("HIDDEN_ACHIEVEMENT_" + i, "desc");
                A_obj[i].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                A_obj[i].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                A_obj[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = m_strName[i] + "\n<size=15>" + m_strDescription[i] + "</size>";
            }
        }
    }

    protected virtual void Update()
    {
        Update_time += Time.deltaTime;
        if (Update_time > 2.0f && StopUpdate_ACHIEVEMENT == false)
        {
            All_Getting_Check();
            Update_time = 0;
            Set_ACHIEVEMENT();
            SteamUserStats.StoreStats();
        }
    }
    void All_Getting_Check() // 全解成就確認
    {
        ACHIEVEMENT_gettingAll = System.Array.IndexOf(GM.Player_ACHIEVEMENT_switch, false, 1);
    }

    void Test_Use()
    {
        if (Steam_name == "test_user")
        {
            if (Input.GetKeyDown(KeyCode.U))
            {
                if (StopUpdate_ACHIEVEMENT == true)
                {
                    StopUpdate_ACHIEVEMENT = false;
                }
                else
                {
                    StopUpdate_ACHIEVEMENT = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                TEST_Set_ACHIEVEMENT();
            }
            if ((Input.GetKey(KeyCode.LeftControl)) && (Input.GetKeyDown(KeyCode.C)))
            {
                SteamUserStats.ResetAllStats(true);
                SteamUserStats.StoreStats();
                return;
            }

            if (Input.GetKeyDown(KeyCode.Keypad4))
            {
                SteamUserStats.SetStat("stat_Kills", GM.Total_KillsEnemy_i);
                SteamUserStats.StoreStats();
                SteamUserStats.GetStat("stat_Kills", out int tokillnum);
                return;
            }
            if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                SteamUserStats.SetStat("stat_Kills", -1);
                SteamUserStats.StoreStats();
                SteamUserStats.GetStat("stat_Kills", out int tokillnum);
            }
        }
    }

    void TEST_Set_ACHIEVEMENT()
    {
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_1");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_2");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_3");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_4");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_5");
        SteamUserStats.SetStat("stat_Kills", 1000);
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_7");
        SteamUserStats.SetStat("stat_Soul", 666);
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_9");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_10");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_11");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_12");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_13");
        SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_14");
        SteamUserStats.SetAchievement("Castle_15");
        SteamUserStats.SetAchievement("Castle_16");
        SteamUserStats.SetAchievement("Castle_17");
        SteamUserStats.SetAchievement("Castle_18");
        SteamUserStats.SetAchievement("Castle_19");
        SteamUserStats.SetAchievement("Castle_20");
        SteamUserStats.SetAchievement("Castle_21");
        SteamUserStats.SetAchievement("HIDDEN_Crystal_22");
        SteamUserStats.SetAchievement("HIDDEN_Crystal_23");
        SteamUserStats.SetAchievement("HIDDEN_Crystal_24");
        SteamUserStats.SetAchievement("HIDDEN_Crystal_25");
        SteamUserStats.SetAchievement("HIDDEN_Crystal_26");
        SteamUserStats.SetAchievement("HIDDEN_Crystal_27");
        SteamUserStats.SetAchievement("HIDDEN_Crystal_28");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_29");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_30");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_31");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_32");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_33");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_34");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_35");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_36");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_37");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_38");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_39");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_40");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_41");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_42");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_43");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_44");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_45");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_46");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_47");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_48");
        SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_49");
        Get_ACHIEVEMENT_List();
    }


    void Set_ACHIEVEMENT()
    {
        #region 全解
        if (GM.Player_ACHIEVEMENT_switch[0] == false && ACHIEVEMENT_gettingAll == -1)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_0");
            Get_ACHIEVEMENT_List();
        }
        #endregion

        #region 一般成就
        if (GM.Player_ACHIEVEMENT_switch[1] == false && GM.Skip_Story == true)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_1");
            Get_ACHIEVEMENT_List();
        }

        #region 累積遊玩時間成就
        if (GM.Player_ACHIEVEMENT_switch[2] == false && GM.TotalPlay_time_f > 7200)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_2");
            Get_ACHIEVEMENT_List();
        }
        #endregion

        #region 破主堡成就
        if (GM.Player_ACHIEVEMENT_switch[3] == false && GM.Stronghold_Clear[0] == true)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_3");
            Get_ACHIEVEMENT_List();
        }
        #endregion

        #region 查看各種成就統計
        // 升滿30等
        if (GM.Player_ACHIEVEMENT_switch[4] == false && GM.Player_P.player_LV >= 30)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_4");
            Get_ACHIEVEMENT_List();
        }
        // 升滿9級主堡
        if (GM.Player_ACHIEVEMENT_switch[5] == false && GM.Stronghold_LV >= 9)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_5");
            Get_ACHIEVEMENT_List();
        }
        // 累計殺死1000個小怪
        if (GM.Player_ACHIEVEMENT_switch[6] == false && GM.Total_KillsEnemy_i >= 1000)
        {
            SteamUserStats.SetStat("stat_Kills", GM.Total_KillsEnemy_i);
            Get_ACHIEVEMENT_List();
        }
        // 過關時間大於3分鐘
        if (GM.Player_ACHIEVEMENT_switch[7] == false && UIManager.UI_instance.Stage_time_f > 180)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_7");
            Get_ACHIEVEMENT_List();
        }
        // 累計獲取666個靈魂
        if (GM.Player_ACHIEVEMENT_switch[8] == false && GM.Player_P.SoulCount >= 666)
        {
            SteamUserStats.SetStat("stat_Soul", GM.Player_P.SoulCount);
            Get_ACHIEVEMENT_List();
        }
        // 施展過天災烈焰
        if (GM.Player_ACHIEVEMENT_switch[9] == false && GM.Aoe_Skill_1 > 0)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_9");
            Get_ACHIEVEMENT_List();
        }
        // 施展過天災寒流
        if (GM.Player_ACHIEVEMENT_switch[10] == false && GM.Aoe_Skill_2 > 0)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_10");
            Get_ACHIEVEMENT_List();
        }
        // 施展過天災沉浸
        if (GM.Player_ACHIEVEMENT_switch[11] == false && GM.Aoe_Skill_3 > 0)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_11");
            Get_ACHIEVEMENT_List();
        }
        // 施展過天災震撼
        if (GM.Player_ACHIEVEMENT_switch[12] == false && GM.Aoe_Skill_4 > 0)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_12");
            Get_ACHIEVEMENT_List();
        }
        // 施展過天災生態
        if (GM.Player_ACHIEVEMENT_switch[13] == false && GM.Aoe_Skill_5 > 0)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_13");
            Get_ACHIEVEMENT_List();
        }

        if (GM.Player_ACHIEVEMENT_switch[14] == false && GM.Get_Ending == true)
        {
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_14");
            Get_ACHIEVEMENT_List();
        }
        #endregion

        #endregion

        #region 通關
        if (GM.Player_ACHIEVEMENT_switch[15] == false && GM.Red_Clear[6] == true)
        {
            SteamUserStats.SetAchievement("Castle_15");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[16] == false && GM.Orange_Clear[6] == true)
        {
            SteamUserStats.SetAchievement("Castle_16");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[17] == false && GM.Yellow_Clear[6] == true)
        {
            SteamUserStats.SetAchievement("Castle_17");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[18] == false && GM.Green_Clear[6] == true)
        {
            SteamUserStats.SetAchievement("Castle_18");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[19] == false && GM.Blue_Clear[6] == true)
        {
            SteamUserStats.SetAchievement("Castle_19");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[20] == false && GM.Indigo_Clear[6] == true)
        {
            SteamUserStats.SetAchievement("Castle_20");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[21] == false && GM.Violet_Clear[6] == true)
        {
            SteamUserStats.SetAchievement("Castle_21");
            Get_ACHIEVEMENT_List();
        }
        #endregion

        #region 隱藏成就列表
        if (GM.Player_ACHIEVEMENT_switch[22] == false && GM.HIDDEN_Crystal_01_Red == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_Crystal_22");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[23] == false && GM.HIDDEN_Crystal_02_Orange == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_Crystal_23");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[24] == false && GM.HIDDEN_Crystal_03_Yellow == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_Crystal_24");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[25] == false && GM.HIDDEN_Crystal_04_Green == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_Crystal_25");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[26] == false && GM.HIDDEN_Crystal_05_Blue == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_Crystal_26");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[27] == false && GM.HIDDEN_Crystal_06_Indigo == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_Crystal_27");
            Get_ACHIEVEMENT_List();
        }
        if (GM.Player_ACHIEVEMENT_switch[28] == false && GM.HIDDEN_Crystal_07_Violet == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_Crystal_28");
            Get_ACHIEVEMENT_List();
        }


        // 喵爪成就
        if (GM.Player_ACHIEVEMENT_switch[29] == false && GM.HIDDEN_CatPaw > 0)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_29");
            Get_ACHIEVEMENT_List();
        }
        // 使用滿級小怪進關卡
        if (GM.Player_ACHIEVEMENT_switch[30] == false && GM.minions_All_Lv3 == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_30");
            Get_ACHIEVEMENT_List();
        }
        // 使用滿更滿級小怪進關卡
        if (GM.Player_ACHIEVEMENT_switch[31] == false && GM.minions_All_Lv4 == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_31");
            Get_ACHIEVEMENT_List();
        }
        // 使用神滿級小怪進關卡
        if (GM.Player_ACHIEVEMENT_switch[32] == false && GM.minions_All_Lv5 == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_32");
            Get_ACHIEVEMENT_List();
        }
        // 查看彩蛋
        if (GM.Player_ACHIEVEMENT_switch[33] == false && GM.Skip_Secret_Room == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_33");
            Get_ACHIEVEMENT_List();
        }
        // 666骷髏王的重生
        if (GM.Player_ACHIEVEMENT_switch[34] == false && GM.HIDDEN_SkullReborn >= 666)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_34");
            Get_ACHIEVEMENT_List();
        }
        // 玩出60隻小怪
        if (GM.Player_ACHIEVEMENT_switch[35] == false && GM.minions_in_stage >= 60)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_35");
            Get_ACHIEVEMENT_List();
        }

        // 天災烈焰尚未累積記數
        if (GM.Player_ACHIEVEMENT_switch[36] == false && GM.Aoe_Skill_1 > 99)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_36");
            Get_ACHIEVEMENT_List();
        }
        // 天災寒流尚未累積記數
        if (GM.Player_ACHIEVEMENT_switch[37] == false && GM.Aoe_Skill_2 > 99)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_37");
            Get_ACHIEVEMENT_List();
        }
        // 天災沉浸尚未累積記數
        if (GM.Player_ACHIEVEMENT_switch[38] == false && GM.Aoe_Skill_3 > 99)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_38");
            Get_ACHIEVEMENT_List();
        }
        // 天災震撼尚未累積記數
        if (GM.Player_ACHIEVEMENT_switch[39] == false && GM.Aoe_Skill_4 > 99)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_39");
            Get_ACHIEVEMENT_List();
        }
        // 天災生態尚未累積記數
        if (GM.Player_ACHIEVEMENT_switch[40] == false && GM.Aoe_Skill_5 > 99)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_40");
            Get_ACHIEVEMENT_List();
        }
        // 僅使用小怪的王
        if (GM.Player_ACHIEVEMENT_switch[41] == false && GM.only_Minions_Clear == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_41");
            Get_ACHIEVEMENT_List();
        }
        // 僅使用初始魔王的王
        if (GM.Player_ACHIEVEMENT_switch[42] == false && GM.only_Maou_Clear == true)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_42");
            Get_ACHIEVEMENT_List();
        }
        // 累積獲得14桶合適PH值心情
        if (GM.Player_ACHIEVEMENT_switch[43] == false && GM.GoodVibes_1 >= 14)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_43");
            Get_ACHIEVEMENT_List();
        }
        // 累積獲得14桶合適PH值心情
        if (GM.Player_ACHIEVEMENT_switch[44] == false && GM.GoodVibes_2 >= 14)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_44");
            Get_ACHIEVEMENT_List();
        }
        // 累積獲得14桶合適PH值心情
        if (GM.Player_ACHIEVEMENT_switch[45] == false && GM.GoodVibes_3 >= 14)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_45");
            Get_ACHIEVEMENT_List();
        }
        // 累積獲得14桶合適PH值心情
        if (GM.Player_ACHIEVEMENT_switch[46] == false && GM.GoodVibes_4 >= 14)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_46");
            Get_ACHIEVEMENT_List();
        }
        // 累積獲得14桶合適PH值心情
        if (GM.Player_ACHIEVEMENT_switch[47] == false && GM.GoodVibes_5 >= 14)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_47");
            Get_ACHIEVEMENT_List();
        }
        // 累積獲得14桶合適PH值心情
        if (GM.Player_ACHIEVEMENT_switch[48] == false && GM.GoodVibes_6 >= 14)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_48");
            Get_ACHIEVEMENT_List();
        }
        // 累積獲得14桶合適PH值心情
        if (GM.Player_ACHIEVEMENT_switch[49] == false && GM.GoodVibes_7 >= 14)
        {
            SteamUserStats.SetAchievement("HIDDEN_ACHIEVEMENT_49");
            Get_ACHIEVEMENT_List();
        }


        #endregion
    }
}
