// Stand-in for Steam and its API (namespace Steamworks): a plain local Steam for one signed-in
// user, kept in memory for the run. Only the members that SteamStatsAndAchievements,
// cat_nameentry, SteamManager and SteamLeaderboards call. Callbacks and call results are queued
// when the API is called and delivered by SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8 }
	public enum ELeaderboardDataRequest { k_ELeaderboardDataRequestGlobal = 0 }
	public enum ELeaderboardUploadScoreMethod { k_ELeaderboardUploadScoreMethodKeepBest = 1 }

	public struct AppId_t
	{
		public uint m_AppId;
		public AppId_t(uint value) { m_AppId = value; }
	}

	public struct CGameID
	{
		readonly ulong id;
		public CGameID(AppId_t appId) { id = appId.m_AppId; }
		public static explicit operator ulong(CGameID g) { return g.id; }
	}

	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;
		public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
	}

	public struct SteamLeaderboard_t { public ulong m_SteamLeaderboard; }
	public struct SteamLeaderboardEntries_t { public ulong m_SteamLeaderboardEntries; }

	public struct UserStatsReceived_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
		public uint m_nCurProgress;
		public uint m_nMaxProgress;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public int m_nScore;
		public byte m_bScoreChanged;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	public struct LeaderboardEntry_t
	{
		public int m_nGlobalRank;
		public int m_nScore;
		public int m_cDetails;
	}

	/// <summary>A handler for every callback of type T that Steam posts.</summary>
	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);
		static readonly List<Callback<T>> registered = new List<Callback<T>>();
		readonly DispatchDelegate handler;

		Callback(DispatchDelegate handler) { this.handler = handler; }

		public static Callback<T> Create(DispatchDelegate func)
		{
			Callback<T> c = new Callback<T>(func);
			if (registered.Count == 0) SteamState.OnReset(registered.Clear);
			registered.Add(c);
			return c;
		}

		internal static void Deliver(T data)
		{
			foreach (Callback<T> c in registered.ToArray()) c.handler(data);
		}
	}

	/// <summary>The handler for the result of one API call, once Set to that call.</summary>
	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);
		static readonly Dictionary<ulong, CallResult<T>> waiting = new Dictionary<ulong, CallResult<T>>();
		APIDispatchDelegate handler;

		public static CallResult<T> Create(APIDispatchDelegate func = null) { return new CallResult<T> { handler = func }; }

		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null) handler = func;
			if (waiting.Count == 0) SteamState.OnReset(waiting.Clear);
			waiting[hAPICall.m_SteamAPICall] = this;
		}

		internal static void Deliver(ulong call, T data)
		{
			CallResult<T> cr;
			if (!waiting.TryGetValue(call, out cr)) return;
			waiting.Remove(call);
			if (cr.handler != null) cr.handler(data, false);
		}
	}

	public static class SteamAPI
	{
		public static bool Init()
		{
			SteamState.running = true;
			return true;
		}

		public static void RunCallbacks()
		{
			List<Action> due = new List<Action>(SteamState.queue);
			SteamState.queue.Clear();
			foreach (Action a in due) a();
		}

		public static void Shutdown() { SteamState.running = false; }
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID() { return new AppId_t(SteamState.AppId); }

		/// <summary>The real UTC clock in Unix seconds.</summary>
		public static uint GetServerRealTime() { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	public static class SteamUserStats
	{
		public static bool RequestCurrentStats()
		{
			if (!SteamState.running) return false;
			SteamState.Post(new UserStatsReceived_t { m_nGameID = SteamState.AppId, m_eResult = EResult.k_EResultOK });
			return true;
		}

		/// <summary>Any achievement name is known; it starts locked.</summary>
		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = SteamState.achieved.Contains(pchName);
			return SteamState.running;
		}

		public static bool SetAchievement(string pchName)
		{
			if (!SteamState.running) return false;
			if (SteamState.achieved.Add(pchName)) SteamState.unstored.Add(pchName);
			return true;
		}

		public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
		{
			return pchKey == "name" ? pchName : "";
		}

		public static bool GetStat(string pchName, out int pData)
		{
			pData = SteamState.intStats.TryGetValue(pchName, out pData) ? pData : 0;
			return SteamState.running;
		}

		public static bool GetStat(string pchName, out float pData)
		{
			pData = SteamState.floatStats.TryGetValue(pchName, out pData) ? pData : 0f;
			return SteamState.running;
		}

		public static bool SetStat(string pchName, int nData) { SteamState.intStats[pchName] = nData; return SteamState.running; }
		public static bool SetStat(string pchName, float fData) { SteamState.floatStats[pchName] = fData; return SteamState.running; }

		/// <summary>Queues UserStatsStored_t, then UserAchievementStored_t for each achievement set since the last store.</summary>
		public static bool StoreStats()
		{
			if (!SteamState.running) return false;
			SteamState.Post(new UserStatsStored_t { m_nGameID = SteamState.AppId, m_eResult = EResult.k_EResultOK });
			foreach (string name in SteamState.unstored)
			{
				SteamState.Post(new UserAchievementStored_t { m_nGameID = SteamState.AppId, m_rgchAchievementName = name });
			}
			SteamState.unstored.Clear();
			return true;
		}

		/// <summary>Boards are made on first use, as if set up for the app.</summary>
		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
		{
			int index = SteamState.boardNames.IndexOf(pchLeaderboardName);
			if (index < 0)
			{
				SteamState.boardNames.Add(pchLeaderboardName);
				SteamState.boards.Add(new Dictionary<ulong, SteamState.Entry>());
				index = SteamState.boards.Count - 1;
			}
			SteamLeaderboard_t handle = new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)index + 1 };
			return SteamState.PostResult(new LeaderboardFindResult_t { m_hSteamLeaderboard = handle, m_bLeaderboardFound = 1 });
		}

		/// <summary>Keeps the user's best score, with the details sent with it.</summary>
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			Dictionary<ulong, SteamState.Entry> board = SteamState.Board(hSteamLeaderboard);
			LeaderboardScoreUploaded_t result = new LeaderboardScoreUploaded_t { m_hSteamLeaderboard = hSteamLeaderboard, m_nScore = nScore };
			if (board != null)
			{
				result.m_bSuccess = 1;
				SteamState.Entry old;
				if (!board.TryGetValue(SteamState.UserId, out old) || nScore > old.score)
				{
					int[] details = new int[Math.Min(cScoreDetailsCount, pScoreDetails == null ? 0 : pScoreDetails.Length)];
					if (details.Length > 0) Array.Copy(pScoreDetails, details, details.Length);
					board[SteamState.UserId] = new SteamState.Entry { score = nScore, details = details };
					result.m_bScoreChanged = 1;
				}
			}
			return SteamState.PostResult(result);
		}

		/// <summary>Global ranks rangeStart..rangeEnd, best first.</summary>
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			List<SteamState.Entry> rows = new List<SteamState.Entry>();
			Dictionary<ulong, SteamState.Entry> board = SteamState.Board(hSteamLeaderboard);
			if (board != null) rows.AddRange(board.Values);
			rows.Sort((a, b) => b.score.CompareTo(a.score));
			List<LeaderboardEntry_t> entries = new List<LeaderboardEntry_t>();
			List<int[]> details = new List<int[]>();
			for (int rank = Math.Max(nRangeStart, 1); rank <= nRangeEnd && rank <= rows.Count; rank++)
			{
				SteamState.Entry e = rows[rank - 1];
				entries.Add(new LeaderboardEntry_t { m_nGlobalRank = rank, m_nScore = e.score, m_cDetails = e.details.Length });
				details.Add(e.details);
			}
			SteamState.downloads.Add(new KeyValuePair<List<LeaderboardEntry_t>, List<int[]>>(entries, details));
			SteamLeaderboardEntries_t handle = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = (ulong)SteamState.downloads.Count };
			return SteamState.PostResult(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboard = hSteamLeaderboard, m_hSteamLeaderboardEntries = handle, m_cEntryCount = entries.Count });
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			pLeaderboardEntry = new LeaderboardEntry_t();
			int n = (int)hSteamLeaderboardEntries.m_SteamLeaderboardEntries - 1;
			if (n < 0 || n >= SteamState.downloads.Count || index < 0 || index >= SteamState.downloads[n].Key.Count) return false;
			pLeaderboardEntry = SteamState.downloads[n].Key[index];
			int[] details = SteamState.downloads[n].Value[index];
			int count = Math.Min(Math.Min(cDetailsMax, details.Length), pDetails == null ? 0 : pDetails.Length);
			if (count > 0) Array.Copy(details, pDetails, count);
			pLeaderboardEntry.m_cDetails = count;
			return true;
		}
	}

	/// <summary>The local Steam's state, and the hooks the tests use (not Steam API).</summary>
	public static class SteamState
	{
		public const uint AppId = 480;
		public const ulong UserId = 1;

		internal class Entry
		{
			public int score;
			public int[] details;
		}

		internal static bool running;
		internal static readonly List<Action> queue = new List<Action>();
		internal static readonly HashSet<string> achieved = new HashSet<string>();
		internal static readonly List<string> unstored = new List<string>();
		internal static readonly Dictionary<string, int> intStats = new Dictionary<string, int>();
		internal static readonly Dictionary<string, float> floatStats = new Dictionary<string, float>();
		internal static readonly List<string> boardNames = new List<string>();
		internal static readonly List<Dictionary<ulong, Entry>> boards = new List<Dictionary<ulong, Entry>>();
		internal static readonly List<KeyValuePair<List<LeaderboardEntry_t>, List<int[]>>> downloads = new List<KeyValuePair<List<LeaderboardEntry_t>, List<int[]>>>();
		static readonly List<Action> resets = new List<Action>();
		static ulong lastCall;

		internal static void OnReset(Action a) { resets.Add(a); }
		internal static void Post<T>(T data) { queue.Add(() => Callback<T>.Deliver(data)); }

		internal static SteamAPICall_t PostResult<T>(T data)
		{
			ulong call = ++lastCall;
			queue.Add(() => CallResult<T>.Deliver(call, data));
			return new SteamAPICall_t(call);
		}

		internal static Dictionary<ulong, Entry> Board(SteamLeaderboard_t h)
		{
			int i = (int)h.m_SteamLeaderboard - 1;
			return i >= 0 && i < boards.Count ? boards[i] : null;
		}

		/// <summary>The signed-in user's score and details on a board, if any.</summary>
		public static bool TryGetEntry(string board, out int score, out int[] details)
		{
			Entry e = null;
			int i = boardNames.IndexOf(board);
			bool found = i >= 0 && boards[i].TryGetValue(UserId, out e);
			score = found ? e.score : 0;
			details = found ? e.details : null;
			return found;
		}

		public static void Reset()
		{
			foreach (Action a in resets) a();
			resets.Clear();
			running = false;
			queue.Clear();
			achieved.Clear();
			unstored.Clear();
			intStats.Clear();
			floatStats.Clear();
			boardNames.Clear();
			boards.Clear();
			downloads.Clear();
		}
	}
}
