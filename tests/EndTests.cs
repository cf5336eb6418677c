/*
 * Drives the game's closing scenes frame by frame through the engine host and checks what they
 * leave behind: the scene reached, fields of the scene scripts, the save file, the Steam entries
 * and achievements, and the log. Most tests begin with Arrive, which boots the start scene, sets
 * score and difficulty on God, then loads the scene under test. Input goes in through Press, Tap
 * and the keys passed to Frames, so the frame counts between steps decide what the scripts have
 * seen when an assertion runs. As the board names asserted below show, difficulty 0 goes to the
 * HARD boards, 1 to EASY and 2 to DEATH.
 */
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Ending, name entry and ranking, yume, and the Steam achievements and leaderboards behind them.</summary>
public class EndTests : GameTest
{
	/// <summary>
	/// Looked up on every read rather than cached, so each assertion sees what Find returns at that
	/// moment.
	/// </summary>
	static cat_nameentry Entry { get { return Find<cat_nameentry>(); } }

	/// <summary>As the game reaches the later scenes: god and Steam are up, with stats retrieved.</summary>
	static void Arrive(string scene, long score = 0, int difficulty = 0)
	{
		EngineHost.LoadScene(Scenes.StartScene);
		Frames(3);
		God.now_score = score;
		God.record_score = score;
		God.record_stage = 3;
		God.nannidotype = difficulty;
		EngineHost.LoadScene(scene);
		Frames(10);
	}

	public EndTests()
	{
		PressGap = 8;
	}

	/// <summary>
	/// Only the out flag counts; whether the lookup itself succeeded is not checked.
	/// </summary>
	static bool Achieved(string name)
	{
		bool achieved;
		SteamUserStats.GetAchievement(name, out achieved);
		return achieved;
	}

	[Fact]
	public void TheCreditsRollFasterWithZUnlockTheEndingAndGoToTheRanking()
	{
		Arrive("02_ending", 5000);
		Transform roll = Find<cat_ending>().staffroll;
		Frames(60);
		// The roll moves toward negative x, so the negated x is the distance covered in the first,
		// unheld second.
		float slow = -roll.localPosition.x;
		Frames(60, "z");
		// Subtracting slow leaves the distance of the held second alone, which must exceed ten
		// times the unheld one.
		Assert.True(-roll.localPosition.x - slow > 10f * slow);
		// Finishing on difficulty 0 unlocks the completion and hard-completion achievements, while
		// the death one stays locked.
		Assert.Contains("Achievement 'ACH_COMPLETEGAME' unlocked!", Log);
		Assert.Contains("Achievement 'ACH_COMPLETEHARD' unlocked!", Log);
		Assert.True(Achieved("ACH_COMPLETENOCONTINUE"));
		Assert.False(Achieved("ACH_COMPLETEDEATH"));
		Assert.Equal("5000", Find<cat_ending>().sco.GetComponent<TextMesh>().text);
		// Nine more seconds with z held bring the ending script to step 9; 32 further seconds
		// later it has moved on to the ranking.
		Frames(9 * 60, "z");
		Assert.Equal(9, Find<cat_ending>().sct);
		Frames(32 * 60);
		Assert.Equal("03_ranking", EngineHost.ActiveScene);
	}

