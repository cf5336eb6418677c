/*
 * Pins the ud_god rules that the scenes depend on. Each test loads the start scene, takes its God
 * instance, sets fields by hand and calls members directly. It then reads back what each call
 * changed: the score and extend countdown, the ranking tables, the stage text codes, how the two
 * save files merge at load, and how a leaderboard entry unpacks its detail integers. LoadGod must
 * run before any field is set, because a load replaces God. The config test also resets the host
 * so the files it writes are read on the next load.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>The rules of ud_god that play, ranking and saving rest on.</summary>
public class GodRuleTests : GameTest
{
	/// <summary>
	/// Gives the loaded scene one frame before God is read.
	/// </summary>
	ud_god LoadGod()
	{
		EngineHost.LoadScene(Scenes.StartScene);
		Frames(1);
		return God;
	}

	[Fact]
	public void GetscoreExtendsAtTheThresholdCarriesTheOvershootAndCapsLives()
	{
		ud_god god = LoadGod();
		god.zanki = 2;
		// extendmade works as a countdown. Each gain is subtracted, and when it reaches zero or
		// below, 500000 is added back and zanki rises by one. Traced: 300000-299999 leaves 1, so
		// no extend. Then 1-1 is 0, which gives 500000. Then 500000-550000 is -50000, which gives
		// 450000.
		god.extendmade = 300000;
		Assert.False(god.getscore(299999));
		Assert.True(god.getscore(1));
		Assert.Equal(3, god.zanki);
		Assert.Equal(500000, god.extendmade);

		Assert.True(god.getscore(550000));
		Assert.Equal(450000, god.extendmade);

		// One life a call, however far the gain goes past the threshold.
		Assert.True(god.getscore(2000000));
		Assert.Equal(5, god.zanki);
		// 450000-2000000 is -1550000, and adding 500000 gives -1050000. Only one extend happens,
		// so the counter can stay negative.
		Assert.Equal(-1050000, god.extendmade);

		// At the cap the threshold still moves on, without a life.
		Assert.False(god.getscore(10));
		Assert.Equal(5, god.zanki);
		// -1050000-10 is at or below zero again, so 500000 is added even though zanki stays at 5.
		Assert.Equal(500000 - 1050010, god.extendmade);
		// now_score sums every gain, whether or not it extended.
		Assert.Equal(299999 + 1 + 550000 + 2000000 + 10, god.now_score);
	}

	[Fact]
	public void PushrankingPlacesBelowTiesShiftsAndKeepsEachDifficultyApart()
	{
		ud_god god = LoadGod();
		UserData.iUserData u = god.myData._iUser;
		// The hard table starts as 1000, 500, 500, 100 and then zeros. A new 500 lands at index 3,
		// after both existing 500s, so earlier ties keep their places.
		long[] scores = { 1000, 500, 500, 100 };
		Array.Copy(scores, u.rankscore, scores.Length);
		u.rankname[3] = "OLD";
		god.nannidotype = 0;
		god.record_score = 500;
		god.record_stage = 2;
		god.gametype = 1;
		god.jikitype = 4;

		// The returned index is the new row. Its type and stage come from the record fields:
		// jikitype 4 goes to ranktype, and record_stage 2 under gametype 1 becomes code 3, "DAY
		// 3".
		Assert.Equal(3, god.pushranking());
		Assert.Equal(new long[] { 1000, 500, 500, 500, 100, 0 }, u.rankscore[..6]);
		Assert.Equal("NON", u.rankname[3]);
		Assert.Equal("OLD", u.rankname[4]);
		Assert.Equal(4, u.ranktype[3]);
		Assert.Equal("DAY 3", u.rankstage[3]);

		// nannidotype 1 and 2 write to rankscore_easy and rankscore_death, which start empty. The
		// same 500 goes to index 0 of each, and the other tables stay as they were.
		god.nannidotype = 1;
		Assert.Equal(0, god.pushranking());
		Assert.Equal(500, u.rankscore_easy[0]);
		god.nannidotype = 2;
		Assert.Equal(0, god.pushranking());
		Assert.Equal(500, u.rankscore_death[0]);
		Assert.Equal(0, u.rankscore_easy[1]);

		// A score that beats nothing, or an unknown difficulty, gets no place and moves nothing.
		god.nannidotype = 0;
		god.record_score = 0;
		// A 0 only ties the zero rows and goes below ties, so it places nowhere. The call returns
		// 20 and row 4 keeps its 100.
		Assert.Equal(20, god.pushranking());
		Assert.Equal(100, u.rankscore[4]);
		god.nannidotype = 3;
		god.record_score = 999999;
		// nannidotype 3 selects no table, and 20 comes back even for a high score.
		Assert.Equal(20, god.pushranking());
	}

	[Fact]
	public void StageTextCodesCountFromOneWithAllAndNoDamageInArcade()
	{
		ud_god god = LoadGod();
		// Codes run from 1 for "DAY 1" to 8 for "ALL", and 9 gives "NO DMG".
		Assert.Equal("DAY 1", ud_god.ALDAREXGetStageText(1));
		Assert.Equal("ALL", ud_god.ALDAREXGetStageText(8));
		Assert.Equal("NO DMG", ud_god.ALDAREXGetStageText(9));

		god.gametype = 1;
		god.record_stage = 7;
		// With gametype 1 the code is record_stage plus one, so 7 gives 8.
		Assert.Equal(8, god.ALDAREXGetStageTextCode());
		god.gametype = 0;
		god.be_damaged = true;
		god.record_stage = 3;
		// With gametype 0 a damaged run also gets record_stage plus one. Only an undamaged run at
		// record_stage 7 gets 9 instead of 8.
		Assert.Equal(4, god.ALDAREXGetStageTextCode());
		god.record_stage = 7;
		Assert.Equal(8, god.ALDAREXGetStageTextCode());
		god.be_damaged = false;
		Assert.Equal(9, god.ALDAREXGetStageTextCode());
	}

	/// <summary>
	/// Serializes data with XmlSerializer to path, creating the folder first, so the next load
	/// finds the file there.
	/// </summary>
	static void Write<T>(string path, T data)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (StreamWriter w = new StreamWriter(path)) new XmlSerializer(typeof(T)).Serialize(w, data);
	}

	[Fact]
	public void TheConfigFileWinsOverTheUserDataAndAVersion0ConfigIsMigrated()
	{
		LoadGod();
		// Reset and Register clear the running game, so the next LoadGod reads the two files
		// written below.
		EngineHost.Reset();
		Scenes.Register();
		UserData data = new UserData();
		data._iUser.music_snd_vol = 0.1f;
		data._iUser.tatehanten = -1;
		data._iUser.creditnum = 3;
		// DATA.XML holds music_snd_vol 0.1, tatehanten -1 and creditnum 3. CONFIG.XML holds
		// music_snd_vol 0.9 and a version 0 config at 1920 by 1080 without the original aspect.
		Write(Path.Combine(SaveFolder, "DATA.XML"), data);
		ALDAREXConfigData config = new ALDAREXConfigData();
		config.music_snd_vol = 0.9f;
		config.version = 0;
		config.useOriginalAspectRatio = false;
		config.screenWidth = 1920;
		config.screenHeight = 1080;
		Write(Path.Combine(SaveFolder, "CONFIG.XML"), config);

		ud_god god = LoadGod();
		// Config values override the user data: 0.9 wins over 0.1, and tatehanten reads 1, not the
		// -1 from DATA.XML. creditnum is not taken from the config, so it keeps the user data's 3.
		Assert.Equal(0.9f, god.myData._iUser.music_snd_vol);
		Assert.Equal(1, god.myData._iUser.tatehanten);
		Assert.Equal(3, god.myData._iUser.creditnum);
		// The user data holds a reference to the same config object, so a change through either
		// one is seen by both.
		Assert.Same(god.myConfigData, god.myData._iUserConfig);
		// Loading a version 0 config raises version to 1610, turns useOriginalAspectRatio back on
		// and sets the screen to 800 by 600 instead of the saved 1920 by 1080.
		Assert.Equal(1610, god.myConfigData.version);
		Assert.True(god.myConfigData.useOriginalAspectRatio);
		Assert.Equal(800, Screen.width);
		Assert.Equal(600, Screen.height);
	}

	/// <summary>
	/// Builds an entry from a score and its detail ints, leaving all the unpacking to the
	/// LeaderboardEntry constructor.
	/// </summary>
	static ud_god.LeaderboardEntry Entry(int score, params int[] details)
	{
		SteamLeaderboards.ScoreEntry e = new SteamLeaderboards.ScoreEntry();
		e.m_entry.m_nScore = score;
		e.m_details = details;
		return new ud_god.LeaderboardEntry(e);
	}

	[Fact]
	public void LeaderboardEntriesReadNameTypeStageAndDateFromTheirDetails()
	{
		// Detail layout, traced: 65, 66 and 67 are the name's character codes, 2 is the cat type,
		// 9 is the stage code, and the last five are year, month, day, hour and minute, formatted
		// zero-padded. The score is multiplied by 1000.
		ud_god.LeaderboardEntry full = Entry(1234, 65, 66, 67, 2, 9, 2025, 3, 4, 5, 6);
		Assert.Equal(1234000, full.m_score);
		Assert.Equal("ABC", full.m_name);
		Assert.Equal(2, full.m_catType);
		Assert.Equal("NO DMG", full.m_stageText);
		Assert.Equal("2025/03/04 05:06", full.m_dateText);

		// Out-of-range values are dropped one by one. Code 200 is left out of the name, cat type 9
		// becomes 0, and these date values give an empty date text, while stage code 3 still reads
		// "DAY 3".
		ud_god.LeaderboardEntry odd = Entry(5, 65, 200, 67, 9, 3, 2016, 1, 1, 1, 1);
		Assert.Equal("AC", odd.m_name);
		Assert.Equal(0, odd.m_catType);
		Assert.Equal("DAY 3", odd.m_stageText);
		Assert.Equal("", odd.m_dateText);

		// With only four details the entry keeps an empty name and stage and cat type 0, so none
		// of the short array is used.
		ud_god.LeaderboardEntry bare = Entry(7, 65, 66, 67, 1);
		Assert.Equal("", bare.m_name);
		Assert.Equal("", bare.m_stageText);
		Assert.Equal(0, bare.m_catType);
	}
}
