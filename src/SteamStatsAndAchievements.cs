/*
 * Keeps a local copy of this game's Steam achievements and stats and sends changes to Steam. When
 * Steam is initialized, OnEnable records the app id and registers three callbacks. Update retries
 * RequestCurrentStats until it succeeds, and OnUserStatsReceived then fills the local tables and
 * sets m_statsRetrieved. The public methods do nothing until that flag is set. They change a local
 * entry, call SteamUserStats and set m_uploadStats, which Update turns into StoreStats calls until
 * one succeeds.
 */
using UnityEngine;
using Steamworks;

public class SteamStatsAndAchievements : MonoBehaviour
{
    /// <summary>
    /// Not assigned in this class, so it keeps the enum default (value 0), ACH_NEKONAVY, which
    /// CheckMetaAchievement treats as the meta achievement.
    /// </summary>
    private AchievementID m_metaAchievementID;

    /// <summary>
    /// API names come from the enum member names, so each AchievementID name must match the Steam
    /// API name. The name strings given here are replaced by Steam's display name and description
    /// once stats arrive.
    /// </summary>
    private Achievement_t[] m_Achievements = new Achievement_t[]
    {
        new Achievement_t(AchievementID.ACH_NEKONAVY, "Legend of Nako Navy", ""),
        new Achievement_t(AchievementID.ACH_COMPLETEGAME, "I'm Back!", ""),
        new Achievement_t(AchievementID.ACH_COMPLETENOCONTINUE, "One Coin", ""),
        new Achievement_t(AchievementID.ACH_COMPLETEHARD, "Ace Fighter Cat", ""),
        new Achievement_t(AchievementID.ACH_COMPLETEDEATH, "Death Cat 2017", ""),
        new Achievement_t(AchievementID.ACH_COMPLETEGINNOSUKE, "Sword Master", ""),
        new Achievement_t(AchievementID.ACH_DEATH, "Curiosity", ""),
        new Achievement_t(AchievementID.ACH_ALLCATS, "Everyone's Here", ""),
        new Achievement_t(AchievementID.ACH_ALLCATSPLAY, "Everyone's on a Mission", ""),
        new Achievement_t(AchievementID.ACH_GOLD, "Massive Fortune", ""),
        new Achievement_t(AchievementID.ACH_BOMBS, "Bomber! Bomber!", ""),
        new Achievement_t(AchievementID.ACH_SECRET1UP, "Secret 1UP", ""),
        new Achievement_t(AchievementID.ACH_ROUTE, "Go This Way", ""),
        new Achievement_t(AchievementID.ACH_BOSSNODMG1, "Defeat of Modern Medical Treatment", ""),
        new Achievement_t(AchievementID.ACH_BOSSNODMG2, "Mermaid Girl", ""),
        new Achievement_t(AchievementID.ACH_CREDITS, "Rich Man", ""),
        new Achievement_t(AchievementID.ACH_ENDURANCE, "Endurance Contest", ""),
        new Achievement_t(AchievementID.ACH_FLOWER, "Been There", ""),
        new Achievement_t(AchievementID.ACH_RESET, "Drop Out", ""),
        new Achievement_t(AchievementID.ACH_NOBOMBS, "Can't Take this Anymore", ""),
    };

    /// <summary>
    /// Has no entries, so both UpdateStat overloads log a not-found warning and return.
    /// </summary>
    private Stat_t[] m_Stats = new Stat_t[]
    { };

    /// <summary>
    /// Static, so these values are shared by every instance. OnEnable resets the two request flags.
    /// </summary>
    private static CGameID m_GameID;
    private static bool m_requestedStats;
    private static bool m_statsRetrieved;
    /// <summary>
    /// Set by any local change and cleared only once StoreStats returns true.
    /// </summary>
    private static bool m_uploadStats;
    
    /// <summary>
    /// Held in fields so the Callback objects, and with them the registrations, stay referenced.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    private void OnEnable()
    {
        DontDestroyOnLoad(gameObject);

        // Without Steam the object still persists but registers no callbacks; every other method
        // returns early on the same check.
        if (!SteamManager.Initialized)
            return;

        m_GameID = new CGameID(SteamUtils.GetAppID());

        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

        m_requestedStats = false;
        // Reset so that re-enabling the component asks Steam for fresh values.
        m_statsRetrieved = false;
    }

    private void Update()
    {
        if (!SteamManager.Initialized)
            return;

        if (!m_requestedStats)
        {
            // Retried each frame until Steam accepts the request; the data itself arrives later
            // through OnUserStatsReceived.
            bool success = SteamUserStats.RequestCurrentStats();
            m_requestedStats = success;
        }

        // Uploads wait until OnUserStatsReceived has loaded Steam's values.
        if (!m_statsRetrieved)
            return;

        if (m_uploadStats)
        {
            // When StoreStats returns false, m_uploadStats stays true and the next frame tries
            // again. The outcome of a store arrives in OnUserStatsStored.
            bool success = SteamUserStats.StoreStats();
            m_uploadStats = !success;
        }
    }

