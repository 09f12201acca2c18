/*
 * Applies the player's chosen buffs to shared game state every frame and builds the localized buff
 * text shown in the UI. Start caches the GameManager and UIManager singletons, snapshots the
 * player's base HP and MP maxima, rolls two random skill numbers, and loads a pipe-separated
 * multilingual table from StreamingAssets into CSVdata rows keyed by ID. Update then takes one of
 * two paths. It either runs Buff, whose Minion_00 to Minion_12 handlers read each slot's number
 * and level (A, B, C, D, E) from GameManager and write skills, multipliers and regen rates back to
 * it, or it shows a no-buff message once every slot number is zero. Each handler picks a table
 * row, lets Language_Update copy the chosen language column into that row's TYPE, and stores the
 * slot's text fragment for the next frame's display.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.ParticleSystem;

/// <summary>
/// As a MonoBehaviour it gets Start once and then Update every frame from Unity. Everything it
/// computes is written into the GameManager and UIManager singletons, not kept here.
/// </summary>
public class PlayerBuff : MonoBehaviour
{
    /// <summary>
    /// Both references are cached in Start and used directly by every later method, so Start must
    /// have run before Update. Handlers read slot numbers, levels and player stats through GM and
    /// write results back through it.
    /// </summary>
    private GameManager GM;
    private UIManager UI_M;

    /// <summary>
    /// The numeric values match the GameManager.Player_Language codes used in Language_TAB: 1 US, 2
    /// TW, 3 JP. With Unknown (0), Language_Update copies no column.
    /// </summary>
    public enum MyCountry
    {
        Unknown = 0,
        US = 1,
        TW = 2,
        JP = 3
    }

    /// <summary>
    /// Table rows keyed by CSVdata.ID. Row 10 is the no-buff message. For handler N, slots A to E
    /// use rows N*10+1 to N*10+5 (for example 21 to 25 in Minion_02), and head skills use N*100+23
    /// (223, 423, 623, 823, 1023, 1223). A lookup of an ID the table lacks throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, CSVdata> csvDataDic = new Dictionary<int, CSVdata>();

    public MyCountry MyLanguage;
    /// <summary>
    /// Points at the row being rendered. Each lookup assigns it and then calls Language_Update,
    /// which writes TYPE on the row object stored in csvDataDic, so the rendered text lives in the
    /// dictionary entry itself.
    /// </summary>
    private CSVdata Csv_Language;
    /// <summary>
    /// Scratch copy of the message text, used only for the newline replacement in Update.
    /// </summary>
    string words;

    private string temp_abcde;
    /// <summary>
    /// Per-slot text fragments that Update joins into BuffMessage in the order A, B, Head, C, D, E.
    /// A to D and Head end with a newline and E does not, so the message has no trailing break.
    /// </summary>
    private string temp_A;
    private string temp_B;
    private string temp_Head;
    private string temp_C;
    private string temp_D;
    private string temp_E;
    private int temp_enemies_in_stage;
    /// <summary>
    /// Base player maxima read once in Start. The Minion_08 and Minion_11 bonuses scale from these
    /// snapshots, so later changes to player_HpMax or player_MpMax do not change those bonuses.
    /// </summary>
    private float temp_HpMax;
    private float temp_MpMax;

    /// <summary>
    /// Kill_Bonus_f and Die_Bonus_f are each shared by a C branch and a D branch. The C text is
    /// built before the D branch overwrites the value in the same Buff call, so each fragment shows
    /// its own slot's amount.
    /// </summary>
    private float Kill_Bonus_f;
    private float Die_Bonus_f;
    private float Mp_Over_Time_f;
    private float Hp_Over_Time_f;
    private float MpToHp_f;
    private float Show_WorkTogether_f;
    /// <summary>
    /// Display values for the current level. Handlers fill them even when the condition for
    /// applying the bonus fails, so the text keeps showing the level's value while the GameManager
    /// field receives 0.
    /// </summary>
    private float ShowHpSecPlus_D;
    private float ShowHpSecPlus_E;
    private float ShowMpSecPlus_C;
    private float ShowMpSecPlus_E;
    private float ShowHpMax;
    private float ShowMpMax;

    private int skill_Random;   //強制隨機群體攻擊
    private int AOEskill_Random;    //強制隨機AOE攻擊

    private float reroll_time;

    /// <summary>
    /// Starts true so the first Update runs Buff. It is recomputed at the end of each Update and
    /// becomes false only when all five slot numbers are zero, which switches the next frame to the
    /// no-buff message.
    /// </summary>
    private bool Loc_ON = true;
    // 静态方法：加载CSV文件并构建dictionary
    public static Dictionary<string, Dictionary<string, string>> LoadCsvFile(string filePath)
    {
        // Builds a map from each row's first field to a header-to-value map. Fields are split on
        // '|' with no quoting, so a value cannot contain '|'. A file with no lines throws on
        // lines[0]. A row with more fields than the header throws IndexOutOfRangeException, and a
        // row with fewer fields just lacks those keys.
        Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>();
        // File.ReadAllLines reads the whole table at once and throws if the file does not exist,
        // which stops Start before any row is loaded.
        string[] lines = File.ReadAllLines(filePath);

        // 假设第一行是标题
        string[] headers = lines[0].Split('|');

        // 遍历CSV文件的每一行（从第二行开始）
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = lines[i].Split('|');
            // 假设第一列是唯一标识符
            string key = values[0];
            // A fresh inner dictionary is stored for each row, so a later row with the same first
            // field fully replaces the earlier one rather than merging with it.
            data[key] = new Dictionary<string, string>();

            for (int j = 0; j < values.Length; j++)
            {
                data[key][headers[j]] = values[j];
            }
        }

        return data;
    }
    private void Start()
    {
        // Both singletons must already exist when this runs. Nothing here or in Update checks them
        // before use.
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;

        temp_HpMax = GM.Player_P.player_HpMax;
        temp_MpMax = GM.Player_P.player_MpMax;

        // These strings are still unset when Start runs, and temp_abcde is never read.
        temp_abcde = temp_A + temp_B + temp_C + temp_Head + temp_D + temp_E;
        temp_enemies_in_stage = GM.enemies_in_stage;

        // Random.Range with int arguments excludes its upper bound, so skill_Random lies between 1
        // and 10 and AOEskill_Random between 13 and 16. Minion_12 casts these numbers straight to
        // GameManager.AttackSkill.
        skill_Random = UnityEngine.Random.Range(1, 11);    //強制隨機群體攻擊
        AOEskill_Random = UnityEngine.Random.Range(13, 17);    //強制隨機AOE攻擊

        // 使用静态方法加载CSV文件
        Dictionary<string, Dictionary<string, string>> csvData = LoadCsvFile(Application.streamingAssetsPath + "/Buff_MultiLingual.csv");

        // 构建csvDataDic
        foreach (var key in csvData.Keys)
        {
            // The outer string key is used only to reach the row. The dictionary built below is
            // keyed by the parsed ID property instead.
            Dictionary<string, string> row = csvData[key];

            // 创建CSVdata实例并填充数据
            System.Reflection.PropertyInfo[] properties = typeof(CSVdata).GetProperties();
            CSVdata data = new CSVdata();
            // Every public property of CSVdata is filled from the column of the same name and
            // converted with Convert.ChangeType to the property's type. A missing column throws
            // KeyNotFoundException. A value that cannot be converted, such as letters in an int ID
            // column, throws FormatException.
            foreach (System.Reflection.PropertyInfo prop in properties)
            {
                prop.SetValue(data, Convert.ChangeType(row[prop.Name], prop.PropertyType), null);
            }

            // 将CSVdata实例添加到字典中
            csvDataDic[data.ID] = data;
        }

        // Resolves MyLanguage before the first Update, so the first lookups in Buff already render
        // in the chosen language.
        Language_TAB();
    }


    /// <summary>
    /// Each frame runs the re-roll timer during Readying, then either refreshes the buff text and
    /// applies the buffs or shows the no-buff message, and finally decides which of those paths the
    /// next frame takes.
    /// </summary>
    private void Update()
    {
        if (UI_M.Game_Status == UIManager.G_Status.Readying)
        {
            reroll_time += Time.deltaTime;
            if (reroll_time > 60f)
            {
                // Re-rolls both random skills once 60 seconds of Readying time have passed. The
                // timer only advances while the status is Readying and keeps its value outside it.
                skill_Random = UnityEngine.Random.Range(1, 11);    //強制隨機群體攻擊
                AOEskill_Random = UnityEngine.Random.Range(13, 17);    //強制隨機AOE攻擊

                reroll_time = 0f;
            }
        }

        // BuffMessage is built from the fragments before Buff runs, so the screen shows text
        // produced in the previous frame. Fragments of slots whose Buff_X flag is off are blanked
        // first. For example, with Buff_B false and Buff_B_NO 3, Minion_03 writes temp_B during
        // Buff, and the next frame blanks it again before display, so it never appears.
        if (Loc_ON == true)
        {
            // Called every frame on this path, so a change to GameManager.Player_Language reaches
            // the next round of lookups.
            Language_TAB();

            if (GM.Buff_A == false) temp_A = "";
            if (GM.Buff_B == false) temp_B = "";
            // Clearing C also clears the head-skill text, because only C-slot handlers ever fill
            // temp_Head.
            if (GM.Buff_C == false)
            {
                temp_C = "";
                temp_Head = "";
            }
            if (GM.Buff_D == false) temp_D = "";
            if (GM.Buff_E == false) temp_E = "";

            UI_M.BuffMessage.text = temp_A + temp_B + temp_Head + temp_C + temp_D + temp_E;
            Buff();
        }
        else
        {
            // Runs when the previous Update found every slot number zero. Language_TAB is not
            // called on this path, so row 10 renders in the language last chosen. Buff is not run
            // either, so GameManager buff fields keep what the last Buff call left.
            Csv_Language = csvDataDic[10];
            Language_Update();

            UI_M.BuffMessage.text = Csv_Language.TYPE;   //BuffMessage = 最後顯示用文字
            words = UI_M.BuffMessage.text;
            // Table cells hold line breaks as the two characters backslash and n, and this turns
            // them into real newlines. Only this row's text goes through the replacement; slot
            // fragments do not.
            UI_M.BuffMessage.text = words.Replace("\\n", "\n");
        }

        // Decided last, so the frame in which all numbers first reach zero still runs Buff. That
        // lets Minion_00 reset the three skills to None and the other handlers' else branches
        // reset their fields before the no-buff path takes over.
        if (GM.Buff_A_NO == 0 && GM.Buff_B_NO == 0 && GM.Buff_C_NO == 0 && GM.Buff_D_NO == 0 && GM.Buff_E_NO == 0) 
        {
            Loc_ON = false;
        }
        else Loc_ON = true;
    }

    /// <summary>
    /// A nonzero GameManager.Player_Language wins: 3 gives JP, 2 TW and 1 US, and any other nonzero
    /// code leaves MyLanguage unchanged. At zero, the system language chooses and its code is
    /// written back, so later calls take the first branch. Only Traditional Chinese maps to TW. Any
    /// system language outside the three leaves both values as they were.
    /// </summary>
    private void Language_TAB()
    {
        //遊戲內指定
        if (GameManager.instance.Player_Language != 0)
        {
            if (GameManager.instance.Player_Language == 3) MyLanguage = MyCountry.JP;
            else if (GameManager.instance.Player_Language == 2) MyLanguage = MyCountry.TW;
            else if (GameManager.instance.Player_Language == 1) MyLanguage = MyCountry.US;
        }
        else
        {
            //系統語言
            if (Application.systemLanguage == SystemLanguage.Japanese) { MyLanguage = MyCountry.JP; GameManager.instance.Player_Language = 3; }        //日文
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) { MyLanguage = MyCountry.TW; GameManager.instance.Player_Language = 2; }     //繁中
            else if (Application.systemLanguage == SystemLanguage.English) { MyLanguage = MyCountry.US; GameManager.instance.Player_Language = 1; }        //英文
        }
    }

    /// <summary>
    /// Copies one language column of the current row into TYPE, changing the shared row in
    /// csvDataDic. With MyLanguage Unknown nothing is copied, so TYPE keeps the value loaded from
    /// the table's TYPE column or the language last copied into that row.
    /// </summary>
    private void Language_Update()
    {
        if (MyLanguage == MyCountry.JP)
        {
            Csv_Language.TYPE = Csv_Language.JP;
        }
        else if (MyLanguage == MyCountry.TW)
        {
            Csv_Language.TYPE = Csv_Language.TW;
        }
        else if (MyLanguage == MyCountry.US)
        {
            Csv_Language.TYPE = Csv_Language.US;
        }
    }


    /// <summary>
    /// Runs the handlers in a fixed order. Minion_00 goes first so that a later handler matching a
    /// slot number can set that skill again. Minion_02 blanks temp_Head before the other head-skill
    /// handlers run, so their head text survives the same call. Each of Minion_01 to Minion_12
    /// writes a slot's values only when the slot number equals its own.
    /// </summary>
    private void Buff()
    {
        Minion_00();
        Minion_01();
        Minion_02();
        Minion_03();
        Minion_04();
        Minion_05();
        Minion_06();
        Minion_07();
        Minion_08();
        Minion_09();
        Minion_10();
        Minion_11();
        Minion_12();
    }

    /// <summary>
    /// Slot number 0 means empty, and the matching attack skill is set to None. Only the three
    /// skill slots are reset here; slot C, D and E values are reset by the else branches of the
    /// numbered handlers.
    /// </summary>
    private void Minion_00()
    {
        if (GM.Buff_A_NO == 0)
        {
            GM.MainHandSkill = GameManager.AttackSkill.None;
        }

        if (GM.Buff_B_NO == 0)
        {
            GM.OffHandSkill = GameManager.AttackSkill.None;
        }

        if (GM.Buff_C_NO == 0)
        {
            GM.HeadSkill = GameManager.AttackSkill.None;
        }
    }

    /// <summary>
    /// Every numbered handler follows this shape. A and B take an attack skill, and B is an
    /// else-if, so it is skipped whenever A already holds this number: A_NO and B_NO both 1 set
    /// only MainHandSkill and temp_A. C, D and E take a level from 0 to 5. A level outside that
    /// range leaves the value assigned in an earlier frame.
    /// </summary>
    private void Minion_01()  // A:主手 B:副手 C:Head D:Et E:menu
    {
        if (GM.Buff_A_NO == 1)
        {
            GM.MainHandSkill = GameManager.AttackSkill.RangedSlime;
            Csv_Language = csvDataDic[11];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 1)
        {
            GM.OffHandSkill = GameManager.AttackSkill.RangedSlime;
            Csv_Language = csvDataDic[12];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 1)
        {
            // Slot C number 1 carries no head skill, so HeadSkill is cleared whatever
            // Stronghold_LV is.
            GM.HeadSkill = GameManager.AttackSkill.None;

            // Level ladder 1, 1.5, 2, 2.5, 10, 20. Buff_C_LV 2 gives 2, which the fragment shows
            // as "2.0" after the row text because of the "0.0" format.
            if (GM.Buff_C_LV == 0) GM.MpSecPlus_C_1 = 1f;
            else if (GM.Buff_C_LV == 1) GM.MpSecPlus_C_1 = 1.5f;
            else if (GM.Buff_C_LV == 2) GM.MpSecPlus_C_1 = 2f;
            else if (GM.Buff_C_LV == 3) GM.MpSecPlus_C_1 = 2.5f;
            else if (GM.Buff_C_LV == 4) GM.MpSecPlus_C_1 = 10f;
            else if (GM.Buff_C_LV == 5) GM.MpSecPlus_C_1 = 20f;

            Csv_Language = csvDataDic[13];
            Language_Update();
            temp_C = Csv_Language.TYPE + GM.MpSecPlus_C_1.ToString("0.0") + "\n";
        }
        else GM.MpSecPlus_C_1 = 0;

        if (GM.Buff_D_NO == 1)
        {
            // HP ladder 2, 4, 6, 8, 10, 20. When D is not 1, HpSecPlus_D_1 is zeroed so the value
            // does not persist after a slot change.
            if (GM.Buff_D_LV == 0) GM.HpSecPlus_D_1 = 2f;
            else if (GM.Buff_D_LV == 1) GM.HpSecPlus_D_1 = 4f;
            else if (GM.Buff_D_LV == 2) GM.HpSecPlus_D_1 = 6f;
            else if (GM.Buff_D_LV == 3) GM.HpSecPlus_D_1 = 8f;
            else if (GM.Buff_D_LV == 4) GM.HpSecPlus_D_1 = 10f;
            else if (GM.Buff_D_LV == 5) GM.HpSecPlus_D_1 = 20f;

            Csv_Language = csvDataDic[14];
            Language_Update();
            temp_D = Csv_Language.TYPE + GM.HpSecPlus_D_1.ToString("0.0") + "\n";
        }
        else GM.HpSecPlus_D_1 = 0;

        if (GM.Buff_E_NO == 1)
        {
            // Buff_Move_Force ladder 20 up to 600, reset to 0 when E is not 1. Its fragment has no
            // newline because E is always last in the message.
            if (GM.Buff_E_LV == 0) GM.Buff_Move_Force = 20f;
            else if (GM.Buff_E_LV == 1) GM.Buff_Move_Force = 40f;
            else if (GM.Buff_E_LV == 2) GM.Buff_Move_Force = 60f;
            else if (GM.Buff_E_LV == 3) GM.Buff_Move_Force = 80f;
            else if (GM.Buff_E_LV == 4) GM.Buff_Move_Force = 300f;
            else if (GM.Buff_E_LV == 5) GM.Buff_Move_Force = 600f;

            Csv_Language = csvDataDic[15];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.Buff_Move_Force.ToString("0.0");
        }
        else GM.Buff_Move_Force = 0f;
    }
    
    /// <summary>
    /// Handler 2 gives flat maximum increases (MpMax_C_2 from 50 to 300, HpMax_D_2 from 100 to 600)
    /// and a move-speed bonus. Its C else branch also blanks temp_Head whenever C is not 2, which
    /// is why it must run before the handlers that set head text.
    /// </summary>
    private void Minion_02()
    {
        if (GM.Buff_A_NO == 2)
        {
            GM.MainHandSkill = GameManager.AttackSkill.MeleeClaw;
            Csv_Language = csvDataDic[21];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 2)
        {
            GM.OffHandSkill = GameManager.AttackSkill.MeleeClaw;
            Csv_Language = csvDataDic[22];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 2)
        {
            if (GM.Buff_C_LV == 0) GM.MpMax_C_2 = 50f;
            else if (GM.Buff_C_LV == 1) GM.MpMax_C_2 = 100f;
            else if (GM.Buff_C_LV == 2) GM.MpMax_C_2 = 150f;
            else if (GM.Buff_C_LV == 3) GM.MpMax_C_2 = 200f;
            else if (GM.Buff_C_LV == 4) GM.MpMax_C_2 = 250f;
            else if (GM.Buff_C_LV == 5) GM.MpMax_C_2 = 300f;

            // The head skill unlocks at Stronghold_LV 4 and above. Below that, neither HeadSkill
            // nor temp_Head is written here, so both keep their earlier values.
            if (GM.Stronghold_LV >= 4) 
            {
                GM.HeadSkill = GameManager.AttackSkill.AoePoisonGas;
                Csv_Language = csvDataDic[223];
                Language_Update();
                temp_Head = Csv_Language.TYPE + "\n";
            }

            Csv_Language = csvDataDic[23];
            Language_Update();
            temp_C = Csv_Language.TYPE + GM.MpMax_C_2.ToString("0.0") + "\n";

        }
        else
        {
            GM.MpMax_C_2 = 0;
            temp_Head = "";
        }

        if (GM.Buff_D_NO == 2)
        {
            if (GM.Buff_D_LV == 0) GM.HpMax_D_2 = 100f;
            else if (GM.Buff_D_LV == 1) GM.HpMax_D_2 = 200f;
            else if (GM.Buff_D_LV == 2) GM.HpMax_D_2 = 300f;
            else if (GM.Buff_D_LV == 3) GM.HpMax_D_2 = 400f;
            else if (GM.Buff_D_LV == 4) GM.HpMax_D_2 = 500f;
            else if (GM.Buff_D_LV == 5) GM.HpMax_D_2 = 600f;

            Csv_Language = csvDataDic[24];
            Language_Update();
            temp_D = Csv_Language.TYPE + GM.HpMax_D_2.ToString("0.0") + "\n";
        }
        else GM.HpMax_D_2 = 0;


        if (GM.Buff_E_NO == 2)
        {
            // Buff_Move_Speed ladder 0.3 to 2, and 0 when E is not 2. Example: level 3 gives 1.2,
            // shown as "1.2".
            if (GM.Buff_E_LV == 0) GM.Buff_Move_Speed = 0.3f;
            else if (GM.Buff_E_LV == 1) GM.Buff_Move_Speed = 0.6f;
            else if (GM.Buff_E_LV == 2) GM.Buff_Move_Speed = 0.9f;
            else if (GM.Buff_E_LV == 3) GM.Buff_Move_Speed = 1.2f;
            else if (GM.Buff_E_LV == 4) GM.Buff_Move_Speed = 1.5f;
            else if (GM.Buff_E_LV == 5) GM.Buff_Move_Speed = 2f;

            Csv_Language = csvDataDic[25];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.Buff_Move_Speed.ToString("0.0");
        }
        else GM.Buff_Move_Speed = 0f;
    }

    private void Minion_03()
    {
        if (GM.Buff_A_NO == 3)
        {
            GM.MainHandSkill = GameManager.AttackSkill.RangedFireball;
            Csv_Language = csvDataDic[31];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 3)
        {
            GM.OffHandSkill = GameManager.AttackSkill.RangedFireball;
            Csv_Language = csvDataDic[32];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 3)
        {
            GM.HeadSkill = GameManager.AttackSkill.None;
            // Buff_MpUse is a multiplier falling from 0.9 to 0.3 and reset to 1 when C is not 3.
            // Multiplier-type fields here (Buff_MpUse, Buff_EXP, Backstab, ItemEffect) reset to 1,
            // and additive ones reset to 0. The text shows the reduction instead: level 1 gives
            // 0.8, displayed as (1 - 0.8) * 100 = "20.0%".
            if (GM.Buff_C_LV == 0) GM.Buff_MpUse = 0.9f;
            else if (GM.Buff_C_LV == 1) GM.Buff_MpUse = 0.8f;
            else if (GM.Buff_C_LV == 2) GM.Buff_MpUse = 0.7f;
            else if (GM.Buff_C_LV == 3) GM.Buff_MpUse = 0.6f;
            else if (GM.Buff_C_LV == 4) GM.Buff_MpUse = 0.5f;
            else if (GM.Buff_C_LV == 5) GM.Buff_MpUse = 0.3f;

            Csv_Language = csvDataDic[33];
            Language_Update();
            temp_C = Csv_Language.TYPE + ((1f - GM.Buff_MpUse) * 100f).ToString("0.0") + "%\n";

        }
        else GM.Buff_MpUse = 1f;

        if (GM.Buff_D_NO == 3)
        {
            // minusMP_plusHP is a fraction from 0.1 to 0.8, shown directly as, for example, "0.4"
            // at level 3, and 0 when D is not 3.
            if (GM.Buff_D_LV == 0) GM.minusMP_plusHP = 0.1f;
            else if (GM.Buff_D_LV == 1) GM.minusMP_plusHP = 0.2f;
            else if (GM.Buff_D_LV == 2) GM.minusMP_plusHP = 0.3f;
            else if (GM.Buff_D_LV == 3) GM.minusMP_plusHP = 0.4f;
            else if (GM.Buff_D_LV == 4) GM.minusMP_plusHP = 0.6f;
            else if (GM.Buff_D_LV == 5) GM.minusMP_plusHP = 0.8f;

            Csv_Language = csvDataDic[34];
            Language_Update();
            temp_D = Csv_Language.TYPE + GM.minusMP_plusHP.ToString("0.0") + "\n";
        }
        else GM.minusMP_plusHP = 0;


        if (GM.Buff_E_NO == 3)
        {
            // Buff_Attack ladder 10, 20, 30, 50, 100, 200, and 0 when E is not 3.
            if (GM.Buff_E_LV == 0) GM.Buff_Attack = 10f;
            else if (GM.Buff_E_LV == 1) GM.Buff_Attack = 20f;
            else if (GM.Buff_E_LV == 2) GM.Buff_Attack = 30f;
            else if (GM.Buff_E_LV == 3) GM.Buff_Attack = 50f;
            else if (GM.Buff_E_LV == 4) GM.Buff_Attack = 100f;
            else if (GM.Buff_E_LV == 5) GM.Buff_Attack = 200f;

            Csv_Language = csvDataDic[35];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.Buff_Attack.ToString("0.0");
        }
        else GM.Buff_Attack = 0f;
    }

    private void Minion_04()
    {
        if (GM.Buff_A_NO == 4)
        {
            GM.MainHandSkill = GameManager.AttackSkill.SpecialBatSplit;
            Csv_Language = csvDataDic[41];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 4)
        {
            GM.OffHandSkill = GameManager.AttackSkill.SpecialBatSplit;
            Csv_Language = csvDataDic[42];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 4)
        {
            // While C is 4, HpMax_Over_Time is true as long as UI_M.Stage_time_i is at most
            // player_HpMax. Only then does MpSecPlus_C_4 receive the rate; otherwise it gets 0.
            if (UI_M.Stage_time_i <= GM.Player_P.player_HpMax) GM.HpMax_Over_Time = true;
            else GM.HpMax_Over_Time = false;

            // The rate is a share of player_MpMax, read live each frame rather than from the Start
            // snapshot. With player_MpMax 300 at level 3 the rate is 300 * 0.06 = 18, shown as
            // "18.0" whether or not it is currently applied.
            if (GM.Buff_C_LV == 0) Hp_Over_Time_f = GM.Player_P.player_MpMax * 0.01f;
            else if (GM.Buff_C_LV == 1) Hp_Over_Time_f = GM.Player_P.player_MpMax * 0.02f;
            else if (GM.Buff_C_LV == 2) Hp_Over_Time_f = GM.Player_P.player_MpMax * 0.04f;
            else if (GM.Buff_C_LV == 3) Hp_Over_Time_f = GM.Player_P.player_MpMax * 0.06f;
            else if (GM.Buff_C_LV == 4) Hp_Over_Time_f = GM.Player_P.player_MpMax * 0.1f;
            else if (GM.Buff_C_LV == 5) Hp_Over_Time_f = GM.Player_P.player_MpMax * 0.2f;

            if (GM.HpMax_Over_Time)
            {
                GM.MpSecPlus_C_4 = Hp_Over_Time_f;
            }
            else GM.MpSecPlus_C_4 = 0;

            // Head skill for slot C number 4 unlocks at Stronghold_LV 5; below that, HeadSkill and
            // temp_Head keep their earlier values.
            if (GM.Stronghold_LV >= 5) 
            {
                GM.HeadSkill = GameManager.AttackSkill.AoeEyeLaser;
                Csv_Language = csvDataDic[423];
                Language_Update();
                temp_Head = Csv_Language.TYPE + "\n";
            }

            Csv_Language = csvDataDic[43];
            Language_Update();
            temp_C = Csv_Language.TYPE + Hp_Over_Time_f.ToString("0.0") + "\n";
        }
        else
        {
            // Clears both the rate and the flag, so HpMax_Over_Time does not stay true after the
            // slot changes.
            GM.MpSecPlus_C_4 = 0; GM.HpMax_Over_Time = false;
        }


        if (GM.Buff_D_NO == 4)
        {
            // Mirror of the C branch. MpMax_Over_Time compares Stage_time_i with player_MpMax, and
            // the rate is a share of player_HpMax applied to HpSecPlus_D_4. With player_HpMax 500
            // at level 4 the rate is 500 * 0.13 = 65.
            if (UI_M.Stage_time_i <= GM.Player_P.player_MpMax) GM.MpMax_Over_Time = true;
            else GM.MpMax_Over_Time = false;

            if (GM.Buff_D_LV == 0) Mp_Over_Time_f = GM.Player_P.player_HpMax * 0.02f;
            else if (GM.Buff_D_LV == 1) Mp_Over_Time_f = GM.Player_P.player_HpMax * 0.04f;
            else if (GM.Buff_D_LV == 2) Mp_Over_Time_f = GM.Player_P.player_HpMax * 0.06f;
            else if (GM.Buff_D_LV == 3) Mp_Over_Time_f = GM.Player_P.player_HpMax * 0.08f;
            else if (GM.Buff_D_LV == 4) Mp_Over_Time_f = GM.Player_P.player_HpMax * 0.13f;
            else if (GM.Buff_D_LV == 5) Mp_Over_Time_f = GM.Player_P.player_HpMax * 0.2f;

            if (GM.MpMax_Over_Time)
            {
                GM.HpSecPlus_D_4 = Mp_Over_Time_f;
            }
            else GM.HpSecPlus_D_4 = 0;

            Csv_Language = csvDataDic[44];
            Language_Update();
            temp_D = Csv_Language.TYPE + Mp_Over_Time_f.ToString("0.0") + "\n";
        }
        else
        {
            GM.HpSecPlus_D_4 = 0; GM.MpMax_Over_Time = false;
        }

        if (GM.Buff_E_NO == 4)
        {
            // Buff_Jump ladder 25, 50, 100, 150, 300, 500, and 0 when E is not 4.
            if (GM.Buff_E_LV == 0) GM.Buff_Jump = 25f;
            else if (GM.Buff_E_LV == 1) GM.Buff_Jump = 50f;
            else if (GM.Buff_E_LV == 2) GM.Buff_Jump = 100f;
            else if (GM.Buff_E_LV == 3) GM.Buff_Jump = 150f;
            else if (GM.Buff_E_LV == 4) GM.Buff_Jump = 300f;
            else if (GM.Buff_E_LV == 5) GM.Buff_Jump = 500f;

            Csv_Language = csvDataDic[45];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.Buff_Jump.ToString("0.0");
        }
        else GM.Buff_Jump = 0f;
    }

    private void Minion_05()
    {
        if (GM.Buff_A_NO == 5)
        {
            GM.MainHandSkill = GameManager.AttackSkill.RangedBarrier;
            Csv_Language = csvDataDic[51];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 5)
        {
            GM.OffHandSkill = GameManager.AttackSkill.RangedBarrier;
            Csv_Language = csvDataDic[52];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 5)
        {
            GM.HeadSkill = GameManager.AttackSkill.None;

            if (GM.Buff_C_LV == 0) ShowMpSecPlus_C = 4f;
            else if (GM.Buff_C_LV == 1) ShowMpSecPlus_C = 8f;
            else if (GM.Buff_C_LV == 2) ShowMpSecPlus_C = 16f;
            else if (GM.Buff_C_LV == 3) ShowMpSecPlus_C = 24f;
            else if (GM.Buff_C_LV == 4) ShowMpSecPlus_C = 32f;
            else if (GM.Buff_C_LV == 5) ShowMpSecPlus_C = 50f;

            // Applies only while HP is below half of the combined maximum, player_HpMax plus
            // GM.Buff_HpMax. With 200 and 100 the threshold is 150, so HpNow 149 applies the MP
            // regen and 150 does not.
            if (GM.Player_P.player_HpNow < (GM.Player_P.player_HpMax + GM.Buff_HpMax) * 0.5f)
            {
                GM.MpSecPlus_C_5 = ShowMpSecPlus_C;
            }
            else GM.MpSecPlus_C_5 = 0f;

            Csv_Language = csvDataDic[53];
            Language_Update();
            temp_C = Csv_Language.TYPE + ShowMpSecPlus_C.ToString("0.0") + "\n";
        }
        else GM.MpSecPlus_C_5 = 0;


        if (GM.Buff_D_NO == 5)
        {
            if (GM.Buff_D_LV == 0) ShowHpSecPlus_D = 10f;
            else if (GM.Buff_D_LV == 1) ShowHpSecPlus_D = 15f;
            else if (GM.Buff_D_LV == 2) ShowHpSecPlus_D = 20f;
            else if (GM.Buff_D_LV == 3) ShowHpSecPlus_D = 25f;
            else if (GM.Buff_D_LV == 4) ShowHpSecPlus_D = 30f;
            else if (GM.Buff_D_LV == 5) ShowHpSecPlus_D = 50f;

            // Same half-HP threshold as the C branch, but it feeds the HP regen HpSecPlus_D_5 (10
            // to 50 by level).
            if (GM.Player_P.player_HpNow < (GM.Player_P.player_HpMax + GM.Buff_HpMax) * 0.5f)
            {
                GM.HpSecPlus_D_5 = ShowHpSecPlus_D;
            }
            else GM.HpSecPlus_D_5 = 0;

            Csv_Language = csvDataDic[54];
            Language_Update();
            temp_D = Csv_Language.TYPE + ShowHpSecPlus_D.ToString("0.0") + "\n";
        }
        else GM.HpSecPlus_D_5 = 0f;


        if (GM.Buff_E_NO == 5)
        {
            // Unlike the other E handlers, this skips its body when the Buff_E flag is off, and
            // the regen is cleared then.
            if (GM.Buff_E == true)
            {
                if (GM.Buff_E_LV == 0) ShowHpSecPlus_E = 5f;
                else if (GM.Buff_E_LV == 1) ShowHpSecPlus_E = 10f;
                else if (GM.Buff_E_LV == 2) ShowHpSecPlus_E = 15f;
                else if (GM.Buff_E_LV == 3) ShowHpSecPlus_E = 20f;
                else if (GM.Buff_E_LV == 4) ShowHpSecPlus_E = 25f;
                else if (GM.Buff_E_LV == 5) ShowHpSecPlus_E = 30f;

                // Applies only while GM.Moving is false. Moving sets the field to 0, but the text
                // still shows the level value.
                if (GM.Moving == false)
                {
                    GM.HpSecPlus_E_5 = ShowHpSecPlus_E; //站桩效果
                }
                else GM.HpSecPlus_E_5 = 0;

                Csv_Language = csvDataDic[55];
                Language_Update();
                temp_E = Csv_Language.TYPE + ShowHpSecPlus_E.ToString("0.0");
            }
            else GM.HpSecPlus_E_5 = 0f;
        }
        else GM.HpSecPlus_E_5 = 0f;
    }

    private void Minion_06()
    {
        if (GM.Buff_A_NO == 6)
        {
            GM.MainHandSkill = GameManager.AttackSkill.MeleeHeal;
            Csv_Language = csvDataDic[61];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 6)
        {
            GM.OffHandSkill = GameManager.AttackSkill.MeleeHeal;
            Csv_Language = csvDataDic[62];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 6)
        {
            if (GM.Buff_C_LV == 0) ShowMpSecPlus_C = 2f;
            else if (GM.Buff_C_LV == 1) ShowMpSecPlus_C = 4f;
            else if (GM.Buff_C_LV == 2) ShowMpSecPlus_C = 8f;
            else if (GM.Buff_C_LV == 3) ShowMpSecPlus_C = 16f;
            else if (GM.Buff_C_LV == 4) ShowMpSecPlus_C = 32f;
            else if (GM.Buff_C_LV == 5) ShowMpSecPlus_C = 50f;

            // Applies only while MP is below half of player_MpMax plus GM.Buff_MpMax. With 300 and
            // 100 the threshold is 200, so MpNow 199 applies the regen.
            if (GM.Player_P.player_MpNow < (GM.Player_P.player_MpMax + GM.Buff_MpMax) * 0.5f)
            {
                GM.MpSecPlus_C_6 = ShowMpSecPlus_C;
            }
            else GM.MpSecPlus_C_6 = 0f;

            // Head skill for slot C number 6 unlocks at Stronghold_LV 6; below that, HeadSkill and
            // temp_Head are left as they were.
            if (GM.Stronghold_LV >= 6) 
            {
                GM.HeadSkill = GameManager.AttackSkill.AoeBlackHolyLight;
                Csv_Language = csvDataDic[623];
                Language_Update();
                temp_Head = Csv_Language.TYPE + "\n";
            }

            Csv_Language = csvDataDic[63];
            Language_Update();
            temp_C = Csv_Language.TYPE + ShowMpSecPlus_C.ToString("0.0") + "\n";
        }
        else GM.MpSecPlus_C_6 = 0;

        if (GM.Buff_D_NO == 6)
        {
            if (GM.Buff_D_LV == 0) ShowHpSecPlus_D = 2.5f;
            else if (GM.Buff_D_LV == 1) ShowHpSecPlus_D = 5f;
            else if (GM.Buff_D_LV == 2) ShowHpSecPlus_D = 10f;
            else if (GM.Buff_D_LV == 3) ShowHpSecPlus_D = 20f;
            else if (GM.Buff_D_LV == 4) ShowHpSecPlus_D = 50f;
            else if (GM.Buff_D_LV == 5) ShowHpSecPlus_D = 100f;

            // Also keyed on the half-MP threshold, so low MP raises both the MP regen from C and
            // the HP regen from D when C and D are both 6.
            if (GM.Player_P.player_MpNow < (GM.Player_P.player_MpMax + GM.Buff_MpMax) * 0.5f)
            {
                GM.HpSecPlus_D_6 = ShowHpSecPlus_D;
            }
            else GM.HpSecPlus_D_6 = 0f;

            Csv_Language = csvDataDic[64];
            Language_Update();
            temp_D = Csv_Language.TYPE + ShowHpSecPlus_D.ToString("0.0") + "\n";
        }
        else GM.HpSecPlus_D_6 = 0f;


        if (GM.Buff_E_NO == 6)
        {
            if (GM.Buff_E_LV == 0) ShowMpSecPlus_E = 1f;
            else if (GM.Buff_E_LV == 1) ShowMpSecPlus_E = 2f;
            else if (GM.Buff_E_LV == 2) ShowMpSecPlus_E = 4f;
            else if (GM.Buff_E_LV == 3) ShowMpSecPlus_E = 8f;
            else if (GM.Buff_E_LV == 4) ShowMpSecPlus_E = 16f;
            else if (GM.Buff_E_LV == 5) ShowMpSecPlus_E = 32f;

            // Stationary only, like handler 5's E slot: ShowMpSecPlus_E (1 to 32) goes to
            // MpSecPlus_E_6 while GM.Moving is false.
            if (GM.Moving == false)
            {
                GM.MpSecPlus_E_6 = ShowMpSecPlus_E;
            }
            else GM.MpSecPlus_E_6 = 0f;

            Csv_Language = csvDataDic[65];
            Language_Update();
            temp_E = Csv_Language.TYPE + ShowMpSecPlus_E.ToString("0.0");
        }
        else GM.MpSecPlus_E_6 = 0f;
    }

    private void Minion_07()
    {
        // From this handler on, some A/B branches also require the Buff_A or Buff_B flag. If A_NO
        // is 7 but Buff_A is false, nothing is assigned and B is not checked, even when B_NO is
        // also 7, so the skill keeps its earlier value.
        if (GM.Buff_A_NO == 7)
        {
            if (GM.Buff_A == true)
            {
                GM.MainHandSkill = GameManager.AttackSkill.RangedSwirl;
                Csv_Language = csvDataDic[71];
                Language_Update();
                temp_A = Csv_Language.TYPE + "\n";
            }
        }
        else if (GM.Buff_B_NO == 7)
        {
            if (GM.Buff_B == true)
            {
                GM.OffHandSkill = GameManager.AttackSkill.RangedSwirl;
                Csv_Language = csvDataDic[72];
                Language_Update();
                temp_B = Csv_Language.TYPE + "\n";
            }
        }

        if (GM.Buff_C_NO == 7)
        {
            GM.HeadSkill = GameManager.AttackSkill.None;
            if (GM.Buff_C_LV == 0) ShowMpSecPlus_C = 1f;
            else if (GM.Buff_C_LV == 1) ShowMpSecPlus_C = 2f;
            else if (GM.Buff_C_LV == 2) ShowMpSecPlus_C = 4f;
            else if (GM.Buff_C_LV == 3) ShowMpSecPlus_C = 8f;
            else if (GM.Buff_C_LV == 4) ShowMpSecPlus_C = 16f;
            else if (GM.Buff_C_LV == 5) ShowMpSecPlus_C = 32f;

            // The reverse of handlers 5 and 6: the MP regen applies only while GM.Moving is true.
            if (GM.Moving) GM.MpSecPlus_C_7 = ShowMpSecPlus_C;
            else GM.MpSecPlus_C_7 = 0f;

            Csv_Language = csvDataDic[73];
            Language_Update();
            temp_C = Csv_Language.TYPE + ShowMpSecPlus_C.ToString("0.0") + "\n";
        }
        else GM.MpSecPlus_C_7 = 0f;


        if (GM.Buff_D_NO == 7)
        {
            if (GM.Buff_D_LV == 0) ShowHpSecPlus_D = 2.5f;
            else if (GM.Buff_D_LV == 1) ShowHpSecPlus_D = 5f;
            else if (GM.Buff_D_LV == 2) ShowHpSecPlus_D = 10f;
            else if (GM.Buff_D_LV == 3) ShowHpSecPlus_D = 20f;
            else if (GM.Buff_D_LV == 4) ShowHpSecPlus_D = 50f;
            else if (GM.Buff_D_LV == 5) ShowHpSecPlus_D = 100f;

            // Also applied only while moving; the HP regen here is written to HpSecPlus_D_8.
            if (GM.Moving)
            {
                GM.HpSecPlus_D_8 = ShowHpSecPlus_D;
            }
            else GM.HpSecPlus_D_8 = 0f;

            Csv_Language = csvDataDic[74];
            Language_Update();
            temp_D = Csv_Language.TYPE + ShowHpSecPlus_D.ToString("0.0") + "\n";
        }
        else GM.HpSecPlus_D_8 = 0f;


        if (GM.Buff_E_NO == 7)
        {
            // Sets only a flag with no level ladder, so the fragment is the row text alone with no
            // number.
            GM.Spawner_M_Follow = true;
            Csv_Language = csvDataDic[75];
            Language_Update();
            temp_E = Csv_Language.TYPE;
        }
        else GM.Spawner_M_Follow = false;
    }

    private void Minion_08()
    {
        if (GM.Buff_A_NO == 8)
        {
            GM.MainHandSkill = GameManager.AttackSkill.RangedCatapult;
            Csv_Language = csvDataDic[81];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 8)
        {
            GM.OffHandSkill = GameManager.AttackSkill.RangedCatapult;
            Csv_Language = csvDataDic[82];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 8)
        {
            // Stage_M_PlusMpMax is set just before it is tested, so inside this branch the total
            // is computed whenever minions_in_stage is at least 1, and is 0 otherwise.
            GM.Stage_M_PlusMpMax = true;
            // ShowMpMax is the bonus for one minion, taken from the Start snapshot. With
            // temp_MpMax 500 at level 2 it is 500 * 0.04 = 20, while MpMax_C_8 multiplies by
            // minions_in_stage, so 3 minions give 60 and none give 0.
            if (GM.Buff_C_LV == 0) ShowMpMax = 1f * (temp_MpMax * 0.02f);
            else if (GM.Buff_C_LV == 1) ShowMpMax = 1f * (temp_MpMax * 0.03f);
            else if (GM.Buff_C_LV == 2) ShowMpMax = 1f * (temp_MpMax * 0.04f);
            else if (GM.Buff_C_LV == 3) ShowMpMax = 1f * (temp_MpMax * 0.05f);
            else if (GM.Buff_C_LV == 4) ShowMpMax = 1f * (temp_MpMax * 0.06f);
            else if (GM.Buff_C_LV == 5) ShowMpMax = 1f * (temp_MpMax * 0.08f);

            if (GM.Stage_M_PlusMpMax)
            {
                if (GM.minions_in_stage >= 1)
                {
                    if (GM.Buff_C_LV == 0) GM.MpMax_C_8 = GM.minions_in_stage * (temp_MpMax * 0.02f);
                    else if (GM.Buff_C_LV == 1) GM.MpMax_C_8 = GM.minions_in_stage * (temp_MpMax * 0.03f);
                    else if (GM.Buff_C_LV == 2) GM.MpMax_C_8 = GM.minions_in_stage * (temp_MpMax * 0.04f);
                    else if (GM.Buff_C_LV == 3) GM.MpMax_C_8 = GM.minions_in_stage * (temp_MpMax * 0.05f);
                    else if (GM.Buff_C_LV == 4) GM.MpMax_C_8 = GM.minions_in_stage * (temp_MpMax * 0.06f);
                    else if (GM.Buff_C_LV == 5) GM.MpMax_C_8 = GM.minions_in_stage * (temp_MpMax * 0.08f);
                }
                else GM.MpMax_C_8 = 0;   //清除buff狀態 (有召喚物，但都死亡)
            }
            else GM.MpMax_C_8 = 0;   //清除buff狀態 (沒召喚物)

            // Head skill for slot C number 8 unlocks at Stronghold_LV 7; below that, HeadSkill and
            // temp_Head keep their earlier values.
            if (GM.Stronghold_LV >= 7) 
            {
                GM.HeadSkill = GameManager.AttackSkill.AoeMeteor;
                Csv_Language = csvDataDic[823];
                Language_Update();
                temp_Head = Csv_Language.TYPE + "\n";
            }

            Csv_Language = csvDataDic[83];
            Language_Update();
            temp_C = Csv_Language.TYPE + ShowMpMax.ToString("0.0") + "\n";
        }
        else
        {
            GM.MpMax_C_8 = 0; GM.Stage_M_PlusMpMax = false;
        }


        if (GM.Buff_D_NO == 8)
        {
            GM.Stage_M_PlusHpMax = true;
            // Same scheme for HP. With temp_HpMax 1000 at level 4, one minion is worth 60 (the
            // displayed value), and 5 minions make HpMax_D_8 300.
            if (GM.Buff_D_LV == 0) ShowHpMax = 1f * (temp_HpMax * 0.02f);
            else if (GM.Buff_D_LV == 1) ShowHpMax = 1f * (temp_HpMax * 0.03f);
            else if (GM.Buff_D_LV == 2) ShowHpMax = 1f * (temp_HpMax * 0.04f);
            else if (GM.Buff_D_LV == 3) ShowHpMax = 1f * (temp_HpMax * 0.05f);
            else if (GM.Buff_D_LV == 4) ShowHpMax = 1f * (temp_HpMax * 0.06f);
            else if (GM.Buff_D_LV == 5) ShowHpMax = 1f * (temp_HpMax * 0.08f);

            if (GM.Stage_M_PlusHpMax)
            {
                if (GM.minions_in_stage >= 1)
                {
                    if (GM.Buff_D_LV == 0) GM.HpMax_D_8 = GM.minions_in_stage * (temp_HpMax * 0.02f);
                    else if (GM.Buff_D_LV == 1) GM.HpMax_D_8 = GM.minions_in_stage * (temp_HpMax * 0.03f);
                    else if (GM.Buff_D_LV == 2) GM.HpMax_D_8 = GM.minions_in_stage * (temp_HpMax * 0.04f);
                    else if (GM.Buff_D_LV == 3) GM.HpMax_D_8 = GM.minions_in_stage * (temp_HpMax * 0.05f);
                    else if (GM.Buff_D_LV == 4) GM.HpMax_D_8 = GM.minions_in_stage * (temp_HpMax * 0.06f);
                    else if (GM.Buff_D_LV == 5) GM.HpMax_D_8 = GM.minions_in_stage * (temp_HpMax * 0.08f);
                }
                else GM.HpMax_D_8 = 0;
            }
            else GM.HpMax_D_8 = 0;


            Csv_Language = csvDataDic[84];
            Language_Update();
            temp_D = Csv_Language.TYPE + ShowHpMax.ToString("0.0") + "\n";
        }
        else
        {
            GM.HpMax_D_8 = 0; GM.Stage_M_PlusHpMax = false;
        }



        if (GM.Buff_E_NO == 8)
        {
            // Buff_EXP multiplier 1.2 to 3.3, reset to 1 when E is not 8.
            if (GM.Buff_E_LV == 0) GM.Buff_EXP = 1.2f;
            else if (GM.Buff_E_LV == 1) GM.Buff_EXP = 1.4f;
            else if (GM.Buff_E_LV == 2) GM.Buff_EXP = 1.6f;
            else if (GM.Buff_E_LV == 3) GM.Buff_EXP = 1.8f;
            else if (GM.Buff_E_LV == 4) GM.Buff_EXP = 2.2f;
            else if (GM.Buff_E_LV == 5) GM.Buff_EXP = 3.3f;

            Csv_Language = csvDataDic[85];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.Buff_EXP.ToString("0.0");
        }
        else GM.Buff_EXP = 1f;
    }

    private void Minion_09()
    {
        if (GM.Buff_A_NO == 9)
        {
            GM.MainHandSkill = GameManager.AttackSkill.MeleeWindBlade;
            Csv_Language = csvDataDic[91];
            Language_Update();
            temp_A = Csv_Language.TYPE + "\n";
        }
        else if (GM.Buff_B_NO == 9)
        {
            GM.OffHandSkill = GameManager.AttackSkill.MeleeWindBlade;
            Csv_Language = csvDataDic[92];
            Language_Update();
            temp_B = Csv_Language.TYPE + "\n";
        }

        if (GM.Buff_C_NO == 9)
        {
            GM.HeadSkill = GameManager.AttackSkill.None;
            // KillBonus_C is set and then read, so the amount below is always computed in this
            // branch. With player_MpMax 400 at level 1 it is 400 * 0.075 = 30.
            GM.KillBonus_C = true;
            if (GM.KillBonus_C)
            {
                if (GM.Buff_C_LV == 0) Kill_Bonus_f = GM.Player_P.player_MpMax * 0.05f;
                else if (GM.Buff_C_LV == 1) Kill_Bonus_f = GM.Player_P.player_MpMax * 0.075f;
                else if (GM.Buff_C_LV == 2) Kill_Bonus_f = GM.Player_P.player_MpMax * 0.1f;
                else if (GM.Buff_C_LV == 3) Kill_Bonus_f = GM.Player_P.player_MpMax * 0.125f;
                else if (GM.Buff_C_LV == 4) Kill_Bonus_f = GM.Player_P.player_MpMax * 0.15f;
                else if (GM.Buff_C_LV == 5) Kill_Bonus_f = GM.Player_P.player_MpMax * 0.2f;

            }
            // Kill_Enemy_Bonus is a one-shot flag: the bonus is added once and the flag is
            // cleared, so one raise adds MP once across any number of frames. This C branch runs
            // before the D branch, so when both are 9 a single raise adds only MP and D finds the
            // flag already cleared.
            if (GM.KillBonus_C && GM.Kill_Enemy_Bonus) //觸發殺敵後
            {
                GM.Player_P.player_MpNow += Kill_Bonus_f;
                GM.Kill_Enemy_Bonus = false;
            }

            Csv_Language = csvDataDic[93];
            Language_Update();
            temp_C = Csv_Language.TYPE + Kill_Bonus_f.ToString("0.0") + "\n";
        }
        else GM.KillBonus_C = false;

        if (GM.Buff_D_NO == 9)
        {
            GM.KillBonus_D = true;

            if (GM.KillBonus_D)
            {
                // Overwrites the shared Kill_Bonus_f with the HP amount. The C fragment was
                // already built from the MP amount earlier in this call.
                if (GM.Buff_D_LV == 0) Kill_Bonus_f = GM.Player_P.player_HpMax * 0.05f;
                else if (GM.Buff_D_LV == 1) Kill_Bonus_f = GM.Player_P.player_HpMax * 0.075f;
                else if (GM.Buff_D_LV == 2) Kill_Bonus_f = GM.Player_P.player_HpMax * 0.1f;
                else if (GM.Buff_D_LV == 3) Kill_Bonus_f = GM.Player_P.player_HpMax * 0.125f;
                else if (GM.Buff_D_LV == 4) Kill_Bonus_f = GM.Player_P.player_HpMax * 0.15f;
                else if (GM.Buff_D_LV == 5) Kill_Bonus_f = GM.Player_P.player_HpMax * 0.2f;

            }
            if (GM.KillBonus_D && GM.Kill_Enemy_Bonus) //觸發殺敵後
            {
                GM.Player_P.player_HpNow += Kill_Bonus_f;
                GM.Kill_Enemy_Bonus = false;
            }

            Csv_Language = csvDataDic[94];
            Language_Update();
            temp_D = Csv_Language.TYPE + Kill_Bonus_f.ToString("0.0") + "\n";
        }
        else GM.KillBonus_D = false;

        if (GM.Buff_E_NO == 9)
        {
            // Backstab multiplier 1.2 to 2.0, reset to 1 when E is not 9.
            if (GM.Buff_E_LV == 0) GM.Backstab = 1.2f;
            else if (GM.Buff_E_LV == 1) GM.Backstab = 1.3f;
            else if (GM.Buff_E_LV == 2) GM.Backstab = 1.4f;
            else if (GM.Buff_E_LV == 3) GM.Backstab = 1.5f;
            else if (GM.Buff_E_LV == 4) GM.Backstab = 1.8f;
            else if (GM.Buff_E_LV == 5) GM.Backstab = 2.0f;

            Csv_Language = csvDataDic[95];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.Backstab.ToString("0.0");
        }
        else GM.Backstab = 1f;
    }

    private void Minion_10()
    {
        // Requires Buff_A or Buff_B as in handler 7. When the flag is off, the matching skill
        // keeps whatever value it had.
        if (GM.Buff_A_NO == 10)
        {
            if (GM.Buff_A == true)
            {
                GM.MainHandSkill = GameManager.AttackSkill.Ranged7DeadlySins;
                Csv_Language = csvDataDic[101];
                Language_Update();
                temp_A = Csv_Language.TYPE + "\n";
            }
        }
        else if (GM.Buff_B_NO == 10)
        {
            if (GM.Buff_B == true)
            {
                GM.OffHandSkill = GameManager.AttackSkill.Ranged7DeadlySins;
                Csv_Language = csvDataDic[102];
                Language_Update();
                temp_B = Csv_Language.TYPE + "\n";
            }
        }

        if (GM.Buff_C_NO == 10)
        {
            GM.DieBonus_C = true;

            // The one-off amount is a share of player_MpMax: with 500 at level 3 it is 500 * 0.05
            // = 25.
            if (GM.DieBonus_C)
            {
                if (GM.Buff_C_LV == 0) Die_Bonus_f = GM.Player_P.player_MpMax * 0.02f;
                else if (GM.Buff_C_LV == 1) Die_Bonus_f = GM.Player_P.player_MpMax * 0.03f;
                else if (GM.Buff_C_LV == 2) Die_Bonus_f = GM.Player_P.player_MpMax * 0.04f;
                else if (GM.Buff_C_LV == 3) Die_Bonus_f = GM.Player_P.player_MpMax * 0.05f;
                else if (GM.Buff_C_LV == 4) Die_Bonus_f = GM.Player_P.player_MpMax * 0.06f;
                else if (GM.Buff_C_LV == 5) Die_Bonus_f = GM.Player_P.player_MpMax * 0.08f;

            }
            // Die_Minions_Bonus is consumed the same way as Kill_Enemy_Bonus. The C branch runs
            // first, so it takes the flag when C and D are both 10.
            if (GM.DieBonus_C && GM.Die_Minions_Bonus) //召喚物死亡
            {
                GM.Player_P.player_MpNow += Die_Bonus_f;
                GM.Die_Minions_Bonus = false;
            }


            // Head skill for slot C number 10 unlocks at Stronghold_LV 8; below that, HeadSkill
            // and temp_Head keep their earlier values.
            if (GM.Stronghold_LV >= 8) 
            {
                GM.HeadSkill = GameManager.AttackSkill.AoeBlackHole;
                Csv_Language = csvDataDic[1023];
                Language_Update();
                temp_Head = Csv_Language.TYPE + "\n";
            }

            Csv_Language = csvDataDic[103];
            Language_Update();
            temp_C = Csv_Language.TYPE + Die_Bonus_f.ToString("0.0") + "\n";
        }
        else GM.DieBonus_C = false;

        if (GM.Buff_D_NO == 10)
        {
            GM.DieBonus_D = true;

            if (GM.DieBonus_D)
            {
                // HP counterpart: with player_HpMax 800 at level 5 the amount is 800 * 0.08 = 64.
                // It also overwrites the shared Die_Bonus_f after the C text is built.
                if (GM.Buff_D_LV == 0) Die_Bonus_f = GM.Player_P.player_HpMax * 0.02f;
                else if (GM.Buff_D_LV == 1) Die_Bonus_f = GM.Player_P.player_HpMax * 0.03f;
                else if (GM.Buff_D_LV == 2) Die_Bonus_f = GM.Player_P.player_HpMax * 0.04f;
                else if (GM.Buff_D_LV == 3) Die_Bonus_f = GM.Player_P.player_HpMax * 0.05f;
                else if (GM.Buff_D_LV == 4) Die_Bonus_f = GM.Player_P.player_HpMax * 0.06f;
                else if (GM.Buff_D_LV == 5) Die_Bonus_f = GM.Player_P.player_HpMax * 0.08f;

            }
            if (GM.DieBonus_D && GM.Die_Minions_Bonus) //召喚物死亡
            {
                GM.Player_P.player_HpNow += Die_Bonus_f;
                GM.Die_Minions_Bonus = false;
            }

            Csv_Language = csvDataDic[104];
            Language_Update();
            temp_D = Csv_Language.TYPE + Die_Bonus_f.ToString("0.0") + "\n";
        }
        else GM.DieBonus_D = false;

        if (GM.Buff_E_NO == 10)
        {
            // ItemEffect multiplier 1.2 to 3.0, reset to 1 when E is not 10.
            if (GM.Buff_E_LV == 0) GM.ItemEffect = 1.2f;
            else if (GM.Buff_E_LV == 1) GM.ItemEffect = 1.4f;
            else if (GM.Buff_E_LV == 2) GM.ItemEffect = 1.6f;
            else if (GM.Buff_E_LV == 3) GM.ItemEffect = 1.8f;
            else if (GM.Buff_E_LV == 4) GM.ItemEffect = 2.0f;
            else if (GM.Buff_E_LV == 5) GM.ItemEffect = 3.0f;

            Csv_Language = csvDataDic[105];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.ItemEffect.ToString("0.0");
        }
        else GM.ItemEffect = 1f;
    }

    private void Minion_11()
    {
        if (GM.Buff_A_NO == 11)
        {
            if (GM.Buff_A == true)
            {
                GM.MainHandSkill = GameManager.AttackSkill.SpecialCallOfGlory;
                Csv_Language = csvDataDic[111];
                Language_Update();
                temp_A = Csv_Language.TYPE + "\n";
            }
        }
        else if (GM.Buff_B_NO == 11)
        {
            if (GM.Buff_B == true)
            {
                GM.OffHandSkill = GameManager.AttackSkill.SpecialCallOfGlory;
                Csv_Language = csvDataDic[112];
                Language_Update();
                temp_B = Csv_Language.TYPE + "\n";
            }
        }

        if (GM.Buff_C_NO == 11)
        {
            GM.HeadSkill = GameManager.AttackSkill.None;
            // Scales with enemies_in_stage instead of minions. With temp_MpMax 500 at level 1 each
            // enemy adds 500 * 0.02 = 10, which is the displayed value, so 4 enemies make
            // MpMax_C_11 40 and none make it 0.
            GM.Stage_E_PlusMpMax = true;
            if (GM.Buff_C_LV == 0) ShowMpMax = 1f * (temp_MpMax * 0.01f);
            else if (GM.Buff_C_LV == 1) ShowMpMax = 1f * (temp_MpMax * 0.02f);
            else if (GM.Buff_C_LV == 2) ShowMpMax = 1f * (temp_MpMax * 0.03f);
            else if (GM.Buff_C_LV == 3) ShowMpMax = 1f * (temp_MpMax * 0.04f);
            else if (GM.Buff_C_LV == 4) ShowMpMax = 1f * (temp_MpMax * 0.05f);
            else if (GM.Buff_C_LV == 5) ShowMpMax = 1f * (temp_MpMax * 0.08f);

            if (GM.Stage_E_PlusMpMax)
            {
                if (GM.enemies_in_stage >= 1)
                {
                    if (GM.Buff_C_LV == 0) GM.MpMax_C_11 = GM.enemies_in_stage * (temp_MpMax * 0.01f);
                    else if (GM.Buff_C_LV == 1) GM.MpMax_C_11 = GM.enemies_in_stage * (temp_MpMax * 0.02f);
                    else if (GM.Buff_C_LV == 2) GM.MpMax_C_11 = GM.enemies_in_stage * (temp_MpMax * 0.03f);
                    else if (GM.Buff_C_LV == 3) GM.MpMax_C_11 = GM.enemies_in_stage * (temp_MpMax * 0.04f);
                    else if (GM.Buff_C_LV == 4) GM.MpMax_C_11 = GM.enemies_in_stage * (temp_MpMax * 0.05f);
                    else if (GM.Buff_C_LV == 5) GM.MpMax_C_11 = GM.enemies_in_stage * (temp_MpMax * 0.08f);
                }
                else GM.MpMax_C_11 = 0; //清除buff狀態 (沒怪物)
            }
            else GM.MpMax_C_11 = 0; //清除buff狀態
            Csv_Language = csvDataDic[113];
            Language_Update();
            temp_C = Csv_Language.TYPE + ShowMpMax.ToString("0.0") + "\n";
        }
        else
        {
            GM.MpMax_C_11 = 0; GM.Stage_E_PlusMpMax = false;
        }

        if (GM.Buff_D_NO == 11)
        {
            GM.Stage_E_PlusHpMax = true;

            // With temp_HpMax 1000 at level 3 one enemy is worth 40, and 5 enemies make HpMax_D_11
            // 200.
            if (GM.Buff_D_LV == 0) ShowHpMax = 1f * (temp_HpMax * 0.01f);
            else if (GM.Buff_D_LV == 1) ShowHpMax = 1f * (temp_HpMax * 0.02f);
            else if (GM.Buff_D_LV == 2) ShowHpMax = 1f * (temp_HpMax * 0.03f);
            else if (GM.Buff_D_LV == 3) ShowHpMax = 1f * (temp_HpMax * 0.04f);
            else if (GM.Buff_D_LV == 4) ShowHpMax = 1f * (temp_HpMax * 0.05f);
            else if (GM.Buff_D_LV == 5) ShowHpMax = 1f * (temp_HpMax * 0.08f);

            if (GM.Stage_E_PlusHpMax)
            {
                if (GM.enemies_in_stage >= 1)
                {
                    if (GM.Buff_D_LV == 0) GM.HpMax_D_11 = GM.enemies_in_stage * (temp_HpMax * 0.01f);
                    else if (GM.Buff_D_LV == 1) GM.HpMax_D_11 = GM.enemies_in_stage * (temp_HpMax * 0.02f);
                    else if (GM.Buff_D_LV == 2) GM.HpMax_D_11 = GM.enemies_in_stage * (temp_HpMax * 0.03f);
                    else if (GM.Buff_D_LV == 3) GM.HpMax_D_11 = GM.enemies_in_stage * (temp_HpMax * 0.04f);
                    else if (GM.Buff_D_LV == 4) GM.HpMax_D_11 = GM.enemies_in_stage * (temp_HpMax * 0.05f);
                    else if (GM.Buff_D_LV == 5) GM.HpMax_D_11 = GM.enemies_in_stage * (temp_HpMax * 0.08f);
                }
                else GM.HpMax_D_11 = 0; //清除buff狀態 (沒怪物)
            }
            else GM.HpMax_D_11 = 0;   //清除buff狀態


            Csv_Language = csvDataDic[114];
            Language_Update();
            temp_D = Csv_Language.TYPE + ShowHpMax.ToString("0.0") + "\n";
        }
        else
        {
            GM.HpMax_D_11 = 0; GM.Stage_E_PlusHpMax = false;
        }


        if (GM.Buff_E_NO == 11)
        {
            // SkullReborn_LV equals Buff_E_LV for levels 0 to 5. It is appended as an integer with
            // no "0.0" format, so level 2 shows "2".
            GM.SkullReborn = true;
            if (GM.SkullReborn)
            {
                if (GM.Buff_E_LV == 0) GM.SkullReborn_LV = 0;
                else if (GM.Buff_E_LV == 1) GM.SkullReborn_LV = 1;
                else if (GM.Buff_E_LV == 2) GM.SkullReborn_LV = 2;
                else if (GM.Buff_E_LV == 3) GM.SkullReborn_LV = 3;
                else if (GM.Buff_E_LV == 4) GM.SkullReborn_LV = 4;
                else if (GM.Buff_E_LV == 5) GM.SkullReborn_LV = 5;
            }
            else GM.SkullReborn_LV = 0;

            Csv_Language = csvDataDic[115];
            Language_Update();
            temp_E = Csv_Language.TYPE + GM.SkullReborn_LV;
        }
        else GM.SkullReborn = false;
    }

    private void Minion_12()
    {
        if (GM.Buff_A_NO == 12)
        {
            if (GM.Buff_A == true)
            {
                // The number from skill_Random is cast straight to AttackSkill, so the skill is
                // the enum member with that number. It changes only when Update re-rolls during
                // Readying.
                GM.MainHandSkill = (GameManager.AttackSkill)skill_Random;
                Csv_Language = csvDataDic[121];
                Language_Update();
                temp_A = Csv_Language.TYPE + "\n";
            }
        }
        else if (GM.Buff_B_NO == 12)
        {
            if (GM.Buff_B == true)
            {
                GM.OffHandSkill = (GameManager.AttackSkill)skill_Random;
                Csv_Language = csvDataDic[122];
                Language_Update();
                temp_B = Csv_Language.TYPE + "\n";
            }
        }

        if (GM.Buff_C_NO == 12)
        {
            if (GM.Buff_C_LV == 0) ShowMpSecPlus_C = 2f;
            else if (GM.Buff_C_LV == 1) ShowMpSecPlus_C = 4f;
            else if (GM.Buff_C_LV == 2) ShowMpSecPlus_C = 8f;
            else if (GM.Buff_C_LV == 3) ShowMpSecPlus_C = 16f;
            else if (GM.Buff_C_LV == 4) ShowMpSecPlus_C = 32f;
            else if (GM.Buff_C_LV == 5) ShowMpSecPlus_C = 64f;

            // Exact equality: the MP regen applies only when HpNow equals player_HpMax plus
            // GM.Buff_HpMax, so any HP below that sum gives 0.
            if (GM.Player_P.player_HpNow == GM.Player_P.player_HpMax + GM.Buff_HpMax)
            {
                GM.MpSecPlus_C_12 = ShowMpSecPlus_C;
            }
            else GM.MpSecPlus_C_12 = 0f;

            // Head skill for slot C number 12 unlocks at Stronghold_LV 10 and takes the random
            // number from 13 to 16 as its AttackSkill.
            if (GM.Stronghold_LV >=10)
            {
                GM.HeadSkill = (GameManager.AttackSkill)AOEskill_Random;
                Csv_Language = csvDataDic[1223];
                Language_Update();
                temp_Head = Csv_Language.TYPE + "\n";
            }

            Csv_Language = csvDataDic[123];
            Language_Update();
            temp_C = Csv_Language.TYPE + ShowMpSecPlus_C.ToString("0.0") + "\n";
        }
        else GM.MpSecPlus_C_12 = 0f;


        if (GM.Buff_D_NO == 12)
        {
            if (GM.Buff_D_LV == 0) ShowHpSecPlus_D = 10f;
            else if (GM.Buff_D_LV == 1) ShowHpSecPlus_D = 20f;
            else if (GM.Buff_D_LV == 2) ShowHpSecPlus_D = 40f;
            else if (GM.Buff_D_LV == 3) ShowHpSecPlus_D = 60f;
            else if (GM.Buff_D_LV == 4) ShowHpSecPlus_D = 80f;
            else if (GM.Buff_D_LV == 5) ShowHpSecPlus_D = 100f;

            // Same exact-equality rule on MP: the HP regen (10 to 100) applies only while MpNow
            // equals player_MpMax plus GM.Buff_MpMax.
            if (GM.Player_P.player_MpNow == GM.Player_P.player_MpMax + GM.Buff_MpMax)
            {
                GM.HpSecPlus_D_12 = ShowHpSecPlus_D;
            }
            else GM.HpSecPlus_D_12 = 0f;

            Csv_Language = csvDataDic[124];
            Language_Update();
            temp_D = Csv_Language.TYPE + ShowHpSecPlus_D.ToString("0.0") + "\n";
        }
        else GM.HpSecPlus_D_12 = 0f;
        

        if (GM.Buff_E_NO == 12)
        {
            // The display factor is one plus the applied share at every level: 1.2 pairs with 0.2,
            // 1.8 with 0.8, and 2 with 1.
            if (GM.Buff_E_LV == 0) Show_WorkTogether_f = 1.2f;
            else if (GM.Buff_E_LV == 1) Show_WorkTogether_f = 1.3f;
            else if (GM.Buff_E_LV == 2) Show_WorkTogether_f = 1.4f;
            else if (GM.Buff_E_LV == 3) Show_WorkTogether_f = 1.5f;
            else if (GM.Buff_E_LV == 4) Show_WorkTogether_f = 1.8f;
            else if (GM.Buff_E_LV == 5) Show_WorkTogether_f = 2f;

            if (GM.WorkTogether)
            {
                if (GM.Buff_E_LV == 0) GM.WorkTogether_f = 0.2f;
                else if (GM.Buff_E_LV == 1) GM.WorkTogether_f = 0.3f;
                else if (GM.Buff_E_LV == 2) GM.WorkTogether_f = 0.4f;
                else if (GM.Buff_E_LV == 3) GM.WorkTogether_f = 0.5f;
                else if (GM.Buff_E_LV == 4) GM.WorkTogether_f = 0.8f;
                else if (GM.Buff_E_LV == 5) GM.WorkTogether_f = 1f;

                // Writes shares of the player's live stats into the GM.temp_* fields. With
                // player_Attack 50 at level 3 the share is 50 * 0.5 = 25.
                GM.temp_HpMax = GM.Player_P.player_HpMax * GM.WorkTogether_f;
                GM.temp_MpMax = GM.Player_P.player_MpMax * GM.WorkTogether_f;
                GM.temp_Attack = GM.Player_P.player_Attack * GM.WorkTogether_f;
                GM.temp_Heal = GM.Player_P.player_Heal * GM.WorkTogether_f;
                GM.temp_Move_Force = GM.Player_P.player_Move_Force * GM.WorkTogether_f;
                GM.temp_Move_Speed = GM.Player_P.player_Move_Speed * GM.WorkTogether_f;
                GM.temp_Jump = GM.Player_P.player_Jump * GM.WorkTogether_f;
                
            }
            else
            {
                // With WorkTogether off the share is 0, so every GM.temp_* stat becomes 0 while
                // the slot stays 12.
                GM.WorkTogether_f = 0f;

                GM.temp_HpMax = GM.Player_P.player_HpMax * GM.WorkTogether_f;
                GM.temp_MpMax = GM.Player_P.player_MpMax * GM.WorkTogether_f;
                GM.temp_Attack = GM.Player_P.player_Attack * GM.WorkTogether_f;
                GM.temp_Heal = GM.Player_P.player_Heal * GM.WorkTogether_f;
                GM.temp_Move_Force = GM.Player_P.player_Move_Force * GM.WorkTogether_f;
                GM.temp_Move_Speed = GM.Player_P.player_Move_Speed * GM.WorkTogether_f;
                GM.temp_Jump = GM.Player_P.player_Jump * GM.WorkTogether_f;
            }

            Csv_Language = csvDataDic[125];
            Language_Update();
            temp_E = Csv_Language.TYPE + Show_WorkTogether_f.ToString("0.0");
        }
        else
        {
            // When E is not 12, WorkTogether is forced off and the share is zeroed. The GM.temp_*
            // fields are not written here, so they keep the last values computed above.
            GM.WorkTogether = false;
            GM.WorkTogether_f = 0;
        }
    }
}
