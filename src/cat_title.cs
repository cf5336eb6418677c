/*
 * Runs the title scene as a menu state machine. Update bobs the object and calls erabu every
 * frame, and erabu branches on sct to handle the title, mode menu, stage select, difficulty,
 * character select, ranking, gallery, demo and quit states, changing state through movesct. Start
 * must run first: it finds the shared ud_god object, applies character unlocks, medal sprites and
 * credits from the saved user data, and gets the shared language sprite loader. The chosen stage,
 * difficulty, character, credits and score resets are written onto ud_god before
 * Application.LoadLevel(2), so the next scene reads them from there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//---------------------------------------------------------------------------

public class cat_title : cat_basic, IFBFMultilanguageSprite
{
	/// <summary>
	/// Holds either the existing loader instance or one created from the Resources prefab in Start;
	/// UpdateSharedSprites and OnDestroy both need it to be set.
	/// </summary>
	private ALDAREXMultilanguageSpriteLoader _multilanguagePrefab;
	public ud_god godde;
	/// <summary>
	/// Set when checkjikifueta unlocks a character during this load; the title then plays a notice
	/// sound and wakes object 4 instead of showing the press-key prompt.
	/// </summary>
	bool noticedasu = false;
	public AudioSource bgm_title;
	public AudioSource bgm_select;
	public Animator[] anim;
	/// <summary>
	/// Accumulated time that drives the sine swing of pos_tr[0..3] at the end of erabu.
	/// </summary>
	float yoko = 0;
	public AudioSource[] aud;
	/// <summary>
	/// Mode-menu cursor, wrapped to 0..4: 0 starts a run, 1 opens stage select, 2 opens settings, 3
	/// goes to ranking and 4 quits.
	/// </summary>
	int gamenotype = 0;
	/// <summary>
	/// Stage cursor, wrapped to 0..6; only values up to stageavailable can be confirmed, and the
	/// value becomes godde.nowstage when the game scene loads.
	/// </summary>
	int stagenonum = 0;
	/// <summary>
	/// Target the camera transform pos_tr[10] eases toward; y is 0 on the menus, -15 on difficulty
	/// select and -30 on character select.
	/// </summary>
	private Vector3 campos = Vector3.zero;
	public cat_changesprite catchsp;
	public cat_changesprite catstagesp;
	/// <summary>
	/// Difficulty cursor clamped to 0..2 that starts on the middle entry; it maps onto
	/// godde.nannidotype with 0 and 1 swapped.
	/// </summary>
	int nannidotype = 1;
	public SpriteRenderer[] nannido_spr;
	public SpriteRenderer[] nannido_spr_aura;
	public SpriteRenderer nannido_spr_mongon;
	public Sprite[] mongon_spr;
	/// <summary>
	/// Unlock flags for the three extra characters, filled in erabu from the saved strings; they
	/// gate moving to jikitype 3..5.
	/// </summary>
	bool[] chara_ok = new bool[3];
	public ud_pausemenu paus;
	public numberss num_credit;
	public Sprite[] kunshow_spr;
	public Animator credit_suuji;
	public TextMesh ALDAREXPressKeyToStart;

	/// <summary>
	/// Last character index shown; comparing it with nowcharasele makes the portrait swap and move
	/// animation fire only when the selection changes.
	/// </summary>
	int oldcharasele = 0;
	int nowcharasele = 0;

	/// <summary>
	/// The credit achievement is checked here as well as inside changecredit, because the saved
	/// count can already be 5 or more without any increase on this visit.
	/// </summary>
	void Start()
	{
		godde = GameObject.Find("god").GetComponent<ud_god>();
		// Resets the character choice to the first one each time the title loads.
		godde.jikitype = 0;
		checkjikifueta();
		changekunshou();
		changecredit();

		if (godde.myData._iUser.creditnum >= 5 && godde.steamStatsAchs != null)
		{
			godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_CREDITS);
		}

		// Reuses the loader singleton when one exists, otherwise instantiates its prefab from
		// Resources; either way _multilanguagePrefab must be set before UpdateSharedSprites below.
		if (ALDAREXMultilanguageSpriteLoader.instance == null)
		{
			var go = Instantiate(Resources.Load(ALDAREXMultilanguageSpriteLoader.ALDAREXMultilanguagePrefabPath, typeof(GameObject))) as GameObject;
			_multilanguagePrefab = go.GetComponent<ALDAREXMultilanguageSpriteLoader>();
		}
		else
		{
			_multilanguagePrefab = ALDAREXMultilanguageSpriteLoader.instance;
		}

		UpdateSharedSprites();

		// The prompt stays empty until erabu fills it with the player's start key.
		ALDAREXPressKeyToStart.text = string.Empty;
		ALDAREXPressKeyToStart.alignment = TextAlignment.Center;
	}
	/// <summary>
	/// In the seihin_ba_n build, adds one credit once credit_increase_time is below zero, resets
	/// that timer to 1800 and caps the count at 99. For example, 98 becomes 99 with the pop
	/// animation, while 99 stays 99 but the timer still resets. The saved count is then copied to
	/// godde.nowcredit, which the menus spend from and refund to. In other builds the credit
	/// display number is set to 0.
	/// </summary>
	void changecredit()
	{
		if (godde.seihin_ba_n)
		{
			wakegamtr(30);

			if (godde.myData._iUser.credit_increase_time < 0)
			{
				godde.myData._iUser.credit_increase_time = 1800;

				if (godde.myData._iUser.creditnum < 99)
				{
					godde.myData._iUser.creditnum++;
					credit_suuji.Play("biku_fue");

					if (godde.myData._iUser.creditnum >= 5 && godde.steamStatsAchs != null)
					{
						godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_CREDITS);
					}
				}
			}

			godde.nowcredit = godde.myData._iUser.creditnum;
		}

		if (!godde.seihin_ba_n)
		{
			wakegamtr(15);
			num_credit.allnum = 0;
		}
	}

	/// <summary>
	/// Picks a medal sprite for each difficulty from its saved count. A count of 1 gives the lowest
	/// tier, 2-3 the next, 4-6 the third and 7 or more the top, so kunshou_hard 5 shows
	/// kunshow_spr[2]. A count of exactly 8 also wakes object 31, 32 or 33, and a count of 0 or
	/// below leaves the sprite as it is. Easy uses sprites 4-7 on sprren[5], hard uses 0-3 on
	/// sprren[6] and death uses 8-11 on sprren[7].
	/// </summary>
	void changekunshou()
	{
		int temp = 0;
		temp = godde.myData._iUser.kunshou_easy;

		if (temp == 1)
			sprren[5].sprite = kunshow_spr[4];

		if (temp >= 2 && temp < 4)
			sprren[5].sprite = kunshow_spr[5];

		if (temp >= 4 && temp < 7)
			sprren[5].sprite = kunshow_spr[6];

		if (temp >= 7)
			sprren[5].sprite = kunshow_spr[7];

		if (temp == 8)
			wakegamtr(31);

		temp = godde.myData._iUser.kunshou_hard;

		if (temp == 1)
			sprren[6].sprite = kunshow_spr[0];

		if (temp >= 2 && temp < 4)
			sprren[6].sprite = kunshow_spr[1];

		if (temp >= 4 && temp < 7)
			sprren[6].sprite = kunshow_spr[2];

		if (temp >= 7)
			sprren[6].sprite = kunshow_spr[3];

		if (temp == 8)
			wakegamtr(32);

		temp = godde.myData._iUser.kunshou_death;

		if (temp == 1)
			sprren[7].sprite = kunshow_spr[8];

		if (temp >= 2 && temp < 4)
			sprren[7].sprite = kunshow_spr[9];

		if (temp >= 4 && temp < 7)
			sprren[7].sprite = kunshow_spr[10];

		if (temp >= 7)
			sprren[7].sprite = kunshow_spr[11];

		if (temp == 8)
			wakegamtr(33);
	}

	/// <summary>
	/// Unlocks each extra character when clearflag equals that character's specific value and the
	/// saved string doesn't already match. The unlock is saved at once and sets noticedasu, and
	/// because the string is stored, later loads skip the check. Once all three strings match, the
	/// all-characters achievement is unlocked.
	/// </summary>
	void checkjikifueta()
	{
		if (godde.myData._iUser.jiki3_ok != "anaheim")
		{
			if (godde.myData._iUser.clearflag == 2828)
			{
				godde.myData._iUser.jiki3_ok = "anaheim";
				godde.lets_data_save(false);
				noticedasu = true;
			}
		}

		if (godde.myData._iUser.jiki4_ok != "chronicle")
		{
			if (godde.myData._iUser.clearflag == 666)
			{
				godde.myData._iUser.jiki4_ok = "chronicle";
				godde.lets_data_save(false);
				noticedasu = true;
			}
		}

		if (godde.myData._iUser.jiki5_ok != "berceau")
		{
			if (godde.myData._iUser.clearflag == 106550)
			{
				godde.myData._iUser.jiki5_ok = "berceau";
				godde.lets_data_save(false);
				noticedasu = true;
			}
		}

		if (godde.myData._iUser.jiki3_ok == "anaheim" && godde.myData._iUser.jiki4_ok == "chronicle" && godde.myData._iUser.jiki5_ok == "berceau")
		{
			if (godde.steamStatsAchs != null)
			{
				godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_ALLCATS);
			}
		}
	}

	/// <summary>
	/// Clears run state on ud_god before a new game: the ura_stage flags, stage, lives set to 2,
	/// the scores and the power level, with the extend threshold set back to its first value.
	/// </summary>
	void gamestatereset()
	{
		godde.ura_stage0 = false;
		godde.ura_stage1 = false;
		godde.ura_stage2 = false;
		godde.ura_stage3 = false;
		godde.ura_stage4 = false;
		godde.ura_stage5 = false;
		godde.ura_stage6 = false;
		godde.nowstage = 0;
		godde.zanki = 2;
		godde.now_score = 0;
		godde.FBFlastStageScore = 0;
		godde.record_score = 0;
		godde.extendmade = godde.nextextend_first;
		godde.be_continued = false;
		godde.be_damaged = false;
		godde.powerup_level = 0;
	}

	/// <summary>
	/// Called every frame from Update. The unlock flags and the pause menu update run in every
	/// state, and chara_ok entries are only ever set here, never cleared.
	/// </summary>
	void erabu()
	{
		num_credit.allnum = godde.nowcredit;
		if (godde.myData._iUser.jiki3_ok == "anaheim")
		{
			chara_ok[0] = true;
			wakegamtr(10);
		}

		if (godde.myData._iUser.jiki4_ok == "chronicle")
		{
			chara_ok[1] = true;
			wakegamtr(11);
		}

		if (godde.myData._iUser.jiki5_ok == "berceau")
		{
			chara_ok[2] = true;
			wakegamtr(12);
		}

		paus.run();
		//モード選択画面かな？
		if (sct == -100)
		{
			campos.y = 0;
			// If nothing has moved the state away by the time grd passes 30, the title hands off
			// to the demo state 2300.
			if (grd > 30)
			{
				movesct(2300, 0);//デモ開始
			}

			if (grd > 0.5f)
			{
				// Read before gamestatereset clears it, so stage select reopens on that stage.
				int maenostage = godde.nowstage;
				//少し経ってから押すように
				if (do_once(0))
				{
					gamestatereset();
					if (!noticedasu)
					{
						// Builds the prompt from the first saved key binding in upper case,
						// wrapped in a rich-text colour tag; it is shown only when no unlock
						// notice is pending.
						ALDAREXPressKeyToStart.text = "PRESS <color=#ff8400ff>" + godde.myData._iUser.keyzstr[0].ToUpper() + "</color> TO START";
						wakegamtr(1);
					}
					if (noticedasu)
					{
						aud[3].Play();
						wakegamtr(4);
					}
				}

				// Any of the three action keys leaves the title for the mode menu and sleeps the
				// prompt and notice objects.
				if (godde.keyz == 1 || godde.keyx == 1 || godde.keyc == 1)
				{
					aud[0].Play();
					aud[5].Play();
					slpgamtr(1);
					slpgamtr(4);
					wakegamtr(2);
					movesct(-99, 0);
				}

				// When gametype is already 1 on arrival, the title skips the mode menu and reopens
				// stage select on the stage kept in maenostage.
				if (godde.gametype == 1)
				{
					godde.gametype = 1;
					slpgamtr(1);
					slpgamtr(4);
					pos_tr[15].Translate(5000f, 0f, 0f);
					pos_tr[16].position = Vector3.zero;
					sprren[0].enabled = false;
					gamenotype = 1;
					stagenonum = maenostage;
					catchsp.spritenum = gamenotype;
					catchsp.henkasprite();
					catstagesp.spritenum = stagenonum;
					catstagesp.henkasprite();
					movesct(-80, 0);
				}
			}
		}

		// In the seihin_ba_n build, objects 7 and 8 are put to sleep every frame.
		if (godde.seihin_ba_n)
		{
			slpgamtr(7);
			slpgamtr(8);
		}

		//次のステップで使うやつ消しとく
		if (sct == -99)
		{
			pos_tr[15].position = Vector3.zero;
			pos_tr[16].position = new Vector3(5000f, 0f, 0f);

			// Left and right move the mode cursor by one with wraparound, so left from 0 gives 4.
			if (grd > 0.2f)
			{
				if (godde.keyright == 1)
				{
					gamenotype++;
					aud[2].Play();
					anim[1].Play("turnright", 0, 0);
				}

				if (godde.keyright == -1)
				{
					gamenotype--;
					aud[2].Play();
					anim[1].Play("turnleft", 0, 0);
				}

				if (gamenotype > 4)
				{
					gamenotype = 0;
				}

				if (gamenotype < 0)
				{
					gamenotype = 4;
				}

				// Outside seihin_ba_n, the stage-select entry is marked with nantoka = 1, and
				// confirming it does nothing because that branch needs seihin_ba_n.
				if (!godde.seihin_ba_n)
				{
					if (gamenotype == 1)
					{
						catchsp.nantoka = 1;
					}

					if (gamenotype != 1)
					{
						catchsp.nantoka = 0;
					}
				}

				catchsp.spritenum = gamenotype;

				if (godde.keyz == 1)
				{
					// Starting a run goes to difficulty select and spends one credit from
					// godde.nowcredit; backing out of difficulty select gives it back.
					if (gamenotype == 0)
					{
						aud[4].Play();
						aud[5].Stop();
						aud[6].Play();
						bgm_title.Stop();
						bgm_select.Play();
						movesct(-50, 0);
						slpgamtr(2);
						anim[2].Play("start");
						credit_suuji.Play("biku");
						godde.nowcredit -= 1;
					}

					if (gamenotype == 1 && godde.seihin_ba_n)
					{
						godde.gametype = 1;
						aud[0].Play();
						pos_tr[15].Translate(5000f, 0f, 0f);
						pos_tr[16].position = Vector3.zero;
						sprren[0].enabled = false;
						catstagesp.spritenum = 0;
						catstagesp.henkasprite();
						movesct(-80, 0);
					}

					if (gamenotype == 2)
					{
						slpgamtr(2);
						aud[0].Play();
						paus.openmenu(4);
						movesct(-722, 0);
					}

					if (gamenotype == 3)
					{
						aud[0].Play();
						movesct(165, 0);
					}

					if (gamenotype == 4)
					{
						aud[0].Play();
						movesct(5000, 0);
					}
				}
				else if (godde.keyx == 1 || godde.keyc == 1)
				{
					// Cancel jumps the cursor to the quit entry, and killnum is the number of
					// steps to get there. For example, from 1 it is 3, while a cursor already on 4
					// plays no sound.
					int killnum = 4 - gamenotype;
					gamenotype = 4;
					if (killnum > 0)
					{
						aud[0].Stop();
						aud[5].Stop();
						aud[2].Stop();
						aud[12].Play();
					}

					for (int i = 0; i < killnum; i++)
					{
						anim[1].Play("turnleft", 0, 0);
					}
				}
			}
		}

		//設定に見たら
		if (sct == -722)
		{
			pos_tr[15].position = Vector3.zero;
			pos_tr[16].position = new Vector3(5000f, 0f, 0f);

			// Returns to the mode menu once the pause menu reports settingnowstate 0.
			if (paus.settingnowstate == 0)
			{
				wakegamtr(2);
				movesct(-99, 0);
			}
		}

		//ランキングに行ったら
		if (sct == 165)
		{
			if (do_once(0))
			{
				godde.ranking_kirikae = 0;
				wakegamtr(0);
			}

			// Switches to 03_ranking once grd passes 0.5, after object 0 has been woken.
			if (grd > 0.5f)
			{
				Application.LoadLevel("03_ranking");
			}
		}

		//なんかに行ったら
		if (sct == 337)
		{
			// Follows the same pattern as the ranking state but loads 04_gallery.
			if (do_once(0))
			{
				godde.ranking_kirikae = 0;
				wakegamtr(0);
			}

			if (grd > 0.5f)
			{
				Application.LoadLevel("04_gallery");
			}
		}

		//ステージ選択をする場合
		if (sct == -80)
		{

			if (grd > 0.2f)
			{
				bool sklok = false;
				if (godde.keyright == 1)
				{
					stagenonum++;
					aud[2].Play();
					anim[3].Play("turnright", 0, 0);
				}

				if (godde.keyright == -1)
				{
					stagenonum--;
					aud[2].Play();
					anim[3].Play("turnleft", 0, 0);
				}

				if (stagenonum > 6)
				{
					stagenonum = 0;
				}

				if (stagenonum < 0)
				{
					stagenonum = 6;
				}

				catstagesp.spritenum = stagenonum;
				// Only stages up to stageavailable can be selected. For example, with
				// stageavailable 2, stage 3 is shown with nantoka = 1 and Z is ignored.
				if (stagenonum <= godde.myData._iUser.stageavailable)
				{
					sklok = true;
					catstagesp.nantoka = 0;
				}

				if (stagenonum > godde.myData._iUser.stageavailable)
				{
					catstagesp.nantoka = 1;
				}

				// Confirming takes the same path as starting from the mode menu, also sleeps
				// stage-select object 3, and spends one credit.
				if ((godde.keyz == 1) && sklok)
				{
					aud[4].Play();
					aud[5].Stop();
					aud[6].Play();
					bgm_title.Stop();
					bgm_select.Play();
					movesct(-50, 0);
					slpgamtr(2);
					slpgamtr(3);
					anim[2].Play("start");
					credit_suuji.Play("biku");
					godde.nowcredit -= 1;
				}

				// Cancel returns to the mode menu with gametype 0 and the stage cursor reset, so a
				// later visit to the title won't jump back into stage select.
				if (godde.keyx == 1 || godde.keyc == 1)
				{
					godde.gametype = 0;
					catstagesp.GetComponent<SpriteRenderer>().sprite = catstagesp.modespr[0];
					stagenonum = 0;
					movesct(-99, 0);
					aud[12].Play();
					pos_tr[15].position = Vector3.zero;
					pos_tr[16].Translate(5000f, 0f, 0f);
					wakegamtr(2);
				}
			}

			//スタートしないでここに戻ってきたら変な音鳴らして戻る
		}

		//難易度を選んで
		if (sct == -50)
		{
			campos.y = -15;

			if (grd > 0.2f)
			{
				if (godde.keyright == 1)
				{
					nannidotype++;
					aud[2].Play();
				}

				if (godde.keyright == -1)
				{
					nannidotype--;
					aud[2].Play();
				}

				// The value is clamped rather than wrapped, so pressing past either end leaves the
				// cursor where it is.
				nannidotype = Mathf.Clamp(nannidotype, 0, 2);

				// Dims all three difficulty sprites and hides their auras, then restores full
				// alpha and the aura only on the selected one.
				for (int i = 0; i < 3; i++)
				{
					nannido_spr[i].color = new Color(1, 1, 1, 0.3f);
					nannido_spr_aura[i].enabled = false;
					if (nannidotype == i)
					{
						nannido_spr[i].color = new Color(1, 1, 1, 1f);
						nannido_spr_aura[i].enabled = true;
					}
				}

				nannido_spr_mongon.sprite = mongon_spr[nannidotype];

				// In seihin_ba_n, cursor 0 is stored as nannidotype 1 and cursor 1 as 0, with 2
				// kept as 2. Other builds accept only the middle entry, stored as 0.
				if (godde.keyz == 1)
				{
					if (godde.seihin_ba_n)
					{
						aud[0].Play();
						aud[6].Stop();
						aud[7].Play();

						if (nannidotype == 0)
						{
							godde.nannidotype = 1;
						}

						if (nannidotype == 1)
						{
							godde.nannidotype = 0;
						}

						if (nannidotype == 2)
						{
							godde.nannidotype = 2;
						}

						movesct(1, 0);

						if ((chara_ok[0] && chara_ok[1] && chara_ok[2]) && godde.steamStatsAchs != null)
						{
							godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_ALLCATS);
						}
						anim[0].Play("start");

						slpgamtr(2);
					}
					if ((!godde.seihin_ba_n) && nannidotype == 1)
					{
						aud[0].Play();
						aud[6].Stop();
						aud[7].Play();
						godde.nannidotype = 0;

						movesct(1, 0);

						if ((chara_ok[0] && chara_ok[1] && chara_ok[2]) && godde.steamStatsAchs != null)
						{
							godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_ALLCATS);
						}
						anim[0].Play("start");

						slpgamtr(2);
					}

				}
				else if (godde.keyx == 1 || godde.keyc == 1)
				{
					// Backing out brings back the title music and refunds the credit, and gametype
					// decides whether it returns to the mode menu or to stage select.
					if (godde.gametype == 0)
					{
						catstagesp.GetComponent<SpriteRenderer>().sprite = catstagesp.modespr[0];
						stagenonum = 0;
						movesct(-99, 0);
						wakegamtr(2);
						campos.y = 0;
						godde.nowcredit += 1;
						bgm_select.Stop();
						bgm_title.Play();
						aud[8].Stop();
						aud[12].Play();
					}
					else if (godde.gametype == 1)
					{
						movesct(-80, 0);
						wakegamtr(2);
						wakegamtr(3);
						campos.y = 0;
						godde.nowcredit += 1;
						bgm_select.Stop();
						bgm_title.Play();
						aud[8].Stop();
						aud[12].Play();
					}
				}
			}
		}

		//機体を選択
		if (sct == 1)
		{
			campos.y = -30;

			if (grd > 0.5f)
			{
				//機体を説明する文字だして
				wakegamtr(19);

				// kirikaetemo lets only the first matching branch change jikitype per key press,
				// so each chain of ifs acts as a single switch.
				bool kirikaetemo = true;
				// Characters sit in two columns of three: 0-2 on the left and 3-5 on the right,
				// where each move onto a right-column entry needs its chara_ok flag. Up and down
				// cycle within a column.
				if (godde.keyup == -1)
				{
					aud[2].Play();
					if (godde.jikitype == 0 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 1;
					}

					if (godde.jikitype == 1 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 2;
					}

					if (godde.jikitype == 2 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 0;
					}

					if (godde.jikitype == 3 && kirikaetemo && chara_ok[1])
					{
						kirikaetemo = false;
						godde.jikitype = 4;
					}

					if (godde.jikitype == 4 && kirikaetemo && chara_ok[2])
					{
						kirikaetemo = false;
						godde.jikitype = 5;
					}

					if (godde.jikitype == 5 && kirikaetemo && chara_ok[0])
					{
						kirikaetemo = false;
						godde.jikitype = 3;
					}
				}

				if (godde.keyup == 1)
				{
					aud[2].Play();
					if (godde.jikitype == 0 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 2;
					}

					if (godde.jikitype == 1 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 0;
					}

					if (godde.jikitype == 2 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 1;
					}

					if (godde.jikitype == 3 && kirikaetemo && chara_ok[2])
					{
						kirikaetemo = false;
						godde.jikitype = 5;
					}


					if (godde.jikitype == 4 && kirikaetemo && chara_ok[0])
					{
						kirikaetemo = false;
						godde.jikitype = 3;
					}

					if (godde.jikitype == 5 && kirikaetemo && chara_ok[1])
					{
						kirikaetemo = false;
						godde.jikitype = 4;
					}
				}

				// Left and right both swap columns on the same row. For example, 1 goes to 4 only
				// when chara_ok[1] is set, and 4 always goes back to 1.
				if (godde.keyright == -1)
				{
					aud[2].Play();
					if (godde.jikitype == 0 && kirikaetemo && chara_ok[0])
					{
						kirikaetemo = false;
						godde.jikitype = 3;
					}

					if (godde.jikitype == 1 && kirikaetemo && chara_ok[1])
					{
						kirikaetemo = false;
						godde.jikitype = 4;
					}

					if (godde.jikitype == 2 && kirikaetemo && chara_ok[2])
					{
						kirikaetemo = false;
						godde.jikitype = 5;
					}

					if (godde.jikitype == 3 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 0;
					}

					if (godde.jikitype == 4 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 1;
					}

					if (godde.jikitype == 5 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 2;
					}
				}

				if (godde.keyright == 1)
				{
					aud[2].Play();
					if (godde.jikitype == 0 && kirikaetemo && chara_ok[0])
					{
						kirikaetemo = false;
						godde.jikitype = 3;
					}

					if (godde.jikitype == 1 && kirikaetemo && chara_ok[1])
					{
						kirikaetemo = false;
						godde.jikitype = 4;
					}

					if (godde.jikitype == 2 && kirikaetemo && chara_ok[2])
					{
						kirikaetemo = false;
						godde.jikitype = 5;
					}

					if (godde.jikitype == 3 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 0;
					}

					if (godde.jikitype == 4 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 1;
					}

					if (godde.jikitype == 5 && kirikaetemo)
					{
						kirikaetemo = false;
						godde.jikitype = 2;
					}
				}

				// Places the cursor 1.25 units down per row and 1.75 to the left for the second
				// column, so jikitype 4 gives (-1.75, -1.25, 0).
				if (godde.jikitype < 3)
				{
					pos_tr[5].localPosition = new Vector3(0, -godde.jikitype * 1.25f, 0);
				}

				if (godde.jikitype > 2)
				{
					pos_tr[5].localPosition = new Vector3(-1.75f, -(godde.jikitype - 3) * 1.25f, 0);
				}

				nowcharasele = godde.jikitype;
				if (nowcharasele != oldcharasele)
				{
					// Wakes portrait object 20 plus the selection and sleeps the other five.
					for (int i = 0; i < 6; i++)
					{
						if (i == nowcharasele)
						{
							wakegamtr(20 + i);
						}

						if (i != nowcharasele)
						{
							slpgamtr(20 + i);
						}
					}

					anim[5].Play("move", 0, 0);
					oldcharasele = nowcharasele;
				}

				// Confirming keeps clip aud[8] alive across the scene change and destroys it after
				// 10 seconds, fades the select music, and moves to state 100.
				if (godde.keyz == 1)
				{
					aud[1].Play();
					aud[7].Stop();
					aud[8].Play();
					DontDestroyOnLoad(aud[8].gameObject);
					Destroy(aud[8].gameObject, 10f);
					gam_tr[0].SetActive(true);
					movesct(100, 0);
					bgm_select.GetComponent<ud_sound>().fadeout = true;
				}
				else if (godde.keyx == 1 || godde.keyc == 1)
				{
					//-50に戻る
					movesct(-50, 0);
					campos.y = -15;
					slpgamtr(19);
					aud[8].Stop();
					aud[12].Play();
				}
			}
		}

		// Writes the run setup onto ud_god and loads scene index 2. No-continue mode and builds
		// without seihin_ba_n start with zero credits.
		if ((sct == 100) && grd > 0.5f)
		{
			godde.nowstage = stagenonum;
			godde.zanki = 2;
			if (godde.myData._iUser.no_continue_enabled == true)
			{
				godde.nowcredit = 0;
			}
			if (!godde.seihin_ba_n)
			{
				godde.nowcredit = 0;
				godde.FBFlastStageScore = 0;
			}
			godde.now_score = 0;
			godde.record_score = 0;
			godde.extendmade = godde.nextextend_first;
			godde.be_continued = false;
			godde.be_damaged = false;
			godde.powerup_level = 0;

			//Keep track of how many times each character is played.
			if (godde.myData._iUser.FBFcatPlayCounts == null)
				godde.myData._iUser.FBFcatPlayCounts = new int[6];

			// Play counts are indexed by jikitype, so the array needs six entries; a missing array
			// is created just above.
			godde.myData._iUser.FBFcatPlayCounts[godde.jikitype]++;

			Debug.LogFormat("Character {0} play count: {1}.", godde.jikitype + 1, godde.myData._iUser.FBFcatPlayCounts[godde.jikitype]);

			Application.LoadLevel(2);
		}

		if (sct == 2300)
		{
			if (do_once(0))
			{
				wakegamtr(0);
			}

			if (grd > 1f)
			{
				// The demo picks a random stage 0..4 and character 0..2, because integer
				// Random.Range excludes its upper bound. It marks the run with gametype 5 and five
				// lives.
				godde.nowstage = UnityEngine.Random.Range(0, 5);
				godde.zanki = 5;
				godde.jikitype = UnityEngine.Random.Range(0, 3);
				godde.gametype = 5;
				godde.now_score = 0;
				godde.FBFlastStageScore = 0;
				godde.record_score = 0;
				godde.extendmade = godde.nextextend_first;
				godde.be_continued = false;
				godde.be_damaged = false;
				godde.powerup_level = 0;
				Application.LoadLevel(2);
			}

		}

		// The quit state exits the application once grd passes 1.
		if (sct == 5000)
		{
			if (grd > 1f)
			{
				Application.Quit();
			}
		}

		yoko += Time.deltaTime;

		for (int i = 0; i < 4; i++)
		{
			// Each of the first four transforms swings up to 20 degrees either way, with a phase
			// offset of 20 radians times its index.
			float set_z = Mathf.Sin(yoko * 2 + i * 20) * 20;
			pos_tr[i].rotation = Quaternion.Euler(0, 0, set_z);
		}

		// Each frame the camera moves a fraction of the remaining distance, 5 times deltaTime, so
		// it eases toward campos.
		Vector3 a_ko = campos - pos_tr[10].localPosition;
		pos_tr[10].Translate(a_ko * 5.0f * Time.deltaTime);

		run();
	}

	/// <summary>
	/// Bobs this object up to 0.1 on y with a sine of time, then runs the menu logic.
	/// </summary>
	void Update()
	{
		Vector3 pos = this.transform.localPosition;
		pos.y = Mathf.Sin(Time.time * 2) * 0.1f;
		this.transform.localPosition = pos;
		erabu();
	}

	#region IFBFMultilanguageSprite implementation.
	/// <summary>
	/// Lists the three difficulty description sprites this screen requests, in the order erabu
	/// indexes mongon_spr.
	/// </summary>
	public List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType> GetSpriteIDs()
	{
		var list = new List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType>();
		list.Add(ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_Difficulty_Easy);
		list.Add(ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_Difficulty_Hard);
		list.Add(ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_Difficulty_Death);
		return list;
	}

	/// <summary>
	/// Copies the loader's first three sprites into mongon_spr so the difficulty text follows the
	/// current language; this expects the returned list to hold at least three entries in
	/// GetSpriteIDs order.
	/// </summary>
	public void UpdateSharedSprites()
	{
		var sprites = _multilanguagePrefab.GetSharedSprites(this);

		for (int i = 0; i < 3; i++)
		{
			mongon_spr[i] = sprites[i];
		}
	}
	#endregion

	/// <summary>
	/// Removes this screen's registration from the shared loader.
	/// </summary>
	void OnDestroy()
	{
		_multilanguagePrefab.RemoveMultilanguageSpriteReference(this);
	}
}
