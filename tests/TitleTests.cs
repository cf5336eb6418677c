/*
 * Drives 00_title through its menus with pressed keys and pad axes. It then checks the cat_title
 * sct value, Menu.settingnowstate, God's run fields and user data, and what the save files hold.
 * LoadTitle launches the scene and waits 40 frames before any input. OpenSettings continues from
 * there to the title settings screen, where sct is -722 and settingnowstate is 4. Tests that reset
 * EngineHost re-register the scenes before loading again, so the second load reads back what the
 * first one saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title scene as the host builds it: title, menus, save data, languages, aspect, input, debug.</summary>
public class TitleTests : GameTest
{
	/// <summary>
	/// Found anew on every read, because each load brings a new cat_title.
	/// </summary>
	static cat_title Title { get { return Find<cat_title>(); } }

	static void LoadTitle()
	{
		Scenes.Launch("00_title");
		Frames(40);
	}

	/// <summary>From the title to the title settings screen.</summary>
	void OpenSettings()
	{
		LoadTitle();
		Press("z");
		Press(2, "right");
		Press("z");
	}

	[Fact]
	public void StartArcadeDifficultyAndCharacterLeadToPlay()
	{
		LoadTitle();
		// z moves sct to -99, and a second z moves it to -50 with one credit. x goes back to -99,
		// and nowcredit then reads 2.
		Press("z");
		Assert.Equal(-99, Title.sct);
		Press("z");
		Assert.Equal(-50, Title.sct);
		Assert.Equal(1, God.nowcredit);
		Press("x");
		Assert.Equal(-99, Title.sct);
		Assert.Equal(2, God.nowcredit);
		// Two more z presses reach sct 1. After 20 frames, down picks jikitype 1, and z sets sct
		// to 100.
		Press("z");
		Press("z");
		Assert.Equal(1, Title.sct);
		Frames(20);
		Press("down");
		Assert.Equal(1, God.jikitype);
		Press("z");
		Assert.Equal(100, Title.sct);
		// The log counts cats from one, so jikitype 1 is logged as character 2. Starting play
		// leaves nowcredit and nannidotype at 0.
		Frames(30);
		Assert.Contains("Character 2 play count: 1.", Log);
		Assert.Contains(Log, l => l.Contains("01_play_all"));
		Assert.Equal(0, God.nannidotype);
		Assert.Equal(0, God.nowcredit);
	}

	[Fact]
	public void IdleStartsTheDemoRankingLoadsTheRankingAndQuitEndsTheRun()
	{
		Scenes.Launch("00_title");
		// 31 seconds and 10 frames without input start the demo, gametype 5. gametype is then set
		// back to 0 so the later loads behave as normal title runs.
		Frames(31 * 60 + 10);
		Assert.Equal(5, God.gametype);
		Assert.Contains(Log, l => l.Contains("01_play_all"));

		God.gametype = 0;
		LoadTitle();
		// Two lefts from the first menu item open the ranking. Later, z, x, z ends with a quit
		// request.
		Press("z");
		Press(2, "left");
		Press("z");
		Frames(30);
		Assert.Contains(Log, l => l.Contains("03_ranking"));

		LoadTitle();
		Press("z");
		Press("x");
		Press("z");
		Frames(60);
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void TheFullGameMapsTheDifficultyCursorAndTheTrialTakesOnlyItsMiddleRow()
	{
		// In the trial the left difficulty cannot be taken, so sct stays at -50.
		LoadTitle();
		Press("z");
		Press("z");
		Press("left");
		Press("z");
		Assert.Equal(-50, Title.sct);

		// In the full game, the cursor is pushed to the left end and then moved right 0, 1 or 2
		// times. The stored nannidotype is 1, 0 and 2 in turn, so the cursor order differs from
		// the stored order.
		God.seihin_ba_n = true;
		int[] stored = { 1, 0, 2 };
		for (int cursor = 0; cursor < 3; cursor++)
		{
			LoadTitle();
			Press("z");
			Press("z");
			Press(2, "left");
			Press(cursor, "right");
			Press("z");
			Assert.Equal(1, Title.sct);
			Assert.Equal(stored[cursor], God.nannidotype);
		}
	}

	[Fact]
	public void LockedCatsBlockTheRightColumnUntilTheirUnlockString()
	{
		LoadTitle();
		Press("z");
		Press("z");
		Press("z");
		// Without the unlock, right from cat 0 is refused, and up moves to jikitype 2.
		Frames(20);
		Press("right");
		Assert.Equal(0, God.jikitype);
		Press("up");
		Assert.Equal(2, God.jikitype);

		// With jiki5_ok holding the unlock string, up then left reaches cat 5. Down from 5 does
		// nothing, and right goes to 2.
		God.myData._iUser.jiki5_ok = "berceau";
		LoadTitle();
		Press("z");
		Press("z");
		Press("z");
		Frames(20);
		Press("up");
		Press("left");
		Assert.Equal(5, God.jikitype);
		Press("down");
		Assert.Equal(5, God.jikitype);
		Press("right");
		Assert.Equal(2, God.jikitype);
	}

	[Fact]
	public void TitleSettingsChangeLanguageScreenContinueVolumeAndKeyConfig()
	{
		OpenSettings();
		// The rows run language, full screen, aspect, no continue, sound volume. Right on language
		// gives Japanese, and z toggles full screen. z on aspect clears useOriginalAspectRatio and
		// labels the row STRETCH, and z on the next row sets no_continue_enabled.
		Assert.Equal(-722, Title.sct);
		Assert.Equal(4, Menu.settingnowstate);
		bool full = Screen.fullScreen;
		Press("right");
		Assert.Equal(LanguageID.Japanese, God.myData._iUser.FBFlanguage);
		Press("down");
		Press("z");
		Assert.NotEqual(full, Screen.fullScreen);
		Press("down");
		Press("z");
		Assert.False(God.myConfigData.useOriginalAspectRatio);
		Assert.Equal("STRETCH", Menu.setgamen_tx[19].text);
		Press("down");
		Press("z");
		Assert.True(God.myData._iUser.no_continue_enabled);
		Press("down");
		// Holding right for 60 frames fills sound_snd_vol to 1, shown as 100.
		Frames(60, "right");
		Assert.Equal(1f, God.myData._iUser.sound_snd_vol);
		Assert.Equal(100, Menu.setgamen_num[0].allnum);

		// Two rows further down is the key config, settingnowstate 5. Binding slot 0 to x swaps it
		// with the slot that held x, giving x, z, c. Three rows down, right sets yokohanten to -1.
		// A later x press restores z, x, c.
		Press(2, "down");
		Press("z");
		Assert.Equal(5, Menu.settingnowstate);
		Press(4, "down");
		Press("z");
		Press("x");
		Assert.Equal(new[] { "x", "z", "c" }, God.myData._iUser.keyzstr.Take(3));
		Press(3, "down");
		Press("right");
		Assert.Equal(-1, God.myData._iUser.yokohanten);
		Press(3, "down");
		Press("x");
		Assert.Equal(new[] { "z", "x", "c" }, God.myData._iUser.keyzstr.Take(3));
		// left then z returns to state 4. down then z leaves the settings and saves CONFIG.XML
		// with the new values.
		Press("left");
		Press("z");
		Assert.Equal(4, Menu.settingnowstate);
		Press("down");
		Press("z");
		Assert.Equal(0, Menu.settingnowstate);
		Frames(5);
		Assert.Equal(-99, Title.sct);
		string config = File.ReadAllText(Path.Combine(SaveFolder, "CONFIG.XML"));
		Assert.Contains("<yokohanten>-1</yokohanten>", config);
		Assert.Contains("<FBFlanguage>Japanese</FBFlanguage>", config);
		Assert.Contains("<no_continue_enabled>true</no_continue_enabled>", config);

		// The full game has the resolution row; with no mode at 59 Hz or more, left keeps the
		// fixed label and leaving changes nothing.
		God.seihin_ba_n = true;
		EngineHost.SetMonitorModes(new int[,] { { 1280, 720, 50 } });
		OpenSettings();
		// In the full game the resolution row sits two rows down.
		Press(2, "down");
		Press("left");
		Assert.Equal("800x600", Menu.setgamen_tx[18].text);
		Press(2, "x");
		Assert.Equal(0, Menu.settingnowstate);
		Assert.Equal(800, Screen.width);
	}

	[Fact]
	public void ABindingSwapsWithTheSlotThatHadTheKeyButNeverWithSlots3And4()
	{
		OpenSettings();
		// In this layout the key config is six rows down. Binding slot 0 to v leaves slot 3 on v
		// too, because slots 3 and 4 are never swapped.
		Press(6, "down");
		Press("z");
		Press(4, "down");
		Press("z");
		Press("v");
		Assert.Equal("v", God.myData._iUser.keyzstr[0]);
		Assert.Equal("v", God.myData._iUser.keyzstr[3]);
		// Slot 0 now holds v, so v opens the next slot. Binding slot 1 to pad button 3 leaves
		// keyznum[3] also at 3.
		Press("down");
		Press("v");
		Press("Fire3");
		Assert.Equal(3, God.myData._iUser.keyznum[1]);
		Assert.Equal(3, God.myData._iUser.keyznum[3]);
		// Binding slot 0 to pad button 3 swaps it with slot 1, which gets 0. keyznum[3] stays 3.
		Press("up");
		Press("v");
		Press("Fire3");
		Assert.Equal(3, God.myData._iUser.keyznum[0]);
		Assert.Equal(0, God.myData._iUser.keyznum[1]);
		Assert.Equal(3, God.myData._iUser.keyznum[3]);
	}

	[Fact]
	public void ASecondRunReadsBackTheSavedDataAndCountsTheLaunch()
	{
		OpenSettings();
		// Holding left on the volume row for 30 frames lowers sound_snd_vol below 0.8. z three
		// rows down leaves the settings, and Quit writes the window width to PlayerPrefs.
		Press(4, "down");
		Frames(30, "left");
		Press(3, "down");
		Press("z");
		float volume = God.myData._iUser.sound_snd_vol;
		Assert.True(volume < 0.8f);
		EngineHost.Quit();
		Assert.Equal(800, PlayerPrefs.GetInt("Screenmanager Resolution Width"));

		// A fresh host reads the saved volume back, and kidounum reaches 2, one per launch.
		EngineHost.Reset();
		Scenes.Register();
		LoadTitle();
		Assert.Equal(volume, God.myData._iUser.sound_snd_vol);
		Assert.Equal(2, God.myData._iUser.kidounum);
	}

	static string SpriteName(ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType id)
	{
		// The component is added while the object is inactive, so _spriteID is already set when
		// activation starts the component and it picks its sprite.
		GameObject go = new GameObject("probe");
		go.SetActive(false);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<ALDAREXMultilanguageSprite>()._spriteID = id;
		go.SetActive(true);
		return go.GetComponent<SpriteRenderer>().sprite.name;
	}

	[Fact]
	public void LeavingTheSettingsAfterALanguageChangeReloadsTheSpritesOfEveryUserAndTheNextLaunchStartsInIt()
	{
		OpenSettings();
		// Two rights on the language row, then up and z, leave the settings. Every sprite user
		// (the logo, the animation frames and mongon_spr) reloads with the _CN suffix, and the
		// next launch keeps it.
		Press(2, "right");
		Press("up");
		Press("z");
		Assert.Equal("system/title/title_CN", GameObject.Find("title_logo").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("system/title/titlelogo_00001_CN", GameObject.Find("title_logo_anim").GetComponent<cat_animation>().animat[1].name);
		Assert.Equal("system/title/mongon_00004_CN", Title.mongon_spr[2].name);

		EngineHost.Quit();
		EngineHost.Reset();
		Scenes.Register();
		Scenes.Launch("00_title");
		Assert.Equal("system/title/title_CN", GameObject.Find("title_logo").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void LanguageSuffixesFallBackToEnglishWhereOnlyJapaneseAndEnglishExist()
	{
		LoadTitle();
		ALDAREXMultilanguageSpriteLoader loader = ALDAREXMultilanguageSpriteLoader.instance;
		var logo = ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.CircleLogo_01;
		var name = ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_GameName;
		// Korean has its own title sprite, but the circle logo falls back to the _EN one. Japanese
		// uses names with no suffix, and English adds _EN.
		loader.language = LanguageID.Korean;
		loader.LoadLanguageGraphics();
		Assert.Equal("system/title/circlelogo_00000_EN", SpriteName(logo));
		Assert.Equal("system/title/title_KR", SpriteName(name));
		loader.language = LanguageID.Japanese;
		loader.LoadLanguageGraphics();
		Assert.Equal("system/title/circlelogo_00000", SpriteName(logo));
		Assert.Equal("system/subtitle/boss_telop_00009", SpriteName(ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.BossSubtitle_10));
		loader.language = LanguageID.English;
		loader.LoadLanguageGraphics();
		Assert.Equal("stage2/kagu_00007_EN", SpriteName(ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Stage2_InfoDesk));
	}

	[Fact]
	public void TheCameraFollowsTheAspectSettingAndTheWindowSize()
	{
		OpenSettings();
		Camera cam = Camera.main;
		// The camera starts full-window at 800 by 600. At 1920 by 1080, a 4:3 view is 1440 wide,
		// which is 0.75 of the width, centred at x 0.125. At 600 by 800 it is 450 tall, which is
		// 0.5625 of the height, at y 0.21875.
		Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
		Screen.SetResolution(1920, 1080, false);
		Frames(1);
		Assert.Equal(0.75f, cam.rect.width, 4);
		Assert.Equal(0.125f, cam.rect.x, 4);
		Screen.SetResolution(600, 800, false);
		Frames(1);
		Assert.Equal(0.5625f, cam.rect.height, 4);
		Assert.Equal(0.21875f, cam.rect.y, 4);
		// Switching the aspect row to stretch restores the full rect.
		Press(2, "down");
		Press("z");
		Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
	}

	[Fact]
	public void PadButtonsAndTheStickDriveTheMenusWithInversion()
	{
		LoadTitle();
		// Pad button 0 confirms like z, and two stick pushes right reach the settings item at sct
		// -722.
		Press("Fire0");
		Assert.Equal(-99, Title.sct);
		Press(2, "Horizontal_joy=1");
		Press("Fire0");
		Assert.Equal(-722, Title.sct);

		// yokohanten -1 inverts the stick, so one push right and a confirm give sct 5000.
		God.myData._iUser.yokohanten = -1;
		LoadTitle();
		Press("Fire0");
		Press("Horizontal_joy=1");
		Press("Fire0");
		Assert.Equal(5000, Title.sct);
	}

	[Fact]
	public void TheStickDeadZoneIsTakenAfterInversionAndOnTheWholeLever()
	{
		EngineHost.LoadScene(Scenes.StartScene);
		Frames(1);
		ud_god god = God;
		// The dead zone is applied after tatehanten scales the axis. 0.5 inverted gives keyup -1,
		// and -0.15 inverted is 0.15, which is inside the zone.
		god.myData._iUser.tatehanten = -1;
		Frames(1, "Vertical_joy=0.5");
		Assert.Equal(-1, god.keyup);
		Frames(1, "Vertical_joy=-0.15");
		Assert.Equal(0, god.keyup);
		god.myData._iUser.tatehanten = 1;
		// Uninverted, 0.3 is inside the dead zone and 0.4 is outside, giving keyup 1 and
		// leverdir_float 90. tatehanten 0 zeroes the axis, so even 1 gives 0.
		Frames(1, "Vertical_joy=0.3");
		Assert.Equal(0, god.keyup);
		Frames(1, "Vertical_joy=0.4");
		Assert.Equal(1, god.keyup);
		Assert.Equal(90f, god.leverdir_float);
		god.myData._iUser.tatehanten = 0;
		Frames(1, "Vertical_joy=1");
		Assert.Equal(0, god.keyup);
	}

	[Fact]
	public void DebugButtonsSaveLoadResetAndRank()
	{
		LoadTitle();
		ud_god god = God;
		god.myData._iUser.creditnum = 4;
		// SAVE then LOAD restores creditnum 4 over the 9 set between them. RANK pushes
		// record_score 1234 into the first row. RESET zeroes the data and writes it to DATA.XML.
		Frames(1, "gui:SAVE");
		god.myData._iUser.creditnum = 9;
		Frames(1, "gui:LOAD");
		Assert.Equal(4, God.myData._iUser.creditnum);
		God.record_score = 1234;
		Frames(1, "gui:RANK");
		Assert.Equal(1234, God.myData._iUser.rankscore[0]);
		Frames(1, "gui:RESET");
		Assert.Equal(0, God.myData._iUser.creditnum);
		Assert.Contains("<creditnum>0</creditnum>", File.ReadAllText(Path.Combine(SaveFolder, "DATA.XML")));
	}
}