    public void UnlockAchievement(AchievementID achievementID)
    {
        if (!SteamManager.Initialized)
            return;

        if (!m_statsRetrieved)
            return;

        string achString = achievementID.ToString();
        // Looks the entry up by its enum name; -1 means the id has no entry in m_Achievements.
        int achToModify = System.Array.FindIndex(m_Achievements, w => w.m_APIName == achString);
        if (achToModify == -1)
        {
            Debug.LogWarning("Warning: Failed to find achievement " + achString + ".");
            return;
        }

        // An already unlocked achievement is only logged; it is still set again and an upload is
        // still queued.
        if (m_Achievements[achToModify].m_achieved)
        {
            Debug.LogFormat("Achievement " + achString + " is already unlocked.");
        }

        m_Achievements[achToModify].m_achieved = true;
        SteamUserStats.SetAchievement(m_Achievements[achToModify].m_APIName);
        // Each unlock re-checks whether every other achievement is now done.
        CheckMetaAchievement();

        m_uploadStats = true;
    }

    public void CheckMetaAchievement()
    {
        if (!SteamManager.Initialized)
            return;

        if (!m_statsRetrieved)
            return;

        int metaAchToModify = System.Array.FindIndex(m_Achievements, w => w.m_APIName == m_metaAchievementID.ToString());
        if (metaAchToModify == -1)
        {
            Debug.LogWarning("Warning: Failed to find meta achievement " + m_metaAchievementID.ToString() + ".");
            return;
        }
        if (m_Achievements[metaAchToModify].m_achieved)
        {
            return;
        }

        int totalUnlocked = 0;

        foreach (Achievement_t ach in m_Achievements)
        {
            if (ach.m_achieved)
                totalUnlocked++;
            else
                continue;
        }

        // The meta entry is still locked here, so with 20 entries, 19 unlocked means every other
        // one is done. UnlockAchievement then calls back into this method, which returns at the
        // achieved check because ACH_NEKONAVY is now set.
        if (totalUnlocked == m_Achievements.Length - 1)
        {
            UnlockAchievement(AchievementID.ACH_NEKONAVY);
            m_uploadStats = true;
        }
    }

    /// <summary>
    /// Changes only stats declared Int and logs and skips others. Increase adds to the cached
    /// value; any other adjust type replaces it. Example: cached 5 with Increase 3 sends 8, with
    /// Set 3 sends 3. The cached value comes from OnUserStatsReceived.
    /// </summary>
    public void UpdateStat(StatID statID, StatAdjustType adjustType, int statValue)
    {
        if (!SteamManager.Initialized)
            return;

        if (!m_statsRetrieved)
            return;

        string statString = statID.ToString();
        int statToModify = System.Array.FindIndex(m_Stats, w => w.m_APIName == statString);
        if (statToModify == -1)
        {
            Debug.LogWarning("Warning: Failed to find stat " + statString + ".");
            return;
        }

        if (m_Stats[statToModify].m_valueType != StatValueType.Int)
        {
            Debug.LogWarning("Warning: Int value type passed to Steam Stat " + m_Stats[statToModify].m_APIName + ". Ignoring...");
            return;
        }

        if (adjustType == StatAdjustType.Increase)
        {
            m_Stats[statToModify].m_intValue += statValue;
        }
        else
        {
            m_Stats[statToModify].m_intValue = statValue;
        }

        SteamUserStats.SetStat(m_Stats[statToModify].m_APIName, m_Stats[statToModify].m_intValue);
        m_uploadStats = true;
    }

    /// <summary>
    /// Float counterpart with the same add-or-replace rule; it changes only stats declared Float.
    /// </summary>
    public void UpdateStat(StatID statID, StatAdjustType adjustType, float statValue)
    {
        if (!SteamManager.Initialized)
            return;

        if (!m_statsRetrieved)
            return;

        string statString = statID.ToString();
        int statToModify = System.Array.FindIndex(m_Stats, w => w.m_APIName == statString);
        if (statToModify == -1)
        {
            Debug.LogWarningFormat("Warning: Failed to find stat " + statString + ".");
            return;
        }

        if (m_Stats[statToModify].m_valueType != StatValueType.Float)
        {
            Debug.LogWarningFormat("Warning: Float value type passed to Steam Stat " + m_Stats[statToModify].m_APIName + ". Ignoring...");
            return;
        }

        if (adjustType == StatAdjustType.Increase)
        {
            m_Stats[statToModify].m_floatValue += statValue;
        }
        else
        {
            m_Stats[statToModify].m_floatValue = statValue;
        }
        
        SteamUserStats.SetStat(m_Stats[statToModify].m_APIName, m_Stats[statToModify].m_floatValue);
        m_uploadStats = true;
    }

    // Callbacks:
    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        // Replies for any other app id are ignored.
        if ((ulong)m_GameID != pCallback.m_nGameID)
            return;

