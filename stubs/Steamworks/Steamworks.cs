// Stand-in for Steamworks.NET (the Steam platform service): no Steam client here. Achievements and stats are kept in
// memory (what was set is what is read back), the persona name is the system user's name, screenshots do nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();
        static readonly Dictionary<string, int> intStats = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floatStats = new Dictionary<string, float>();

        static SteamUserStats() { Engine.OnReset += () => ResetAllStats(true); }

        public static bool SetAchievement(string pchName) { achieved.Add(pchName); return true; }
        public static bool ClearAchievement(string pchName) { achieved.Remove(pchName); return true; }
        public static bool GetAchievement(string pchName, out bool pbAchieved) { pbAchieved = achieved.Contains(pchName); return true; }

        // No achievement definitions here: every display attribute ("name", "desc", ...) is the achievement's id.
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey) { return pchName; }

        public static bool SetStat(string pchName, int nData) { floatStats.Remove(pchName); intStats[pchName] = nData; return true; }
        public static bool SetStat(string pchName, float fData) { intStats.Remove(pchName); floatStats[pchName] = fData; return true; }
        public static bool GetStat(string pchName, out int pData) { return intStats.TryGetValue(pchName, out pData); }
        public static bool GetStat(string pchName, out float pData) { return floatStats.TryGetValue(pchName, out pData); }

        // Nothing to upload: the values are already kept.
        public static bool StoreStats() { return true; }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            intStats.Clear(); floatStats.Clear();
            if (bAchievementsToo) achieved.Clear();
            return true;
        }
    }

    public static class SteamFriends
    {
        // The system user's name (never a developer's Steam name).
        public static string GetPersonaName() { return Environment.UserName; }
    }

    public static class SteamApps
    {
        // Steam's API language name for the default language.
        public static string GetCurrentGameLanguage() { return "english"; }
    }

    public static class SteamScreenshots
    {
        public static void TriggerScreenshot() { }
    }
}
