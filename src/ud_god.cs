/*
 * Keeps one persistent game object that holds shared session state, reads player input each frame,
 * and saves and loads the player's data and settings as XML files. Awake removes extra copies, so
 * the first instance lives across scene loads. Start works out the save folder, loads both files
 * and finds the Steam helper objects. Update then counts play time, reads screen size, keys, stick
 * and mouse, and pushes overlapping characters apart. Other code reads the public fields (input
 * counters, score, lives, rankings) and calls getscore, pushranking and lets_data_save.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class ud_god : MonoBehaviour {
	
	/// <summary>
	/// Found by object name in Start. When present, count_thecredit uses it to unlock an
	/// achievement.
	/// </summary>
	public SteamStatsAndAchievements steamStatsAchs;
	public SteamLeaderboards steamLeaderboards;
	/// <summary>
	/// Filled with LeaderboardScore wrappers built from downloaded Steam scores. It starts empty in
	/// Start.
	/// </summary>
	public List<LeaderboardScore> steamScores;
	public bool steamDownloadingScore;
	
	public LeaderboardViewType leaderboardViewType;
	/// <summary>
	/// A stick or hat reading must pass this value, with the inversion factor applied, before it
	/// counts as a direction press. getinput and ALDAREXCheckMovementKey both use it.
	/// </summary>
	public float ALDAREXControllerDeadzone = 0.2f;
	
	public enum LeaderboardViewType { Local, Steam };
	
	public int nowstage;
	public int itemcnt;
	
	public bool imborn;
	
	public long   now_score;
	
	public long   FBFlastStageScore;
	
	public long   record_score;
	public int    record_stage;
	
	public bool   be_continued;
	public bool   be_damaged;
	
	public int nowcredit=2; //クレジット数格納
	
	public int gameflowtype;

	public long   extendmade   = 300000; // エクステンド条件格納
	public long   nextextend_first  = 300000; // エクステンド基準格納(一回目)
	public long   nextextend_second = 500000; // エクステンド基準格納(二回目以降)
	/// <summary>
	/// Lives left. getscore adds one per extend, but only while zanki is below 5.
	/// </summary>
	public int zanki = 2;

	public int bomb;
	
	public int jikitype;
	
	public int powerup_level;
	
	public int gametype;
	
	public int nannidotype;
	
	public bool seihin_ba_n;

	public bool smafo;
	
	/// <summary>
	/// Signed frame counters. A positive value counts frames held right or up, a negative value
	/// counts frames held left or down, and 0 means neutral. The first frame of a press gives
	/// exactly 1 or -1.
	/// </summary>
	public int keyright;
	public int keyup;
	/// <summary>
	/// Each counts frames its button has been held without a break and drops to 0 on release. keyz
	/// and keyx use mapping slots 0 and 1, and keyc uses slot 2.
	/// </summary>
	public int keyz;
	public int keyx;
	public int keyc;
	public int keyv;
	public int keyb;
	
	/// <summary>
	/// Unit movement direction from the combined axes. On touch devices it is the raw touch delta
	/// scaled by 0.5 instead.
	/// </summary>
	public Vector3 leverdir;
	/// <summary>
	/// Direction angle in degrees, snapped to eight directions. Down is stored as 270, not -90, and
	/// a neutral lever leaves the last angle in place.
	/// </summary>
	public float leverdir_float;
	
	public int ranking_kirikae;
	
	public Vector3 mouseposition;
	//画面上のマウスのピクセル座標
	public Vector3 mouseposition_hosei;
	//画面上のマウスのピクセル座標、ゲーム内で判定使用する際に補正済の物。ゲームの解像度と合わせないと使いづらいので・・
	public Vector3 mouseposition_percent;
	public Vector3 mouseposition_percent_oneone;
	public Vector3 mouseposition_zeroz;
	
	public string keyz_st;
	
	/// <summary>
	/// Counts frames of a horizontal dash in progress and is cleared when the horizontal input goes
	/// neutral.
	/// </summary>
	public int dashing_yoko;
	
	/// <summary>
	/// After-dash timer in seconds. It is set to 0.5 when a dash ends and counts down to 0.
	/// </summary>
	public float dashing_yoko_yoin;
	
	/// <summary>
	/// Replaced every frame by the main camera's pixel size when a main camera exists.
	/// </summary>
	public Vector3 gamensize   = new Vector3(1280, 720, 0);
	
	public UserData myData;
	public ALDAREXConfigData myConfigData;
	
	public bool ura_stage0;
	public bool ura_stage1;
	public bool ura_stage2;
	public bool ura_stage3;
	public bool ura_stage4;
	public bool ura_stage5;
	public bool ura_stage6;
	
	//デバッグ用のタイマー群
	int autoz;
	int autox;
	
	/// <summary>
	/// Double-tap detector for horizontal dashes. Only x is set, and it decays toward zero by one
	/// unit per second.
	/// </summary>
	Vector3 dashnyuryoku = Vector3.zero;
	
	/// <summary>
	/// Seconds left until autoplay picks a new lever direction (autolever) or new button states
	/// (autobutton).
	/// </summary>
	float autolever = 0.2f;
	float autobutton = 0.2f;
	
	Vector3 keyer = Vector3.zero;
	
	/// <summary>
	/// Set on the first Update so that the launch count is raised and saved only once per instance.
	/// </summary>
	bool kidousita = false;
	
	bool nowscreenfulled;
	
	/// <summary>
	/// When true, OnGUI draws the SAVE, LOAD, RESET and RANK buttons.
	/// </summary>
	public bool nowdebug = true;
	
	public bool count_playtime = true;
	
	public int nowtekicnt = 0;
	
	/// <summary>
	/// When true, the save, load and reset methods return at once without touching files or data.
	/// </summary>
	public bool webver = false;
	/// <summary>
	/// Copies the configured resolution into the player preference keys that Unity reads for the
	/// startup window size.
	/// </summary>
	private void OnApplicationQuit(){
		PlayerPrefs.SetInt( "Screenmanager Resolution Width", myConfigData.screenWidth );
		PlayerPrefs.SetInt( "Screenmanager Resolution Height", myConfigData.screenHeight );
	}
	
	/// <summary>
	/// dedupli runs first so that a second copy destroys itself. Destroy only takes effect at the
	/// end of the frame, so the remaining lines still run on that copy.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		dedupli();
		getgamensiz();
	// The first extend needs nextextend_first points. Later extends use nextextend_second (see
	// getscore).
	extendmade = nextextend_first;
	}
	
	/// <summary>
	/// Save folder, set in Start. Both file names are combined with it, so loading or saving before
	/// Start has run would use a null folder.
	/// </summary>
	string _FileLocation;
	public string _FileName;
	public string _ConfigFileName;
	
	string _data;
	string _ConfigData;
	
	private bool oncee = true;
	
	/// <summary>
	/// Set once a credit has been granted. Nothing in this class clears it, so count_thecredit
	/// grants at most one credit per instance.
	/// </summary>
	private bool credit_fuetakana = false;
	
	// Use this for initialization
	void Start () {
		
		// Builds the save folder under the user's application-data folder. lets_data_load needs
		// it, so it must be set first.
		string aldarexRoot = Path.Combine("Elveto Factory", "NekoNavy");
		_FileLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), aldarexRoot);
		
		lets_data_load();
		// Requires scene objects with these exact names. If one is missing, GameObject.Find
		// returns null and the GetComponent call throws.
		steamStatsAchs = GameObject.Find("ALDAREX_SteamAchStats").GetComponent<SteamStatsAndAchievements>();
		steamLeaderboards = GameObject.Find("ALDAREX_SteamLeaderboards").GetComponent<SteamLeaderboards>();
		steamScores = new List<LeaderboardScore>();
		steamDownloadingScore = false;
		leaderboardViewType = LeaderboardViewType.Local;
	}
	
	/// <summary>
	/// Checks every object tagged "god". If any already has imborn set, this new copy destroys
	/// itself; otherwise it becomes the survivor. This relies on the surviving object carrying the
	/// "god" tag.
	/// </summary>
	void dedupli()
	{
	GameObject[] objects = GameObject.FindGameObjectsWithTag ("god");
	bool makesakusaku = false;
	for(int i=0;i<objects.Length;i++){
		if(objects [i].GetComponent<ud_god>().imborn == true){
			makesakusaku = true;
			}
		}
		if(makesakusaku==true){
			Destroy(gameObject);
		}else{
			imborn = true;
		}
	}
	
	/// <summary>
	/// Changes only the size and keeps the current fullscreen state.
	/// </summary>
	public void ALDAREXSetResolution(int width, int height)
	{
		Screen.SetResolution(width, height, Screen.fullScreen);
	}
	
	/// <summary>
	/// Turns the user's key, button and stick mapping into the counters and direction fields above.
	/// Slots 5, 6, 7 and 8 of keyzstr/keyznum are up, down, left and right. A keyznum below 1000
	/// names joystick button "Fire"+n. Codes 1000 to 1003 mean stick up, down, left and right, with
	/// the stick and hat axes summed and multiplied by the inversion factors.
	/// </summary>
	public void getinput()
	{
		//キー検査その１
		int findkeynumber=0;
		
		float keyright_ = 0f;
		float keyup_ = 0f;
		
		//加算法式に変更したので38ybそごう
		findkeynumber=5;
		// A key or a button press sets the axis to a full ±1. A stick mapping adds its
		// past-deadzone magnitude instead, so both together can go past 1 before normalizing.
		if(Input.GetKey(myData._iUser.keyzstr[findkeynumber])){
			keyup_ = 1f;
		}
		// Only one of the button or stick branches can run for a slot, because keyznum holds one
		// code.
		if(myData._iUser.keyznum[findkeynumber]<1000){
			if(Input.GetButton("Fire"+myData._iUser.keyznum[findkeynumber].ToString())){
				keyup_ = 1f;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1000){
			float heihouup = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihouup>ALDAREXControllerDeadzone){
				keyup_ += heihouup;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1001){
			float heihoudown = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihoudown<-ALDAREXControllerDeadzone){
				keyup_ += -heihoudown;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1002){
			float heihouleft = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouleft<-ALDAREXControllerDeadzone){
				keyup_ += -heihouleft;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1003){
			float heihouright = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouright>ALDAREXControllerDeadzone){
				keyup_ += heihouright;
			}
		}
		
		// Down mirrors the up slot with its signs flipped. Holding both up and down at once leaves
		// keyup_ at -1, because key and button presses assign rather than add.
		findkeynumber=6;
		if(Input.GetKey(myData._iUser.keyzstr[findkeynumber])){
			keyup_ = -1f;
		}
		if(myData._iUser.keyznum[findkeynumber]<1000){
			if(Input.GetButton("Fire"+myData._iUser.keyznum[findkeynumber].ToString())){
				keyup_ = -1f;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1000){
			float heihouup = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihouup>ALDAREXControllerDeadzone){
				keyup_ += -heihouup;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1001){
			float heihoudown = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihoudown<-ALDAREXControllerDeadzone){
				keyup_ += heihoudown;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1002){
			float heihouleft = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouleft<-ALDAREXControllerDeadzone){
				keyup_ += heihouleft;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1003){
			float heihouright = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouright>ALDAREXControllerDeadzone){
				keyup_ += -heihouright;
			}
		}
		
		// Left, built the same way with negative signs. The right slot below runs after it, so a
		// right key press overrides a left key press.
		findkeynumber=7;
		if(Input.GetKey(myData._iUser.keyzstr[findkeynumber])){
			keyright_ = -1f;
		}
		if(myData._iUser.keyznum[findkeynumber]<1000){
			if(Input.GetButton("Fire"+myData._iUser.keyznum[findkeynumber].ToString())){
				keyright_ = -1f;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1000){
			float heihouup = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihouup>ALDAREXControllerDeadzone){
				keyright_ += -heihouup;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1001){
			float heihoudown = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihoudown<-ALDAREXControllerDeadzone){
				keyright_ += heihoudown;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1002){
			float heihouleft = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouleft<-ALDAREXControllerDeadzone){
				keyright_ += heihouleft;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1003){
			float heihouright = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouright>ALDAREXControllerDeadzone){
				keyright_ += -heihouright;
			}
		}
		
		// Right slot. Stick readings use the same deadzone and inversion rules as the vertical
		// slots.
		findkeynumber=8;
		if(Input.GetKey(myData._iUser.keyzstr[findkeynumber])){
			keyright_ = 1f;
		}
		if(myData._iUser.keyznum[findkeynumber]<1000){
			if(Input.GetButton("Fire"+myData._iUser.keyznum[findkeynumber].ToString())){
				keyright_ = 1f;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1000){
			float heihouup = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihouup>ALDAREXControllerDeadzone){
				keyright_ += heihouup;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1001){
			float heihoudown = (Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten;
			if(heihoudown<-ALDAREXControllerDeadzone){
				keyright_ += -heihoudown;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1002){
			float heihouleft = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouleft<-ALDAREXControllerDeadzone){
				keyright_ += -heihouleft;
			}
		}else if(myData._iUser.keyznum[findkeynumber] == 1003){
			float heihouright = (Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten;
			if(heihouright>ALDAREXControllerDeadzone){
				keyright_ += heihouright;
			}
		}
		if(!myData._iUser.joydisable){
			//rev.1からゲームパッドやライブスティックでの移動ができなくなるため強制ぶった切り。
		}
		
		// Radial cutoff on the combined input. If x²+y² is below 0.1, both axes go to 0. For
		// example, 0.3 on one axis gives 0.09 and is dropped, while 0.25 on both axes gives 0.125
		// and is kept.
		float philen  = .1f;
		Vector2 allparsen = new Vector2(keyright_, keyup_);
		if (allparsen.sqrMagnitude < philen)
		{
			keyright_ = 0f;
			keyup_ = 0f;
			//valueをゼロにする
		}
		
		// Reversing direction restarts the counter at ±1 instead of counting down through zero.
		// For example, keyright 5 followed by a left press gives -1.
		if(keyright_>0){
			if(keyright<0){
				keyright = 0;
			}
			keyright++;
		}
		
		if(keyright_<0){
			if(keyright>0){
				keyright = 0;
			}
			keyright--;
		}
		
		// An exact zero after the cutoff resets the counter. getscore-style code elsewhere can
		// therefore test for keyright == 1 to see the first frame of a press.
		if(keyright_ == 0f){
			keyright = 0;
		}
		
		
		
		if(keyup_>0){
			if(keyup<0){
				keyup = 0;
			}
			keyup++;
		}
		
		if(keyup_<0){
			if(keyup>0){
				keyup = 0;
			}
			keyup--;
		}
		
		if(keyup_ == 0f){
			keyup = 0;
		}
		
		
//ダッシュキャンセル処理
		if(keyright == 1){
			// On the first frame of a right press: if an earlier tap is still decaying (x > 0), x
			// jumps to 100 to mark a dash; otherwise x starts at 0.5. The tap decays at 1 per
			// second and is cleared below 0.1, so a second tap must land within about 0.4 s.
			if(dashnyuryoku.x>0){
				dashnyuryoku.x = 100;
			}
			if(dashnyuryoku.x == 0f){
				dashnyuryoku.x = 0.5f;
			}
		}
		if(keyright == -1){
			if(dashnyuryoku.x<0){
				dashnyuryoku.x = -100f;
			}
			if(dashnyuryoku.x == 0f){
				dashnyuryoku.x = -0.5f;
			}
		}
		dashnyuryoku -= dashnyuryoku.normalized*Time.deltaTime;
		
		if(dashnyuryoku.sqrMagnitude<0.01f){
			dashnyuryoku= Vector3.zero;
		}
		
		// After a double tap the value sits near 100 and falls by 1 per second. It therefore stays
		// above 10 for roughly 90 s while the direction is held, and dashing_yoko rises each
		// frame.
		if(Mathf.Abs(dashnyuryoku.x)>10){
			dashing_yoko ++;
		}
		
		if(keyright == 0){
			if(dashing_yoko>0){
				dashing_yoko = 0;
				dashnyuryoku = Vector3.zero;
				dashing_yoko_yoin = 0.5f;
			}
		}
		
		if(dashing_yoko_yoin>0f){
			dashing_yoko_yoin -= Time.deltaTime;
			if(dashing_yoko_yoin<0){
			dashing_yoko_yoin = 0f;
				}
		}
		
//素早移動処理
		findkeynumber=0;
		// In gametype 5 the z and x buttons are left to autoplay, so they are not read from
		// hardware here. The c button is still read.
		if(gametype!=5){
			if(Input.GetKey(myData._iUser.keyzstr[findkeynumber]) 
				|| (myData._iUser.keyznum[findkeynumber]<1000 && Input.GetButton("Fire"+myData._iUser.keyznum[findkeynumber].ToString()))
				|| ALDAREXCheckMovementKey(myData._iUser.keyznum[findkeynumber])
				){
				keyz ++;
			}else{
				keyz = 0;
			}
		
			findkeynumber=1;
			if(Input.GetKey(myData._iUser.keyzstr[findkeynumber]) 
				|| (myData._iUser.keyznum[findkeynumber]<1000 && Input.GetButton("Fire"+myData._iUser.keyznum[findkeynumber].ToString()))
				|| ALDAREXCheckMovementKey(myData._iUser.keyznum[findkeynumber])
				){
				keyx ++;
			}else{
				keyx = 0;
			}
		}
		
		findkeynumber=2;
		if(Input.GetKey(myData._iUser.keyzstr[findkeynumber]) 
			|| (myData._iUser.keyznum[findkeynumber]<1000 && Input.GetButton("Fire"+myData._iUser.keyznum[findkeynumber].ToString()))
			|| ALDAREXCheckMovementKey(myData._iUser.keyznum[findkeynumber])
			){
			keyc ++;
		}else{
			keyc = 0;
		}
		
		// Normalizing gives diagonals the same length as straight moves, for example (1,1) becomes
		// about (0.707,0.707).
		leverdir = new Vector3(keyright_,keyup_,0.0f).normalized;
		
		// On touch builds a moving first touch replaces the lever with half its frame delta. That
		// value is not normalized and may be longer than 1.
		if(smafo){
			if(Input.touchCount>0){
				if(Input.GetTouch(0).phase==TouchPhase.Moved){
					leverdir = Input.GetTouch(0).deltaPosition*0.5f;
					leverdir.z = 0f;
				}
			}
		}
		
		// The angle is picked only from the signs of x and y. For example, (0.7,-0.7) gives -45.
		if(leverdir.x>0f){
			leverdir_float = 0f;
			if(leverdir.y > 0f){
				leverdir_float = 45f;
			}
			if(leverdir.y < 0f){
				leverdir_float = -45f;
			}
		}
		
		if(leverdir.x<0f){
			leverdir_float = 180f;
			if(leverdir.y > 0f){
				leverdir_float = 135f;
			}
			if(leverdir.y < 0f){
				leverdir_float = -135f;
			}
		}
		
		if(leverdir.x==0f){
			if(leverdir.y > 0f){
				leverdir_float = 90f;
			}
			if(leverdir.y < 0f){
				leverdir_float = 270f;
			}
		}
		
		// Autoplay runs after the hardware read and overwrites the lever and button counters for
		// this frame.
		if(gametype==5){
			autoplay();
		}
	}
	
	/// <summary>
	/// Reports whether the stick direction behind codes 1000 to 1003 is pushed past the deadzone.
	/// Any other code returns false.
	/// </summary>
	public bool ALDAREXCheckMovementKey(int button) {
		switch (button) {case 1000:
			if((Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten>ALDAREXControllerDeadzone){
				return true;
			}
			break;
		case 1001:
			if((Input.GetAxisRaw("Vertical_joy")+Input.GetAxisRaw("Vertical_pov"))*myData._iUser.tatehanten<-ALDAREXControllerDeadzone){
				return true;
			}
			break;
		case 1002:
			if((Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten<-ALDAREXControllerDeadzone){
				return true;
			}
			break;
		case 1003:
			if((Input.GetAxisRaw("Horizontal_joy")+Input.GetAxisRaw("Horizontal_pov"))*myData._iUser.yokohanten>ALDAREXControllerDeadzone){
				return true;
			}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Debug autoplay that feeds random input through the same counters the hardware path fills.
	/// </summary>
	private void autoplay()
	{
		// Both timers count down in seconds. When one drops below 0, new random values are drawn
		// and the timer is reset to a random delay.
		autolever -= Time.deltaTime;
		autobutton -= Time.deltaTime;
		
		// Integer Random.Range leaves out the upper bound, so autoz is 0 to 4 and autox is 0 to 3.
		if(autobutton<0){
			autoz = UnityEngine.Random.Range(0,5);
			autox = UnityEngine.Random.Range(0,4);
			autobutton = UnityEngine.Random.Range(0.05f,1f);
		}
		
		// Each lever axis becomes -1, 0 or 1, and the direction is held for 0.08 to 0.5 s.
		if(autolever<0){
			keyer.x = UnityEngine.Random.Range(0,3)-1;
			keyer.y = UnityEngine.Random.Range(0,3)-1;
			autolever = UnityEngine.Random.Range(0.08f,0.5f);
		}
		
		if(keyer.x>0){
			keyright ++;
		}
		if(keyer.x<0){
			keyright --;
		}
		if(keyer.x==0){
			keyright = 0;
		}
		if(keyer.y>0){
			keyup ++;
		}
		if(keyer.y<0){
			keyup --;
		}
		if(keyer.y==0){
			keyup = 0;
		}
		
		// keyz is held whenever autoz is non-zero, which is 4 out of 5 draws.
		if(autoz>0){
			keyz ++;
		}
		if(autoz==0){
			keyz = 0;
		}
		// keyx counts up only for 1 and clears only for 0. Draws of 2 or 3 leave it as it was.
		if(autox==1){
			keyx ++;
		}
		if(autox==0){
			keyx = 0;
		}
		
		// Same eight-way angle mapping as getinput, applied to the random lever.
		leverdir = keyer.normalized;
		
		if(leverdir.x>0){
			leverdir_float = 0;
			if(leverdir.y > 0f){
				leverdir_float = 45;
			}
			if(leverdir.y < 0f){
				leverdir_float = -45;
			}
		}
		if(leverdir.x<0){
			leverdir_float = 180;
			if(leverdir.y > 0f){
				leverdir_float = 135;
			}
			if(leverdir.y < 0f){
				leverdir_float = -135;
			}
		}
		
		if(leverdir.x==0){
			if(leverdir.y > 0f){
				leverdir_float = 90;
			}
			if(leverdir.y < 0f){
				leverdir_float = 270;
			}
		}
	}
	
	private void getmouse(){
		
		mouseposition = Input.mousePosition;
		mouseposition.z = 0f;
		mouseposition_percent.x = mouseposition.x/Screen.width;
		mouseposition_percent.y = mouseposition.y/Screen.height;
		mouseposition_percent_oneone = (mouseposition_percent/2+mouseposition_percent)*2;
	}
	
	/// <summary>
	/// Reads the main camera's pixel size into gamensize. With no main camera, gamensize keeps its
	/// old value and the local 640x480 is never used.
	/// </summary>
	private void getgamensiz()
	{
		Vector3 gamensiz_asoko = new Vector3(640, 480, 0);
		if(Camera.main==null){
			return;
		}
		gamensiz_asoko = new Vector3(Camera.main.pixelWidth,Camera.main.pixelHeight,0);
		gamensize = gamensiz_asoko;
	}
	
	private void run()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// On the first Update the launch counter is raised and saved at once. Play time then
		// builds up every frame while count_playtime is set.
		if(count_playtime){
			if (!kidousita) {
				kidousita = true;
				this.myData._iUser.kidounum++;
				lets_data_save();
			}
			count_thetime();
		}
		
		// Order each frame: screen size, then input, then mouse, then the overlap push.
		getgamensiz();
		
		getinput();
		
		getmouse();
		
		kasanari_yoke2();
		
		setfullscreened();
	}
	
	private void setfullscreened()
	{
		
	}
	
	//最適化が必要
	private void kasanari_yoke()
	{
		ud_chara[] all = FindObjectsOfType(typeof (ud_chara)) as ud_chara[];
		nowtekicnt = 0;
		for(int i=0;i<all.Length;i++){
			if(all[i].kasanari_pushed){
				nowtekicnt ++;
				all[i].kasanari_pushvec = Vector3.zero;
			}
		}
		
		for(int i=0;i<all.Length;i++){
			if(!all[i].kasanari_pushed){
				continue;
			}
			
			for(int j=all.Length-1;j>1;j--){
				if(i==j){
					continue;
				}
				if(!all[j].kasanari_pushed){
					continue;
				}
				
				Vector3 dist = all[j].transform.position - all[i].transform.position;
				
				float dist_min			= dist.magnitude;
				
				float col_justlimit = all[i].kasanari_length + all[j].kasanari_length;
				
				if(dist_min < col_justlimit && all[j].kasanari_strengs <= all[i].kasanari_strengs){
					all[j].kasanari_pushvec += dist.normalized*12;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Adds points and handles extends. extendmade counts down the points still needed, and the
	/// method returns true only when a life was actually added.
	/// </summary>
	public bool getscore(long sco){
		bool added1up= false;
		now_score += sco;
		
		// For example, with extendmade 20000 and sco 50000, syoyu is -30000. The next extend is
		// then 500000 + (-30000) = 470000, so the extra points count toward it.
		long syoyu = extendmade-sco;//所有得点計算
		
		extendmade -= sco;
		
		// Only one extend is granted per call, even when sco passes more than one threshold. At 5
		// lives the threshold still moves on, but no life is added.
		if(syoyu<=0){
			if(zanki<5){
				added1up=true;//エクステンド時フラグを設定する
				zanki++;//残機を増やす
			}
			extendmade=nextextend_second;
			extendmade+=syoyu;//エクステンドあまりを計算
		}
		return added1up;
	}
	/// <summary>
	/// Keeps the larger of the current score and the stored high score.
	/// </summary>
	public void highscore_hannei(){
		if(now_score>this.myData._iUser.over_highscore){
			this.myData._iUser.over_highscore = now_score;
		}
	}
	
	//あたらしいかさなり判定
	private void kasanari_yoke2()
	{
		// Pushes overlapping characters apart. nowtekicnt counts the objects that take part
		// (kasanari_pushed), and every ordered pair of such objects is checked, which costs n²
		// checks per frame.
		ud_basic[] all = FindObjectsOfType(typeof (ud_basic)) as ud_basic[];
		nowtekicnt = 0;
		for(int i=0;i<all.Length;i++){
			if(all[i].chr.kasanari_pushed){
				nowtekicnt ++;
			}
		}
		
		for(int i=0;i<all.Length;i++){
			if(!all[i].chr.kasanari_pushed){
				continue;
			}
			
			for(int j=0;j<all.Length;j++){
				if(i==j){
					continue;
				}
				if(!all[j].chr.kasanari_pushed){
					continue;
				}
				
				// Objects whose sct is above 5000 are left out of the push on both sides.
				if(all[i].chr.sct > 5000){
					continue;
				}
				
				if(all[j].chr.sct > 5000){
					continue;
				}
				
				// Overlap uses the full 3D distance against the sum of the two radii. The y part
				// is zeroed only afterward, so the push runs along the ground plane.
				Vector3 distvec = all[j].transform.position - all[i].transform.position;
				
				float dist_min			= distvec.magnitude;
				
				float col_justlimit = all[i].chr.kasanari_length + all[j].chr.kasanari_length;
				
				distvec.y = 0;
				
				// Only the weaker or equally strong object j is pushed, along the offset from i
				// multiplied by 3. The value is assigned, not added, so with several pushers the
				// last i in the array decides.
				if(dist_min < col_justlimit && all[j].chr.kasanari_strengs <= all[i].chr.kasanari_strengs){
					all[j].chr.kasanari_pushvec = distvec*3;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Writes the user data file first, then copies the shared settings from myData into
	/// myConfigData and writes the config file. The highscore_write flag folds now_score into the
	/// high score before saving.
	/// </summary>
	public void lets_data_save(bool highscore_write=false)
	{
		if (webver) {
			return;
		}
		if(highscore_write){
			highscore_hannei();
		}
		_data = SerializeObject<UserData>(myData);
		CreateXML( Path.Combine(_FileLocation,_FileName), _data );
		UnityEngine.Debug.Log(_data);
		
		myConfigData.FBFlanguage = myData._iUser.FBFlanguage;
		myConfigData.music_snd_vol = myData._iUser.music_snd_vol;
		myConfigData.sound_snd_vol = myData._iUser.sound_snd_vol;
		myConfigData.screen_fulled = myData._iUser.screen_fulled;
		myConfigData.no_continue_enabled = myData._iUser.no_continue_enabled;
		// Arrays are reference types, so after this assignment both objects share the same
		// key-mapping arrays.
		myConfigData.keyznum = myData._iUser.keyznum;
		myConfigData.keyzstr = myData._iUser.keyzstr;
		myConfigData.yokohanten = myData._iUser.yokohanten;
		myConfigData.tatehanten = myData._iUser.tatehanten;
		myConfigData.version = myData._iUserConfig.version;
		myConfigData.useOriginalAspectRatio = myData._iUserConfig.useOriginalAspectRatio;
		myConfigData.screenWidth = myData._iUserConfig.screenWidth;
		myConfigData.screenHeight = myData._iUserConfig.screenHeight;
		
		_ConfigData = SerializeObject<ALDAREXConfigData>(myConfigData);
		CreateXML( Path.Combine(_FileLocation,_ConfigFileName), _ConfigData );
	}
	
	/// <summary>
	/// Loads the config file and the user data file. A missing file gives an empty string, and the
	/// object already in the field is kept. The config then overrides the settings held in the user
	/// data, and the window is resized to match it.
	/// </summary>
	public void lets_data_load()
	{
		if (webver) {
			return;
		}
		// Needs _FileLocation from Start. A copy that existed before Start ran would read from a
		// null folder.
		_ConfigData = LoadXML( Path.Combine(_FileLocation,_ConfigFileName) );
		_data = LoadXML( Path.Combine(_FileLocation,_FileName) );
		
		// Deserialization throws if a file holds text that is not valid XML for the expected type.
		if( _data.ToString() != System.String.Empty){
			myData = (UserData)DeserializeObject<UserData>( _data );
		}
		if( _ConfigData.ToString() != System.String.Empty){
			myConfigData = (ALDAREXConfigData)DeserializeObject<ALDAREXConfigData>( _ConfigData );
			// These are missing in 1.x DATA.XML, assume 1.x data and set Version to 1610!
			if (myConfigData.version == 0) {
				myConfigData.version = 1610;
				myConfigData.useOriginalAspectRatio = true;
				myConfigData.screenWidth = 800;
				myConfigData.screenHeight = 600;
			}
		}
		// Applies the loaded or defaulted resolution right away, keeping the current fullscreen
		// state.
		ALDAREXSetResolution(myConfigData.screenWidth, myConfigData.screenHeight);
		myData._iUser.FBFlanguage = myConfigData.FBFlanguage;
		myData._iUser.music_snd_vol = myConfigData.music_snd_vol;
		myData._iUser.sound_snd_vol = myConfigData.sound_snd_vol;
		myData._iUser.screen_fulled = myConfigData.screen_fulled;
		myData._iUser.no_continue_enabled = myConfigData.no_continue_enabled;
		myData._iUser.keyznum = myConfigData.keyznum;
		myData._iUser.keyzstr = myConfigData.keyzstr;
		myData._iUser.yokohanten = myConfigData.yokohanten;
		myData._iUser.tatehanten = myConfigData.tatehanten;
		// After loading, _iUserConfig and the user-level setting fields both take their values
		// from the config object.
		myData._iUserConfig = myConfigData;
	}
	
	/// <summary>
	/// Restores the counters, play time, volumes, axis inversion and high score to default values
	/// and saves. Rankings and key mappings are not touched here.
	/// </summary>
	public void lets_data_reset()
	{
		if (webver) {
			return;
		}
		myData._iUser.creditnum = 0;
		myData._iUser.credit_increase_time = 1800; //なにこれよくわからない
		
		myData._iUser.deathtime = 0;
		myData._iUser.joydisable = false;
		myData._iUser.clearflag = 0;
		myData._iUser.kidounum = 0;
		
		myData._iUser.k_day = 0;
		myData._iUser.k_hour = 0;
		myData._iUser.k_minute = 0;
		myData._iUser.k_second = 0;
		
		myData._iUser.leverasobi = 0.75f;
		myData._iUser.mouse_movetype = 0;
		myData._iUser.music_snd_vol = 0.6f;
		myData._iUser.over_highscore = 0L;
		myData._iUser.sound_snd_vol = 0.8f;
		myData._iUser.stageavailable = 0;
		myData._iUser.tatehanten = 1;
		myData._iUser.yokohanten = 1;
		
		lets_data_save();
	}
	
	/// <summary>
	/// Counts the credit timer down by frame time. When it drops below 0 for the first time, the
	/// timer returns to 1800 s, one credit is added and the flag blocks any further credits for
	/// this instance.
	/// </summary>
	public void count_thecredit()
	{
		myData._iUser.credit_increase_time-=Time.deltaTime;
		if ((myData._iUser.credit_increase_time<0) && (!credit_fuetakana)) {
			//1800秒＝30分
			myData._iUser.credit_increase_time = 1800;
			myData._iUser.creditnum++;
			credit_fuetakana = true;
			
			// アチーブメント「こつこつ貯める」クレジット5回に達した
			if (myData._iUser.creditnum >= 5 && steamStatsAchs != null) {
				// Triggered once the stored credit total is 5 or more, if the Steam stats object
				// was found.
				steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_CREDITS);
			}
		}
	}
	/// <summary>
	/// Builds play time into seconds, minutes, hours and days. Each check runs in order, so a carry
	/// can ripple through all units in one frame. Setting seconds to 0 rather than subtracting 60
	/// drops the fraction past 60, for example 60.02 becomes 0.
	/// </summary>
	public void count_thetime()
	{
		myData._iUser.k_second+=Time.deltaTime;
		if (myData._iUser.k_second>=60){
			myData._iUser.k_second=0;
			myData._iUser.k_minute++;
		}
		
		if (myData._iUser.k_minute>=60){
			myData._iUser.k_minute=0;
			myData._iUser.k_hour++;
		}
		
		if (myData._iUser.k_hour>=24){
			myData._iUser.k_hour=0;
			myData._iUser.k_day++;
		}
	}
	
	/// <summary>
	/// Debug-only IMGUI buttons. RANK inserts the current record into the table without saving it.
	/// </summary>
	void OnGUI()
	{
		if (nowdebug) {
			if (GUI.Button(new Rect(10,20,50,20),"SAVE")) {
				lets_data_save(true);
			}
			if (GUI.Button(new Rect(10,50,50,20),"LOAD")) {
				lets_data_load();
			}
			if (GUI.Button(new Rect(10,80,50,20),"RESET")) {
				lets_data_reset();
			}
			if (GUI.Button(new Rect(10,120,50,20),"RANK")) {
				pushranking();
			}
		}
	}
	
	/// <summary>
	/// Returns text for showing the stage.
	/// ALDAREXGetStageText(1) => "DAY 1"
	/// ALDAREXGetStageText(8) => "ALL"
	/// ALDAREXGetStageText(9) => "NO DMG"
	/// </summary>
	/// <param name="stageTextCode">8 = ALL, 9 = NO DMG, any other n = DAY n</param>
	/// <returns>"DAY n" / "ALL" / "NO DMG"</returns>
	public static string ALDAREXGetStageText(int stageTextCode) {
		// All other codes, including 0 and negative values, give "DAY n".
		if (stageTextCode == 8) return "ALL";
		if (stageTextCode == 9) return "NO DMG";
		return "DAY " + stageTextCode;
	}
	
	/// <summary>
	/// Returns the stage number counted from 1; in arcade mode 8 once the last stage was reached and 9 when no damage was taken.
	/// </summary>
	/// <returns>A code for ALDAREXGetStageText</returns>
	public int ALDAREXGetStageTextCode() {
		// record_stage starts at 0, so stage 0 shows as DAY 1. In gametype 0, record_stage 7 or
		// higher gives 8 (ALL), and a run with no damage gives 9 (NO DMG), which takes priority.
		// For example, record_stage 3 with no damage gives 9.
		int code = record_stage + 1;
		if (gametype == 0) {
			if (record_stage >= 7) code = 8;
			if (!be_damaged) code = 9;
		}
		return code;
	}
	
	/// <summary>
	/// Returns a formatted date text yyyy/MM/dd HH:mm from a DateTime object.
	/// </summary>
	/// <param name="dateTime">Any date you want to format.</param>
	/// <returns>Date in format yyyy/MM/dd HH:mm</returns>
	public static string ALDAREXGetDateText(DateTime dateTime) {
		// Month, day, hour and minute are padded to two digits. The year is not padded.
		return dateTime.Year + "/" + dateTime.Month.ToString().PadLeft(2,'0') + "/" + dateTime.Day.ToString().PadLeft(2,'0') + " " + dateTime.Hour.ToString().PadLeft(2,'0') + ":" + dateTime.Minute.ToString().PadLeft(2,'0');
	}
	
	/// <summary>
	/// Puts the current score into the ranking.
	/// </summary>
	/// <returns>A number from 0 to 19 indicating the ranking place. If it's more than or equal to 20, the player didn't rank.</returns>
	public int pushranking()
	{
		// 20 is the "no place" result. It is also returned unchanged when nannidotype is not 0, 1
		// or 2.
		int zex = 20;
		
		string dateText = ALDAREXGetDateText(DateTime.Now);
		string stageText = ALDAREXGetStageText(ALDAREXGetStageTextCode());
		
		if(nannidotype==0){
			// Finds the first entry strictly below record_score, so an equal score ranks below the
			// existing one.
			for(int i=0;i<this.myData._iUser.rankscore.Length;i++){
				if(this.myData._iUser.rankscore[i]<this.record_score){
					zex = i;
					break;
				}
			}
			
			// Shifts every entry after the insert point down by one and drops the last. For
			// example, scores [900,500,100] with record 600 give zex 1, then index 2 takes 500,
			// and the insert gives [900,600,500].
			for(int j=myData._iUser.rankscore.Length-1;j>0;j--){
				if(j>zex){
					myData._iUser.rankscore[j] = myData._iUser.rankscore[j-1];
					myData._iUser.ranktype[j] = myData._iUser.ranktype[j-1];
					myData._iUser.rankstage[j] = myData._iUser.rankstage[j-1];
					myData._iUser.rankname[j] = myData._iUser.rankname[j-1];
					myData._iUser.ranknichiji[j] = myData._iUser.ranknichiji[j-1];
				}
			}
			// With no qualifying slot, zex is still 20 and the table is left unchanged (for tables
			// of 20 or fewer entries).
			if(zex<myData._iUser.rankscore.Length){
				myData._iUser.rankscore[zex] = record_score;
				myData._iUser.ranktype[zex] = jikitype;
				myData._iUser.rankname[zex] = "NON";
				myData._iUser.rankstage[zex] = stageText;
				myData._iUser.ranknichiji[zex] = dateText;
			}
		}
		
		// The easy-table branch works the same way on the _easy arrays.
		if(nannidotype==1){
			for(int i=0;i<this.myData._iUser.rankscore_easy.Length;i++){
				if(this.myData._iUser.rankscore_easy[i]<this.record_score){
					zex = i;
					break;
				}
			}
			
			for(int j=myData._iUser.rankname_easy.Length-1;j>0;j--){
				if(j>zex){
					myData._iUser.rankscore_easy[j] = myData._iUser.rankscore_easy[j-1];
					myData._iUser.ranktype_easy[j] = myData._iUser.ranktype_easy[j-1];
					myData._iUser.rankname_easy[j] = myData._iUser.rankname_easy[j-1];
					myData._iUser.rankstage_easy[j] = myData._iUser.rankstage_easy[j-1];
					myData._iUser.ranknichiji_easy[j] = myData._iUser.ranknichiji_easy[j-1];
				}
			}
			if(zex<myData._iUser.rankscore_easy.Length){
				myData._iUser.rankscore_easy[zex] = record_score;
				myData._iUser.ranktype_easy[zex] = jikitype;
				myData._iUser.rankname_easy[zex] = "NON";
				myData._iUser.rankstage_easy[zex] = stageText;
				myData._iUser.ranknichiji_easy[zex] = dateText;
			}
		}
		
		// The death-table branch works the same way on the _death arrays.
		if(nannidotype==2){
			for(int i=0;i<this.myData._iUser.rankscore_death.Length;i++){
				if(this.myData._iUser.rankscore_death[i]<this.record_score){
					zex = i;
					break;
				}
			}
			
			for(int j=myData._iUser.rankscore_death.Length-1;j>0;j--){
				if(j>zex){
					myData._iUser.rankscore_death[j] = myData._iUser.rankscore_death[j-1];
					myData._iUser.ranktype_death[j] = myData._iUser.ranktype_death[j-1];
					myData._iUser.rankname_death[j] = myData._iUser.rankname_death[j-1];
					myData._iUser.rankstage_death[j] = myData._iUser.rankstage_death[j-1];
					myData._iUser.ranknichiji_death[j] = myData._iUser.ranknichiji_death[j-1];
				}
			}
			
			if(zex<myData._iUser.rankscore_death.Length){
				myData._iUser.rankscore_death[zex] = record_score;
				myData._iUser.ranktype_death[zex] = jikitype;
				myData._iUser.rankname_death[zex] = "NON";
				myData._iUser.rankstage_death[zex] = stageText;
				myData._iUser.ranknichiji_death[zex] = dateText;
			}
		}
		
		return zex;
	}
	
	string UTF8ByteArrayToString (byte[] characters) {
		
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding ();
		string constructedString = encoding.GetString (characters);
		return constructedString;
	}
	
	Byte[] StringToUTF8ByteArray (string pXmlString){
		
		System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding ();
		Byte[] byteArray = encoding.GetBytes (pXmlString);
		return byteArray;
	}

	/// <summary>
	/// Serializes with XmlSerializer into memory as UTF-8, then decodes the bytes back into a
	/// string for CreateXML to write.
	/// </summary>
	string SerializeObject<T>(object pObject)
	{
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(T));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		// Takes the stream back from the writer and copies out all the bytes written so far.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return XmlizedString;
	}
	
	/// <summary>
	/// Reverses SerializeObject. The caller casts the result to T.
	/// </summary>
	object DeserializeObject<T>(string pXmlizedString)
	{	
		XmlSerializer xs = new XmlSerializer(typeof(T));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
		// With no resolver, external DTDs or entities named in the file are not fetched.
		xmlTextReader.XmlResolver = null;
		return xs.Deserialize(xmlTextReader);
	}
	
	// セーブデータのテキストファイル生成
	void CreateXML(string path, string data)
	{
		// Creates the folder if needed. An existing file is deleted and written again, so its
		// whole content is replaced.
		FileInfo fi = new FileInfo(path);
		fi.Directory.Create();
		
		StreamWriter sw;
		FileInfo fi2 = new FileInfo(fi.FullName);
		if(!fi2.Exists)
		{
			sw = fi2.CreateText();
		}
		else
		{
			fi2.Delete();
			sw = fi2.CreateText();
		}
		sw.Write(data);
		sw.Close();
		Debug.Log ("File " + path + " written.");
	}
	
	// セーブデータのファイル読み込み
	string LoadXML(string path) {
		// A missing file returns String.Empty rather than throwing, and lets_data_load uses that
		// to keep its defaults.
		if (File.Exists(path)) {
			StreamReader sr = File.OpenText(path);
			string data = sr.ReadToEnd();
			sr.Close();
			Debug.Log (path + " read.");
			return data;
		}
		else{
			Debug.Log("Couldn't read " + path + ": File doesn't exist.");
			return String.Empty;
		}
	}
	
	// _ConfigDataをセーブデータのテキストファイルに生成
	void SaveConfigXML()
	{
		FileInfo _fileinfo = new FileInfo(Path.Combine(_FileLocation,_ConfigFileName));
		_fileinfo.Directory.Create();
		
		StreamWriter sw;
		FileInfo _fileinfo2 = new FileInfo(_fileinfo.FullName);
		if(!_fileinfo2.Exists)
		{
			sw = _fileinfo2.CreateText();
		}
		else
		{
			_fileinfo2.Delete();
			sw = _fileinfo2.CreateText();
		}
		sw.Write(_ConfigData);
		sw.Close();
		Debug.Log ("File written.");
	}
	
	/// <summary>
	/// Turns one Steam score download into a list of LeaderboardEntry, keeping the download's
	/// order.
	/// </summary>
	public class LeaderboardScore {
		
		public System.Collections.Generic.List<LeaderboardEntry> m_scores = new System.Collections.Generic.List<LeaderboardEntry>();
		
		public LeaderboardScore(SteamLeaderboards.ScoreDownloadRequest steamScore) {
			foreach(SteamLeaderboards.ScoreEntry steamEntry in steamScore.m_scores) {
				m_scores.Add(new LeaderboardEntry(steamEntry));
			}
		}
		
	}
	
	/// <summary>
	/// One leaderboard row decoded from a Steam entry's score and its detail integers.
	/// </summary>
	public class LeaderboardEntry {
		
		public long m_score;
		public int m_catType;
		public string m_name = string.Empty;
		public string m_stageText = string.Empty;
		public string m_dateText = string.Empty;
		
		public LeaderboardEntry(SteamLeaderboards.ScoreEntry steamEntry) {
			// Steam holds the score divided by 1000, so a stored 1234 shows as 1234000.
			m_score = steamEntry.m_entry.m_nScore * 1000L;
			if (steamEntry.m_details.Length >= 5) {
				// Details 0 to 2 hold the name, one character per value. Values of 128 or more are
				// skipped, so only ASCII characters are kept.
				for (int i=0; i<3; i++) {
					if (steamEntry.m_details[i] < 128) {
						m_name += (char)steamEntry.m_details[i];
					}
				}
				// Detail 3 is the type, and any value outside 0 to 5 becomes 0. Detail 4 is a code
				// for ALDAREXGetStageText.
				m_catType = steamEntry.m_details[3];
				if (m_catType < 0 || m_catType > 5) m_catType = 0;
				m_stageText = ALDAREXGetStageText(steamEntry.m_details[4]);
				// Details 5 to 9 are year, month, day, hour and minute. They are used only when
				// all five are present and the year passes this check; otherwise the date text
				// stays empty.
				if (steamEntry.m_details.Length >= 10 && steamEntry.m_details[5] >= 2017) {
					m_dateText = ALDAREXGetDateText(new DateTime(steamEntry.m_details[5],steamEntry.m_details[6],steamEntry.m_details[7],steamEntry.m_details[8],steamEntry.m_details[9], 0));
				}
			}
		}
		
	}
}