        if (pCallback.m_eResult == EResult.k_EResultOK)
        {
            Debug.Log("Retrieved stats and achievements from Steam.");

            // load achievements
            foreach (Achievement_t ach in m_Achievements)
            {
                // Achievement_t is a class, so writing through the loop variable updates the array
                // entry itself. On success the display name and description are replaced with
                // Steam's.
                bool success = SteamUserStats.GetAchievement(ach.m_APIName, out ach.m_achieved);
                if (success)
                {
                    ach.m_name = SteamUserStats.GetAchievementDisplayAttribute(ach.m_APIName, "name");
                    ach.m_description = SteamUserStats.GetAchievementDisplayAttribute(ach.m_APIName, "desc");
                }
                else
                {
                    Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_ID + ".");
                }
            }

            // load stats
            foreach (Stat_t stat in m_Stats)
            {
                bool success = false;
                // Any type other than Int, AVGRate included, is read as a float.
                if (stat.m_valueType == StatValueType.Int)
                {
                    success = SteamUserStats.GetStat(stat.m_APIName, out stat.m_intValue);
                }
                else
                {
                    success = SteamUserStats.GetStat(stat.m_APIName, out stat.m_floatValue);
                }
                if (!success)
                {
                    Debug.LogWarning("SteamUserStats.GetStat failed for Stat " + stat.m_APIName + ".");
                }
            }

            // Set even when some single reads failed, which opens all public methods.
            m_statsRetrieved = true;
        }
        else
        {
            // m_statsRetrieved stays false; with m_requestedStats already true, Update makes no
            // new request.
            Debug.LogWarning("RequestStats - failed, " + pCallback.m_eResult + ".");
        }
    }

    private void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        if ((ulong)m_GameID != pCallback.m_nGameID)
            return;

        if (pCallback.m_eResult == EResult.k_EResultOK)
        {
            Debug.Log("StoreStats: Success.");
        }
        else if (pCallback.m_eResult == EResult.k_EResultInvalidParam)
        {
            // InvalidParam means Steam rejected some values. A made-up OK reply reloads the local
            // tables from what SteamUserStats now reports.
            Debug.LogWarning("StoreStats - some failed to validate.");
            UserStatsReceived_t callback = new UserStatsReceived_t();
            callback.m_eResult = EResult.k_EResultOK;
            callback.m_nGameID = (ulong)m_GameID;
            OnUserStatsReceived(callback);
        }
        else
        {
            Debug.LogWarning("StoreStats: - Failure (" + pCallback.m_eResult + ").");
        }
    }

    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        if ((ulong)m_GameID != pCallback.m_nGameID)
            return;

        // A zero maximum marks a full unlock; otherwise the callback reports progress toward one.
        if (pCallback.m_nMaxProgress == 0)
        {
            Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
        }
        else
        {
            Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
        }
    }

    /// <summary>
    /// Being a class, each entry is shared, so foreach loops and FindIndex results change the
    /// array's own entries.
    /// </summary>
    private class Achievement_t
    {
        public AchievementID m_ID;
        public string m_APIName;
        public string m_name;
        public string m_description;
        public bool m_achieved;

        public Achievement_t(AchievementID achievementID, string name, string desc)
        {
            m_ID = achievementID;
            m_APIName = achievementID.ToString();
            m_name = name;
            m_description = desc;
            m_achieved = false;
        }
    }

    /// <summary>
    /// Only m_intValue or m_floatValue is used, chosen by m_valueType.
    /// </summary>
    private class Stat_t
    {
        public StatID m_ID;
        public StatValueType m_valueType;
        public string m_APIName;
        public int m_intValue;
        public float m_floatValue;

        public Stat_t(StatID statID, StatValueType statType)
        {
            m_ID = statID;
            m_valueType = statType;
            m_APIName = statID.ToString();
            m_intValue = 0;
            m_floatValue = 0;
        }
    }

    /// <summary>
    /// Member names serve as Steam API names through ToString, so renaming a member changes which
    /// achievement it targets.
    /// </summary>
    public enum AchievementID
    {
        ACH_NEKONAVY,
        ACH_COMPLETEGAME,
        ACH_COMPLETENOCONTINUE,
        ACH_COMPLETEHARD,
        ACH_COMPLETEDEATH,
        ACH_COMPLETEGINNOSUKE,
        ACH_DEATH,
        ACH_ALLCATS,
        ACH_ALLCATSPLAY,
        ACH_GOLD,
        ACH_BOMBS,
        ACH_SECRET1UP,
        ACH_ROUTE,
        ACH_BOSSNODMG1,
        ACH_BOSSNODMG2,
        ACH_CREDITS,
        ACH_ENDURANCE,
        ACH_FLOWER,
        ACH_RESET,
        ACH_NOBOMBS
    };

    /// <summary>
    /// Has no members, so no Stat_t can be built for m_Stats.
    /// </summary>
    public enum StatID
    { };

    public enum StatValueType
    {
        Int,
        Float,
        AVGRate
    };

    /// <summary>
    /// Increase adds to the cached stat value; Set replaces it.
    /// </summary>
    public enum StatAdjustType
    {
        Increase,
        Set
    };
}
