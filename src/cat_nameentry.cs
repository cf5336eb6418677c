/*
 * Runs the name entry screen that follows a run, as a state machine on the inherited sct step.
 * Start keeps a single music object alive and asks for the top ten of three Steam leaderboards,
 * storing the results in the shared ud_god. Step -1 either cycles nannidotype or asks pushranking
 * for a slot. Steps 0 to 3 take three characters from an 11 by 4 grid through getmoji. Step 10
 * writes the name locally, uploads to Steam and saves; step 11 shows results and lets the player
 * switch views or leave, and step 12 loads the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Steamworks;

public class cat_nameentry : cat_basic {

	private ud_god godde;
	private GameObject bgm;
	private GameObject bgm_loop;

	/// <summary>
	/// Slot index for the new name; 20 means no slot. It stays 20 whenever step -1 takes a view
	/// switch branch, and step 10 writes a name only if entrynum is below rankname's length.
	/// </summary>
	private int entrynum = 20;
	/// <summary>
	/// Set in step 10 when the new score should appear on the Steam board; the upload callback then
	/// fetches the scores again once and clears it.
	/// </summary>
	private bool FBFredownloadScores;

	//名前入力部分
	public int curx;
	public int cury;
	public int nowccur;

	/// <summary>
	/// The three name slots, where "_" marks an empty one; they are concatenated into the stored
	/// and uploaded name.
	/// </summary>
	public string[] nameentry_mojis;
	/// <summary>
	/// Holds the character that getmoji picked last. It is only meaningful after getmoji returns 1.
	/// </summary>
	string tmpmoji = string.Empty;
	public TextMesh[] nameentry_mojis_hyouji;
	public Animator curanim;

	public AudioSource[] aud;
	/// <summary>
	/// Time the right/left or up/down keys have been held; x06 counts down between repeated moves
	/// once the hold passes 0.5 seconds.
	/// </summary>
	private float rendax;
	private float x06;

	void Start() {

		bgm = GameObject.Find ("bgm");
		bgm_loop = GameObject.Find ("bgm_loop");
		// If a "bgm_loop" survives from an earlier scene, this scene's own bgm is dropped so only
		// one track plays. Otherwise this one is kept across loads and renamed, so the next scene
		// finds it as bgm_loop.
		if (bgm_loop != null) {
			Destroy(bgm);
		}
		if (bgm_loop == null) {
			DontDestroyOnLoad(bgm);
			bgm.name = "bgm_loop";
		}

		godde = GameObject.Find ("god").GetComponent<ud_god> ();
		ALDAREXRetrieveSteamScores ();
	}

	//Steam からランキングを取得する
	private void ALDAREXRetrieveSteamScores (){
		// The list is replaced before each request, so results from an earlier fetch are dropped.
		// steamDownloadingScore clears only on a successful callback, so it stays true if
		// steamLeaderboards is null or the download fails.
		godde.steamScores = new List<ud_god.LeaderboardScore> ();
		godde.steamDownloadingScore = true;
		
		if (godde.steamLeaderboards != null) {
			// Global ranks 1 to 10, with up to 10 detail ints each. This matches the upload: three
			// name chars, jikitype, stage code and five date fields make 10.
			ELeaderboardDataRequest dataRequest = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal; //グローバル
			int rangeStart = 1;
			int rangeEnd = 10;
			int maxDetailsLength = 10;
			
			List<SteamLeaderboards.ScoreDownloadRequest> scoreDownloadRequests = new List<SteamLeaderboards.ScoreDownloadRequest> ();
			scoreDownloadRequests.Add (new SteamLeaderboards.ScoreDownloadRequest (SteamLeaderboards.LeaderboardID.LEADERBOARD_01_GAME_EASY, dataRequest, rangeStart, rangeEnd, maxDetailsLength));
			scoreDownloadRequests.Add (new SteamLeaderboards.ScoreDownloadRequest (SteamLeaderboards.LeaderboardID.LEADERBOARD_02_GAME_HARD, dataRequest, rangeStart, rangeEnd, maxDetailsLength));
			scoreDownloadRequests.Add (new SteamLeaderboards.ScoreDownloadRequest (SteamLeaderboards.LeaderboardID.LEADERBOARD_03_GAME_DEATH, dataRequest, rangeStart, rangeEnd, maxDetailsLength));
			
			godde.steamLeaderboards.DownloadScores(scoreDownloadRequests, OnSteamLeaderboardScoresRetrieved);
		}
	}
	
	//Steam のランキング取得完了
	private void OnSteamLeaderboardScoresRetrieved(bool success, List<SteamLeaderboards.ScoreDownloadRequest> scores) {
		
		// On failure nothing is added and the downloading flag stays set.
		if (success) {
			foreach(SteamLeaderboards.ScoreDownloadRequest request in scores) {
				godde.steamScores.Add(new ud_god.LeaderboardScore(request));
			}
			
			godde.steamDownloadingScore = false;
			
			// Rows are only told to redraw when the Steam view is showing; otherwise the new data
			// waits until the view is switched.
			if (godde.leaderboardViewType == ud_god.LeaderboardViewType.Steam) {
				ALDAREXUpdateScoreTexts();
			}
		}
	}

	//スコア送信が終わってから、ランキングを取得する
	private void OnSteamLeaderboardScoreUploaded(bool success) {
		// Only an upload that step 10 flagged triggers a refetch, so the refreshed top ten
		// includes the new score.
		if (success && FBFredownloadScores) {
			ALDAREXRetrieveSteamScores();
			FBFredownloadScores = false;
		}
	}

	//文字入力処理
	private int getmoji() {

		int returnx = 0;

		// Accepts input only when keyz equals exactly 1 and grd has passed 0.1.
		if (godde.keyz == 1 && grd > 0.1f) {

			aud[1].Play ();

			curanim.Play ("dec", 0, 0.0f);

			// Defaults to 1. Cells (10,2) and (10,3) overwrite it with 2 or 3 and leave tmpmoji
			// unchanged; cells (10,0) and (10,1) are still the characters "@" and "#".
			returnx = 1;

			//今の所
			if (cury == 0) {
				if (curx == 0) {
					tmpmoji = "A";
				}
				if (curx == 1) {
					tmpmoji = "B"; 
				}
				if (curx == 2) {
					tmpmoji = "C"; 
				}
				if (curx == 3) {
					tmpmoji = "D"; 
				}
				if (curx == 4) {
					tmpmoji = "E"; 
				}
				if (curx == 5) {
					tmpmoji = "F"; 
				}
				if (curx == 6) {
					tmpmoji = "G"; 
				}

				if (curx == 7) {
					tmpmoji = "1"; 
				}
				if (curx == 8) {
					tmpmoji = "2"; 
				}
				if (curx == 9) {
					tmpmoji = "3"; 
				}

				if (curx == 10) {
					tmpmoji = "@"; 
				}
			}

			if (cury == 1) {
				if (curx == 0) {
					tmpmoji = "H";
				}
				if (curx == 1) {
					tmpmoji = "I"; 
				}
				if (curx == 2) {
					tmpmoji = "J"; 
				}
				if (curx == 3) {
					tmpmoji = "K"; 
				}
				if (curx == 4) {
					tmpmoji = "L"; 
				}
				if (curx == 5) {
					tmpmoji = "M"; 
				}
				if (curx == 6) {
					tmpmoji = "N"; 
				}
				
				if (curx == 7) {
					tmpmoji = "4"; 
				}
				if (curx == 8) {
					tmpmoji = "5"; 
				}
				if (curx == 9) {
					tmpmoji = "6"; 
				}

				if (curx == 10) {
					tmpmoji = "#"; 
				}
			}

			if (cury == 2) {
				if (curx == 0) {
					tmpmoji = "O";
				}
				if (curx == 1) {
					tmpmoji = "P"; 
				}
				if (curx == 2) {
					tmpmoji = "Q"; 
				}
				if (curx == 3) {
					tmpmoji = "R"; 
				}
				if (curx == 4) {
					tmpmoji = "S"; 
				}
				if (curx == 5) {
					tmpmoji = "T"; 
				}
				if (curx == 6) {
					tmpmoji = "U"; 
				}

				if (curx == 7) {
					tmpmoji = "7"; 
				}
				if (curx == 8) {
					tmpmoji = "8"; 
				}
				if (curx == 9) {
					tmpmoji = "9"; 
				}

				if(curx == 10){returnx = 2;}
			}

			if (cury == 3) {
				if (curx == 0) {
					tmpmoji = "V";
				}

				if (curx == 1) {
					tmpmoji = "W"; 
				}
				if (curx == 2) {
					tmpmoji = "X"; 
				}
				if (curx == 3) {
					tmpmoji = "Y"; 
				}
				if (curx == 4) {
					tmpmoji = "Z"; 
				}
				if (curx == 5) {
					tmpmoji = "-"; 
				}
				if (curx == 6) {
					tmpmoji = "_"; 
				}

				if (curx == 7) {
					tmpmoji = "!"; 
				}

				if (curx == 8) {
					tmpmoji = "0"; 
				}
				if (curx == 9) {
					tmpmoji = "?"; 
				}

				if(curx == 10){returnx = 3;}
			}
		}

		return returnx;
	}

	/// <summary>
	/// Clears hyoujied on every cat_rank_koumoku, so each row reloads from the current view type
	/// and nannidotype on its next Update.
	/// </summary>
	private void ALDAREXUpdateScoreTexts() {

		cat_rank_koumoku[] ranks = GameObject.FindObjectsOfType<cat_rank_koumoku> ();
		for (int i=0; i<ranks.Length; i++) {
			ranks[i].hyoujied = false;
		}
	}

	void Update() {
		
		//タイマー
		if (godde.keyright != 0) {
			rendax += Time.deltaTime;
		}
		if (godde.keyup != 0) {
			rendax += Time.deltaTime;
		}
		if (rendax > 0.5f) {
			x06 -= Time.deltaTime;
		}

		if (godde.keyright == 0 && godde.keyup == 0) {
			x06 = 0.0f;
			rendax = 0.0f;
		}

		bool mustmove = false;

		if (x06 < 0.0f) {
			x06 = 0.10f;
			mustmove = true;
		}

		if (sct >= 0 && sct <= 3) {
			
			// A key value of exactly 1 or -1 moves at once; any value with the same sign moves on
			// repeat ticks. Up lowers cury because rows are drawn downward at -cury.
			if (godde.keyright == 1 || (godde.keyright > 0 && mustmove)) {
				
				aud[0].Play ();
				curx += 1;
			}
			if (godde.keyright == -1 || (godde.keyright < 0 && mustmove)) {
				aud[0].Play ();
				curx -= 1;
			}
			if (godde.keyup == 1 || (godde.keyup > 0 && mustmove)) {
				aud[0].Play ();
				cury -= 1;
			}
			if (godde.keyup == -1 || (godde.keyup < 0 && mustmove)) {
				aud[0].Play ();
				cury += 1;
			}
		}

		//難易度切り替え
		if (sct == -1 && do_once (0.0f)) {
			if (godde.ranking_kirikae == 1) {
				switch (godde.nannidotype) {
				case 0:
					godde.nannidotype = 2;
					break;
				case 1:
					godde.nannidotype = 0;
					break;
				case 2:
					godde.nannidotype = 1;
					break;
				}
				movesct (10, 0.0f);
			}
			
			if (godde.ranking_kirikae == 2) {
				switch (godde.nannidotype) {
				case 0:
					godde.nannidotype = 1;
					break;
				case 1:
					godde.nannidotype = 2;
					break;
				case 2:
					godde.nannidotype = 0;
					break;
				}
				movesct (10, 0.0f);
			}
			
			if (godde.ranking_kirikae == 0) {
				//今回のスコアの記録が上位何位に入るのか？
				entrynum = godde.pushranking ();

				// record_score is cleared only after pushranking has used it.
				godde.record_score = 0;
				
				//ぎゃああ20位の下ならランキング入らないぞ飛ばすぞ
				if (entrynum == 20) {
					movesct (10, 0.0f);
				}
				
				// With a slot, object 0 is shown and entry starts at step 0. Otherwise step 10
				// runs without writing a name.
				if (entrynum < 20) {
					wakegamtr (0);
					movesct (0, 0.0f);
				}
			}
			
			// spr 0 to 2 match nannidotype values; spr 3 and 4 are the view badges used in step
			// 11.
			sprren [0].sprite = spr [godde.nannidotype];
		}

		if (sct == 0) {
			if (do_once (0.0f)) {
				nameentry_mojis [0] = "_";
				nameentry_mojis [1] = "_";
				nameentry_mojis[2] = "_";
			}
			
			// Picking the finish cell (result 3) at any step saves at once, with unfilled slots
			// left as "_".
			if (getmoji () == 1) {
				nameentry_mojis [0] = tmpmoji;
				movesct (1, 0.0f);
			}

			if(getmoji() == 3){
				movesct (10, 0.0f);
			}
		}
		
		
		if (sct == 1) {
			if (do_once (0.0f)) {
				nameentry_mojis [1] = "_";
				nameentry_mojis[2] = "_";
			}
			
			if (getmoji () == 1) {
				nameentry_mojis [1] = tmpmoji;
				movesct (2, 0.0f);
			}
			// Going back clears slot 1 and returns to step 0, whose do_once resets all three
			// slots.
			if (getmoji () == 2) {
				nameentry_mojis [1] = "_";
				movesct (0, 0.0f);
			}
			
			if(getmoji() == 3){
				movesct (10, 0.0f);
			}
		}
		
		
		if (sct == 2) {
			if (do_once (0.0f)) {
				nameentry_mojis [2] = "_";
			}
			
			if (getmoji () == 1) {
				nameentry_mojis [2] = tmpmoji;
				movesct (3, 0.0f);
				// After the third character the cursor is put on row 3; step 3 also forces column
				// 10, so it lands on the finish cell.
				cury = 3;
			}
			
			if (getmoji () == 2) {
				nameentry_mojis [2] = "_";
				movesct (1, 0.0f);
			}
			
			if(getmoji() == 3){
				movesct (10, 0.0f);
			}
		}
		
		// Wraps at both edges, for example curx -1 becomes 10 and cury 4 becomes 0. Step 3 is
		// excluded because it clamps on its own.
		if (sct < 3) {
			if (curx < 0) {
				curx = 10;
			}
			if (cury < 0) {
				cury = 3;
			}
			if (curx > 10) {
				curx = 0;
			}
			if (cury > 3) {
				cury = 0;
			}
		}
		
		
		
		
		// Keeps the cursor on column 10, rows 2 and 3. Moving up from row 2 (cury 1) gives 3 and
		// moving down from row 3 (cury 4) gives 2, so up and down toggle between back and finish.
		if (sct == 3) {
			curx = 10;
			if (cury < 2) {
				cury = 3;
			}
			if (cury > 3) {
				cury = 2;
			}
			
			if (getmoji () == 2) {
				nameentry_mojis [2] = "_";
				movesct (2, 0.0f);
			}
			
			if(getmoji() == 3){
				movesct (10, 0.0f);
			}
		}

		
		if (sct == 10 ) {
			if (do_once (0.0f)) {
				
				if (entrynum < godde.myData._iUser.rankname.Length) {
					
					// nannidotype selects the array: 0 rankname, 1 rankname_easy, 2
					// rankname_death.
					if (godde.nannidotype == 0) {
						
						godde.myData._iUser.rankname [entrynum] = nameentry_mojis [0] + nameentry_mojis [1] + nameentry_mojis [2];
					}
					
					if (godde.nannidotype == 1) {
						
						godde.myData._iUser.rankname_easy [entrynum] = nameentry_mojis [0] + nameentry_mojis [1] + nameentry_mojis [2];
					}
					
					if (godde.nannidotype == 2) {
						
						godde.myData._iUser.rankname_death [entrynum] = nameentry_mojis [0] + nameentry_mojis [1] + nameentry_mojis [2];
					}

					// nannidotype 0 maps to 1, 2 maps to 2 and anything else to 0. The value is
					// used both as the cast LeaderboardID and as the steamScores index.
					int FBFrank = 0;
					if (godde.nannidotype == 0){
						FBFrank = 1;
					}
					else if(godde.nannidotype == 2){
						FBFrank = 2;
					}

					// Uploads now_score in units of 1000, capped at int.MaxValue; for example
					// 1234567 becomes 1234. A score under 1000 gives 0, and nothing is uploaded.
					uint FBFdot = 1000;
					int FBFscore = (int)(godde.now_score / FBFdot);
					if(godde.now_score / FBFdot > int.MaxValue){
						FBFscore = 2147483647; //int.MaxValue = 2147483647
					}

					if(FBFscore > 0){
						int steamLeaderboardID = FBFrank;

						List<int> scoreDetails = new List<int>();
						// Each of the first three name bytes becomes one detail int; the loop
						// stops after index 2. For example "AB_" gives 65, 66, 95.
						string FBFrankmojiretsu = nameentry_mojis [0] + nameentry_mojis [1] + nameentry_mojis [2];
						byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(FBFrankmojiretsu);
						for (int i=0; i<byteArray.Length; i++){
							if(byteArray[i] < 128){
								scoreDetails.Add(byteArray[i]);
							}
							if(i >= 2){
								break;
							}
						}

						scoreDetails.Add(godde.jikitype);
						scoreDetails.Add(godde.ALDAREXGetStageTextCode());

						// Steam server time is moved back 28800 seconds (eight hours) and read as
						// Unix seconds. The five date fields are added only when the year passes
						// the check below.
						uint everySeconds = SteamUtils.GetServerRealTime ();
						everySeconds -= 28800; //28800 = 3600 * 8
						System.DateTime baseDateTime = new System.DateTime( 1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc );
						System.DateTime dtm = baseDateTime.AddSeconds( everySeconds );
						if(dtm.Year >= 2017){
							scoreDetails.Add (dtm.Year);
							scoreDetails.Add (dtm.Month);
							scoreDetails.Add (dtm.Day);
							scoreDetails.Add (dtm.Hour);
							scoreDetails.Add (dtm.Minute);
						}

						// Details are sent only when at least five ints were collected; otherwise
						// null is passed.
						if(scoreDetails.Count >= 5){
							godde.steamLeaderboards.UploadScore((SteamLeaderboards.LeaderboardID)steamLeaderboardID, FBFscore, scoreDetails, OnSteamLeaderboardScoreUploaded);
						}
						else{
							godde.steamLeaderboards.UploadScore((SteamLeaderboards.LeaderboardID)steamLeaderboardID, FBFscore, null, OnSteamLeaderboardScoreUploaded);
						}
					}

					// Runs only when a Steam list has arrived. The view switches to Steam and a
					// refetch is flagged if the board is empty or now_score beats its last, lowest
					// downloaded entry.
					if(!godde.steamDownloadingScore && FBFrank < godde.steamScores.Count){
						if(godde.steamScores[FBFrank].m_scores.Count > 0 && godde.now_score > godde.steamScores[FBFrank].m_scores[godde.steamScores[FBFrank].m_scores.Count - 1].m_score){
							godde.leaderboardViewType = ud_god.LeaderboardViewType.Steam;
							FBFredownloadScores = true;
						}
						else if(godde.steamScores[FBFrank].m_scores.Count == 0){
							godde.leaderboardViewType = ud_god.LeaderboardViewType.Steam;
							FBFredownloadScores = true;
						}
					}
				}

				// Saving runs even when no slot was written.
				godde.lets_data_save(false);
			}
			//次画面へ
			movesct (11, 0.5f);
		}

		//のぎゃああ今回の記録報酬を表示するぞ
		if (sct == 11) {
			if (do_once (0.0f)) {
				slpgamtr (0);
				wakegamtr (1);
			}

			//初期値でない場合はスコアを確認できる
			if (!gam_tr[3].activeSelf && godde.steamScores.Count > 0){

				wakegamtr(3);

				if(godde.leaderboardViewType == ud_god.LeaderboardViewType.Local){
					gam_tr[3].GetComponent<SpriteRenderer>().sprite = spr[3];
					gam_tr[3].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
				}
				else{
					gam_tr[3].GetComponent<SpriteRenderer>().sprite = spr[4];
					gam_tr[3].GetComponent<SpriteRenderer>().color = new Color(0.29f, 0.56f, 0.23f);
				}

				wakegamtr(4);
			}

			if (grd > 0.5f) {

				// Toggles the view. Hiding object 3 makes the block above show it again next frame
				// with the new sprite, and resetting grd makes the next input wait another 0.5 s.
				if (godde.keyz == 1 && gam_tr[3].activeSelf) {
					
					if(godde.leaderboardViewType == ud_god.LeaderboardViewType.Local){
						godde.leaderboardViewType = ud_god.LeaderboardViewType.Steam;
					}
					else{
						godde.leaderboardViewType = ud_god.LeaderboardViewType.Local;
					}

					slpgamtr(3);
					slpgamtr(4);

					grd = 0f;
					aud[3].Play();

					ALDAREXUpdateScoreTexts();
				}

				if (godde.keyx == 1 || godde.keyc == 1) {
					
					if (godde.keyx == 1 || godde.keyc == 1) {
						slpgamtr(3);
						slpgamtr(4);
						aud[2].Play ();
					}

					// ranking_kirikae stays in ud_god. 0 leads to the title scene, while 1 or 2
					// lead to the ranking scene and make step -1 cycle nannidotype on the next
					// entry.
					godde.ranking_kirikae = 0;
					wakegamtr (2);
					
					movesct (12, 0.0f);
					
				}
				
				if (godde.seihin_ba_n == true) {
					
					if (godde.keyright == 1) {
						godde.ranking_kirikae = 1;
						wakegamtr (2);
						
						movesct (12, 0.0f);
						
						slpgamtr(3);
						slpgamtr(4);
						aud[3].Play ();
					}
					if (godde.keyright == -1) {
						godde.ranking_kirikae = 2;
						wakegamtr (2);
						
						movesct (12, 0.0f);
						
						slpgamtr(3);
						slpgamtr(4);
						aud[3].Play ();
					}
				}
				
			}
		}

		// Only leaving to the title destroys both music objects; the ranking scene keeps the
		// persistent track.
		if (sct == 12 && grd > 0.5f) {
			if(godde.ranking_kirikae == 0){
				Destroy(bgm);
				Destroy(bgm_loop);
				Application.LoadLevel("00_title");
			}
			if(godde.ranking_kirikae > 0){
				Application.LoadLevel("03_ranking");
			}
		}

		//いろいろ
		nameentry_mojis_hyouji [0].text = nameentry_mojis [0];
		nameentry_mojis_hyouji [1].text = nameentry_mojis [1];
		nameentry_mojis_hyouji [2].text = nameentry_mojis [2];

		// The cursor moves 20 × deltaTime of the remaining gap toward (curx, -cury) each frame; at
		// 60 fps that is about a third of the gap.
		Vector3 iseki_pos = new Vector3 (curx, -cury, 0);
		Vector3 yajirushi_pos = iseki_pos - pos_tr [0].localPosition;
		pos_tr [0].localPosition = pos_tr [0].localPosition + yajirushi_pos * 20 * Time.deltaTime;
		
		run ();
	}
}
