using System;

/// <summary>
/// Everything ud_god saves in the user data file: the player's record in _iUser and a copy of the
/// settings in _iUserConfig. Both round-trip through ud_god's XmlSerializer code.
/// </summary>
[Serializable]
public class UserData {
	public iUserData _iUser = new iUserData();
	public ALDAREXConfigData _iUserConfig = new ALDAREXConfigData();

	/// <summary>
	/// Settings, counters, unlocks, medals and the three 20-row rank tables (hard without a suffix,
	/// _easy and _death). Rank rows start empty and score 0, so any score above 0 takes a place.
	/// </summary>
	[Serializable]
	public class iUserData {
		public LanguageID FBFlanguage = LanguageID.English;
		public float music_snd_vol = 0.6f;
		public float sound_snd_vol = 0.8f;
		public bool screen_fulled = false;
		public bool no_continue_enabled = false;
		public int[] keyznum = new int[] { 0, 1, 2, 3, 4, 1000, 1001, 1002, 1003 };
		public string[] keyzstr = new string[] { "z", "x", "c", "v", "b", "up", "down", "left", "right" };
		public int yokohanten = 1;
		public int tatehanten = 1;
		public bool joydisable = false;
		public float leverasobi = 0.75f;
		public int mouse_movetype = 0;

		public int creditnum = 0;
		public float credit_increase_time = 1800;
		public int deathtime = 0;
		public int clearflag = 0;
		public int kidounum = 0;
		public int k_day = 0;
		public int k_hour = 0;
		public int k_minute = 0;
		public float k_second = 0;
		public long over_highscore = 0L;
		public int stageavailable = 0;
		public int[] FBFcatPlayCounts = new int[6];

		public string jiki3_ok = "";
		public string jiki4_ok = "";
		public string jiki5_ok = "";
		public int kunshou_easy = 0;
		public int kunshou_hard = 0;
		public int kunshou_death = 0;

		public long[] rankscore = new long[20];
		public int[] ranktype = new int[20];
		public string[] rankname = rankretsu("---");
		public string[] rankstage = rankretsu("");
		public string[] ranknichiji = rankretsu("");
		public long[] rankscore_easy = new long[20];
		public int[] ranktype_easy = new int[20];
		public string[] rankname_easy = rankretsu("---");
		public string[] rankstage_easy = rankretsu("");
		public string[] ranknichiji_easy = rankretsu("");
		public long[] rankscore_death = new long[20];
		public int[] ranktype_death = new int[20];
		public string[] rankname_death = rankretsu("---");
		public string[] rankstage_death = rankretsu("");
		public string[] ranknichiji_death = rankretsu("");

		static string[] rankretsu(string moji) {
			string[] retsu = new string[20];
			for (int i = 0; i < retsu.Length; i++) {
				retsu[i] = moji;
			}
			return retsu;
		}
	}
}