	[Fact]
	public void ANewScoreTakesANameIsSavedUploadedAndShownLocallyOrOnline()
	{
		// 123456 ranks on the local table, so name entry opens at step 0.
		Arrive("03_ranking", 123456);
		Assert.Equal(0, Entry.sct);
		Press(2, "right");
		Press("z");
		Press(2, "left");
		Press("z");
		Press(2, "down");
		Press(5, "right");
		Press("z");
		// Each confirmed letter advances the step, so three letters give 3; the next z ends the
		// entry.
		Assert.Equal(3, Entry.sct);
		Press("z");
		Frames(40);
		Assert.Equal(11, Entry.sct);
		Assert.Equal("CAT", God.myData._iUser.rankname[0]);
		Assert.Contains("<string>CAT</string>", File.ReadAllText(Path.Combine(SaveFolder, "DATA.XML")));
		int score;
		int[] details;
		// The board keeps the score in thousands: 123456 is stored as 123.
		Assert.True(SteamState.TryGetEntry("LEADERBOARD_02_GAME_HARD", out score, out details));
		Assert.Equal(123, score);
		Assert.Equal(new[] { 67, 65, 84, 0, 9 }, details.Take(5));
		Assert.Equal(10, details.Length);

		// The board was empty, so the view went online and the boards came back with the new row.
		Assert.Equal(ud_god.LeaderboardViewType.Steam, God.leaderboardViewType);
		Assert.Equal(3, God.steamScores.Count);
		Assert.Equal("CAT", God.steamScores[1].m_scores[0].m_name);
		Frames(60);
		cat_rank_koumoku first = UnityEngine.Object.FindObjectsOfType<cat_rank_koumoku>().First(r => r.arraynum == 0);
		Assert.Equal("CAT", first.namae.text);
		// The online row shows the board value times a thousand, 123 * 1000 = 123000, while the
		// local view below shows the full 123456.
		Assert.Equal(123000, first.scorenum.allnum);
		Press("z");
		// z toggles the view between online and local.
		Assert.Equal(ud_god.LeaderboardViewType.Local, God.leaderboardViewType);
		Frames(2);
		Assert.Equal(123456, first.scorenum.allnum);

		// On death difficulty with only the first two boards downloaded, the online rows show empty.
		God.nannidotype = 2;
		God.steamScores.RemoveAt(2);
		Frames(30);
		Press("z");
		Assert.Equal(ud_god.LeaderboardViewType.Steam, God.leaderboardViewType);
		Frames(2);
		Assert.Equal(0, first.scorenum.allnum);
		Assert.Equal(string.Empty, first.namae.text);

		// Three seconds later the ranking script is at step 11, where holding down moves the list
		// up and x leads back to the title.
		Frames(180);
		Assert.Equal(11, Find<cat_ranking>().sct);
		Transform list = Find<cat_ranking>().pos_tr[0];
		float top = list.localPosition.y;
		Frames(30, "down");
		Assert.True(list.localPosition.y > top);
		Press("x");
		Frames(40);
		Assert.Equal("00_title", EngineHost.ActiveScene);
	}

	[Fact]
	public void AScoreThatDoesNotRankSkipsTheNameEntry()
	{
		// A zero score does not rank, so the entry starts at step 10, the table keeps its
		// placeholder name and nothing reaches the board.
		Arrive("03_ranking", 0);
		Assert.Equal(10, Entry.sct);
		Assert.Equal("---", God.myData._iUser.rankname[0]);
		Assert.False(SteamState.TryGetEntry("LEADERBOARD_02_GAME_HARD", out _, out _));
	}

	[Fact]
	public void TheNameGridWrapsHasBackAndEndKeysAndLimitsTheLastStepToThem()
	{
		// Difficulty 1 uses the easy table and the EASY board.
		Arrive("03_ranking", 5000, 1);
		// Left then up from the starting key wraps the cursor to column 10, row 3.
		Press("left");
		Press("up");
		Assert.Equal(10, Entry.curx);
		Assert.Equal(3, Entry.cury);
		Press("left");
		Press("z");
		Assert.Equal("?", Entry.nameentry_mojis[0]);
		// The key reached by up then right removes the last letter, taking the entry back to step
		// 0.
		Press("up");
		Press("right");
		Press("z");
		Assert.Equal(0, Entry.sct);
		Assert.Equal("_", Entry.nameentry_mojis[0]);

		Press("left");
		Press(3, "z");
		Assert.Equal(3, Entry.sct);
		// At step 3 only the back and end keys can be reached: left and down land on column 10,
		// row 2, which steps back to 2, and the key below it ends the entry at step 10.
		Press("left");
		Press("down");
		Assert.Equal(10, Entry.curx);
		Assert.Equal(2, Entry.cury);
		Press("z");
		Assert.Equal(2, Entry.sct);
		Press("down");
		Press("z");
		Assert.Equal(10, Entry.sct);
		Frames(40);
		Assert.Equal("99_", God.myData._iUser.rankname_easy[0]);
		Assert.True(SteamState.TryGetEntry("LEADERBOARD_01_GAME_EASY", out _, out _));
	}

	[Fact]
	public void TheViewGoesOnlineOnlyWhenTheNewScoreBeatsTheBoardsLastRow()
	{
		// 50000 beats the board's last row, so once the entry ends the view goes online.
		Arrive("03_ranking", 50000);
		Press("z");
		Press(2, "z");
		Press("z");
		Frames(40);
		Assert.Equal(ud_god.LeaderboardViewType.Steam, God.leaderboardViewType);

		// A second run of 20000 from the local view stays local, and the board still holds 50 from
		// the first run.
		God.leaderboardViewType = ud_god.LeaderboardViewType.Local;
		God.now_score = God.record_score = 20000;
		EngineHost.LoadScene("03_ranking");
		Frames(10);
		Press(4, "z");
		Frames(40);
		Assert.Equal(ud_god.LeaderboardViewType.Local, God.leaderboardViewType);
		int score;
		Assert.True(SteamState.TryGetEntry("LEADERBOARD_02_GAME_HARD", out score, out _));
		Assert.Equal(50, score);
	}

