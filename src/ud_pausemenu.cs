/*
 * Runs an in-game pause menu and a title-screen settings menu as a small state machine held in
 * settingnowstate, with one handler per window called through run(). openmenu picks the starting
 * window and, for the title settings, builds the list of offered screen resolutions; closemenu
 * hides every window, restores Time.timeScale and asks godde to save. Each handler reads godde's
 * input values, moves cursornum, edits volumes, key binds, invert modes, language and display
 * options stored on godde, and rewrites the TextMesh labels. The float setgrd counts real seconds
 * since the last action and gates most inputs so one press acts once. Key binding waits across
 * frames for the next keyboard key or gamepad button and swaps it with any slot already holding
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 0219			// 警告除去_int型未使用
#pragma warning disable 0168			// 警告除去_catch構文例外

/// <summary>
/// Needs a scene object named "god" carrying ud_god; the window objects, cursor arrays, labels and
/// AudioSources are wired in the Inspector and addressed by fixed positions throughout.
/// </summary>
public class ud_pausemenu : MonoBehaviour {
	/// <summary>
	/// Set in Start; openmenu, closemenu and every window handler read input, settings and saving
	/// through it.
	/// </summary>
	private ud_god godde;
	/// <summary>
	/// Shared language sprite loader; its current language is compared with the user's choice on
	/// leaving the title settings to decide whether graphics are reloaded.
	/// </summary>
	private ALDAREXMultilanguageSpriteLoader _multilanguagePrefab;
	
	public	GameObject	setgamen;			// 設定画面そのもの_window_1_pausemenu
	/// <summary>
	/// One marker per row; each frame the entry at cursornum is shown and every other one hidden.
	/// </summary>
	public	GameObject[]	nowcursors_gamen1;	// カーソル
	public	GameObject	setgamen2;			// 設定画面そのもの_window_2_sevol
	public	GameObject[]	nowcursors_gamen2;	// カーソル
	public	GameObject	setgamen3;			// 設定画面そのもの_window_3_keyconfig
	public	GameObject[]	nowcursors_gamen3;	// カーソル
	public	GameObject	setgamen4;			// 設定画面そのもの_window_4_titlemenu
	public	GameObject[]	nowcursors_gamen4;	// カーソル
	
	/// <summary>
	/// Index 0 shows the sound volume and 1 the music volume as 0 to 100, truncated: a volume of
	/// 0.757 shows 75.
	/// </summary>
	public	numberss[]	setgamen_num;			// ボリューム表示
	/// <summary>
	/// Label positions: 0-2 keyboard keys of slots 0-2, 3-5 their pad buttons, 6 and 7 horizontal
	/// and vertical invert, 8 fullscreen, 9 continue, 10-13 keyboard keys of slots 5-8, 14-17 their
	/// pad buttons, 18 resolution, 19 aspect mode.
	/// </summary>
	public	TextMesh[]	setgamen_tx;			// ボタンの名称とか
	/// <summary>
	/// Eight objects in pairs (0,1), (2,3), (4,5), (6,7); see ALDAREX_SetLanguageFlagSprites for
	/// which one of each pair is shown.
	/// </summary>
	public	GameObject[] ALDAREXLanguageFlags;
	
	/// <summary>
	/// While true, run() skips settings() entirely, so no window updates and setgrd stops counting.
	/// </summary>
	public	bool	settingNG;			// くるくる
	/// <summary>
	/// Reset to 0 on every action and increased at the end of settings() by unscaled time; most
	/// inputs need it above 0.1 s (0.2 s for language), which keeps one press from acting on
	/// several frames.
	/// </summary>
	public	float	setgrd;				// カウンター
	
	/// <summary>
	/// Row under the cursor, shared by all windows; every hand-off between windows sets it to the
	/// row to land on, e.g. leaving the volume window sets 1 so the pause cursor rests on its
	/// settings entry.
	/// </summary>
	int	cursornum;
	/// <summary>
	/// 0 closed, 1 pause, 2 volume, 3 key config, 4 title settings, 5 title key config; 10, 50 and
	/// 114514 are handled in settings() by hiding the pause window, restoring time and saving.
	/// </summary>
	public	int	settingnowstate = 0;	// 設定状態
	
	/// <summary>
	/// Cleared only by openmenu(1); window 1 plays sound 3 on its first frame and sets it, so each
	/// reopening of the pause menu plays the sound once.
	/// </summary>
	public Boolean ALDAREXPlayedPauseSound = false;
	
	/// <summary>
	/// Played by soundnarasu: index 2 on cursor moves, 4 on confirm, 3 on back, close and pause
	/// open, 1 while a volume changes or the language steps.
	/// </summary>
	public AudioSource[] aud;
	
	// Keybinds
	private Boolean	ALDAREXIsBindingKey = false;	// awaiting next key to assign
	/// <summary>
	/// Fades between about 0.3 and 1 at one unit per real second: from 1 it falls for about 0.7 s,
	/// then rises again.
	/// </summary>
	private Single	ALDAREXBindTextAlpha = 1.0f;		// animation for text when choosing bind key
	private Boolean	ALDAREXBindTextAlphaIsGrowing = false;
	
	// Video settings
	private List<Resolution> ALDAREXResolutionList;
	/// <summary>
	/// Index into ALDAREXResolutionList of the chosen resolution; it is only applied to the screen
	/// when the title settings screen is left.
	/// </summary>
	private Int32 FBFresolutionIndex;
	
	
	
	/// <summary>
	/// Reuses the loader's static instance when one exists; otherwise instantiates the loader
	/// prefab from Resources and takes its component.
	/// </summary>
	void	Awake()
	{
		if (ALDAREXMultilanguageSpriteLoader.instance == null)
		{
			GameObject go = Instantiate(Resources.Load(ALDAREXMultilanguageSpriteLoader.ALDAREXMultilanguagePrefabPath, typeof(GameObject))) as GameObject;
			_multilanguagePrefab = go.GetComponent<ALDAREXMultilanguageSpriteLoader>();
		}
		else
		{
			_multilanguagePrefab = ALDAREXMultilanguageSpriteLoader.instance;
		}
	}
	
	
	// Use this for initialization
	void	Start ()
	{
		// Every handler reads godde, so the menu relies on this lookup having run before run() or
		// openmenu is called.
		godde = GameObject.Find("god").GetComponent<ud_god>();
	}
	
	/// <summary>
	/// Called from outside each frame; only settings() advances setgrd, so skipping it with
	/// settingNG also freezes the debounce timer.
	/// </summary>
	public void	run()
	{
		// 每フレーム呼ぶ
		if (!settingNG)
		{
			settings();
		}
	}
	
	
	/// <summary>
	/// maisuu picks the first window, matching the settingnowstate values. Every window but 4
	/// freezes game time, which is why the handlers time their gates with unscaled time.
	/// </summary>
	public void	openmenu(int	maisuu=1)	// メニュー開く
	{
		cursornum = 0;
		setgrd = 0f;
		settingnowstate = maisuu;
		if (maisuu != 4)	Time.timeScale = 0f;
		if (maisuu == 1)	ALDAREXPlayedPauseSound = false;
		
		if (maisuu == 4)	// Opening config menu
		{
			// Set language flag sprites
			ALDAREX_SetLanguageFlagSprites();
			
			// Get available resolutions
			ALDAREXResolutionList = new List<Resolution>();
			// Only modes at 59 Hz or more are offered, and an entry already in the list is not
			// added again.
			for (Int32 i = 0; i < Screen.resolutions.Length; i++)
			{
				if (Screen.resolutions[i].refreshRate >= 59)
				{
					if (!ALDAREXResolutionList.Contains(Screen.resolutions[i]))
					{
						ALDAREXResolutionList.Add(Screen.resolutions[i]);
					}
				}
			}
			// Defaults to the first entry when the saved size is not listed. Example: saved
			// 1280x720 with list [800x600, 1280x720] gives index 1; saved 1000x700 gives 0.
			FBFresolutionIndex = 0;
			for (Int32 i = 0; i < ALDAREXResolutionList.Count; i++)
			{
				if (ALDAREXResolutionList[i].width == godde.myConfigData.screenWidth)
				{
					if (ALDAREXResolutionList[i].height == godde.myConfigData.screenHeight)
					{
						FBFresolutionIndex = i;
						break;
					}
				}
			}
			
			// Set video setting texts
			ALDAREXSetScreenTexts();
		}
	}
	
	/// <summary>
	/// Hides all four windows whichever is open, resumes time and saves; the title settings exit
	/// also ends here.
	/// </summary>
	public void	closemenu()	// メニュー閉じる
	{
		settingnowstate = 0;
		cursornum = 0;
		setgrd = 0f;
		Time.timeScale = 1f;
		godde.lets_data_save(false);
		setgamen.SetActive(false);
		setgamen2.SetActive(false);
		setgamen3.SetActive(false);
		setgamen4.SetActive(false);
	}
	
	
	/// <summary>
	/// Three rows: 0 resume, 1 volume window, 2 return to title via state 50.
	/// </summary>
	void	window_1_pausemenu()	// ポーズ画面1
	{
		setgamen.SetActive(true);
		for (int i = 0; i < nowcursors_gamen1.Length; i++)
		{
			if (i != cursornum)	nowcursors_gamen1[i].SetActive(false);
			if (i == cursornum)	nowcursors_gamen1[i].SetActive(true);
		}
		
		if (!ALDAREXPlayedPauseSound)
		{
			// Play pause sound on first frame of pause
			soundnarasu(3);
			ALDAREXPlayedPauseSound = true;
		}
		
		// Normal input is handled only while keyright is not negative; holding left instead lets
		// the combination check at the end act.
		if (godde.keyright >= 0)
		{
			// keyup of -1 moves down and 1 moves up; the three rows wrap, so down from row 2 gives
			// 0.
			if (godde.keyup == -1)
			{
				// move cursor
				cursornum++;
				if (cursornum > 2)	cursornum = 0;
				soundnarasu(2);
			}
			if (godde.keyup == 1)
			{
				// move cursor
				cursornum--;
				if (cursornum < 0)	cursornum = 2;
				soundnarasu(2);
			}
			if (godde.keyz == 1)
			{
				// Resume does not call closemenu: only window 1 is hidden, and cursornum and
				// setgrd keep their values.
				if (cursornum == 0)
				{
					// モニターOFF
					setgamen.SetActive(false);
					Time.timeScale = 1f;
					settingnowstate = 0;
					
					// セーブデータを記録
					godde.lets_data_save(false);
					soundnarasu(4);
				}
				// settings() tests states with separate ifs, so window 2 runs in this same frame
				// with cursor 0 and setgrd 0, where this z press cannot act again.
				if (cursornum == 1)
				{
					// to_settings
					settingnowstate = 2;
					cursornum = 0;
					setgrd = 0f;
					soundnarasu(4);
				}
				if (cursornum == 2)
				{
					// ゲーム終わってタイトルに戻る
					settingnowstate = 50;
					soundnarasu(4);
				}
			}
			if (godde.keyx == 1 || godde.keyc == 1)
			{
				// The 0.1 s gate keeps a press made right after opening from closing the menu at
				// once.
				if (setgrd > 0.1f)
				{
					soundnarasu(3);
					closemenu();
				}
			}
		}
		// Holding z, x and c with left sets state 114514, which settings() handles in this same
		// frame like states 10 and 50.
		if (godde.keyz > 0 && godde.keyx > 0 && godde.keyc > 0 && godde.keyright < 0)
		{
			settingnowstate = 114514;
		}
		
	}
	
	/// <summary>
	/// Four rows: 0 sound volume, 1 music volume, 2 key config, 3 back to the pause window.
	/// </summary>
	void	window_2_sevol()	// ボリューム画面2
	{
		setgamen2.SetActive(true);
		for (int i = 0; i < nowcursors_gamen2.Length; i++)
		{
			if (i != cursornum)	nowcursors_gamen2[i].SetActive(false);
			if (i == cursornum)	nowcursors_gamen2[i].SetActive(true);
		}
		
		if (godde.keyup == -1)
		{
			// move cursor
			cursornum++;
			if (cursornum > 3)	cursornum = 0;
			soundnarasu(2);
		}
		
		if (godde.keyup == 1)
		{
			// move cursor
			cursornum--;
			if (cursornum < 0)	cursornum = 3;
			soundnarasu(2);
		}
		
		if (cursornum == 0)
		{
			if (godde.keyright > 0)
			{
				if (setgrd > 0.1f)
				{
					// Rises at 0.5 per real second while right is held: 2 s takes the volume from
					// 0 to 1; the clamp below stops it there.
					godde.myData._iUser.sound_snd_vol += Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
			
			if (godde.keyright < 0)
			{
				if (setgrd > 0.1f)
				{
					godde.myData._iUser.sound_snd_vol -= Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
		}
		
		if (cursornum == 1)
		{
			if (godde.keyright > 0)
			{
				if (setgrd > 0.1f)
				{
					godde.myData._iUser.music_snd_vol += Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
			
			if (godde.keyright < 0)
			{
				if (setgrd > 0.1f)
				{
					godde.myData._iUser.music_snd_vol -= Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
		}
		
		
		// Clamped after both edits, so the value kept and shown stays within 0 to 1.
		godde.myData._iUser.sound_snd_vol = Mathf.Clamp01(godde.myData._iUser.sound_snd_vol);
		godde.myData._iUser.music_snd_vol = Mathf.Clamp01(godde.myData._iUser.music_snd_vol);
		setgamen_num[0].allnum = (int)(godde.myData._iUser.sound_snd_vol * 100f);
		setgamen_num[1].allnum = (int)(godde.myData._iUser.music_snd_vol * 100f);
		
		// This row has no setgrd gate; window 3 then runs in this same frame with setgrd 0, so its
		// 0.1 s gate stops the same z from starting a bind.
		if (godde.keyz == 1 && cursornum == 2)
		{
			// to_gamenn1
			soundnarasu(4);
			settingnowstate = 3;
			
			cursornum = 0;
			setgrd = 0f;
		}
		
		if (godde.keyz == 1)
		{
			if (setgrd > 0.1f)
			{
				if (cursornum == 3)
				{
					// to_gamenn3
					soundnarasu(4);
					// State 1 is tested before state 2 in settings(), so the pause window first
					// runs next frame, with its cursor on row 1.
					settingnowstate = 1;
					
					cursornum = 1;
					setgamen2.SetActive(false);
					setgrd = 0f;
				}
			}
		}
		
		// Cancel works in two steps: the first press moves the cursor to the back row, the second
		// leaves.
		if (godde.keyx == 1 || godde.keyc == 1)
		{
			if (setgrd > 0.1f)
			{
				if (cursornum != 3)
				{
					cursornum = 3;
					setgrd = 0f;
					soundnarasu(2);
				}
				else
				{
					// to_gamenn3
					settingnowstate = 1;
					cursornum = 1;
					setgamen2.SetActive(false);
					setgrd = 0f;
					soundnarasu(3);
				}
			}
		}
	}
	
	/// <summary>
	/// Rows 0-6 are bindable actions, 7 horizontal invert, 8 vertical invert, 9 back and 10 restore
	/// defaults; while a bind is pending, cursor moves, back and cancel are all blocked.
	/// </summary>
	void	window_3_keyconfig()	// キーコンフィグ3
	{
		setgamen3.SetActive(true);
		for (int i = 0; i < nowcursors_gamen3.Length; i++)
		{
			if (i != cursornum)	nowcursors_gamen3[i].SetActive(false);
			if (i == cursornum)	nowcursors_gamen3[i].SetActive(true);
		}
		
		if (godde.keyup == -1 && !ALDAREXIsBindingKey && setgrd > 0.1f)
		{
			cursornum++;
			if (cursornum > 10)	cursornum = 0;
			soundnarasu(2);
		}
		if (godde.keyup == 1 && !ALDAREXIsBindingKey && setgrd > 0.1f)
		{
			cursornum--;
			if (cursornum < 0)	cursornum = 10;
			soundnarasu(2);
		}
		
		// left/right changes Cursornum for RETUTN and RESTORE
		if (godde.keyright == -1.0f && !ALDAREXIsBindingKey && setgrd > 0.1f && cursornum == 10)
		{
			// Back and restore sit side by side: left on row 10 goes to 9, right on 9 goes to 10;
			// the else keeps both moves from chaining in one frame.
			cursornum--;
			soundnarasu(2);
		}
		else if (godde.keyright == 1.0f && !ALDAREXIsBindingKey && setgrd > 0.1f && cursornum == 9)
		{
			cursornum++;
			soundnarasu(2);
		}
		
		// Bind keys
		if (ALDAREXIsBindingKey)
		{
			// Alpha animation for text
			if (setgrd > 0.1f)
			{
				
				// The fade and the capture below wait 0.1 s after bind mode starts, so the
				// confirming press has passed before any key is read.
				if (ALDAREXBindTextAlphaIsGrowing)
				{
					ALDAREXBindTextAlpha += 1.0f * Time.unscaledDeltaTime;
					if (ALDAREXBindTextAlpha > 1.0f)
					{
						ALDAREXBindTextAlphaIsGrowing = false;
					}
				}
				else
				{
					ALDAREXBindTextAlpha -= 1.0f * Time.unscaledDeltaTime;
					if (ALDAREXBindTextAlpha < 0.3f)
					{
						ALDAREXBindTextAlphaIsGrowing = true;
					}
				}
				
				// Set alpha to both texts
				Int32	textIndex = ALDAREXGetBindTextIndex(cursornum, true);
				// Both labels of the row fade together; ALDAREXGetBindTextIndex maps the row to
				// its keyboard and its pad label.
				Color	newColor = setgamen_tx[textIndex].color;
				newColor.a = ALDAREXBindTextAlpha;
				setgamen_tx[textIndex].color = newColor;
				
				textIndex = ALDAREXGetBindTextIndex(cursornum, false);
				newColor = setgamen_tx[textIndex].color;
				newColor.a = ALDAREXBindTextAlpha;
				setgamen_tx[textIndex].color = newColor;
				
				
				// Check if something is pressed
				if (cursornum == 0)
				{
					// Rows 0-3 bind slots 5-8 and rows 4-6 bind slots 0-2. GetKeyDown stays true
					// for the whole frame, so the second checkanykey call returns the same key; a
					// key and a pad button pressed in one frame both bind.
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(5, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(5, checkanyjoybutton());
				}
				else if (cursornum == 1)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(6, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(6, checkanyjoybutton());
				}
				else if (cursornum == 2)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(7, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(7, checkanyjoybutton());
				}
				else if (cursornum == 3)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(8, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(8, checkanyjoybutton());
				}
				else if (cursornum == 4)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(0, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(0, checkanyjoybutton());
				}
				else if (cursornum == 5)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(1, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(1, checkanyjoybutton());
				}
				else if (cursornum == 6)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(2, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(2, checkanyjoybutton());
				}
			}
		}
		else
		{
			// Start waiting for a key on a bindable row
			if (godde.keyz == 1 && cursornum >= 0 && cursornum <= 6 && setgrd > 0.1f)
			{
				// Resetting setgrd makes capture wait 0.1 s; alpha starts at full and begins by
				// fading.
				ALDAREXIsBindingKey = true;
				ALDAREXBindTextAlpha = 1.0f;
				ALDAREXBindTextAlphaIsGrowing = false;
				soundnarasu(4);
				setgrd = 0f;
			}
		}
		
		// use left/right/z to toggle invert keys
		if (cursornum == 7)
		{
			// Right or z steps 1 to -1 to 0 and back to 1 (NORMAL, REVERSE, DISABLE); left steps
			// the other way, 1 to 0 to -1 to 1.
			if (godde.keyright == 1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					soundnarasu(4);
					switch (godde.myData._iUser.yokohanten)
					{
					case  1:
						godde.myData._iUser.yokohanten = -1;
						break;
					case -1:
						godde.myData._iUser.yokohanten = 0;
						break;
					case  0:
						godde.myData._iUser.yokohanten = 1;
						break;
					}
				}
			}
			if (godde.keyright == -1f && setgrd > 0.1f)
			{
				soundnarasu(4);
				switch (godde.myData._iUser.yokohanten)
				{
				case  1:
					godde.myData._iUser.yokohanten = 0;
					break;
				case  0:
					godde.myData._iUser.yokohanten = -1;
					break;
				case -1:
					godde.myData._iUser.yokohanten = 1;
					break;
				}
			}
		}
		
		if (cursornum == 8)
		{
			// Same cycle as row 7, applied to the vertical setting.
			if (godde.keyright == 1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					soundnarasu(4);
					switch (godde.myData._iUser.tatehanten)
					{
					case  1:
						godde.myData._iUser.tatehanten = -1;
						break;
					case -1:
						godde.myData._iUser.tatehanten = 0;
						break;
					case  0:
						godde.myData._iUser.tatehanten = 1;
						break;
					}
				}
			}
			if (godde.keyright == -1f && setgrd > 0.1f)
			{
				soundnarasu(4);
				switch (godde.myData._iUser.tatehanten)
				{
				case  1:
					godde.myData._iUser.tatehanten = 0;
					break;
				case  0:
					godde.myData._iUser.tatehanten = -1;
					break;
				case -1:
					godde.myData._iUser.tatehanten = 1;
					break;
				}
			}
		}
		
		// Set text on buttons and cast for keyboard buttons
		setgamen_tx[0].text = godde.myData._iUser.keyzstr[0].ToUpper();
		// Labels are rebuilt every frame from the stored binds, so a new bind, a swap or a reset
		// shows in the same frame.
		setgamen_tx[1].text = godde.myData._iUser.keyzstr[1].ToUpper();
		setgamen_tx[2].text = godde.myData._iUser.keyzstr[2].ToUpper();
		setgamen_tx[3].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[0]);
		setgamen_tx[4].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[1]);
		setgamen_tx[5].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[2]);
		
		
		if (godde.myData._iUser.yokohanten == 1)	setgamen_tx[6].text	=	"NORMAL";
		if (godde.myData._iUser.yokohanten == -1)	setgamen_tx[6].text	=	"REVERSE";
		if (godde.myData._iUser.yokohanten == 0)	setgamen_tx[6].text	=	"DISABLE";
		
		if (godde.myData._iUser.tatehanten == 1)	setgamen_tx[7].text	=	"NORMAL";
		if (godde.myData._iUser.tatehanten == -1)	setgamen_tx[7].text	=	"REVERSE";
		if (godde.myData._iUser.tatehanten == 0)	setgamen_tx[7].text	=	"DISABLE";
		
		
		setgamen_tx[10].text = godde.myData._iUser.keyzstr[5].ToUpper();
		setgamen_tx[11].text = godde.myData._iUser.keyzstr[6].ToUpper();
		setgamen_tx[12].text = godde.myData._iUser.keyzstr[7].ToUpper();
		setgamen_tx[13].text = godde.myData._iUser.keyzstr[8].ToUpper();
		
		// Set text on buttons and cast for gamepad buttons
		setgamen_tx[14].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[5]);
		setgamen_tx[15].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[6]);
		setgamen_tx[16].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[7]);
		setgamen_tx[17].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[8]);
		
		if (godde.keyz == 1 && !ALDAREXIsBindingKey)
		{
			if (cursornum == 9)
			{
				// to_gamenn2
				settingnowstate = 2;
				// Returns to the volume window with its cursor on row 2, the entry that opened key
				// config.
				cursornum = 2;
				setgamen3.SetActive(false);
				setgrd = 0f;
				soundnarasu(4);
			}
			else if (cursornum == 10)	// ReSet button to start binds
			{
				// Unlike a bind, restore takes effect at once, with no confirmation step.
				ALDAREXResetControls();
				soundnarasu(4);
				setgrd = 0f;
			}
		}
		
		
		// やめる
		if (godde.keyc == 1 || godde.keyx == 1)
		{
			if (!ALDAREXIsBindingKey && setgrd > 0.1f)
			{
				if (cursornum != 9)
				{
					cursornum = 9;
					setgrd = 0f;
					soundnarasu(2);
				}
				else
				{
					// to_gamenn2
					settingnowstate = 2;
					cursornum = 2;
					setgamen3.SetActive(false);
					setgrd = 0f;
					soundnarasu(3);
				}
			}
		}
	}
	
	/// <summary>
	/// For the language at position k in the order English, Japanese, Chinese, Korean, the first
	/// object of pair k is shown and the second hidden; every other pair shows its second object.
	/// Any other value is drawn as English.
	/// </summary>
	private void	ALDAREX_SetLanguageFlagSprites()
	{
		switch (godde.myData._iUser.FBFlanguage)
		{
			case LanguageID.Japanese:
			{
				ALDAREXLanguageFlags[0].SetActive(false);
				ALDAREXLanguageFlags[1].SetActive(true);
				ALDAREXLanguageFlags[2].SetActive(true);
				ALDAREXLanguageFlags[3].SetActive(false);
				ALDAREXLanguageFlags[4].SetActive(false);
				ALDAREXLanguageFlags[5].SetActive(true);
				ALDAREXLanguageFlags[6].SetActive(false);
				ALDAREXLanguageFlags[7].SetActive(true);
				break;
			}
			
			case LanguageID.Chinese:
			{
				ALDAREXLanguageFlags[0].SetActive(false);
				ALDAREXLanguageFlags[1].SetActive(true);
				ALDAREXLanguageFlags[2].SetActive(false);
				ALDAREXLanguageFlags[3].SetActive(true);
				ALDAREXLanguageFlags[4].SetActive(true);
				ALDAREXLanguageFlags[5].SetActive(false);
				ALDAREXLanguageFlags[6].SetActive(false);
				ALDAREXLanguageFlags[7].SetActive(true);
				break;
			}
			
			case LanguageID.Korean:
			{
				ALDAREXLanguageFlags[0].SetActive(false);
				ALDAREXLanguageFlags[1].SetActive(true);
				ALDAREXLanguageFlags[2].SetActive(false);
				ALDAREXLanguageFlags[3].SetActive(true);
				ALDAREXLanguageFlags[4].SetActive(false);
				ALDAREXLanguageFlags[5].SetActive(true);
				ALDAREXLanguageFlags[6].SetActive(true);
				ALDAREXLanguageFlags[7].SetActive(false);
				break;
			}
			
			case LanguageID.English:
			default:
			{
				ALDAREXLanguageFlags[0].SetActive(true);
				ALDAREXLanguageFlags[1].SetActive(false);
				ALDAREXLanguageFlags[2].SetActive(false);
				ALDAREXLanguageFlags[3].SetActive(true);
				ALDAREXLanguageFlags[4].SetActive(false);
				ALDAREXLanguageFlags[5].SetActive(true);
				ALDAREXLanguageFlags[6].SetActive(false);
				ALDAREXLanguageFlags[7].SetActive(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Pushes the chosen language to the loader, then reloads its graphics; called only on leaving
	/// the title settings when the two languages differ.
	/// </summary>
	private void	ALDAREX_OnLanguageChanged()
	{
		_multilanguagePrefab.language = godde.myData._iUser.FBFlanguage;
		_multilanguagePrefab.LoadLanguageGraphics();
	}
	
	
	/// <summary>
	/// Shows "800x600" when the index is outside the list, which can only happen with an empty
	/// list, since stepping wraps the index into range.
	/// </summary>
	private void	ALDAREXSetScreenTexts()
	{
		if (FBFresolutionIndex < ALDAREXResolutionList.Count)
		{
			setgamen_tx[18].text = ALDAREXResolutionList[FBFresolutionIndex].width.ToString() + "x" + ALDAREXResolutionList[FBFresolutionIndex].height.ToString();
		}
		else
		{
			setgamen_tx[18].text = "800x600";
		}
		
		if (godde.myConfigData.useOriginalAspectRatio)
		{
			setgamen_tx[19].text = "ORIGINAL";
		}
		else
		{
			setgamen_tx[19].text = "STRETCH";
		}
	}
	
	/// <summary>
	/// Nine rows: 0 language, 1 fullscreen, 2 resolution, 3 aspect mode, 4 continue, 5 sound
	/// volume, 6 music volume, 7 key config, 8 apply and close. Row 2 is skipped unless
	/// godde.seihin_ba_n is set.
	/// </summary>
	void	window_4_titlemenu()	// タイトル画面この画面だけ100％変更して下さい
	{
		// These writes run before input is handled; labels 8 and 9 are written again at the end of
		// the method, and those values are what remain shown.
		setgamen_tx[ 8].text = "OFF";	// フルスクリーンの設定
		setgamen_tx[ 9].text = "ON";	// コンテニュー機能をなくす。
		
		if (godde.myData._iUser.no_continue_enabled)
		{
			setgamen_tx[9].text = "OFF";	// コンテニューリング機能
		}
		
		setgamen4.SetActive(true);
		
		if  (!godde.seihin_ba_n)	setgamen_tx[9].text = "OFF";	// コンテニューリング機能有料化
		
		for (int i = 0; i < nowcursors_gamen4.Length; i++)
		{
			if (i != cursornum)	nowcursors_gamen4[i].SetActive(false);
			if (i == cursornum)	nowcursors_gamen4[i].SetActive(true);
		}
		
		// The cursor sound plays before the skip. Example with seihin_ba_n false: down from row 1
		// gives 2 then 3; up from row 3 gives 2 then 1; down from 8 gives 9 then 0.
		if (godde.keyup == -1)
		{
			// move cursor
			cursornum++;
			soundnarasu(2);
			if (cursornum == 2 && !godde.seihin_ba_n)	cursornum = 3;
			if (cursornum > 8)	cursornum = 0;
		}
		
		if (godde.keyup == 1)
		{
			// move cursor
			cursornum--;
			soundnarasu(2);
			if (cursornum == 2 && !godde.seihin_ba_n)	cursornum = 1;
			if (cursornum < 0)	cursornum = 8;
		}
		if (cursornum == 0)
		{
			// Stepping right past Korean wraps to English and left below the first value wraps to
			// Korean; the flags change at once, but the language's graphics load only on leaving.
			if (godde.keyright > 0 && setgrd > 0.2f)
			{
				godde.myData._iUser.FBFlanguage++;
				if (godde.myData._iUser.FBFlanguage > LanguageID.Korean)	godde.myData._iUser.FBFlanguage = LanguageID.English;
				soundnarasu(1);
				setgrd = 0f;
				ALDAREX_SetLanguageFlagSprites();
			}
			else if (godde.keyright < 0 && setgrd > 0.2f)
			{
				godde.myData._iUser.FBFlanguage--;
				if (godde.myData._iUser.FBFlanguage < 0)	godde.myData._iUser.FBFlanguage = LanguageID.Korean;
				soundnarasu(1);
				setgrd = 0f;
				ALDAREX_SetLanguageFlagSprites();
			}
		}
		if (cursornum == 1)
		{
			// On z both blocks match, but the first resets setgrd, so the second block's 0.1 s
			// gate fails and z toggles once.
			if (godde.keyright == 1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					Screen.fullScreen = !Screen.fullScreen;
					soundnarasu(4);
					setgrd = 0f;
				}
			}
			if (godde.keyright == -1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					Screen.fullScreen = !Screen.fullScreen;
					soundnarasu(4);
					setgrd = 0f;
				}
			}
		}
		if (cursornum == 2)
		{
			if (godde.keyright == 1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					FBFresolutionIndex++;
					// Wraps around; with an empty list the index ends at 0 and the bound check
					// on exit skips applying it.
					if (FBFresolutionIndex > ALDAREXResolutionList.Count - 1)	FBFresolutionIndex = 0;
					ALDAREXSetScreenTexts();
					soundnarasu(4);
					setgrd = 0f;
				}
			}
			if (godde.keyright == -1)
			{
				if (setgrd > 0.1f)
				{
					FBFresolutionIndex--;
					// Left from 0 wraps to the last entry, or stays 0 with an empty list.
					if (FBFresolutionIndex < 0)	FBFresolutionIndex = Mathf.Max(ALDAREXResolutionList.Count - 1, 0);
					ALDAREXSetScreenTexts();
					soundnarasu(4);
					setgrd = 0f;
				}
			}
		}
		if (cursornum == 3)
		{
			if (godde.keyright == 1 || godde.keyright == -1.0f || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					// Left, right and z all toggle; this flag is written to godde.myConfigData at
					// once, while the resolution waits until the menu is left.
					godde.myConfigData.useOriginalAspectRatio = !godde.myConfigData.useOriginalAspectRatio;
					ALDAREXSetScreenTexts();
					soundnarasu(4);
					setgrd = 0f;
				}
			}
		}
		if (cursornum == 4)
		{
			if (godde.keyright == 1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					// As with fullscreen, the setgrd reset here keeps z from also toggling in the
					// block below.
					godde.myData._iUser.no_continue_enabled = !godde.myData._iUser.no_continue_enabled;
					soundnarasu(4);
					setgrd = 0f;
				}
			}
			if (godde.keyright == -1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					godde.myData._iUser.no_continue_enabled = !godde.myData._iUser.no_continue_enabled;
					soundnarasu(4);
					setgrd = 0f;
				}
			}
		}
		if (cursornum == 5)
		{
			if (godde.keyright > 0)
			{
				if (setgrd > 0.1f)
				{
					// Same rate and clamp as in the volume window, so both screens edit the same
					// stored volumes.
					godde.myData._iUser.sound_snd_vol += Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
			
			if (godde.keyright < 0)
			{
				if (setgrd > 0.1f)
				{
					godde.myData._iUser.sound_snd_vol -= Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
		}
		
		if (cursornum == 6)
		{
			if (godde.keyright > 0)
			{
				if (setgrd > 0.1f)
				{
					godde.myData._iUser.music_snd_vol += Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
			
			if (godde.keyright < 0)
			{
				if (setgrd > 0.1f)
				{
					godde.myData._iUser.music_snd_vol -= Time.unscaledDeltaTime * 0.5f;
					soundnarasu(1);
				}
			}
		}
		
		
		godde.myData._iUser.sound_snd_vol = Mathf.Clamp01(godde.myData._iUser.sound_snd_vol);
		godde.myData._iUser.music_snd_vol = Mathf.Clamp01(godde.myData._iUser.music_snd_vol);
		setgamen_num[0].allnum = (int)(godde.myData._iUser.sound_snd_vol * 100f);
		setgamen_num[1].allnum = (int)(godde.myData._iUser.music_snd_vol * 100f);
		
		// Row 7 hands off to state 5, which settings() runs in this same frame with setgrd 0, so
		// this z does not start a bind there.
		if (cursornum == 7 && godde.keyz == 1)
		{
			// to_gamenn3
			soundnarasu(4);
			settingnowstate = 5;
			
			cursornum = 0;
			setgrd = 0f;
		}
		
		if (cursornum == 8)
		{
			if (godde.keyz == 1)
			{
				// Leaving applies the language and the resolution, then closemenu resumes time and
				// saves.
				if (setgrd > 0.1f)
				{
					// Save changes of screen-resolution and display-mode variables
					
					if (godde.myData._iUser.FBFlanguage != _multilanguagePrefab.language)
					{
						ALDAREX_OnLanguageChanged();
					}
					
					// Bound check guards the empty list.
					if (FBFresolutionIndex < ALDAREXResolutionList.Count)
					{
						Int32 width = ALDAREXResolutionList[FBFresolutionIndex].width;
						Int32 height = ALDAREXResolutionList[FBFresolutionIndex].height;

						// Apply changes of window resolution
						if (width != godde.myData._iUserConfig.screenWidth || height != godde.myData._iUserConfig.screenHeight)
						{
							// The size is applied only when it differs from the one stored in
							// _iUserConfig, which is then updated to match.
							godde.ALDAREXSetResolution(width, height);
							godde.myData._iUserConfig.screenWidth = width;
							godde.myData._iUserConfig.screenHeight = height;
						}
					}
					
					soundnarasu(4);
					
					// Close window
					closemenu();
				}
			}
		}
		
		if (godde.keyc == 1 || godde.keyx == 1)
		{
			if (setgrd > 0.1f)
			{
				// Two-step cancel as in the other windows; the second press applies and closes
				// exactly like row 8, with sound 3 instead of 4.
				if (cursornum != 8)
				{
					cursornum = 8;
					setgrd = 0f;
					soundnarasu(2);
				}
				else
				{
					// Save changes of screen-resolution and display-mode variables
					
					if (godde.myData._iUser.FBFlanguage != _multilanguagePrefab.language)
					{
						ALDAREX_OnLanguageChanged();
					}
					
					if (FBFresolutionIndex < ALDAREXResolutionList.Count)
					{
						Int32 width = ALDAREXResolutionList[FBFresolutionIndex].width;
						Int32 height = ALDAREXResolutionList[FBFresolutionIndex].height;

						// Apply changes of window resolution
						if (width != godde.myData._iUserConfig.screenWidth || height != godde.myData._iUserConfig.screenHeight)
						{
							godde.ALDAREXSetResolution(width, height);
							godde.myData._iUserConfig.screenWidth = width;
							godde.myData._iUserConfig.screenHeight = height;
						}
					}
					
					soundnarasu(3);
					
					// Close window
					closemenu();
				}
			}
		}
		
		
		setgamen_tx[ 8].text = "OFF";	// フルスクリーンの設定
		// Read from the actual screen state, so the label follows the toggle made above in the
		// same frame.
		if (Screen.fullScreen)	setgamen_tx[ 8].text = "ON";	// フルスクリーンの設定
		
		
		setgamen_tx[ 9].text = "ON";	// コンテニュー機能をなくす。
		if (godde.myData._iUser.no_continue_enabled)
		{
			setgamen_tx[9].text = "OFF";	// コンテニューリング機能
		}
		
		// Without seihin_ba_n the continue label reads OFF whatever no_continue_enabled holds.
		if (!godde.seihin_ba_n)	setgamen_tx[9].text = "OFF";	// コンテニューリング機能有料化
	}
	
	/// <summary>
	/// The same key config screen and rows as window_3, opened from the title settings: back
	/// returns to state 4 with the cursor on row 7, and the fade uses Time.deltaTime, which
	/// advances here because openmenu(4) leaves Time.timeScale unchanged.
	/// </summary>
	void	window_5_title_keyconfig()	// キーコンフィグ3
	{
		setgamen3.SetActive(true);
		for (int i = 0; i < nowcursors_gamen3.Length; i++)
		{
			if (i != cursornum)	nowcursors_gamen3[i].SetActive(false);
			if (i == cursornum)	nowcursors_gamen3[i].SetActive(true);
		}
		
		if (godde.keyup == -1 && !ALDAREXIsBindingKey && setgrd > 0.1f)
		{
			cursornum++;
			if (cursornum > 10)	cursornum = 0;
			soundnarasu(2);
		}
		if (godde.keyup == 1 && !ALDAREXIsBindingKey && setgrd > 0.1f)
		{
			cursornum--;
			if (cursornum < 0)	cursornum = 10;
			soundnarasu(2);
		}
		
		// left/right changes Cursornum for RETUTN and RESTORE
		if (godde.keyright == -1.0f && !ALDAREXIsBindingKey && setgrd > 0.1f && cursornum == 10)
		{
			cursornum--;
			soundnarasu(2);
		}
		else if (godde.keyright == 1.0f && !ALDAREXIsBindingKey && setgrd > 0.1f && cursornum == 9)
		{
			cursornum++;
			soundnarasu(2);
		}
		
		// Bind keys
		if (ALDAREXIsBindingKey)
		{
			// Alpha animation for text
			if (setgrd > 0.1f)
			{
				
				if (ALDAREXBindTextAlphaIsGrowing)
				{
					ALDAREXBindTextAlpha += 1.0f * Time.deltaTime;
					if (ALDAREXBindTextAlpha > 1.0f)
					{
						ALDAREXBindTextAlphaIsGrowing = false;
					}
				}
				else
				{
					ALDAREXBindTextAlpha -= 1.0f * Time.deltaTime;
					if (ALDAREXBindTextAlpha < 0.3f)
					{
						ALDAREXBindTextAlphaIsGrowing = true;
					}
				}
				
				// Set alpha to both texts
				Int32	textIndex = ALDAREXGetBindTextIndex(cursornum, true);
				Color	newColor = setgamen_tx[textIndex].color;
				newColor.a = ALDAREXBindTextAlpha;
				setgamen_tx[textIndex].color = newColor;
				
				textIndex = ALDAREXGetBindTextIndex(cursornum, false);
				newColor = setgamen_tx[textIndex].color;
				newColor.a = ALDAREXBindTextAlpha;
				setgamen_tx[textIndex].color = newColor;
				
				
				// Check if something is pressed
				if (cursornum == 0)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(5, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(5, checkanyjoybutton());
				}
				else if (cursornum == 1)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(6, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(6, checkanyjoybutton());
				}
				else if (cursornum == 2)
				{
					if  (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(7, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(7, checkanyjoybutton());
				}
				else if (cursornum == 3)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(8, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(8, checkanyjoybutton());
					}
				else if (cursornum == 4)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(0, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(0, checkanyjoybutton());
				}
				else if (cursornum == 5)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(1, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(1, checkanyjoybutton());
				}
				else if (cursornum == 6)
				{
					if (checkanykey() != string.Empty)		ALDAREXSetKeyboardBind(2, checkanykey());
					if (checkanyjoybutton() != -1)			ALDAREXSetGamePadBind(2, checkanyjoybutton());
				}
			}
		}
		else
		{
			// Start waiting for a key on a bindable row
			if (godde.keyz == 1 && cursornum >= 0 && cursornum <= 6 && setgrd > 0.1f)
			{
				ALDAREXIsBindingKey = true;
				ALDAREXBindTextAlpha = 1.0f;
				ALDAREXBindTextAlphaIsGrowing = false;
				soundnarasu(4);
				setgrd = 0f;
			}
		}
		
		// use left/right/z to toggle invert keys
		if (cursornum == 7)
		{
			if (godde.keyright == 1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					soundnarasu(4);
					switch (godde.myData._iUser.yokohanten)
					{
					case 1:
						godde.myData._iUser.yokohanten = -1;
						break;
					case -1:
						godde.myData._iUser.yokohanten = 0;
						break;
					case 0:
						godde.myData._iUser.yokohanten = 1;
						break;
					}
				}
			}
			if (godde.keyright == -1f && setgrd > 0.1f)
			{
				soundnarasu(4);
				switch (godde.myData._iUser.yokohanten)
				{
				case 1:
					godde.myData._iUser.yokohanten = 0;
					break;
				case 0:
					godde.myData._iUser.yokohanten = -1;
					break;
				case -1:
					godde.myData._iUser.yokohanten = 1;
					break;
				}
			}
		}

		if (cursornum == 8)
		{
			if (godde.keyright == 1 || godde.keyz == 1)
			{
				if (setgrd > 0.1f)
				{
					soundnarasu(4);
					switch (godde.myData._iUser.tatehanten)
					{
					case 1:
						godde.myData._iUser.tatehanten = -1;
						break;
					case -1:
						godde.myData._iUser.tatehanten = 0;
						break;
					case 0:
						godde.myData._iUser.tatehanten = 1;
						break;
					}
				}
			}
			if (godde.keyright == -1f && setgrd > 0.1f)
			{
				soundnarasu(4);
				switch (godde.myData._iUser.tatehanten)
				{
				case 1:
					godde.myData._iUser.tatehanten = 0;
					break;
				case 0:
					godde.myData._iUser.tatehanten = -1;
					break;
				case -1:
					godde.myData._iUser.tatehanten = 1;
					break;
				}
			}
		}
		
		// Set text on buttons and cast for keyboard buttons
		setgamen_tx[0].text = godde.myData._iUser.keyzstr[0].ToUpper();
		setgamen_tx[1].text = godde.myData._iUser.keyzstr[1].ToUpper();
		setgamen_tx[2].text = godde.myData._iUser.keyzstr[2].ToUpper();
		setgamen_tx[3].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[0]);
		setgamen_tx[4].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[1]);
		setgamen_tx[5].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[2]);
		
		
		if (godde.myData._iUser.yokohanten == 1)	setgamen_tx[6].text	=	"NORMAL";
		if (godde.myData._iUser.yokohanten == -1)	setgamen_tx[6].text	=	"REVERSE";
		if (godde.myData._iUser.yokohanten == 0)	setgamen_tx[6].text	=	"DISABLE";
		
		if (godde.myData._iUser.tatehanten == 1)	setgamen_tx[7].text	=	"NORMAL";
		if (godde.myData._iUser.tatehanten == -1)	setgamen_tx[7].text	=	"REVERSE";
		if (godde.myData._iUser.tatehanten == 0)	setgamen_tx[7].text	=	"DISABLE";
		
		
		setgamen_tx[10].text = godde.myData._iUser.keyzstr[5].ToUpper();
		setgamen_tx[11].text = godde.myData._iUser.keyzstr[6].ToUpper();
		setgamen_tx[12].text = godde.myData._iUser.keyzstr[7].ToUpper();
		setgamen_tx[13].text = godde.myData._iUser.keyzstr[8].ToUpper();
		
		// Set text on buttons and cast for gamepad buttons
		setgamen_tx[14].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[5]);
		setgamen_tx[15].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[6]);
		setgamen_tx[16].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[7]);
		setgamen_tx[17].text = ALDAREXGetGamePadBindText(godde.myData._iUser.keyznum[8]);
		
		if (godde.keyz == 1 && !ALDAREXIsBindingKey)
		{
			if (cursornum == 9)
			{
				// to_gamenn4
				soundnarasu(4);
				// Lands on row 7, the entry that opened this window.
				settingnowstate = 4;
				cursornum = 7;
				setgamen3.SetActive(false);
				setgrd = 0f;
			}
			else if (cursornum == 10)	// ReSet button to start binds
			{
				ALDAREXResetControls();
				soundnarasu(4);
				setgrd = 0f;
			}
		}
		
		if (godde.keyc == 1 || godde.keyx == 1)
		{
			if (!ALDAREXIsBindingKey && setgrd > 0.1f)
			{
				if (cursornum != 9)
				{
					cursornum = 9;
					setgrd = 0f;
					soundnarasu(2);
				}
				else
				{
					// to_gamenn4
					settingnowstate = 4;
					cursornum = 7;
					setgamen3.SetActive(false);
					setgrd = 0f;
					soundnarasu(3);
				}
			}
		}
	}
	
	/// <summary>
	/// Slots 0-4 get keys z, x, c, v, b with pad buttons 0-4; slots 5-8 get the arrow keys up,
	/// down, left, right with pad codes 1000-1003.
	/// </summary>
	private void	ALDAREXResetControls()
	{
		godde.myData._iUser.keyznum[0] = 0;
		godde.myData._iUser.keyznum[1] = 1;
		godde.myData._iUser.keyznum[2] = 2;
		godde.myData._iUser.keyznum[3] = 3;
		godde.myData._iUser.keyznum[4] = 4;
		godde.myData._iUser.keyznum[5] = 1000;
		godde.myData._iUser.keyznum[6] = 1001;
		godde.myData._iUser.keyznum[7] = 1002;
		godde.myData._iUser.keyznum[8] = 1003;
		
		godde.myData._iUser.keyzstr[0]	= "z";
		godde.myData._iUser.keyzstr[1]	= "x";
		godde.myData._iUser.keyzstr[2]	= "c";
		godde.myData._iUser.keyzstr[3]	= "v";
		godde.myData._iUser.keyzstr[4]	= "b";
		godde.myData._iUser.keyzstr[5]	= "up";
		godde.myData._iUser.keyzstr[6]	= "down";
		godde.myData._iUser.keyzstr[7]	= "left";
		godde.myData._iUser.keyzstr[8]	= "right";
	}
	
	/// <summary>
	/// Maps a cursor row to its label. Keyboard: rows 0-3 give 10-13, rows 4-6 give 0-2. Pad: rows
	/// 0-3 give 14-17, rows 4-6 give 3-5. Example: row 5 gives keyboard label 1 and pad label 4.
	/// </summary>
	private Int32	ALDAREXGetBindTextIndex(Int32 bindIndex, Boolean isKeyboard)
	{
		Int32	textIndex = bindIndex;
		if (isKeyboard)
		{
			if (textIndex < 4)	textIndex = textIndex + 10;
			else 				textIndex = textIndex - 4;
		}
		else
		{
			if (textIndex < 4)	textIndex = textIndex + 14;
			else				textIndex = textIndex - 1;
		}
		return textIndex;
	}
	
	/// <summary>
	/// Stores key in slot index; if another slot already holds it, ignoring case, that slot gets
	/// this slot's old key, so no two slots share a key.
	/// </summary>
	private void	ALDAREXSetKeyboardBind(Int32 index, String key)
	{
		// Change keys from one button to another, so they will not contain the same key
		for (Int32 i = 0; i < 9; i++)
		{
			if (i != index && i != 3 && i != 4)		// Skip FBFvolup, and HitHome
			{
				if (godde.myData._iUser.keyzstr[i].Equals(key, StringComparison.InvariantCultureIgnoreCase))
				{
					// Only the first match swaps. Example: slot 0 "z", slot 1 "x"; binding slot 0
					// to "x" leaves slot 1 "z" and slot 0 "x".
					godde.myData._iUser.keyzstr[i] = godde.myData._iUser.keyzstr[index];
					break;
				}
			}
		}
		
		godde.myData._iUser.keyzstr[index] = key;
		
		// Stop animation for both key text fields
		Color	newColor = setgamen_tx[ALDAREXGetBindTextIndex(cursornum, true)].color;
		// The labels are found from cursornum rather than index, so this must run while the cursor
		// still rests on the row being bound.
		newColor.a = 1.0f;
		setgamen_tx[ALDAREXGetBindTextIndex(cursornum, true)].color = newColor;
		
		newColor = setgamen_tx[ALDAREXGetBindTextIndex(cursornum, false)].color;
		newColor.a = 1.0f;
		setgamen_tx[ALDAREXGetBindTextIndex(cursornum, false)].color = newColor;
		
		soundnarasu(4);
		// Clearing the flag and setgrd ends bind mode and keeps this same press from moving the
		// cursor or cancelling later in the frame.
		ALDAREXIsBindingKey = false;
		setgrd = 0f;
	}
	
	/// <summary>
	/// Same swap as ALDAREXSetKeyboardBind, on the pad codes: a slot holding button takes this
	/// slot's old code.
	/// </summary>
	private void	ALDAREXSetGamePadBind(Int32 index, Int32 button)
	{
		// Change buttons to another, so they will not contain the same key
		for (Int32 i = 0; i < 9; i++)
		{
			if (i != index && i != 3 && i != 4)		// Skip FBFvolup, and HitHome
			{
				if (godde.myData._iUser.keyznum[i] == button)
				{
					godde.myData._iUser.keyznum[i] = godde.myData._iUser.keyznum[index];
					break;
				}
			}
		}
		
		godde.myData._iUser.keyznum[index] = button;
		
		// Stop animation for both key text fields
		Color	newColor = setgamen_tx[ALDAREXGetBindTextIndex(cursornum, true)].color;
		newColor.a = 1.0f;
		setgamen_tx[ALDAREXGetBindTextIndex(cursornum, true)].color = newColor;
		
		newColor = setgamen_tx[ALDAREXGetBindTextIndex(cursornum, false)].color;
		newColor.a = 1.0f;
		setgamen_tx[ALDAREXGetBindTextIndex(cursornum, false)].color = newColor;
		
		soundnarasu(4);
		ALDAREXIsBindingKey = false;
		setgrd = 0f;
	}
	
	/// <summary>
	/// Codes below 1000 are plain button numbers, 1000-1003 read UP, DOWN, LEFT, RIGHT, and any
	/// larger code gives an empty label.
	/// </summary>
	private String	ALDAREXGetGamePadBindText(Int32	button)
	{
		if (button < 1000)			return "Button " + button;
		else if (button == 1000)	return "UP";
		else if (button == 1001)	return "DOWN";
		else if (button == 1002)	return "LEFT";
		else if (button == 1003)	return "RIGHT";
		else						return "";
	}
	
	
	
	/// <summary>
	/// Dispatches to the open window, handles the closing states, then advances setgrd.
	/// </summary>
	void	settings()	// 設定画面出す
	{
		// Separate ifs, not else-if: a window that switches to a higher-numbered state is run
		// again in this same frame under the new state, which is why every hand-off resets setgrd.
		if (settingnowstate == 1)	window_1_pausemenu();
		if (settingnowstate == 2)	window_2_sevol();
		if (settingnowstate == 3)	window_3_keyconfig();
		if (settingnowstate == 4)	window_4_titlemenu();
		if (settingnowstate == 5)	window_5_title_keyconfig();
		
		// Nothing here leaves states 10, 50 or 114514, so while one is set each run() repeats the
		// hide, time restore and save.
		if (settingnowstate == 10)	// ゲーム画面に戻る
		{
			setgamen.SetActive(false);
			Time.timeScale = 1f;
			godde.lets_data_save(false);
		}
		if (settingnowstate == 50)	// タイトルに戻る（闇雲に戻ると強制終了しちゃうので…）
		{
			setgamen.SetActive(false);
			
			Time.timeScale = 1f;
			godde.lets_data_save(false);
		}
		if (settingnowstate == 114514)	// タイトルに戻る（闇雲に戻ると強制終了しちゃうので…）
		{
			setgamen.SetActive(false);
			Time.timeScale = 1f;
			godde.lets_data_save(false);
		}
		// Added after the handler ran, so a reset made this frame shows one frame's time on the
		// next frame.
		setgrd += Time.unscaledDeltaTime;
	}
	
	void	soundnarasu(int num)	// 音鳴らす
	{
		aud[num].Play();
	}
	
	/// <summary>
	/// Returns -1 when nothing is pressed. Later checks overwrite earlier ones, so the
	/// highest-numbered pressed button wins, and a movement direction, checked last, overrides any
	/// button.
	/// </summary>
	private Int32	checkanyjoybutton()
	{
		Int32 button = -1;
		if (Input.GetButtonDown("Fire0"))		button = 0;
		if (Input.GetButtonDown("Fire1"))		button = 1;
		if (Input.GetButtonDown("Fire2"))		button = 2;
		if (Input.GetButtonDown("Fire3"))		button = 3;
		if (Input.GetButtonDown("Fire4"))		button = 4;
		if (Input.GetButtonDown("Fire5"))		button = 5;
		if (Input.GetButtonDown("Fire6"))		button = 6;
		if (Input.GetButtonDown("Fire7"))		button = 7;
		if (Input.GetButtonDown("Fire8"))		button = 8;
		if (Input.GetButtonDown("Fire9"))		button = 9;
		if (Input.GetButtonDown("Fire10"))		button = 10;
		
		// Codes 1000-1003 are the same direction codes that ALDAREXResetControls stores and
		// ALDAREXGetGamePadBindText labels.
		if (godde.ALDAREXCheckMovementKey(1000))
		{
			button = 1000;
		}
		else if (godde.ALDAREXCheckMovementKey(1001))
		{
			button = 1001;
		}
		else if (godde.ALDAREXCheckMovementKey(1002))
		{
			button = 1002;
		}
		else if (godde.ALDAREXCheckMovementKey(1003))
		{
			button = 1003;
		}
		
		return button;
	}
	
	/// <summary>
	/// Returns the pressed key in the lower-case form kept in keyzstr, or an empty string when none
	/// is pressed; when several are pressed, the key tested last wins.
	/// </summary>
	private String	checkanykey()
	{
		String	keyfromkeyboard = string.Empty;
		if (Input.GetKeyDown(KeyCode.A))		keyfromkeyboard = "a";
		if (Input.GetKeyDown(KeyCode.B))		keyfromkeyboard = "b";
		if (Input.GetKeyDown(KeyCode.C))		keyfromkeyboard = "c";
		if (Input.GetKeyDown(KeyCode.D))		keyfromkeyboard = "d";
		if (Input.GetKeyDown(KeyCode.E))		keyfromkeyboard = "e";
		if (Input.GetKeyDown(KeyCode.F))		keyfromkeyboard = "f";
		if (Input.GetKeyDown(KeyCode.G))		keyfromkeyboard = "g";
		if (Input.GetKeyDown(KeyCode.H))		keyfromkeyboard = "h";
		if (Input.GetKeyDown(KeyCode.I))		keyfromkeyboard = "i";
		if (Input.GetKeyDown(KeyCode.J))		keyfromkeyboard = "j";
		if (Input.GetKeyDown(KeyCode.K))		keyfromkeyboard = "k";
		if (Input.GetKeyDown(KeyCode.L))		keyfromkeyboard = "l";
		if (Input.GetKeyDown(KeyCode.M))		keyfromkeyboard = "m";
		if (Input.GetKeyDown(KeyCode.N))		keyfromkeyboard = "n";
		if (Input.GetKeyDown(KeyCode.O))		keyfromkeyboard = "o";
		if (Input.GetKeyDown(KeyCode.P))		keyfromkeyboard = "p";
		if (Input.GetKeyDown(KeyCode.Q))		keyfromkeyboard = "q";
		if (Input.GetKeyDown(KeyCode.R))		keyfromkeyboard = "r";
		if (Input.GetKeyDown(KeyCode.S))		keyfromkeyboard = "s";
		if (Input.GetKeyDown(KeyCode.T))		keyfromkeyboard = "t";
		if (Input.GetKeyDown(KeyCode.U))		keyfromkeyboard = "u";
		if (Input.GetKeyDown(KeyCode.V))		keyfromkeyboard = "v";
		if (Input.GetKeyDown(KeyCode.W))		keyfromkeyboard = "w";
		if (Input.GetKeyDown(KeyCode.X))		keyfromkeyboard = "x";
		if (Input.GetKeyDown(KeyCode.Y))		keyfromkeyboard = "y";
		if (Input.GetKeyDown(KeyCode.Z))		keyfromkeyboard = "z";
		if (Input.GetKeyDown(KeyCode.Semicolon))		keyfromkeyboard = ";";
		if (Input.GetKeyDown(KeyCode.Colon))		keyfromkeyboard = ":";
		if (Input.GetKeyDown(KeyCode.Comma))		keyfromkeyboard = ",";
		if (Input.GetKeyDown(KeyCode.Period))		keyfromkeyboard = ".";
		if (Input.GetKeyDown(KeyCode.Space))		keyfromkeyboard = "space";
		if (Input.GetKeyDown(KeyCode.Alpha0))		keyfromkeyboard = "0";
		if (Input.GetKeyDown(KeyCode.Alpha1))		keyfromkeyboard = "1";
		if (Input.GetKeyDown(KeyCode.Alpha2))		keyfromkeyboard = "2";
		if (Input.GetKeyDown(KeyCode.Alpha3))		keyfromkeyboard = "3";
		if (Input.GetKeyDown(KeyCode.Alpha4))		keyfromkeyboard = "4";
		if (Input.GetKeyDown(KeyCode.Alpha5))		keyfromkeyboard = "5";
		if (Input.GetKeyDown(KeyCode.Alpha6))		keyfromkeyboard = "6";
		if (Input.GetKeyDown(KeyCode.Alpha7))		keyfromkeyboard = "7";
		if (Input.GetKeyDown(KeyCode.Alpha8))		keyfromkeyboard = "8";
		if (Input.GetKeyDown(KeyCode.Alpha9))		keyfromkeyboard = "9";
		if (Input.GetKeyDown(KeyCode.Keypad0))		keyfromkeyboard = "[0]";
		if (Input.GetKeyDown(KeyCode.Keypad1))		keyfromkeyboard = "[1]";
		if (Input.GetKeyDown(KeyCode.Keypad2))		keyfromkeyboard = "[2]";
		if (Input.GetKeyDown(KeyCode.Keypad3))		keyfromkeyboard = "[3]";
		if (Input.GetKeyDown(KeyCode.Keypad4))		keyfromkeyboard = "[4]";
		if (Input.GetKeyDown(KeyCode.Keypad5))		keyfromkeyboard = "[5]";
		if (Input.GetKeyDown(KeyCode.Keypad6))		keyfromkeyboard = "[6]";
		if (Input.GetKeyDown(KeyCode.Keypad7))		keyfromkeyboard = "[7]";
		if (Input.GetKeyDown(KeyCode.Keypad8))		keyfromkeyboard = "[8]";
		if (Input.GetKeyDown(KeyCode.Keypad9))		keyfromkeyboard = "[9]";
		if (Input.GetKeyDown(KeyCode.KeypadPeriod))		keyfromkeyboard = "[.]";
		if (Input.GetKeyDown(KeyCode.KeypadPlus))		keyfromkeyboard = "[+]";
		if (Input.GetKeyDown(KeyCode.KeypadMinus))		keyfromkeyboard = "[-]";
		if (Input.GetKeyDown(KeyCode.KeypadMultiply))		keyfromkeyboard = "[*]";
		if (Input.GetKeyDown(KeyCode.KeypadDivide))		keyfromkeyboard = "[/]";
		if (Input.GetKeyDown(KeyCode.LeftAlt))		keyfromkeyboard = "left alt";
		if (Input.GetKeyDown(KeyCode.RightAlt))		keyfromkeyboard = "right alt";
		if (Input.GetKeyDown(KeyCode.LeftControl))		keyfromkeyboard = "left ctrl";
		if (Input.GetKeyDown(KeyCode.RightControl))		keyfromkeyboard = "right ctrl";
		if (Input.GetKeyDown(KeyCode.LeftShift))		keyfromkeyboard = "left shift";
		if (Input.GetKeyDown(KeyCode.RightShift))		keyfromkeyboard = "right shift";
		if (Input.GetKeyDown(KeyCode.UpArrow))		keyfromkeyboard = "up";
		if (Input.GetKeyDown(KeyCode.DownArrow))	keyfromkeyboard = "down";
		if (Input.GetKeyDown(KeyCode.LeftArrow))	keyfromkeyboard = "left";
		if (Input.GetKeyDown(KeyCode.RightArrow))	keyfromkeyboard = "right";
		
		return keyfromkeyboard;
	}
}
