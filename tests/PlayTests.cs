/*
 * Plays the 01_play_all scene frame by frame with held and tapped inputs. It then checks the
 * hero's sct value, God's score and run fields, and which objects the scene holds. StartPlay sets
 * God's stage, cat, game type and credits before the first frames, and stores an enemy bullet
 * prefab that HitHero later spawns on the hero, so HitHero needs a StartPlay earlier in the same
 * test. Quiet removes enemies and spawners when a test needs the cat alone. Many checks wait a
 * fixed number of frames, so they depend on the timers of the objects they watch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Play as the host builds it: 01_play_all with a stage, the hero, enemies, items and the pause menu.</summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Looked up by name on every read, because each scene load brings a new hero.
	/// </summary>
	static cat_hero Hero { get { return GameObject.Find("hero").GetComponent<cat_hero>(); } }

	/// <summary>Starts play at a stage as the title leaves it: arcade unless set otherwise.</summary>
	GameObject enemyBullet;

	void StartPlay(int stage = 0, int cat = 0, int gametype = 0)
	{
		Scenes.Launch("01_play_all");
		God.nowstage = stage;
		God.jikitype = cat;
		God.gametype = gametype;
		God.nowcredit = 0;
		Frames(10);
		// First throws when the scene has no cat_enemy with charatype "capsule_nakami", so every
		// stage this class starts must contain one. Its prefab_bullet is what HitHero fires at the
		// cat.
		enemyBullet = UnityEngine.Object.FindObjectsOfType<cat_enemy>().First(e => e.charatype == "capsule_nakami").prefab_bullet;
	}

	/// <summary>
	/// FirstOrDefault returns null once the boss object is gone, and the clear checks rely on that.
	/// </summary>
	static cat_enemy Boss { get { return UnityEngine.Object.FindObjectsOfType<cat_enemy>().FirstOrDefault(e => e.charatype == "melt"); } }

	/// <summary>Puts the cat where the next frames' pickups and hits happen.</summary>
	static void MoveHero(Vector3 to) { Hero.transform.position = to; }

	/// <summary>Takes the stage's enemies and spawners away, for tests of the cat alone.</summary>
	static void Quiet()
	{
		// Destroy takes effect at the end of the frame, so one frame runs before the cat is tested
		// alone.
		foreach (cat_enemy e in UnityEngine.Object.FindObjectsOfType<cat_enemy>()) UnityEngine.Object.Destroy(e.gameObject);
		foreach (cat_spawner s in UnityEngine.Object.FindObjectsOfType<cat_spawner>()) UnityEngine.Object.Destroy(s.gameObject);
		Frames(1);
	}

	static void ChargeBomb()
	{
		// Eighty plain calls charge the bomb, as the bomb test confirms.
		for (int i = 0; i < 80; i++) Hero.addneko(false);
	}

	[Fact]
	public void TheCatMovesFiresFillsItsGaugeFromTokensAndBombsOnlyWhenCharged()
	{
		StartPlay();
		Quiet();
		// Twenty frames of holding right must move the cat more than one unit. Ten frames of z
		// must then leave hero bullets more than a unit ahead of it.
		float x = Hero.transform.position.x;
		Frames(20, "right");
		Assert.True(Hero.transform.position.x > x + 1f);
		Frames(10, "z");
		cat_bullet[] shots = UnityEngine.Object.FindObjectsOfType<cat_bullet>().Where(b => b.tag == "bullet_hero").ToArray();
		Assert.NotEmpty(shots);
		Assert.True(shots.Max(b => b.transform.position.x) > Hero.transform.position.x + 1f);

		// With an empty gauge, x does nothing and sct stays 0.
		Tap("x");
		Assert.Equal(0, Hero.sct);
		// Eighty type 0 items dropped on the cat are collected within 90 frames. That gives
		// num_neko 80, lights every gauge sprite, and makes the score display match now_score.
		for (int i = 0; i < 80; i++) Hero.itmmgr.emititem(Hero.transform.position, 0);
		Frames(90);
		Assert.Equal(80, Hero.num_neko.allnum);
		Assert.Equal(God.now_score, Hero.num_score.allnum);
		Assert.True(Hero.gaugespr.All(g => g.enabled));
		// A charged x sets sct to 20 and spawns bomb_blast.
		Tap("x");
		Assert.Equal(20, Hero.sct);
		Assert.NotNull(GameObject.Find("bomb_blast(Clone)"));
	}

	[Fact]
	public void ShotEnemiesDieWithScoreAndDropsAndTheBossIntroSlowsTimeAndBringsItsMusicUntilTheBossClearsTheStage()
	{
		StartPlay();
		// From (-3, 0.4) the cat's fire must destroy an enemy within 150 frames.
		MoveHero(new Vector3(-3f, 0.4f, 0f));
		int frames = 0;
		for (; frames < 150 && GameObject.Find("explosion(Clone)") == null; frames++) Frames(1, "z");
		Assert.True(frames < 150);
		Assert.True(God.now_score >= 100);
		Frames(1, "z");
		// The kill drops a token one frame later.
		Assert.NotNull(GameObject.Find("token(Clone)"));

		// Brings the run to about 400 frames in. By then the boss is present, time is slowed to
		// 0.1, and its music is not yet playing.
		Frames(400 - frames, "z");
		Assert.NotNull(Boss);
		Assert.Equal(0.1f, Time.timeScale);
		AudioSource bossMusic = GameObject.Find("bgm_boss").GetComponent<AudioSource>();
		Assert.False(bossMusic.isPlaying);
		// After 200 more frames time is back to 1 and the stage music has stopped.
		Frames(200, "z");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameObject.Find("bgm_stage").GetComponent<AudioSource>().isPlaying);
		// Five seconds of game time after the wake, the boss music starts.
		Frames(230);
		Assert.True(bossMusic.isPlaying);
		// Cutting life to 5 lets 30 frames of fire kill the boss, which takes sct to 1000 or more.
		// After 300 more frames the boss object is gone.
		Boss.life = 5f;
		Frames(30, "z");
		Assert.True(Hero.sct >= 1000);
		Frames(300);
		Assert.Null(Boss);
	}

	[Fact]
	public void TokensScoreAndPowerRouteAnd1upItemsTakeEffect()
	{
		StartPlay();
		long score = God.now_score;
		// An item of type 1 is worth 55550 points once collected.
		Hero.itmmgr.emititem(Hero.transform.position, 1);
		Frames(60);
		Assert.Equal(score + 55550, God.now_score);

		// Each item is reached by moving the cat onto it, and two frames are enough to pick it up.
		// power_item raises powerup_level to 1, route_item sets ura_stage1, and 1up raises zanki
		// to 3 and removes itself.
		MoveHero(GameObject.Find("power_item").transform.position);
		Frames(2);
		Assert.Equal(1, God.powerup_level);
		MoveHero(GameObject.Find("route_item").transform.position);
		Frames(2);
		Assert.True(God.ura_stage1);
		MoveHero(GameObject.Find("1up").transform.position);
		Frames(2);
		Assert.Equal(3, God.zanki);
		Assert.Null(GameObject.Find("1up"));
	}

	void HitHero()
	{
		// Spawning the stored enemy bullet on the cat and running three frames is enough for the
		// hit to land.
		UnityEngine.Object.Instantiate(enemyBullet, Hero.transform.position, Quaternion.identity);
		Frames(3);
	}

	[Fact]
	public void AHitKillsTheCatWhichRespawnsBlinkingUntilNoLivesAndNoCreditsEndTheGame()
	{
		StartPlay();
		Quiet();
		// With zanki 1, the hit sets sct to 5000 and zanki to 0. 61 frames later sct is 10 and the
		// cat is back at (-1.5, 0, 0) with its collider off. 180 frames after that, sct returns to
		// 0.
		God.zanki = 1;
		HitHero();
		Assert.Equal(5000, Hero.sct);
		Assert.Equal(0, God.zanki);
		Frames(61);
		Assert.Equal(10, Hero.sct);
		Assert.Equal(new Vector3(-1.5f, 0f, 0f), Hero.transform.position);
		Assert.False(Hero.GetComponent<Collider2D>().enabled);
		Frames(180);
		Assert.Equal(0, Hero.sct);

		// A hit at zanki 0 with nowcredit 0 reaches sct 9000 after 60 frames. Within 370 more
		// frames the ranking scene is loaded, and be_damaged stays set from the hits.
		HitHero();
		Frames(60);
		Assert.Equal(9000, Hero.sct);
		Frames(370);
		Assert.Contains(Log, l => l.Contains("03_ranking"));
		Assert.True(God.be_damaged);
	}

	[Fact]
	public void ADeathWithCreditsOffersAContinueThatKeepsOnlyTheLastScoreDigit()
	{
		StartPlay();
		Quiet();
		// With seihin_ba_n and nowcredit 2, a hit at zanki 0 reaches sct 8009 after 65 frames
		// instead of 9000.
		God.seihin_ba_n = true;
		God.zanki = 0;
		God.nowcredit = 2;
		God.now_score = 12345;
		HitHero();
		Frames(65);
		Assert.Equal(8009, Hero.sct);
		// Pressing c uses a credit, sets zanki to 2 and sets be_continued. The score of 12345
		// comes back as 6.
		Tap("c");
		Frames(3);
		Assert.Equal(6, God.now_score);
		Assert.Equal(2, God.zanki);
		Assert.Equal(1, God.nowcredit);
		Assert.True(God.be_continued);
		// Forty frames later play resumes with sct 10.
		Frames(40);
		Assert.Equal(10, Hero.sct);

		// Left to run out, the countdown ends the game.
		God.zanki = 0;
		Frames(200);
		HitHero();
		Frames(60);
		Assert.Equal(8009, Hero.sct);
		Frames(60 * 11);
		Assert.Equal(9000, Hero.sct);
	}

	[Fact]
	public void TheDemoEndsOnPressAndAfterItsLastLife()
	{
		// gametype 5 runs play as the demo. A c press sets sct 15000, and 70 frames later the
		// title is loaded with gametype back at 0.
		StartPlay(0, 0, 5);
		Frames(30);
		Tap("c");
		Assert.Equal(15000, Hero.sct);
		Frames(70);
		Assert.Equal("00_title", EngineHost.ActiveScene);
		Assert.Equal(0, God.gametype);

		StartPlay(0, 0, 5);
		// In the demo, a hit with zanki 0 also leads to 15000.
		God.zanki = 0;
		HitHero();
		Frames(60);
		Assert.Equal(15000, Hero.sct);
	}

	[Fact]
	public void AClearedStageTalliesThenLoadsTheNextAndTheLastLeadsToTheEnding()
	{
		// getcleared at stage 5 gives sct 1001 and shows the result panel after seven seconds of
		// frames. Ten seconds later nowstage is 6 and the scene has reloaded with only the stage 6
		// scroll.
		StartPlay(5);
		Hero.getcleared(1);
		Frames(7 * 60);
		Assert.Equal(1001, Hero.sct);
		Assert.True(Hero.resulter.activeSelf);
		Frames(10 * 60);
		Assert.Equal(6, God.nowstage);
		Assert.Equal("01_play_all", EngineHost.ActiveScene);
		Assert.NotNull(GameObject.Find("stage6_scroll"));
		Assert.Null(GameObject.Find("stage5_scroll"));

		// Clearing stage 6 sets nowstage to 7 and loads 02_ending, and clearflag reads 2828.
		Frames(10);
		Hero.getcleared(1);
		Frames(20 * 60);
		Assert.Equal(7, God.nowstage);
		Assert.Equal("02_ending", EngineHost.ActiveScene);
		Assert.Equal(2828, God.myData._iUser.clearflag);
	}

	[Fact]
	public void EndlevelKeepsRecordsAndMedalsOnlyWithoutAContinue()
	{
		// Tapping v skips the stage through the end-of-level path. On nannidotype 1, an undamaged
		// stage 6 run sets kunshou_easy to 8 and both stageavailable and record_stage to 7.
		StartPlay(6);
		God.nannidotype = 1;
		Tap("v");
		Assert.Equal(8, God.myData._iUser.kunshou_easy);
		Assert.Equal(7, God.myData._iUser.stageavailable);
		Assert.Equal(7, God.record_stage);

		StartPlay(6);
		God.nannidotype = 0;
		God.be_damaged = true;
		// A damaged run does not lower a kunshou_hard already at 8. A damaged run on nannidotype 2
		// stores 7.
		God.myData._iUser.kunshou_hard = 8;
		Tap("v");
		Assert.Equal(8, God.myData._iUser.kunshou_hard);
		StartPlay(6);
		God.nannidotype = 2;
		God.be_damaged = true;
		Tap("v");
		Assert.Equal(7, God.myData._iUser.kunshou_death);

		StartPlay(2);
		// With be_continued the record stays at 0 even though now_score is 999, but the stage
		// still advances to 3.
		God.be_continued = true;
		God.record_score = 0;
		God.now_score = 999;
		Tap("v");
		Assert.Equal(0, God.record_score);
		Assert.Equal(3, God.nowstage);
	}

	[Fact]
	public void TheBackgroundLoopsSpawnersFillTheEndlessArrayAndBillboardsShadeByDepth()
	{
		StartPlay();
		Transform bg = GameObject.Find("BG_camera").transform;
		Transform array = GameObject.Find("endless_array").transform;
		SpriteRenderer tree = GameObject.Find("billboard0").GetComponent<SpriteRenderer>();
		float shade = tree.color.r;
		float lowest = 0f;
		// Over 400 frames, BG_camera's local x never goes below -10, dips below -9 and ends back
		// above -9, so it loops within that band. Spawners fill endless_array with enemies, and
		// billboard0's red channel darkens.
		for (int i = 0; i < 400; i++)
		{
			Frames(1);
			lowest = Mathf.Min(lowest, bg.localPosition.x);
			Assert.True(bg.localPosition.x >= -10f);
		}
		Assert.True(lowest < -9f && bg.localPosition.x > -9f);
		Assert.True(array.childCount > 0);
		Assert.NotNull(array.GetChild(0).GetComponent<cat_enemy>());
		Assert.True(tree.color.r < shade);
	}

	[Fact]
	public void ExplosionsPlayTheirFramesAndGoAndHitEnemiesFlash()
	{
		StartPlay();
		// The torch changes its sprite within 10 frames, and a copy of deathbaku removes itself
		// within 30.
		cat_rollanimation torch = GameObject.Find("torch").GetComponent<cat_rollanimation>();
		Sprite first = torch.GetComponent<SpriteRenderer>().sprite;
		Frames(10);
		Assert.NotSame(first, torch.GetComponent<SpriteRenderer>().sprite);
		GameObject boom = UnityEngine.Object.Instantiate(Hero.deathbaku);
		Frames(30);
		// A destroyed Unity object compares equal to null through ==, even though the C# reference
		// is not null. That is why == is used here rather than Assert.Null.
		Assert.True(boom == null);

		MoveHero(new Vector3(-3f, 0.4f, 0f));
		bool flashed = false;
		// Holding fire for up to 120 frames must raise tenmetsu above zero on some enemy.
		for (int i = 0; i < 120 && !flashed; i++)
		{
			Frames(1, "z");
			flashed = UnityEngine.Object.FindObjectsOfType<cat_enemy>().Any(e => e.tenmetsu > 0f);
		}
		Assert.True(flashed);
	}

	[Fact]
	public void PauseResumesReturnsToTheTitleOrResetsTheRun()
	{
		StartPlay(2);
		Frames(40);
		// c pauses the game, setting settingnowstate to 1 and timeScale to 0. z restores both.
		Tap("c");
		Assert.Equal(1, Menu.settingnowstate);
		Assert.Equal(0f, Time.timeScale);
		Tap("z");
		Assert.Equal(0, Menu.settingnowstate);
		Assert.Equal(1f, Time.timeScale);

		Frames(40);
		Tap("c");
		// Holding z, x, c and left together for one frame in the pause menu resets the run to
		// stage 0 and reloads 01_play_all. Either log line is accepted.
		Frames(1, "z", "x", "c", "left");
		Frames(2);
		Assert.Equal(0, God.nowstage);
		Assert.Contains(Log, l => l.Contains("Achievement 'ACH_RESET' unlocked!") || l.Contains("Loading scene 01_play_all"));
		Assert.Equal("01_play_all", EngineHost.ActiveScene);
		Assert.NotNull(GameObject.Find("stage0_scroll"));

		Frames(40);
		// From the pause menu, up then z returns to 00_title.
		Tap("c");
		Tap("up");
		Tap("z");
		Frames(2);
		Assert.Equal("00_title", EngineHost.ActiveScene);
	}

	[Fact]
	public void DebugKeysSkipTheStageAndAddScore()
	{
		StartPlay(1);
		// b adds at least 100000000 to the score, and v moves to the next stage, whose scroll is
		// present two frames later.
		Tap("b");
		Assert.True(God.now_score >= 100000000);
		Tap("v");
		Assert.Equal(2, God.nowstage);
		Frames(2);
		Assert.NotNull(GameObject.Find("stage2_scroll"));
	}

	[Fact]
	public void ScoreIsMultipliedByCatsHeldOrByAThousandForBombKills()
	{
		StartPlay();
		// With no cats held, addscore(10) adds 10. After 37 plain addneko calls, the same 10 adds
		// 70, a factor of 7.
		long before = God.now_score;
		Hero.addscore(10);
		Assert.Equal(before + 10, God.now_score);
		for (int i = 0; i < 37; i++) Hero.addneko(false);
		before = God.now_score;
		Hero.addscore(10);
		Assert.Equal(before + 70, God.now_score);
		before = God.now_score;
		// The bomb flag multiplies by 1000 instead, so 10 gives 10000.
		Hero.addscore(10, true);
		Assert.Equal(before + 10000, God.now_score);
		// After 3000 gold calls, one point adds 500.
		for (int i = 0; i < 3000; i++) Hero.addneko(true);
		before = God.now_score;
		Hero.addscore(1);
		Assert.Equal(before + 500, God.now_score);
	}

	[Fact]
	public void UchikomiDamageCarriesPastEachThousand()
	{
		StartPlay();
		// checkuchikomi adds up damage and returns true each time the total reaches a thousand,
		// keeping the overshoot. Traced: 300, 600 and 900 give false, 1200 gives true and keeps
		// 200, 900 gives false, and 1000 gives true.
		Assert.False(Hero.checkuchikomi(300));
		Assert.False(Hero.checkuchikomi(300));
		Assert.False(Hero.checkuchikomi(300));
		Assert.True(Hero.checkuchikomi(300));
		Assert.False(Hero.checkuchikomi(700));
		Assert.True(Hero.checkuchikomi(100));
	}

	[Fact]
	public void TheBombChargesByTwentyAPlainTokenByOneAGoldOneAndNeverForTheSwordCat()
	{
		StartPlay();
		// 79 plain calls and 19 gold calls still leave the bomb unusable, and one more gold call
		// makes it usable.
		for (int i = 0; i < 79; i++) Hero.addneko(false);
		for (int i = 0; i < 19; i++) Hero.addneko(true);
		Frames(10);
		Tap("x");
		Assert.Equal(0, Hero.sct);
		Hero.addneko(true);
		Tap("x");
		Assert.Equal(20, Hero.sct);

		// Cat 5 never bombs, even after ChargeBomb.
		StartPlay(0, 5);
		ChargeBomb();
		Frames(10);
		Tap("x");
		Assert.Equal(0, Hero.sct);
	}

	[Fact]
	public void PowerItemsRaiseTheLevelToFiveAndPayABonusAtFive()
	{
		StartPlay();
		// At powerup_level 4, a power item raises the level to 5 and adds 5000000.
		God.powerup_level = 4;
		long before = God.now_score;
		MoveHero(GameObject.Find("power_item").transform.position);
		Frames(2);
		Assert.Equal(5, God.powerup_level);
		Assert.Equal(before + 5000000, God.now_score);

		// A second item, copied from gam_tr[30] and set to itemtype 0, keeps the level at 5 and
		// pays 5000000 again.
		GameObject second = UnityEngine.Object.Instantiate(Hero.gam_tr[30]);
		second.GetComponent<cat_powitem>().itemtype = 0;
		MoveHero(second.transform.position);
		Frames(2);
		Assert.Equal(5, God.powerup_level);
		Assert.Equal(before + 10000000, God.now_score);
	}
}
