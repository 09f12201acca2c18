/// <summary>
/// Holds one player's saved progress and settings as public fields with no logic, so unset numbers
/// are 0, flags false and arrays null until assigned. Progress is kept for a stronghold and seven
/// color-named areas as current and maximum counts, skip flags and clear-flag arrays, beside story,
/// training and card skip flags. Player stats cover level, experience, HP, MP, attack, healing,
/// movement and jump, with per-slot click counts and MP-use factors. Settings hold language,
/// resolution, quality and three volumes. The rest counts play time, kills, deaths, skill and stage
/// use, achievement switches and hidden flags.
/// </summary>
public class PlayerData
{
    public int Stronghold_now;
    public int Red_now;
    public int Orange_now;
    public int Yellow_now;
    public int Green_now;
    public int Blue_now;
    public int Indigo_now;
    public int Violet_now;
    public int Stronghold_max;
    public int Red_max;
    public int Orange_max;
    public int Yellow_max;
    public int Green_max;
    public int Blue_max;
    public int Indigo_max;
    public int Violet_max;
    public bool Skip_Story;
    public bool Skip_Training;
    public bool Skip_LvUp;
    public bool Skip_T_CardAdd;
    public bool Skip_D_CardAdd;
    public bool Skip_New_CardAdd;
    public bool Skip_Cage;
    public bool Skip_Secret_Room;
    public bool[] Skip_Red;
    public bool[] Skip_Orange;
    public bool[] Skip_Yellow;
    public bool[] Skip_Green;
    public bool[] Skip_Blue;
    public bool[] Skip_Indigo;
    public bool[] Skip_Violet;
    public bool[] Stronghold_Clear;
    public bool[] Red_Clear;
    public bool[] Orange_Clear;
    public bool[] Yellow_Clear;
    public bool[] Green_Clear;
    public bool[] Blue_Clear;
    public bool[] Indigo_Clear;
    public bool[] Violet_Clear;
    public bool Get_Ending;
    public bool Use_DLC_01;
    public bool[] World_Country;
    public bool[] TopCard;
    public bool[] DownCard;
    public int minions_total;
    public int Stronghold_LV;
    public int player_LV;
    public int player_LVMax;
    public float player_EXP;
    public float player_HpNow;
    public float player_HpMax;
    public float player_MpNow;
    public float player_MpMax;
    public float player_Attack;
    public float player_Heal;
    public float player_Move_Force;
    public float player_Move_Speed;
    public float player_Jump;
    public int SoulCount;
    public int DeathCount;
    public int MainHand_Click;
    public int OffHand_Click;
    public int Head_Click;
    public int Body_Click;
    public int Legs_Click;
    public float MainHandSkill_UseMp;
    public float OffHandSkill_UseMp;
    public float HeadSkill_UseMp;
    public float BodySkill_UseMp;
    public float LegsSkill_UseMp;
    public float HpSecPlus;
    public float MpSecPlus;
    public int Player_Language;
    public int Game_Resolution;
    public int Game_Quality;
    public float Game_Sound_volume;
    public float Game_BGM_volume;
    public float Game_SE_volume;
    public float TotalPlay_time_f;
    public int Total_KillsEnemy_i;
    public int GoodVibes_1;
    public int GoodVibes_2;
    public int GoodVibes_3;
    public int GoodVibes_4;
    public int GoodVibes_5;
    public int GoodVibes_6;
    public int GoodVibes_7;
    public bool[] Player_ACHIEVEMENT_switch;
    public int Aoe_Skill_1;
    public int Aoe_Skill_2;
    public int Aoe_Skill_3;
    public int Aoe_Skill_4;
    public int Aoe_Skill_5;
    public int M_Stage_0;
    public int Use_Skill_0;
    public int[] M_Stage_1;
    public int[] M_Stage_2;
    public int[] M_Stage_3;
    public int[] M_Stage_4;
    public int[] M_Stage_5;
    public int[] M_Stage_6;
    public int[] M_Stage_7;
    public int[] Use_Skill_1;
    public int[] Use_Skill_2;
    public int[] Use_Skill_3;
    public int[] Use_Skill_4;
    public int[] Use_Skill_5;
    public int[] Use_Skill_6;
    public int[] Use_Skill_7;
    public int HIDDEN_CatPaw;
    public int HIDDEN_SkullReborn;
    public bool minions_All_Lv3;
    public bool minions_All_Lv4;
    public bool minions_All_Lv5;
    public bool only_Minions_Clear;
    public bool only_Maou_Clear;
    public bool HIDDEN_Crystal_01_Red;
    public bool HIDDEN_Crystal_02_Orange;
    public bool HIDDEN_Crystal_03_Yellow;
    public bool HIDDEN_Crystal_04_Green;
    public bool HIDDEN_Crystal_05_Blue;
    public bool HIDDEN_Crystal_06_Indigo;
    public bool HIDDEN_Crystal_07_Violet;
}