	[Fact]
	public void YumeShowsTheScoreAndGoesToTheRankingOnZAfterASecond()
	{
		// Within the first second z is ignored; after 60 frames, one second at 1/60 s each, it
		// leads to the ranking.
		Arrive("yume", 777);
		Frames(1);
		Assert.Equal("777", Find<cat_yume>().sco.GetComponent<TextMesh>().text);
		Tap("z");
		Assert.Equal("yume", EngineHost.ActiveScene);
		Frames(60);
		Tap("z");
		Assert.Equal("03_ranking", EngineHost.ActiveScene);
	}

	[Fact]
	public void UnlocksReachSteamOnceStatsArriveAndTheLastOneBringsTheMetaAchievement()
	{
		EngineHost.LoadScene(Scenes.StartScene);
		SteamStatsAndAchievements achs = Find<SteamStatsAndAchievements>();
		// An unlock made before the stats arrive is held back: three frames later Steam still
		// shows it locked, yet its log line appears at the end with the meta one.
		Frames(1);
		achs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_DEATH);
		Frames(3);
		Assert.False(Achieved("ACH_DEATH"));

		// The meta achievement is the one m_metaAchievementID names: the enum's first.
		SteamStatsAndAchievements.AchievementID meta = default(SteamStatsAndAchievements.AchievementID);
		foreach (SteamStatsAndAchievements.AchievementID id in System.Enum.GetValues(typeof(SteamStatsAndAchievements.AchievementID)))
		{
			if (id == meta) continue;
			achs.UnlockAchievement(id);
			// The test expects ACH_NOBOMBS to be the unlock that completes the set, so only after
			// it may the meta achievement already be set.
			if (id != SteamStatsAndAchievements.AchievementID.ACH_NOBOMBS) Assert.False(Achieved(meta.ToString()));
		}
		Assert.True(Achieved(meta.ToString()));
		Frames(3);
		Assert.Contains("Achievement '" + meta + "' unlocked!", Log);
		Assert.Contains("Achievement 'ACH_DEATH' unlocked!", Log);
	}

	[Fact]
	public void UnlocksInPlayAndOnTheTitleAreStored()
	{
		EngineHost.LoadScene(Scenes.StartScene);
		Frames(3);
		// Five credits on the save unlock ACH_CREDITS once the title runs; then 150 frames of play
		// on difficulty 2 unlock ACH_DEATH.
		God.myData._iUser.creditnum = 5;
		EngineHost.LoadScene("00_title");
		Frames(3);
		Assert.True(Achieved("ACH_CREDITS"));
		EngineHost.LoadScene("01_play_all");
		God.nannidotype = 2;
		Frames(150);
		Assert.True(Achieved("ACH_DEATH"));
		Assert.Contains("Achievement 'ACH_DEATH' unlocked!", Log);
	}

	[Fact]
	public void StageScoresGoToTheBoardOfTheirStageAndDifficulty()
	{
		// Paired by index: difficulty 1 goes to the EASY board, 0 to HARD and 2 to DEATH, all for
		// the stage where nowstage is 2.
		int[] difficulties = { 1, 0, 2 };
		string[] boards = { "LEADERBOARD_10_DAY3_EASY", "LEADERBOARD_11_DAY3_HARD", "LEADERBOARD_12_DAY3_DEATH" };
		for (int i = 0; i < 3; i++)
		{
			Scenes.Launch("01_play_all");
			God.nowstage = 2;
			God.nannidotype = difficulties[i];
			God.now_score = 9000 + 1000 * i;
			God.FBFlastStageScore = 2000;
			Frames(10);
			Tap("v");
			Frames(3);
			int score;
			Assert.True(SteamState.TryGetEntry(boards[i], out score, out _));
			// The expected value matches the stage's part of the score in thousands: for i = 0,
			// 9000 - 2000 = 7000 gives 7, and each later run adds 1000, so one more.
			Assert.Equal(7 + i, score);
		}
	}
}
