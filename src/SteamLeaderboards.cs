using UnityEngine;
using Steamworks;
using System.Collections.Generic;

/// <summary>
/// Uploads scores to this game's Steam leaderboards and downloads them; it lives across scene
/// loads. Each board's name on Steam is its LeaderboardID name.
/// </summary>
public class SteamLeaderboards : MonoBehaviour
{
    /// <summary>
    /// The three whole-game boards (easy, hard, death), then three per stage for stages 0 to 6
    /// (DAY 1 to DAY 7), in that order, since the scripts compute these values.
    /// </summary>
    public enum LeaderboardID
    {
        LEADERBOARD_01_GAME_EASY,
        LEADERBOARD_02_GAME_HARD,
        LEADERBOARD_03_GAME_DEATH,
        LEADERBOARD_04_DAY1_EASY,
        LEADERBOARD_05_DAY1_HARD,
        LEADERBOARD_06_DAY1_DEATH,
        LEADERBOARD_07_DAY2_EASY,
        LEADERBOARD_08_DAY2_HARD,
        LEADERBOARD_09_DAY2_DEATH,
        LEADERBOARD_10_DAY3_EASY,
        LEADERBOARD_11_DAY3_HARD,
        LEADERBOARD_12_DAY3_DEATH,
        LEADERBOARD_13_DAY4_EASY,
        LEADERBOARD_14_DAY4_HARD,
        LEADERBOARD_15_DAY4_DEATH,
        LEADERBOARD_16_DAY5_EASY,
        LEADERBOARD_17_DAY5_HARD,
        LEADERBOARD_18_DAY5_DEATH,
        LEADERBOARD_19_DAY6_EASY,
        LEADERBOARD_20_DAY6_HARD,
        LEADERBOARD_21_DAY6_DEATH,
        LEADERBOARD_22_DAY7_EASY,
        LEADERBOARD_23_DAY7_HARD,
        LEADERBOARD_24_DAY7_DEATH
    };

    public class ScoreEntry
    {
        public LeaderboardEntry_t m_entry;
        public int[] m_details;
    }

    /// <summary>
    /// One board to download: ranks rangeStart to rangeEnd, with up to maxDetails details each.
    /// The entries arrive in m_scores, best first.
    /// </summary>
    public class ScoreDownloadRequest
    {
        public LeaderboardID m_leaderboardID;
        public ELeaderboardDataRequest m_request;
        public int m_rangeStart;
        public int m_rangeEnd;
        public int m_maxDetails;
        public List<ScoreEntry> m_scores = new List<ScoreEntry>();

        public ScoreDownloadRequest(LeaderboardID leaderboardID, ELeaderboardDataRequest request, int rangeStart, int rangeEnd, int maxDetails)
        {
            m_leaderboardID = leaderboardID;
            m_request = request;
            m_rangeStart = rangeStart;
            m_rangeEnd = rangeEnd;
            m_maxDetails = maxDetails;
        }
    }

    private Dictionary<LeaderboardID, SteamLeaderboard_t> m_boards = new Dictionary<LeaderboardID, SteamLeaderboard_t>();

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Keeps the best score of the user on the board, with details (or none). callback, if any, is
    /// told whether the upload went through.
    /// </summary>
    public void UploadScore(LeaderboardID leaderboardID, int score, List<int> details, System.Action<bool> callback)
    {
        FindLeaderboard(leaderboardID, delegate(bool found, SteamLeaderboard_t board)
        {
            if (!found)
            {
                if (callback != null) callback(false);
                return;
            }
            int[] detailArray = details == null ? new int[0] : details.ToArray();
            SteamAPICall_t call = SteamUserStats.UploadLeaderboardScore(board, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, detailArray, detailArray.Length);
            CallResult<LeaderboardScoreUploaded_t>.Create(delegate(LeaderboardScoreUploaded_t result, bool ioFailure)
            {
                bool success = !ioFailure && result.m_bSuccess != 0;
                Debug.Log("Leaderboard " + leaderboardID + ": score " + score + (success ? " uploaded." : " upload failed."));
                if (callback != null) callback(success);
            }).Set(call);
        });
    }

    /// <summary>
    /// Downloads the requests one after another, then calls callback once with the filled
    /// requests, or with false as soon as one board fails.
    /// </summary>
    public void DownloadScores(List<ScoreDownloadRequest> requests, System.Action<bool, List<ScoreDownloadRequest>> callback)
    {
        DownloadNext(requests, 0, callback);
    }

    private void DownloadNext(List<ScoreDownloadRequest> requests, int index, System.Action<bool, List<ScoreDownloadRequest>> callback)
    {
        if (index >= requests.Count)
        {
            callback(true, requests);
            return;
        }
        ScoreDownloadRequest request = requests[index];
        FindLeaderboard(request.m_leaderboardID, delegate(bool found, SteamLeaderboard_t board)
        {
            if (!found)
            {
                callback(false, requests);
                return;
            }
            SteamAPICall_t call = SteamUserStats.DownloadLeaderboardEntries(board, request.m_request, request.m_rangeStart, request.m_rangeEnd);
            CallResult<LeaderboardScoresDownloaded_t>.Create(delegate(LeaderboardScoresDownloaded_t result, bool ioFailure)
            {
                if (ioFailure)
                {
                    callback(false, requests);
                    return;
                }
                request.m_scores.Clear();
                for (int i = 0; i < result.m_cEntryCount; i++)
                {
                    ScoreEntry entry = new ScoreEntry();
                    int[] details = new int[request.m_maxDetails];
                    if (SteamUserStats.GetDownloadedLeaderboardEntry(result.m_hSteamLeaderboardEntries, i, out entry.m_entry, details, request.m_maxDetails))
                    {
                        // Keeps only the details that came with the entry.
                        entry.m_details = new int[entry.m_entry.m_cDetails];
                        System.Array.Copy(details, entry.m_details, entry.m_details.Length);
                        request.m_scores.Add(entry);
                    }
                }
                DownloadNext(requests, index + 1, callback);
            }).Set(call);
        });
    }

    /// <summary>
    /// A board is looked up on Steam once and remembered for the rest of the run.
    /// </summary>
    private void FindLeaderboard(LeaderboardID leaderboardID, System.Action<bool, SteamLeaderboard_t> then)
    {
        if (!SteamManager.Initialized)
        {
            then(false, new SteamLeaderboard_t());
            return;
        }
        SteamLeaderboard_t known;
        if (m_boards.TryGetValue(leaderboardID, out known))
        {
            then(true, known);
            return;
        }
        SteamAPICall_t call = SteamUserStats.FindLeaderboard(leaderboardID.ToString());
        CallResult<LeaderboardFindResult_t>.Create(delegate(LeaderboardFindResult_t result, bool ioFailure)
        {
            bool found = !ioFailure && result.m_bLeaderboardFound != 0;
            if (found)
            {
                m_boards[leaderboardID] = result.m_hSteamLeaderboard;
            }
            else
            {
                Debug.LogWarning("Leaderboard " + leaderboardID + " was not found.");
            }
            then(found, result.m_hSteamLeaderboard);
        }).Set(call);
    }
}
