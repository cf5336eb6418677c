/*
 * Drives the player character of a scrolling shooter as a state machine keyed on the inherited sct
 * value. Each frame, Update picks the active hero body, fires and bombs through heroes_shooting,
 * and moves between these states: play (0), respawn (10), bombs (20–25), stage clear and results
 * (1000–1004), death (5000), continue countdown (8000–8020), game over (9000) and exit (15000).
 * Run-wide data such as score, lives, credits, stage, hero and difficulty live on the shared
 * ud_god object found in Start. This class reads and rewrites that object, and endlevel turns a
 * finished state into a leaderboard upload, save-data updates and the next scene. Pickups feed
 * addneko, which counts atoneko down until a bomb is ready, and hudhyouji and gaugehyouji redraw
 * the counters and charge gauge from that state. Numbered sounds are queued during the frame and
 * played at its end by playsnd_late, so calls to playsnd_num must come before it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 

public class cat_hero : cat_basic
{
    /// <summary>
    /// Located in Start by the object name "god". It holds the run-wide score, lives, credits,
    /// stage, hero type, difficulty and save data that nearly every method here reads or changes.
    /// </summary>
    public ud_god godde;
    /// <summary>
    /// Found in Start by the name "pausemenu". Update calls its run method each frame during play
    /// and reacts to its settingnowstate values.
    /// </summary>
    public ud_pausemenu paus;
    /// <summary>
    /// Main-shot prefabs for hero types A to F (jikitype 0 to 5), one per power level.
    /// heroes_shooting picks one, and every level from 4 up shares the _4 prefab. The _5 prefabs of
    /// A, B and C serve as the extra side shot at the top power levels.
    /// </summary>
    public GameObject bulletA_0;
    public GameObject bulletA_1;
    public GameObject bulletA_2;
    public GameObject bulletA_3;
    public GameObject bulletA_4;
    public GameObject bulletA_5;
    public GameObject bulletB_0;
    public GameObject bulletB_1;
    public GameObject bulletB_2;
    public GameObject bulletB_3;
    public GameObject bulletB_4;
    public GameObject bulletB_5;
    public GameObject bulletC_0;
    public GameObject bulletC_1;
    public GameObject bulletC_2;
    public GameObject bulletC_3;
    public GameObject bulletC_4;
    public GameObject bulletC_5;
    public GameObject bulletD_0;
    public GameObject bulletD_1;
    public GameObject bulletD_2;
    public GameObject bulletD_3;
    public GameObject bulletD_4;
    public GameObject bulletE_0;
    public GameObject bulletE_1;
    public GameObject bulletE_2;
    public GameObject bulletE_3;
    public GameObject bulletE_4;
    public GameObject bulletF_0;
    public GameObject bulletF_1;
    public GameObject bulletF_2;
    public GameObject bulletF_3;
    public GameObject bulletF_4;
    /// <summary>
    /// Secondary-shot prefabs, three tiers per hero type. heroes_shooting maps power levels 0–1, 2,
    /// and 3 and up onto them, with small differences per type.
    /// </summary>
    public GameObject bulletA_j_0;
    public GameObject bulletA_j_1;
    public GameObject bulletA_j_2;
    public GameObject bulletB_j_0;
    public GameObject bulletB_j_1;
    public GameObject bulletB_j_2;
    public GameObject bulletC_j_0;
    public GameObject bulletC_j_1;
    public GameObject bulletC_j_2;
    public GameObject bulletD_j_0;
    public GameObject bulletD_j_1;
    public GameObject bulletD_j_2;
    public GameObject bulletE_j_0;
    public GameObject bulletE_j_1;
    public GameObject bulletE_j_2;
    public GameObject bulletF_j_0;
    public GameObject bulletF_j_1;
    public GameObject bulletF_j_2;
    /// <summary>
    /// Bomb effect prefabs. B, C, C_lit and E spawn when a bomb fires, while A and D are emitted
    /// repeatedly during bomb states 21 and 23.
    /// </summary>
    public GameObject bomber_A;
    public GameObject bomber_B;
    public GameObject bomber_C;
    public GameObject bomber_C_lit;
    public GameObject bomber_D;
    public GameObject bomber_E;
    public GameObject bomber_F;
    /// <summary>
    /// Spawned at the player's position on death in state 5000: the explosion with a lifetime
    /// argument of 3 and the item drop with -1.
    /// </summary>
    public GameObject deathbaku;
    public GameObject deathbaku_item;
    /// <summary>
    /// Shown or hidden every frame from jiki_hyouji, which is how the respawn and bomb blinking
    /// becomes visible.
    /// </summary>
    public GameObject graph;
    public numberss num_score;
    public numberss num_neko;
    public numberss num_credit;
    public Animator creditnum;
    /// <summary>
    /// gaugehyouji indexes this array from 0 to 35, so it needs at least 36 renderers.
    /// </summary>
    public SpriteRenderer[] gaugespr;
    public Color gaugemincolor;
    /// <summary>
    /// Indexed by jikitype when the gauge is full, so it needs one color per hero type.
    /// </summary>
    public Color[] gaugemaxcolor;
    public int stage6_kakusiboss = 0;
    /// <summary>
    /// Shake time left. Update counts it down and jitters pos_tr[72] until it reaches zero.
    /// </summary>
    public float camerashake;
    /// <summary>
    /// Grows by Time.deltaTime only while heroes_shooting runs, so it measures firing time with the
    /// pause menu closed. It blocks shots until it reaches 0.1 and gates the startup achievement
    /// check at 2.
    /// </summary>
    float saishonoma;

    // ALDAREX Achievements *******************
    private bool ALDAREXStartupAchievementsChecked = false;
    /// <summary>
    /// Reset to zero whenever a bomb fires and after the gold achievement unlocks.
    /// ALDAREX_CheckBombGoldAchievement compares it with 150.
    /// </summary>
    public int ALDAREXBombGoldCount = 0;
    /// <summary>
    /// Counts bombs fired by this hero instance. Ten or more unlocks ACH_BOMBS, and zero at stage
    /// clear unlocks ACH_NOBOMBS.
    /// </summary>
    public int ALDAREXBombCount = 0;
    /// <summary>
    /// Cleared on every death, with a log line if it was set.
    /// </summary>
    public bool ALDAREXIsNoDamageBoss = false;
    // *************************************
    private float kakudaisize = 1f;
    /// <summary>
    /// Clear request from getcleared. A value of 1 sends Update to state 1000; 2 sends it to state
    /// 2000, after which the value is rewritten to 1.
    /// </summary>
    private int kuriasita;
    /// <summary>
    /// Visibility flag copied to graph every frame. The invulnerable states toggle it so the hero
    /// blinks.
    /// </summary>
    private bool jiki_hyouji = true;
    /// <summary>
    /// Timer built from Time.unscaledDeltaTime, so the continue countdown runs at real speed while
    /// timeScale is 0.2.
    /// </summary>
    private float notimedelta;
    /// <summary>
    /// Shot cooldown. A volley fires once it drops below zero, and it is then reset to the interval
    /// of the current hero type.
    /// </summary>
    private float gungrd;
    private float homegrd;
    /// <summary>
    /// Cooldown between repeated emissions during bomb states 21, 22 and 23.
    /// </summary>
    private float firegrd;
    private Vector3 nyuryoku;
    /// <summary>
    /// Pickups needed to charge a bomb. Start overwrites it with 1600, or 1200 on nannidotype 2,
    /// when the hero begins in state 0.
    /// </summary>
    public int bomb_required_neko = 150;
    /// <summary>
    /// Name of the additively loaded stage scene. Start builds it as "stage" plus the stage number,
    /// and endlevel unloads it.
    /// </summary>
    private string stagename = "stage";
    private Vector3 sword_muki = new Vector3(1, 0, 0);
    private Vector3 sippo_muki = Vector3.zero;
    private int keyz;
    private int keyx;
    private int keyc;
    private int keyex;
    public ud_sound bgm_snd;
    /// <summary>
    /// Played when state 9000 begins.
    /// </summary>
    public AudioSource bgm_gameover;
    public GameObject resulter;
    public numberss num_neko_result;
    public GameObject wipeout;
    public cat_itemmanager itmmgr;
    int gunjunban;
    /// <summary>
    /// Volley counter cycling from 0 to 9. gunhalf_ok is true for 0, 1 and 2, so shots gated by it
    /// fire on 3 of every 10 volleys.
    /// </summary>
    int gunhalf;
    bool gunhalf_ok;
    /// <summary>
    /// rotmoku is the target angle for the type 5 muzzle. ticket_dasita makes uraroute_enter spawn
    /// its object only once.
    /// </summary>
    float rotmoku; bool ticket_dasita;
    /// <summary>
    /// Set to 1 every frame of states 1000–2999 and decayed toward zero in Update.
    /// </summary>
    public float tamakesi;
    /// <summary>
    /// Pickups still needed for the next bomb. addneko lowers it, a fired bomb restores it to
    /// bomb_required_neko, and hudhyouji turns it into the gauge percentage.
    /// </summary>
    private int atoneko = 150;
    float sippo;

    /// <summary>
    /// Redraws the 36-segment bomb gauge, with ranage = (int)(0.36 × nekopercent), so 50% lights 18
    /// segments. Every segment is first reset to the empty color and a pulsing scale of 0.6 to 0.8,
    /// then the first ranage are enabled. At 100% or more, ranage is at least 36, so all segments
    /// take the hero's color from gaugemaxcolor and a larger pulse of 1.0 to 1.4.
    /// </summary>
    private void gaugehyouji()
    {
        int ranage = (int)(0.36f*nekopercent);
        for (int i = 0; i < 36; i++)
        {
            float sc = 0.7f+Mathf.Sin(Time.time*15) * 0.1f;
            gaugespr[i].color = gaugemincolor;
            gaugespr[i].enabled = false;

            gaugespr[i].transform.localScale = new Vector3(sc, sc, 1);

            if (i < ranage)
            {
                gaugespr[i].enabled = true;
            }

            if (ranage >= 36)
            {
                sc = 1.2f+Mathf.Sin(Time.time * 15)*0.2f;
                gaugespr[i].color = gaugemaxcolor[godde.jikitype];
                gaugespr[i].transform.localScale = new Vector3(sc, sc, 1);
            }
        }
    }

    /// <summary>
    /// Called when the stage is cleared. Update acts on the stored value, where 2 takes the state
    /// 2000 path instead of 1000.
    /// </summary>
    public void getcleared(int kurianum = 1)
    {
        kuriasita = kurianum;
    }

    /// <summary>
    /// Tick timer for the results tally in state 1001. One batch is tallied each time it falls
    /// below zero, and it is then reset to 0.02.
    /// </summary>
    float result_nekonum_gen;

    /// <summary>
    /// Stage title sprite chosen in Start. subtitles_spr is indexed by stage number, and entries 11
    /// to 14 are used for the ura variants of stages 1 to 4.
    /// </summary>
    public SpriteRenderer subtitle_rdr;
    public Sprite[] subtitles_spr;
    /// <summary>
    /// Score, lives and extend threshold recorded in Start, which playstat_reset(1) restores to
    /// retry the stage.
    /// </summary>
    private long first_score;
    private int first_zanki;
    private long first_extendmade;
 
    /// <summary>
    /// Runs the continue prompt each frame. A death with credits left enters state 8009. States
    /// 8009 down to 8001 each show digit sprite spr[i] and step down one state after one real
    /// second, or sooner when keyz is pressed, while the game runs at 0.2 speed. Pressing keyc
    /// jumps to 8020 to continue; reaching 8000 means the countdown ran out and leads to state
    /// 9000.
    /// </summary>
    private void continuehyouji()
    {
        // Slow motion covers the whole countdown. notimedelta uses unscaled time so the one-second
        // steps are not stretched by the 0.2 time scale.
        if (sct>8000&&sct<8010)
        {
            setslowmo(0.2f);
            notimedelta += Time.unscaledDeltaTime; 
        }
        
        for (int i = 9; i > 0; i--)
        {
            if (sct == 8000 + i)
            {
                int nsct = 8000 + i - 1;
                if (do_once(0))
                {
                    wakegamtr(19);

                    sprren[0].sprite = spr[i];
                    playsnd("snd_countdown", Vector2.zero);
                }
                // The 0.05 minimum since the last step keeps a single press from skipping several
                // digits at once.
                if (godde.keyz==1 && notimedelta > 0.05f)
                {
                    notimedelta = 0;
                    movesct(nsct);
                }
                if (notimedelta > 1)
                {
                    notimedelta = 0;
                    movesct(nsct);
                }
                if (godde.keyc == 1 && notimedelta > 0.05f)
                {
                    movesct(8020);
                }
            }
        }

        // Continue accepted: full time speed, lives back to 2, one credit spent, the extend
        // threshold reset and the run marked as continued.
        if (sct == 8020)
        {
            if (do_once(0))
            {
                playsnd_num(13, Vector2.zero);

                creditnum.Play("biku", 0, 0);
                notimedelta = 0;
                setslowmo(1);
                godde.be_continued = true;
                godde.zanki = 2;
                // The score is cut to its last digit and raised by one, capped at 9, so it ends up
                // counting continues. For example, 1,234,002 becomes 3, and 9 stays 9.
                godde.now_score %= 10;
                godde.now_score ++;
                if (godde.now_score > 9)
                {
                    godde.now_score = 9;
                }
                godde.extendmade = godde.nextextend_first;
                godde.nowcredit--;
            }
            // Once grd passes 0.5, the countdown object is hidden and the hero goes to respawn
            // state 10.
            if (grd > 0.5f)
            {
                slpgamtr(19);
                movesct(10, 0.5f);
            }
        }
        // The countdown expired without a continue.
        if (sct == 8000)
        {
            setslowmo(1);
            slpgamtr(19);
            movesct(9000);
        }
    }

    /// <summary>
    /// Sets the global Time.timeScale, which slows or speeds everything scaled by time, not just
    /// this hero. A value of 1 restores normal speed.
    /// </summary>
    public void setslowmo(float bai = 1)
    {
        Time.timeScale = bai;
    }

    /// <summary>
    /// Finishes a stage and picks the next scene by typee: -1 reloads the play scene, 0 advances a
    /// stage or goes to the ending after the seventh, 1 opens the ranking, 10 the title, and 50 the
    /// title with gametype cleared. Before switching it uploads the stage score. For typee below 10
    /// in a run with no continue, it also raises the saved best stage and medal values, then saves.
    /// SceneManager.LoadScene only takes effect after the current frame, so the bookkeeping after
    /// each load call still runs.
    /// </summary>
    private void endlevel(int typee = 0)
    {
        SceneManager.UnloadScene(stagename);

        if (typee == -1)
        {
            SceneManager.LoadScene("01_play_all");
        }

        // Upload score to Steam leaderboards
        if (godde.steamLeaderboards != null)
        {
            // Leaderboard offset by difficulty: nannidotype 1 uses 0, 0 uses 1, and 2 uses 2.
            int difficultyOffset = 0;
            if (godde.nannidotype == 0) { difficultyOffset = 1; }
            else if (godde.nannidotype == 2) { difficultyOffset = 2; }

            // Only the points earned since the last stage end count, in thousands. A stage worth
            // 2,500,000 points uploads 2500, and the result is truncated to an int.
            int score = (int)((godde.now_score - godde.FBFlastStageScore) / 1000);

            if (score > 0)
            {
                // Three boards per stage after a base of 3, chosen before nowstage is advanced.
                // Stage 2 on nannidotype 0 gives 3 + 6 + 1 = 10.
                int leaderboardID = (3 + (godde.nowstage * 3) + difficultyOffset);
                godde.steamLeaderboards.UploadScore((SteamLeaderboards.LeaderboardID)leaderboardID, score, null, null);
            }
        }

        // Saved after the upload so the next stage's upload counts from here.
        godde.FBFlastStageScore = godde.now_score;

        if (typee == 0)
        {
            godde.nowstage++;
            // Stages 0 to 6 are played; reaching 7 means the last stage was cleared.
            if (godde.nowstage < 7)
            {
                SceneManager.LoadScene("01_play_all");
            }
            if (godde.nowstage == 7)
            {
                // Each hero group writes its own clearflag value, and jikitype 5 leaves it
                // unchanged.
                if (godde.jikitype < 3)
                {
                    godde.myData._iUser.clearflag = 2828;
                }

                if (godde.jikitype == 3)
                {
                    godde.myData._iUser.clearflag = 666;
                }

                if (godde.jikitype == 4)
                {
                    godde.myData._iUser.clearflag = 106550;
                }
                SceneManager.LoadScene("02_ending");
            }
        }

        if (typee == 1)
        {
            SceneManager.LoadScene("03_ranking");
        }
        if (typee == 10)
        {
            SceneManager.LoadScene("00_title");
        }
        if (typee == 50)
        {
            godde.gametype = 0;
            SceneManager.LoadScene("00_title");
        }

        // Records only for runs that never used a continue. typee -1, 0 and 1 qualify; the title
        // exits do not.
        if (godde.be_continued == false && typee<10)
        {
            godde.record_score = godde.now_score;
            godde.record_stage = godde.nowstage;

            // Each saved best below only ever rises to record_stage and never falls.
            if (godde.record_stage > godde.myData._iUser.stageavailable)
            {
                godde.myData._iUser.stageavailable = godde.record_stage;
            }

            if (godde.nannidotype == 0)
            {
                if (godde.record_stage > godde.myData._iUser.kunshou_hard)
                {
                    godde.myData._iUser.kunshou_hard = godde.record_stage;
                }
            }

            if (godde.nannidotype == 1)
            {
                if (godde.record_stage > godde.myData._iUser.kunshou_easy)
                {
                    godde.myData._iUser.kunshou_easy = godde.record_stage;
                }
            }

            if (godde.nannidotype == 2)
            {
                if (godde.record_stage > godde.myData._iUser.kunshou_death)
                {
                    godde.myData._iUser.kunshou_death = godde.record_stage;
                }
            }

            // True only after clearing the last stage. The clear sound is marked DontDestroyOnLoad
            // so it survives the scene change, and it is destroyed 10 seconds later.
            if (godde.nowstage == 7)
            {
                playsnd_num(44, Vector2.zero);
                DontDestroyOnLoad(audios[44].gameObject);
                Destroy(audios[44].gameObject, 10);
                // A run that took damage may hold medal 7 at most, though an existing 8 is kept.
                // An undamaged clear always writes 8.
                if (godde.be_damaged)
                {
                    if (godde.nannidotype == 0 && godde.myData._iUser.kunshou_hard < 8)
                    {
                        godde.myData._iUser.kunshou_hard = 7;
                    }
                    if (godde.nannidotype == 1 && godde.myData._iUser.kunshou_easy < 8)
                    {
                        godde.myData._iUser.kunshou_easy = 7;
                    }
                    if (godde.nannidotype == 2 && godde.myData._iUser.kunshou_death < 8)
                    {
                        godde.myData._iUser.kunshou_death = 7;
                    }
                }
                if (godde.be_damaged == false)
                {
                    if (godde.nannidotype == 0)
                    {
                        godde.myData._iUser.kunshou_hard = 8;
                    }
                    if (godde.nannidotype == 1)
                    {
                        godde.myData._iUser.kunshou_easy = 8;
                    }
                    if (godde.nannidotype == 2)
                    {
                        godde.myData._iUser.kunshou_death = 8;
                    }
                }
            }
        }
        // Saves on every call, including debug uses.
        godde.lets_data_save(false);
    }

    /// <summary>
    /// Caches the item manager, ud_god and pause menu by object name. When the hero starts in state
    /// 0 it also sets the bomb requirement, loads the stage scene additively unless it is already
    /// loaded, and picks the stage title. It records the stage-start snapshot and, for gametype 1
    /// and 5, sets the power level by stage: 1→2, 2→3, 3→4, 4 and up→5, with stage 0 unchanged.
    /// </summary>
    void Start()
    {
        itmmgr = GameObject.Find("itemmanager").GetComponent<cat_itemmanager>();

        godde = GameObject.Find("god").GetComponent<ud_god>();
        if (sct == 0)
        {
            if(godde.nowstage == 0)
            {
                // A new run from stage 0 starts without power-ups.
                godde.powerup_level = 0;
            }
            bomb_required_neko = 1600;

            if (godde.nannidotype == 2)
            {
                // On nannidotype 2, 1600 × 0.75 = 1200 pickups per bomb.
                bomb_required_neko = (int)(bomb_required_neko * 0.75f);
            }
            atoneko = bomb_required_neko;

            if (godde.nowstage >= 0)
            {
                stagename = "stage"+godde.nowstage;
                // Keeps the stage scene from loading a second time when the play scene is reloaded
                // with it still present.
                if(SceneManager.GetSceneByName(stagename).isLoaded==false)
                {
                    SceneManager.LoadScene(stagename, LoadSceneMode.Additive);
                }

                Sprite clip = subtitles_spr[godde.nowstage];
                if (godde.nowstage == 1)
                {
                    if (godde.ura_stage1)
                    {
                        clip = subtitles_spr[11];
                    }
                }

                if (godde.nowstage == 2)
                {
                    if (godde.ura_stage2)
                    {
                        clip = subtitles_spr[12];
                    }
                }

                if (godde.nowstage == 3)
                {
                    if (godde.ura_stage3)
                    {
                        clip = subtitles_spr[13];
                    }
                }

                if (godde.nowstage == 4)
                {
                    if (godde.ura_stage4)
                    {
                        clip = subtitles_spr[14];
                    }
                }

                subtitle_rdr.sprite = clip;
            }
            first_score = godde.now_score;
            first_extendmade = godde.extendmade;
            first_zanki = godde.zanki;
            if (godde.gametype == 1)
            {
                if (godde.nowstage == 1)
                {
                    godde.powerup_level = 2;
                }
                if (godde.nowstage == 2)
                {
                    godde.powerup_level = 3;
                }
                if (godde.nowstage == 3)
                {
                    godde.powerup_level = 4;
                }
                if (godde.nowstage >= 4)
                {
                    godde.powerup_level = 5;
                }
            }

            if (godde.gametype == 5) {
                if (godde.nowstage == 1) {
                    godde.powerup_level = 2;
                }
                if (godde.nowstage == 2) {
                    godde.powerup_level = 3;
                }
                if (godde.nowstage == 3) {
                    godde.powerup_level = 4;
                }
                if (godde.nowstage >= 4) {
                    godde.powerup_level = 5;
                }
            }
        }

        if (godde.seihin_ba_n == false)
        {
            slpgamtr(10);
        }

        paus = GameObject.Find("pausemenu").GetComponent<ud_pausemenu>();
    }

    /// <summary>
    /// Fills the bomb gauge at once for jikitype 0–4. An atoneko of -1 reads as just over 100% in
    /// hudhyouji and is clamped to 0 on the next addneko.
    /// </summary>
    public void nekomax()
    {
        if (godde.jikitype < 5)
        {
            atoneko = -1;
            playsnd("snd_charge", transform.position);
            bombok = true;
        }
    }

    /// <summary>
    /// Wakes only the gam_tr slot matching jikitype among 0–5, sleeps the others, and sets move
    /// speed. Update calls it every frame, so a jikitype change, such as the debug keys make, takes
    /// effect on the next frame.
    /// </summary>
    private void selecthero()
    {
        if (godde.jikitype == 0)
        {
            spd = 7;
            wakegamtr(0);
            slpgamtr(1);
            slpgamtr(2);
            slpgamtr(3);
            slpgamtr(4);
            slpgamtr(5);
        }

        if (godde.jikitype == 1)
        {
            slpgamtr(0);
            wakegamtr(1);
            slpgamtr(2);
            slpgamtr(3);
            slpgamtr(4);
            slpgamtr(5);

            spd = 8;
        }

        if (godde.jikitype == 2)
        {
            slpgamtr(0);
            slpgamtr(1);
            wakegamtr(2);
            slpgamtr(3);
            slpgamtr(4);
            slpgamtr(5);

            spd = 5.5f;
        }

        if (godde.jikitype == 3)
        {
            slpgamtr(0);
            slpgamtr(1);
            slpgamtr(2);
            wakegamtr(3);
            slpgamtr(4);
            slpgamtr(5);

            spd = 7;
        }

        if (godde.jikitype == 4)
        {
            slpgamtr(0);
            slpgamtr(1);
            slpgamtr(2);
            slpgamtr(3);
            wakegamtr(4);
            slpgamtr(5);

            spd = 7.5f;
        }
        if (godde.jikitype == 5)
        {
            slpgamtr(0);
            slpgamtr(1);
            slpgamtr(2);
            slpgamtr(3);
            slpgamtr(4);
            wakegamtr(5);

            spd = 5.5f;
        }
    }

    /// <summary>
    /// Fires the hero's shots and handles the bomb button. Mode 0 is normal play, where the
    /// cooldown only runs while keyz is held; mode 1, used in state -555, fires continuously with
    /// power forced to 2. The hero type picks the prefabs, the pos_tr emission points and the
    /// interval. The power level picks how many points fire and which ones fire only on gunhalf_ok
    /// volleys.
    /// </summary>
    private void heroes_shooting(int mode = 0)
    {
        saishonoma += Time.deltaTime;
        // No shots until 0.1 of firing time has passed.
        if (saishonoma < 0.1f){ return; }
        
        int powlevel = godde.powerup_level;
        int type = godde.jikitype;

        if (mode == 0 && godde.keyz > 0)
        {
            gungrd -= Time.deltaTime;
            homegrd -= Time.deltaTime;
        }

        if (mode == 1)
        {
            gungrd -= Time.deltaTime;
            homegrd -= Time.deltaTime;

            powlevel = 2;
        }

        GameObject bullet = bulletA_0;
        GameObject bulletj = bulletA_j_0;
        GameObject bulletj2 = bulletA_j_0;

        gunhalf_ok = false;
        // Advanced once per volley, before the type branches read gunhalf_ok. For example, a
        // counter of 9 wraps to 0 and allows gated shots, while 3 does not.
        if (gungrd < 0)
        {
            gunhalf++;
            if (gunhalf > 9) { gunhalf = 0; }
            if (gunhalf < 3) { gunhalf_ok = true; }

        }

        if (type == 0)
        {
            if (powlevel == 0)
            {
                bullet = bulletA_0;
                bulletj = bulletA_j_0;
            }
            if (powlevel == 1)
            {
                bullet = bulletA_1;
                bulletj = bulletA_j_1;
            }
            if (powlevel == 2)
            {
                bullet = bulletA_2;
                bulletj = bulletA_j_1;
            }
            if (powlevel == 3)
            {
                bullet = bulletA_3;
                bulletj = bulletA_j_2;
            }
            if (powlevel >= 4)
            {
                bullet = bulletA_4;
                bulletj = bulletA_j_2;
            }
            bulletj2 = bulletA_5;
            if (gungrd < 0)
            {
                playsnd_num(11, transform.position);
                if (powlevel == 0)
                {
                    emit_prefab_from_postr(bullet, 0, 2.0f);
                    emit_prefab_from_postr(bullet, 4, 2.0f);

                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 3, 0.25f); }
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 7, 0.25f); }
                }
                if (powlevel == 1)
                {
                    emit_prefab_from_postr(bullet, 0, 2.0f);
                    emit_prefab_from_postr(bullet, 4, 2.0f);

                    emit_prefab_from_postr(bulletj, 3, 0.25f);
                    emit_prefab_from_postr(bulletj, 7, 0.25f);
                }
                if (powlevel == 2)
                {
                    emit_prefab_from_postr(bullet, 0, 2.0f);
                    emit_prefab_from_postr(bullet, 4, 2.0f);

                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 2, 0.2f); }
                    emit_prefab_from_postr(bulletj, 3, 0.35f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 6, 0.2f); }
                    emit_prefab_from_postr(bulletj, 7, 0.35f);
                }
                if (powlevel == 3)
                {
                    emit_prefab_from_postr(bullet, 0, 2.0f);
                    emit_prefab_from_postr(bullet, 4, 2.0f);
                    emit_prefab_from_postr(bulletj, 2, 0.2f);
                    emit_prefab_from_postr(bulletj, 3, 0.35f);
                    emit_prefab_from_postr(bulletj, 6, 0.2f);
                    emit_prefab_from_postr(bulletj, 7, 0.35f);
                }
                if (powlevel == 4)
                {
                    emit_prefab_from_postr(bullet, 0, 2.0f);
                    emit_prefab_from_postr(bullet, 4, 2.0f);
                    emit_prefab_from_postr(bulletj, 1, 0.35f);
                    emit_prefab_from_postr(bulletj, 2, 0.35f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj2, 3, 2.0f); }
                    emit_prefab_from_postr(bulletj, 5, 0.35f);
                    emit_prefab_from_postr(bulletj, 6, 0.35f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj2, 7, 2.0f); }
                }
                if (powlevel == 5)
                {
                    emit_prefab_from_postr(bullet, 0, 2.0f);
                    emit_prefab_from_postr(bullet, 4, 2.0f);
                    emit_prefab_from_postr(bulletj, 1, 0.4f);
                    emit_prefab_from_postr(bulletj, 2, 0.4f);
                    emit_prefab_from_postr(bulletj2, 3, 2.0f);
                    emit_prefab_from_postr(bulletj, 5, 0.4f);
                    emit_prefab_from_postr(bulletj, 6, 0.4f);
                    emit_prefab_from_postr(bulletj2, 7, 2.0f);
                }
                // 0.06 between volleys, about 16 per second at normal speed.
                gungrd = .06f;
            }
        }

        if (type == 1)
        {
            // Two emitter holders spin at 360 and -180 degrees per second. Points 14 to 17 have
            // their rotation reset every frame so they fire in a fixed world direction.
            pos_tr[13].Rotate(new Vector3(0, 0, 360) * Time.deltaTime);
            pos_tr[18].Rotate(new Vector3(0, 0, -180) * Time.deltaTime);
            pos_tr[14].rotation = Quaternion.identity;
            pos_tr[15].rotation = Quaternion.identity;
            pos_tr[16].rotation = Quaternion.identity;
            pos_tr[17].rotation = Quaternion.identity;
            if (gungrd < 0)
            {
                if (powlevel == 0)
                {
                    bullet = bulletB_0;
                    bulletj = bulletB_j_0;
                }
                if (powlevel == 1)
                {
                    bullet = bulletB_1;
                    bulletj = bulletB_j_0;
                }
                if (powlevel == 2)
                {
                    bullet = bulletB_2;
                    bulletj = bulletB_j_1;
                }
                if (powlevel == 3)
                {
                    bullet = bulletB_3;
                    bulletj = bulletB_j_2;
                }
                if (powlevel >= 4)
                {
                    bullet = bulletB_4;
                    bulletj = bulletB_j_2;
                }
                bulletj2 = bulletB_5;
                
                playsnd("snd_shoot", transform.position);
                // 0.04 between volleys, 25 per second at normal speed.
                gungrd = .04f;
                if (powlevel == 0)
                {
                    emit_prefab_from_postr(bullet, 10, 2.0f);

                    // State 21 is this type's bomb, which emits bomber_A from points 14 and 15
                    // itself, so the side shots are held back.
                    if (sct != 21)
                    {
                        if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 14, 2.0f); }
                        if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 15, 2.0f); }
                    }
                }
                if (powlevel == 1)
                {
                    emit_prefab_from_postr(bullet, 10, 2.0f);

                    if (sct != 21)
                    {
                        emit_prefab_from_postr(bulletj, 14, 2.0f);
                        emit_prefab_from_postr(bulletj, 15, 2.0f);
                    }
                }
                if (powlevel == 2)
                {
                    emit_prefab_from_postr(bullet, 10, 2.0f);

                    if (sct != 21)
                    {
                        emit_prefab_from_postr(bulletj, 14, 2.0f);
                        emit_prefab_from_postr(bulletj, 15, 2.0f);
                    }
                }
                if (powlevel == 3)
                {
                    emit_prefab_from_postr(bullet, 11, 2.0f);
                    emit_prefab_from_postr(bullet, 12, 2.0f);

                    if (sct != 21)
                    {
                        emit_prefab_from_postr(bulletj, 14, 2.0f);
                        emit_prefab_from_postr(bulletj, 15, 2.0f);
                    }
                }
                if (powlevel == 4)
                {
                    emit_prefab_from_postr(bullet, 11, 2.0f);
                    emit_prefab_from_postr(bullet, 12, 2.0f);

                    if (sct != 21)
                    {
                        emit_prefab_from_postr(bulletj, 14, 2.0f);
                        emit_prefab_from_postr(bulletj, 15, 2.0f);
                        if (gunhalf_ok) { emit_prefab_from_postr(bulletj2, 16, 2.0f); }
                        if (gunhalf_ok) { emit_prefab_from_postr(bulletj2, 17, 2.0f); }
                    }
                }
                if (powlevel == 5)
                {
                    emit_prefab_from_postr(bullet, 11, 2.0f);
                    emit_prefab_from_postr(bullet, 12, 2.0f);

                    if (sct != 21)
                    {
                        emit_prefab_from_postr(bulletj, 14, 2.0f);
                        emit_prefab_from_postr(bulletj, 15, 2.0f);
                        emit_prefab_from_postr(bulletj2, 16, 2.0f);
                        emit_prefab_from_postr(bulletj2, 17, 2.0f);
                    }
                }
            }
        }

        if (type == 2)
        {
            if (powlevel == 0)
            {
                bullet = bulletC_0;
                bulletj = bulletC_j_0;
            }
            if (powlevel == 1)
            {
                bullet = bulletC_1;
                bulletj = bulletC_j_0;
            }
            if (powlevel == 2)
            {
                bullet = bulletC_2;
                bulletj = bulletC_j_1;
            }
            if (powlevel == 3)
            {
                bullet = bulletC_3;
                bulletj = bulletC_j_2;
            }
            if (powlevel >= 4)
            {
                bullet = bulletC_4;
                bulletj = bulletC_j_2;
            }
            bulletj2 = bulletC_5;
            if (gungrd < 0)
            {
                playsnd_num(11, transform.position);
                if (powlevel == 0)
                {
                    emit_prefab_from_postr(bullet, 20, 2.0f);
                    emit_prefab_from_postr(bullet, 25, 2.0f);

                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 21, 0.2f); }
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 22, 0.2f); }
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 26, 0.2f); }
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 27, 0.2f); }
                }
                if (powlevel == 1)
                {
                    emit_prefab_from_postr(bullet, 20, 2.0f);
                    emit_prefab_from_postr(bullet, 25, 2.0f);

                    emit_prefab_from_postr(bulletj, 21, 0.35f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 22, 0.2f); }
                    emit_prefab_from_postr(bulletj, 26, 0.35f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 27, 0.2f); }
                }
                if (powlevel == 2)
                {
                    emit_prefab_from_postr(bullet, 20, 2.0f);
                    emit_prefab_from_postr(bullet, 25, 2.0f);

                    emit_prefab_from_postr(bulletj, 21, 0.4f);
                    emit_prefab_from_postr(bulletj, 22, 0.35f);
                    emit_prefab_from_postr(bulletj, 26, 0.4f);
                    emit_prefab_from_postr(bulletj, 27, 0.35f);
                }
                if (powlevel == 3)
                {
                    emit_prefab_from_postr(bullet, 20, 2.0f);
                    emit_prefab_from_postr(bullet, 25, 2.0f);

                    emit_prefab_from_postr(bulletj, 21, 0.4f);
                    emit_prefab_from_postr(bulletj, 22, 0.4f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 23, 0.35f); }
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 24, 0.2f); }
                    emit_prefab_from_postr(bulletj, 26, 0.4f);
                    emit_prefab_from_postr(bulletj, 27, 0.4f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 28, 0.35f); }
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 29, 0.2f); }
                }
                if (powlevel == 4)
                {
                    emit_prefab_from_postr(bullet, 20, 2.0f);
                    emit_prefab_from_postr(bullet, 25, 2.0f);

                    emit_prefab_from_postr(bulletj, 21, 0.4f);
                    emit_prefab_from_postr(bulletj, 22, 0.4f);
                    emit_prefab_from_postr(bulletj, 23, 0.35f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 24, 0.2f); }
                    emit_prefab_from_postr(bulletj, 26, 0.4f);
                    emit_prefab_from_postr(bulletj, 27, 0.4f);
                    emit_prefab_from_postr(bulletj, 28, 0.35f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, 29, 0.2f); }
                }
                if (powlevel == 5)
                {
                    emit_prefab_from_postr(bullet, 20, 2.0f);
                    emit_prefab_from_postr(bullet, 25, 2.0f);
                    emit_prefab_from_postr(bulletj, 21, 0.4f);
                    emit_prefab_from_postr(bulletj2, 22, 0.4f);
                    emit_prefab_from_postr(bulletj, 23, 0.35f);
                    emit_prefab_from_postr(bulletj2, 24, 0.2f);
                    emit_prefab_from_postr(bulletj, 26, 0.4f);
                    emit_prefab_from_postr(bulletj2, 27, 0.4f);
                    emit_prefab_from_postr(bulletj, 28, 0.35f);
                    emit_prefab_from_postr(bulletj2, 29, 0.2f);
                }
                gungrd = .06f;
            }
        }


        if (type == 3)
        {
            if (powlevel == 0)
            {
                bullet = bulletD_0;
                bulletj = bulletD_j_0;
            }
            if (powlevel == 1)
            {
                bullet = bulletD_1;
                bulletj = bulletD_j_0;
            }
            if (powlevel == 2)
            {
                bullet = bulletD_2;
                bulletj = bulletD_j_1;
            }
            if (powlevel == 3)
            {
                bullet = bulletD_3;
                bulletj = bulletD_j_2;
            }
            if (powlevel >= 4)
            {
                bullet = bulletD_4;
                bulletj = bulletD_j_2;
            }
            if (gungrd < 0)
            {
                playsnd_num(11, transform.position);
                int rbul = Random.Range(32, 38);
                // Volley interval for this type: 0.08, shortened to 0.06 at power 5.
                float gruns = .08f;

                if (powlevel == 0)
                {
                    emit_prefab_from_postr(bullet, 38, 2.0f);
                    // Random.Range with ints excludes the upper bound, so each side shot leaves
                    // from one of points 32 to 37, chosen at random.
                    emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f);
                }
                if (powlevel == 1)
                {
                    emit_prefab_from_postr(bullet, 38, 2.0f);
                    emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f); }
                }
                if (powlevel == 2)
                {
                    emit_prefab_from_postr(bullet, 31, 2.0f);
                    emit_prefab_from_postr(bullet, 30, 2.0f);
                    if (mode == 0)
                    {
                        emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f);
                    }
                    // In mode 1 the side shot gets 0.6 instead of 6.0 as its third argument.
                    if (mode == 1)
                    {
                        emit_prefab_from_postr(bulletj, Random.Range(32, 38), 0.6f);
                    }
                }
                if (powlevel == 3)
                {
                    emit_prefab_from_postr(bullet, 31, 2.0f);
                    emit_prefab_from_postr(bullet, 30, 2.0f);
                    emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f);
                    if (gunhalf_ok) { emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f); }
                }
                if (powlevel == 4)
                {
                    emit_prefab_from_postr(bullet, 31, 2.0f);
                    emit_prefab_from_postr(bullet, 30, 2.0f);
                    emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f);
                }
                if (powlevel == 5)
                {
                    emit_prefab_from_postr(bullet, 31, 2.0f);
                    emit_prefab_from_postr(bullet, 30, 2.0f);
                    emit_prefab_from_postr(bulletj, Random.Range(32, 38), 6.0f);

                    gruns = .06f;
                }

                gungrd = gruns;
            }
        }

        if (type == 4)
        {
            if (powlevel == 0)
            {
                bullet = bulletE_0;
                bulletj = bulletE_j_0;
            }
            if (powlevel == 1)
            {
                bullet = bulletE_1;
                bulletj = bulletE_j_0;
            }
            if (powlevel == 2)
            {
                bullet = bulletE_2;
                bulletj = bulletE_j_1;
            }
            if (powlevel == 3)
            {
                bullet = bulletE_3;
                bulletj = bulletE_j_2;
            }
            if (powlevel >= 4)
            {
                bullet = bulletE_4;
                bulletj = bulletE_j_2;
            }
            if (gungrd < 0)
            {
                // The main emission point is moved to a random offset through randxy before each
                // volley.
                pos_tr[40].localPosition = randxy(0.05f,0.1f);
                playsnd_num(11, transform.position);


                if (powlevel == 0)
                {
                    emit_prefab_from_postr(bullet, 40, 2.0f);
                    emit_prefab_from_postr(bulletj, 41, 0.1f);
                    emit_prefab_from_postr(bulletj, 42, 0.1f);
                }
                if (powlevel == 1)
                {
                    emit_prefab_from_postr(bullet, 40, 2.0f);
                    emit_prefab_from_postr(bulletj, 41, 0.1f);
                    emit_prefab_from_postr(bulletj, 42, 0.1f);
                }
                if (powlevel == 2)
                {
                    emit_prefab_from_postr(bullet, 40, 2.0f);
                    emit_prefab_from_postr(bulletj, 41, 0.1f);
                    emit_prefab_from_postr(bulletj, 42, 0.1f);
                }
                if (powlevel == 3)
                {
                    emit_prefab_from_postr(bullet, 40, 2.0f);
                    emit_prefab_from_postr(bulletj, 41, 0.1f);
                    emit_prefab_from_postr(bulletj, 42, 0.1f);
                }
                if (powlevel == 4)
                {
                    emit_prefab_from_postr(bullet, 40, 2.0f);
                    emit_prefab_from_postr(bulletj, 41, 0.1f);
                    emit_prefab_from_postr(bulletj, 42, 0.1f);
                }
                if (powlevel == 5)
                {
                    emit_prefab_from_postr(bullet, 40, 2.0f);
                    emit_prefab_from_postr(bulletj, 41, 0.1f);
                    emit_prefab_from_postr(bulletj, 42, 0.1f);
                }
                gungrd = .06f;
            }
        }

        if(type == 5)
        {
            if (powlevel == 0)
            {
                bullet = bulletF_0;
                bulletj = bulletF_j_0;
            }
            if (powlevel == 1)
            {
                bullet = bulletF_1;
                bulletj = bulletF_j_0;
            }
            if (powlevel == 2)
            {
                bullet = bulletF_2;
                bulletj = bulletF_j_1;
            }
            if (powlevel == 3)
            {
                bullet = bulletF_3;
                bulletj = bulletF_j_2;
            }
            if (powlevel >= 4)
            {
                bullet = bulletF_4;
                bulletj = bulletF_j_2;
            }

            // While fire is held, the muzzle at pos_tr[51] is turned toward a target angle with
            // turn2dir. Vertical input picks -89 or 89. With no vertical input, left input aims
            // near 0 and right input aims at ±89, keeping the side the muzzle already leans
            // toward.
            if (godde.keyz > 0)
            {
                float gensoku = 2f;
                if (godde.keyup > 0)
                {
                    rotmoku = -89;
                    turn2dir(pos_tr[51], rotmoku, gensoku);
                }
                if (godde.keyup < 0)
                {
                    rotmoku = 89;
                    turn2dir(pos_tr[51], rotmoku, gensoku);
                }

                if (godde.keyup == 0)
                {
                    float proz = pos_tr[51].rotation.eulerAngles.z;
                    // DeltaAngle maps the 0–360 euler angle to -180..180 so its sign shows the
                    // side. For example, 350 becomes -10, and left input then targets -0.01.
                    proz = Mathf.DeltaAngle(0, proz);
                    if (godde.keyright < 0)
                    {
                        if (proz >= 0 )
                        {
                            rotmoku = 0.01f;
                        }
                        if (proz < 0)
                        {
                            rotmoku = -0.01f;
                        }

                        turn2dir(pos_tr[51], rotmoku, gensoku);
                    }
                    if (godde.keyright > 0)
                    {
                        if (proz >= 0)
                        {
                            rotmoku = 89f+0;
                        }
                        if (proz < 0)
                        {
                            rotmoku = -89;
                        }
                        turn2dir(pos_tr[51], rotmoku, gensoku);
                    }
                }
            }

            if (gungrd < 0)
            {
                playsnd_num(11, transform.position);
                emit_prefab_from_postr(bullet, 50, 0.2f);
                    // 0.012 between shots, about 83 per second at normal speed.
                    gungrd = .012f;
            }
        }

        // The bomb button is ignored while state 21 or 25 runs. Otherwise, pressing it without a
        // charged bomb only plays the empty sound.
        if (godde.keyx == 1 && sct != 21 && sct != 25)
        {
            if (bombok == false)
            {
                playsnd("snd_bombkasu", transform.position);
            }
            if (bombok)
            {
                // Firing spends the charge, restores the full pickup requirement and restarts the
                // gold count. The bomb state 20 + type then drives invulnerability and follow-up
                // effects in Update.
                bombok = false;
                atoneko = bomb_required_neko;
                ALDAREXBombGoldCount = 0; // Reset Gold achievement
                ALDAREXBombCount++; // Increment bomb counter
                
                
                //10回ボンバー撃ったらStatsAchievementUnlock
                if(ALDAREXBombCount >= 10 && godde.gametype != 5)
                {
                    if(godde.steamStatsAchs != null)
                    {
                        godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_BOMBS);
                    }
                }

                if (type == 0)
                {
                    playsnd("snd_bombpre", transform.position);
                    playsnd("snd_bomber", transform.position);
                    playsnd_num(50, transform.position);

                    movesct(20);

                    Vector2 uai = transform.position;
                    // The bomb is placed 1.5 units to the right of the hero and destroyed after 3
                    // seconds.
                    uai.x += 1.5f;

                    Destroy(Instantiate(bomber_B, uai, Quaternion.identity), 3);
                }

                if (type == 1)
                {
                    playsnd("snd_bombpre", transform.position);
                    playsnd("snd_bomber", transform.position);
                    playsnd_num(51, transform.position);
                    movesct(21);
                }
                if (type == 2)
                {
                    playsnd("snd_bombpre", transform.position);
                    playsnd("snd_bomber", transform.position);
                    playsnd_num(52, transform.position);
                    movesct(22);

                    Vector2 uai = Vector2.zero;
                    Destroy(Instantiate(bomber_C, uai, Quaternion.identity), 2);

                    // Three lightning objects at random points within x ±4.5 and y ±3.5; state 22
                    // keeps adding more.
                    Instantiate(bomber_C_lit, new Vector3(Random.Range(-4.5f, 4.5f), Random.Range(-3.5f, 3.5f), 0), Quaternion.identity);
                    Instantiate(bomber_C_lit, new Vector3(Random.Range(-4.5f, 4.5f), Random.Range(-3.5f, 3.5f), 0), Quaternion.identity);
                    Instantiate(bomber_C_lit, new Vector3(Random.Range(-4.5f, 4.5f), Random.Range(-3.5f, 3.5f), 0), Quaternion.identity);
                }
                if (type == 3)
                {
                    playsnd("snd_bombpre", transform.position);
                    playsnd("snd_bomber", transform.position);
                    playsnd_num(53, transform.position);
                    movesct(23);
                }
                if (type == 4)
                {
                    playsnd("snd_bombpre", transform.position);
                    playsnd("snd_bomber", transform.position);
                    playsnd_num(54, transform.position);

                    // Plus one of voices 35 to 37, chosen at random.
                    playsnd_num(35 + Random.Range(0, 3), transform.position);

                    movesct(24);


                    Vector2 uai = Vector2.zero;
                    Destroy(Instantiate(bomber_E, uai, Quaternion.identity), 2);
                }
                if (type == 5)
                {
                    playsnd("snd_bombpre", transform.position);
                    playsnd("snd_bomber", transform.position);
                    movesct(25);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the gam_tr object for the current stage (slot 30 + nowstage) at emission point 77, at
    /// most once for this hero. Update calls it on stage 0 once the score reaches 100,000,000.
    /// </summary>
    public void uraroute_enter()
    {
        if (ticket_dasita == false)
        {
            emit_prefab_from_postr(gam_tr[30 + godde.nowstage], 77, -1);
            ticket_dasita = true;
        }
    }

    /// <summary>
    /// Per-frame driver, where the order matters. State transitions and input come first, then
    /// continuehyouji and the game-over and exit states, then the HUD, base run and position clamp
    /// for live states. playsnd_late comes last, so every numbered sound queued during the frame
    /// plays in that frame.
    /// </summary>
    void Update()
    {
        // Preview state: the selected hero fires automatically in mode 1.
        if (sct == -555)
        {
            selecthero();
            heroes_shooting(1);
        }

        if (sct >= 0)
        {
            // Counts down credit_increase_time during play and stops once it falls below zero;
            // gametype 5 never counts.
            if(godde.gametype != 5 && godde.myData._iUser.credit_increase_time >= 0)
            {
                godde.myData._iUser.credit_increase_time -= Time.deltaTime;
            }
        }

        // States 0–49 cover normal play, respawn and bombs.
        if (sct >= 0 && sct < 50)
        {
            if (paus != null)
            {
                paus.run();

                // The pause menu reports its choice through settingnowstate: 10 retries the play
                // scene, 50 returns to title, and 114514 resets the whole run before reloading.
                if (paus.settingnowstate == 10) { SceneManager.LoadScene("01_play_all"); }
                if (paus.settingnowstate == 50) { SceneManager.LoadScene("00_title"); }
                if (paus.settingnowstate == 114514)
                {
                    if(godde.steamStatsAchs != null)
                    {
                        godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_RESET);
                    }

                    godde.gametype = 0;
                    godde.zanki = 2;
                    // Credits for the new run are the saved credit number minus one, or zero when
                    // continues are off or seihin_ba_n is false.
                    godde.nowcredit = godde.myData._iUser.creditnum - 1;
                    if (godde.myData._iUser.no_continue_enabled) { godde.nowcredit = 0; }
                    if (godde.seihin_ba_n == false) { godde.nowcredit = 0; }
                    godde.now_score = 0;
                    godde.FBFlastStageScore = 0;
                    godde.record_score = 0;
                    godde.extendmade = godde.nextextend_first;
                    godde.be_continued = false;
                    godde.be_damaged = false;
                    godde.powerup_level = 0;
                    godde.nowstage = 0;
                    godde.ura_stage0 = false;
                    godde.ura_stage1 = false;
                    godde.ura_stage2 = false;
                    godde.ura_stage3 = false;
                    godde.ura_stage4 = false;
                    godde.ura_stage5 = false;
                    godde.ura_stage6 = false;

                    SceneManager.LoadScene("01_play_all");
                }
            }

            // Check achievements after approx 2 seconds
            if (!ALDAREXStartupAchievementsChecked && saishonoma > 2.0f)
            {
                
                // Save data may lack the per-hero play counts, so a fresh array of six zeros keeps
                // the check below from failing on null.
                if (godde.myData._iUser.FBFcatPlayCounts == null)
                {
                    godde.myData._iUser.FBFcatPlayCounts = new int[6];
                }

                if (godde.steamStatsAchs != null)
                {
                    // Achievement - ACH_DEATH
                    if (godde.nannidotype == 2)
                    {
                        // Playing nannidotype 2 in gametype 0 or 1 is enough to unlock ACH_DEATH.
                        if (godde.gametype == 0 || godde.gametype == 1)
                        {
                            if (godde.steamStatsAchs != null)
                            {
                                godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_DEATH);
                            }
                        }
                    }

                    // Achievement ACH_ALLCATSPLAY
                    if (godde.myData._iUser.FBFcatPlayCounts.Length > 5 &&
                        godde.myData._iUser.FBFcatPlayCounts[0] > 0 &&
                        godde.myData._iUser.FBFcatPlayCounts[1] > 0 &&
                        godde.myData._iUser.FBFcatPlayCounts[2] > 0 &&
                        godde.myData._iUser.FBFcatPlayCounts[3] > 0 &&
                        godde.myData._iUser.FBFcatPlayCounts[4] > 0 &&
                        godde.myData._iUser.FBFcatPlayCounts[5] > 0)
                    {
                        // Unlocked only when all six heroes have a play count above zero.
                        godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_ALLCATSPLAY);
                    }
                }

                ALDAREXStartupAchievementsChecked = true;
            }

            // Death triggers below zero, not at zero, so damage must take life past 0.
            if (life < 0)
            {
                movesct(5000);
            }

            selecthero();

            // Normalizing the lever direction gives diagonal moves the same speed as straight
            // ones.
            selfmoving = godde.leverdir.normalized * spd;

            // keyc opens the pause menu only when it is closed, its setgrd exceeds 0.5, gametype
            // is below 5 and settingNG is false.
            if (godde.keyc == 1 && paus.settingnowstate == 0 && paus.setgrd > 0.5f && godde.gametype < 5 && paus.settingNG == false)
            {
                paus.openmenu(1);
            }
            // No firing or bombing while the pause menu is open.
            if (paus.settingnowstate == 0)
            {
                heroes_shooting(0);
            }

            if (sct == 0)
            {
                GetComponent<Collider2D>().enabled = true;
                jiki_hyouji = true;
            }

            // Respawn places the hero at (-1.5, 0) on the first frame of state 10.
            if (sct == 10)
            {
                if (do_once())
                {
                    transform.position = new Vector3(-1.5f, 0, 0);
                }
            }

            if (sct == 10)
            {
                GetComponent<Collider2D>().enabled = false;
                jiki_hyouji = true;
                // grd % 0.08 < 0.04 hides the hero for alternating 0.04 steps of grd, a blink
                // shown while the collider stays off.
                if (grd % 0.08f < 0.04f)
                {
                    jiki_hyouji = false;
                }

                movesct(0, 3);
            }
            if (sct == 20)
            {
                GetComponent<Collider2D>().enabled = false;
                jiki_hyouji = true;
                if (grd % 0.08f < 0.04f)
                {
                    jiki_hyouji = false;
                }

                movesct(0, 3);
            }

            if (sct == 21)
            {
                GetComponent<Collider2D>().enabled = false;
                jiki_hyouji = true;
                if (grd % 0.08f < 0.04f)
                {
                    jiki_hyouji = false;
                }

                // Once grd passes 0.1, the bomb streams bomber_A from points 14 and 15 every 0.04.
                if (grd > 0.1f)
                {
                    firegrd -= Time.deltaTime;
                    if (firegrd < 0)
                    {
                        emit_prefab_from_postr(bomber_A, 14, 6.0f);
                        emit_prefab_from_postr(bomber_A, 15, 6.0f);
                        firegrd = .04f;

                    }
                }

                movesct(0, 4);
            }


            if (sct == 22)
            {
                GetComponent<Collider2D>().enabled = false;
                jiki_hyouji = true;
                if (grd % 0.08f < 0.04f)
                {
                    jiki_hyouji = false;
                }

                // While grd is below 0.7, two lightning objects appear at random points every
                // 0.06.
                if (grd < 0.7f)
                {
                    firegrd -= Time.deltaTime;
                    if (firegrd < 0)
                    {
                        Instantiate(bomber_C_lit, new Vector3(Random.Range(-4.5f, 4.5f), Random.Range(-3.5f, 3.5f), 0), Quaternion.identity);
                        Instantiate(bomber_C_lit, new Vector3(Random.Range(-4.5f, 4.5f), Random.Range(-3.5f, 3.5f), 0), Quaternion.identity);
                        firegrd = .06f;
                    }
                }

                movesct(0, 3);
            }
        }


        if (sct == 23)
        {
            GetComponent<Collider2D>().enabled = false;
            jiki_hyouji = true;
            if (grd % 0.08f < 0.04f)
            {
                jiki_hyouji = false;
            }

            // While grd is below 1, two bomber_D shots leave random points 32–37 every 0.06.
            if (grd < 1)
            {
                firegrd -= Time.deltaTime;
                if (firegrd < 0)
                {
                    emit_prefab_from_postr(bomber_D, Random.Range(32, 38), -1);
                    emit_prefab_from_postr(bomber_D, Random.Range(32, 38), -1);
                    firegrd = .06f;
                }
            }

            movesct(0, 3);
        }


        if (sct == 24)
        {
            GetComponent<Collider2D>().enabled = false;
            jiki_hyouji = true;
            if (grd % 0.08f < 0.04f)
            {
                jiki_hyouji = false;
            }
            movesct(0, 5);
        }

        if (sct == 25)
        {
            GetComponent<Collider2D>().enabled = false;
            jiki_hyouji = true;
            if (grd % 0.08f < 0.04f)
            {
                jiki_hyouji = false;
            }
            movesct(0, 3);
        }

        // The debug size keys work only in states below 3000.
        if(sct >= 0 && sct < 3000)
        {
            urawaza();
        }

        // In gametype 5, keyc exits to state 15000 from any state below it.
        if (godde.gametype == 5 && sct < 15000)
        {
            if (godde.keyc == 1)
            {
                movesct(15000);
            }
        }

        // A clear request moves any state below 1000 onto the results path. States from 5000 on
        // (death, continue, game over) are not interrupted.
        if (kuriasita == 1 && sct < 5000)
        {
            if (sct < 1000)
            {
                movesct(1000);
            }
        }
        if (kuriasita == 2 && sct < 5000)
        {
            if (sct < 2000)
            {
                movesct(2000);
            }
            kuriasita = 1;
        }
        // State 1000 moves to 1001 with 6 as movesct's second argument and state 2000 with 31, so
        // the two clear kinds differ only in that value.
        if (sct == 1000)
        {
            movesct(1001, 6);
        }
        if (sct == 2000)
        {
            movesct(1001, 31);
        }

        // Results tally: once grd passes 1.5, each tick processes up to 60 units. Each remaining
        // pickup becomes 5000 points. Once none remain, each unit gives 250 points and raises
        // atoneko, and at 1600 the BGM fades and state 1002 follows. For example, 130 pickups take
        // three ticks: 60, 60, then 10 plus 50 bonus units.
        if (sct == 1001)
        {
            if (do_once())
            {
                resulter.SetActive(true);
            }
            if (grd > 1.5f)
            {
                result_nekonum_gen -= Time.deltaTime;
                
                if (result_nekonum_gen < 0)
                {
                    result_nekonum_gen = 0.02f;
                    playsnd_num(15, Vector2.zero);
                    for (int i = 0; i < 60; i++)
                    {
                        if (nekonum > 0)
                        {
                            addscore_raw(5000);
                            nekonum--;
                            num_neko_result.allnum++;
                        }
                        if (nekonum <= 0)
                        {
                            addscore_raw(250);
                            atoneko ++;
                            // Compared with a fixed 1600, independent of bomb_required_neko.
                            if (atoneko >= 1600)
                            {
                            GameObject.Find("bgm_stage").GetComponent<ud_sound>().fadeout = true;
                            GameObject.Find("bgm_boss").GetComponent<ud_sound>().fadeout = true;
                            movesct(1002);
                            }
                        }

                    }

                }
            }
        }

        if (sct == 1002)
        {
            movesct(1003, 5);
            
            // Achievement - ACH_NOBOMBS
            if (ALDAREXBombCount == 0)
            {
                if(godde.steamStatsAchs != null)
                {
                    godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_NOBOMBS);
                }
            }
        }

        if (sct == 1003)
        {
            wipeout.SetActive(true);
            movesct(1004, 1);
        }

        // gametype 0 advances to the next stage; gametype 1 returns to title through endlevel(10).
        if (sct == 1004)
        {
            if (godde.gametype == 0)
            {
                endlevel();
            }
            if (godde.gametype == 1)
            {
                endlevel(10);
            }
        }

        // Throughout stage clear and results, the hero stays visible and movable at normal time
        // speed with its collider off, and tamakesi is held at 1.
        if (sct >= 1000 && sct < 3000)
        {
            tamakesi = 1;
            setslowmo();

            jiki_hyouji = true;
            selfmoving = godde.leverdir.normalized * spd;
            GetComponent<Collider2D>().enabled = false;
        }

        // Death. On the first frame a life is lost, the run is marked damaged, explosions spawn,
        // and the hero is parked at (-5000, 0) with life 1 and collision off. It then respawns
        // while zanki is 0 or more. Once zanki is negative, it exits in gametype 5, enters the
        // continue countdown if credits remain, or goes to game over.
        if (sct == 5000)
        {
            if (do_once())
            {
                godde.zanki--;
                godde.be_damaged = true;
                if (ALDAREXIsNoDamageBoss)
                {
                    Debug.Log("No damage boss challenge failed.");
                }
                ALDAREXIsNoDamageBoss = false;
                emit(deathbaku, transform.position, Vector3.zero, 3);
                emit(deathbaku_item, transform.position, Vector3.zero, -1);

                jiki_hyouji = false;
                life = 1;
                selfmoving = Vector3.zero;
                GetComponent<Collider2D>().enabled = false;
                transform.position = new Vector3(-5000, 0, 0);

                // Hero type 4 picks one of three death voices at random; the others use voice 20 +
                // jikitype.
                if (godde.jikitype != 4)
                {
                    playsnd_num(20 + godde.jikitype, transform.position);
                }
                if (godde.jikitype == 4)
                {
                    playsnd_num(30 + Random.Range(0, 3), transform.position);
                }
                playsnd_num(28, transform.position);
            }

            selfmoving = Vector3.zero;

            if (godde.zanki >= 0)
            {
                movesct(10, 1);
            }

            if (godde.zanki < 0)
            {
                if (godde.gametype == 5)
                {
                    movesct(15000, 1);
                }

                if (godde.nowcredit <= 0)
                {
                    movesct(9000, 1);
                }

                if (godde.nowcredit > 0)
                {
                    movesct(8009, 1);
                }
            }
        }

        continuehyouji();

            // Game over stops both BGMs, shows gam_tr[7] and plays the game-over music. It queues
            // sound 43 to survive the scene change for 10 seconds, and once grd passes 6 it goes
            // to the ranking through endlevel(1).
            if (sct == 9000)
        {
            if (do_once())
            {
                //bgm停止
                GameObject.Find("bgm_stage").GetComponent<ud_sound>().sndstop();
                GameObject.Find("bgm_boss").GetComponent<ud_sound>().sndstop();
                gam_tr[7].SetActive(true);
                bgm_gameover.Play();
            }

            if (do_second(4))
            {
                playsnd_num(43, Vector2.zero);
                DontDestroyOnLoad(audios[43].gameObject);
                Destroy(audios[43].gameObject, 10);
            }

            if (grd > 6)
            {
                endlevel(1);
            }
        }

        // Exit state: wakes gam_tr[11] once, and once grd passes 1 returns to title with gametype
        // cleared through endlevel(50).
        if(sct == 15000)
        {
            if(do_once())
            {
                wakegamtr(11);
            }

            if(grd>1)
            {
                endlevel(50);
            }
        }

        if (sct >= 0)
        {
            graph.SetActive(jiki_hyouji);
            hudhyouji();
            gaugehyouji();

            if (godde.nowdebug)
            {
                debugg_moji();
            }
            run();

            // The play-area clamp skips death and later states so the parked position at x = -5000
            // stays off screen.
            if (sct < 5000)
            {
                Vector3 muki = transform.position;
                muki.x = Mathf.Clamp(muki.x, -4.5f, 4.5f);
                muki.y = Mathf.Clamp(muki.y, -3.4f, 3.4f);
                transform.position = muki;
            }
        }
    
        // Ura route entry requires 100,000,000 points on stage 0.
        if (godde.nowstage == 0 && godde.now_score >= 100000000) {
            uraroute_enter();
        }

        pos_tr[70].Rotate(0, 0, -180 * Time.deltaTime);
        pos_tr[71].Rotate(0, 0, 90 * Time.deltaTime);

        if (tamakesi > 0)
        {
            tamakesi -= Time.deltaTime;
            if (tamakesi < 0) { tamakesi = 0;}
        }

        // Shake amplitude is min(remaining, 0.03): 0.03 with 0.5 left, 0.01 with 0.01 left. At the
        // end, pos_tr[72] returns to the origin.
        if(camerashake > 0)
        {
            camerashake -= Time.deltaTime;
            float shakerange = Mathf.Min(camerashake,0.03f);
            pos_tr[72].position = randxy(shakerange, shakerange);

            if (camerashake <= 0)
            {
                camerashake = 0;
                pos_tr[72].position = Vector3.zero;
            }
        }

        // Must stay last so sounds queued anywhere in this frame are played.
        playsnd_late();
    }

    /// <summary>
    /// Resets the run: pat 0 also returns to stage 0, while pat 1 restores score, lives and extend
    /// threshold from the stage-start snapshot. In both cases jikitype is set to 0 and time speed
    /// returns to normal.
    /// </summary>
    private void playstat_reset(int pat = 0)
    {
        if (pat == 0)
        {
            godde.nowstage = 0;
        }
        godde.jikitype = 0;
        godde.now_score = 0;
        godde.FBFlastStageScore = 0;

        setslowmo();
        godde.extendmade = godde.nextextend_first;
        godde.zanki = 2;
        if (pat == 1)
        {
            godde.now_score = first_score;
            godde.zanki = first_zanki;
            godde.extendmade = first_extendmade;
        }
    }

    /// <summary>
    /// Life icons; hudhyouji shows the first zanki of them.
    /// </summary>
    public GameObject[] zanki_icon;
    /// <summary>
    /// Each flag marks that the hero is under one of three HUD corners, which moves that HUD block
    /// aside.
    /// </summary>
    private bool hudyoke1;
    private bool hudyoke2;
    private bool hudyoke3;

    /// <summary>
    /// uchikomi accumulates damage for checkuchikomi; neko_shtuugenn is the call counter for
    /// checkneko.
    /// </summary>
    int uchikomi;
    int neko_shtuugenn;

    /// <summary>
    /// Debug controls, run only when godde.nowdebug is set; in state 0 they also set the stage's
    /// power level. Keys 1–6 pick jikitype 0–5, and 8, 9 and 0 pick nannidotype 0, 1 and 2. R
    /// retries the stage from its snapshot, B adds 100,000,000 points, V ends the stage, P spawns
    /// gam_tr[22] at the origin, and F12 saves.
    /// </summary>
    private void debugg_moji()
    {
        if (sct == 0)
        {
            if (godde.nowstage == 1)
            {
                godde.powerup_level = 2;
            }
            if (godde.nowstage == 2)
            {
                godde.powerup_level = 3;
            }
            if (godde.nowstage == 3)
            {
                godde.powerup_level = 4;
            }
            if (godde.nowstage >= 4)
            {
                godde.powerup_level = 5;
            }
        }

        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            godde.jikitype = 0;
        }

        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            godde.jikitype = 1;
        }

        if (Input.GetKeyUp(KeyCode.Alpha3))
        {
            godde.jikitype = 2;
        }
        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            godde.jikitype = 3;
        }
        if (Input.GetKeyUp(KeyCode.Alpha5))
        {
            godde.jikitype = 4;
        }

        if (Input.GetKeyUp(KeyCode.Alpha6))
        {
            godde.jikitype = 5;
        }

        if (Input.GetKeyUp(KeyCode.Alpha8))
        {
            godde.nannidotype = 0;
        }
        if (Input.GetKeyUp(KeyCode.Alpha9))
        {
            godde.nannidotype = 1;
        }
        if (Input.GetKeyUp(KeyCode.Alpha0))
        {
            godde.nannidotype = 2;
        }

        if (Input.GetKeyUp(KeyCode.R))
        {
            // The snapshot is restored first, then endlevel(-1) unloads the stage and reloads the
            // play scene.
            playstat_reset(1);
            endlevel(-1);
        }

        if (Input.GetKeyUp(KeyCode.B))
        {
            addscore_raw(100000000);
        }

        if (Input.GetKeyUp(KeyCode.V))
        {
            endlevel();
        }

        if (Input.GetKeyUp(KeyCode.P))
        {
            Instantiate(gam_tr[22], Vector3.zero, Quaternion.identity);
        }
        
        if (Input.GetKeyUp(KeyCode.F12))
        {
            godde.lets_data_save(false);
        }
    }

    /// <summary>
    /// Holding LeftControl with ] or [ grows or shrinks kakudaisize by one unit per second, and
    /// LeftShift with ] resets it to 1. The size is applied to pos_tr[8] on every call.
    /// </summary>
    private void urawaza()
    {
        if (Input.GetKey(KeyCode.LeftControl))
        {
            if (Input.GetKey(KeyCode.RightBracket))
            {
                kakudaisize += Time.deltaTime;
            }

            if (Input.GetKey(KeyCode.LeftBracket))
            {
                kakudaisize -= Time.deltaTime;
            }
        }

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.RightBracket))
        {
            kakudaisize = 1;
        }

        pos_tr[8].localScale = new Vector3(kakudaisize, kakudaisize, 1);
    }

    private void hud_yoke()
    {
    }

    /// <summary>
    /// Damage from contact. An enemy bullet takes its atk from life, starts a 0.1 flash and
    /// notifies the bullet; touching an enemy or terrain takes 100. Update turns negative life into
    /// death, so with life at 1, as death leaves it, any 100-point hit is fatal.
    /// </summary>
    void OnTriggerEnter2D(Collider2D aite)
    {
        if (aite.tag == "bullet_enemy")
        {
            cat_bullet bul = aite.GetComponent<cat_bullet>();

            tenmetsu = 0.1f;
            life -= bul.atk;
            bul.hitreact();
        }

        if (aite.tag == "enemy")
        {
            life -= 100;

            cat_enemy e = aite.GetComponent<cat_enemy>();
            // Touching an enemy whose charatype is "kikyousann_arm" unlocks ACH_FLOWER.
            if (e != null && e.charatype == "kikyousann_arm" && godde.steamStatsAchs != null)
            {
                godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_FLOWER);
            }
        }

        if (aite.tag == "terrain")
        {
            life -= 100;
        }
    }

    /// <summary>
    /// Returns true each time the running total of dmg crosses 1000, keeping the remainder. With
    /// the default 300, calls go 300, 600, 900, 1200→true (200 kept), 500, 800, 1100→true. Only
    /// 1000 is taken per call, so a total of 2000 or more stays over the threshold for the next
    /// call too.
    /// </summary>
    public bool checkuchikomi(int dmg = 300)
    {
        bool kengenarikyaku = false;

        uchikomi += dmg;
        if (uchikomi >= 1000)
        {
            int sa = uchikomi - 1000;
            kengenarikyaku = true;
            uchikomi = sa;

        }

        return kengenarikyaku;
    }

    /// <summary>
    /// Returns true when the counter is 0. The reset threshold suuti is 0, so the counter goes back
    /// to 0 after every call and every call returns true.
    /// </summary>
    public bool checkneko()
    {
        bool kengenarikyaku = false;

        if (neko_shtuugenn == 0)
        {
            kengenarikyaku = true;
        }
        neko_shtuugenn++;
        int suuti = 0;
        if (neko_shtuugenn >= suuti)
        {
            neko_shtuugenn = 0;
        }

        return kengenarikyaku;
    }

    /// <summary>
    /// Pickups collected this stage. The count is shown on the HUD, multiplies addscore and is
    /// converted to points in the results.
    /// </summary>
    int nekonum;

    /// <summary>
    /// True when a bomb is charged and can fire.
    /// </summary>
    bool bombok;

    /// <summary>
    /// Gauge fill in percent, computed by hudhyouji; it also sets the pitch of snd_item.
    /// </summary>
    private float nekopercent;

    
    /// <summary>
    /// Counts a pickup and charges the bomb for jikitype 0–4. Energy pickups lower atoneko by 1 and
    /// others by 20, so 1600 needs 80 regular pickups. Reaching 0 plays the charge sound once and
    /// arms the bomb, and atoneko is held at 0 afterward. For jikitype 5, atoneko is never changed
    /// here.
    /// </summary>
    public void addneko(bool energy = false)
    {
        nekonum++;


        if (godde.jikitype < 5)
        {
            if (energy)
            {
                atoneko--;
            }

            if (!energy)
            {
                atoneko -= 20;
            }
        }

        if (atoneko <= 0 && bombok == false)
        {
            playsnd("snd_charge", transform.position);
            bombok = true;
        }
        if (atoneko < 0)
        {
            atoneko = 0;
        }
    }

    /// <summary>
    /// Adds score through godde.getscore and plays the extend sound when it returns true. Bomb
    /// kills multiply by 1000; other kills multiply by (int)Clamp(nekonum × 0.2, 1, 500). For
    /// example, 23 pickups give 4.6, truncated to 4; fewer than 10 give 1; 2500 or more give 500.
    /// </summary>
    public void addscore(int num, bool bombered = false)
    {
        int kazu = num;

        if(bombered)
        {
            kazu *= 1000;
        }
        if(bombered == false)
        {
            kazu *= (int)Mathf.Clamp(nekonum * 0.2f,1,500);
        }

        if (godde.getscore(kazu))
        {
            playsnd("snd_extend", Vector2.zero);
        }
    }

    /// <summary>
    /// Adds the amount with no multiplier; the results tally and a debug key use it.
    /// </summary>
    public void addscore_raw(int num)
    {
        int kazu = num;
        if (godde.getscore(kazu))
        {
            playsnd("snd_extend", Vector2.zero);
        }
    }

    /// <summary>
    /// Refreshes HUD numbers, life icons and the gauge percentage, then slides three HUD blocks
    /// aside when the hero is under them. nekopercent = (required - atoneko) / required × 100, so
    /// 400 left of 1600 gives 75%.
    /// </summary>
    private void hudhyouji()
    {
        nekopercent = (bomb_required_neko - atoneko) * 1.0f / bomb_required_neko * 1.0f * 100;
        num_score.allnum = godde.now_score;
        num_neko.allnum = nekonum;
        num_credit.allnum = godde.nowcredit;

        if(godde.myData._iUser.no_continue_enabled)
        {
            creditnum.gameObject.SetActive(false);
        }

        int zanki_num = zanki_icon.Length;

        for (int i = 0; i < zanki_num; i++)
        {
            if (i < godde.zanki)
            {
                zanki_icon[0 + i].SetActive(true);
            }
            if (i >= godde.zanki)
            {
                zanki_icon[0 + i].SetActive(false);
            }
        }

        //yoke------------------------------------------------------
        Vector3 muki= transform.position;

        // The top band above y 2.8 holds two blocks: one left of x -1.6 and one right of x 2.8. A
        // position exactly on a boundary leaves its flag unchanged.
        if (muki.y > 2.8f)
        {
            if (muki.x < -1.6f)
            {
                hudyoke1 = true;
            }

            if (muki.x > -1.6f)
            {
                hudyoke1 = false;
            }
         

            if (muki.x > 2.8f)
            {
                hudyoke2 = true;
            }

            if (muki.x < 2.8f)
            {
                hudyoke2 = false;
            }

        }
        if (muki.y < 2.8f)
        {
            hudyoke1 = false;
            hudyoke2 = false;
        }

        // Bottom-left block: below y -3 and left of x -2.8.
        if (muki.y < -3)
        {
            if (muki.x < -2.8f)
            {
                hudyoke3 = true;
            }
            if (muki.x > -2.8f)
            {
                hudyoke3 = false;
            }
        }
        if (muki.y > -3)
        {
            hudyoke3 = false;
        }

        Vector3 zahyou;
        Vector3 ido;

        zahyou = pos_tr[60].transform.position;
        ido = Vector3.zero;
        if (hudyoke1)
        {
            ido = new Vector3(0, 1, 0) - zahyou; 
        }
        if (!hudyoke1)
        {
            ido = new Vector3(0, 0, 0) - zahyou; 
        }
        // Each block eases toward its world target (y +1 or -1 when moving aside, the origin
        // otherwise) by 5 × deltaTime of the remaining distance per frame, about 8% per frame at
        // 60 fps.
        zahyou += ido * 5 * Time.deltaTime;
        pos_tr[60].transform.position = zahyou;

        zahyou = pos_tr[61].transform.position;
        ido = Vector3.zero;
        if (hudyoke2)
        {
            ido = new Vector3(0, 1, 0) - zahyou;
        }
        if (!hudyoke2)
        {
            ido = new Vector3(0, 0, 0) - zahyou;
        }
        zahyou += ido * 5 * Time.deltaTime;
        pos_tr[61].transform.position = zahyou;

        zahyou = pos_tr[62].transform.position;
        ido = Vector3.zero;
        if (hudyoke3)
        {
            ido = new Vector3(0, -1, 0) - zahyou;
        }
        if (!hudyoke3)
        {
            ido = new Vector3(0, 0, 0) - zahyou;
        }
        zahyou += ido * 5 * Time.deltaTime;
        pos_tr[62].transform.position = zahyou;
    }
    /// <summary>
    /// Plays one of the named sources at once, moved to the given position. An unknown name falls
    /// back to snd_item, and an empty name or a missing source plays nothing. Unlike playsnd_num,
    /// this is not deferred to the end of the frame.
    /// </summary>
    public void playsnd(string namae, Vector2 positions)
    {
        AudioSource as_temp = snd_item;

        if (namae == "snd_shoot")
        {
            as_temp = snd_shoot;
        }

        if (namae == "snd_item")
        {
            as_temp = snd_item;
        }

        if (namae == "snd_hit")
        {
            as_temp = snd_hit;
        }

        if (namae == "snd_exp_small")
        {
            as_temp = snd_exp_small;
        }

        if (namae == "snd_exp_mid")
        {
            as_temp = snd_exp_mid;
        }

        if (namae == "snd_exp_big")
        {
            as_temp = snd_exp_big;
        }
        if (namae == "snd_exp_huge")
        {
            as_temp = snd_exp_huge;
        }
        if (namae == "snd_bonus")
        {
            as_temp = snd_bonus;
        }
        if (namae == "snd_bonus_jaku")
        {
            as_temp = snd_bonus_jaku;
        }
        if (namae == "snd_charge")
        {
            as_temp = snd_charge;
        }
        if (namae == "snd_extend")
        {
            as_temp = snd_extend;
        }
        if (namae == "snd_bombpre")
        {
            as_temp = snd_bomb_pre;
        }
        if (namae == "snd_bomber")
        {
            as_temp = snd_bomber;
        }
        if (namae == "snd_bombkasu")
        {
            as_temp = snd_bombkasu;
        }
        if (namae == "snd_imobreak")
        {
            as_temp = snd_imobreak;
        }
        if (namae == "snd_warning")
        {
            as_temp = snd_warning;
        }
        if (namae == "snd_missile")
        {
            as_temp = snd_missile;
        }
        if (namae == "snd_countdown")
        {
            as_temp = snd_countdown;
        }
        if (namae == string.Empty)
        {
            return;
        }

        if (as_temp == null)
        {
            return;
        }

        as_temp.transform.position = positions;

        float pit = 1;
        if (namae == "snd_item")
        {
            // Item pitch rises with the gauge from 0.5 to 1.0, so 50% gives 0.75.
            pit = 0.5f + Mathf.Clamp(nekopercent, 0, 100) * 0.005f;
            as_temp.pitch = pit;
        }

        as_temp.Play();
    }
    public AudioSource snd_shoot;
    public AudioSource snd_item;
    public AudioSource snd_hit;
    public AudioSource snd_exp_small;
    public AudioSource snd_exp_mid;
    public AudioSource snd_exp_big;
    public AudioSource snd_exp_huge;
    public AudioSource snd_bomb_pre;
    public AudioSource snd_bomber;
    public AudioSource snd_bombkasu;
    public AudioSource snd_bonus;
    public AudioSource snd_bonus_jaku;
    public AudioSource snd_charge;
    public AudioSource snd_extend;
    public AudioSource snd_imobreak;
    public AudioSource snd_warning;
    public AudioSource snd_missile;
    public AudioSource snd_countdown;

    /// <summary>
    /// audios_pos has 60 slots and audios_ok has 70, so sound numbers must stay below 60 and audios
    /// must hold no more than 60 sources.
    /// </summary>
    private Vector3[] audios_pos = new Vector3[60];
    private bool[] audios_ok = new bool[70];
    public AudioSource[] audios;

    /// <summary>
    /// Queues numbered sound num at a position for playsnd_late. Several requests for the same
    /// number in one frame collapse into one playback at the last position.
    /// </summary>
    public void playsnd_num(int num, Vector2 positions)
    {
        audios_pos[num] = positions;
        audios_ok[num] = true;
    }


    /// <summary>
    /// Cancels a queued play and stops the source if it is playing.
    /// </summary>
    public void stopsnd_num(int num)
    {
        audios_ok[num] = false;
        audios[num].Stop();
    }

    /// <summary>
    /// Plays every queued numbered sound once at its stored position and clears its flag. Null
    /// sources are skipped, but their request is still cleared.
    /// </summary>
    private void playsnd_late()
    {
        for (int i = 0; i < audios.Length; i++)
        {
            if (audios_ok[i])
            {
                audios_ok[i] = false;
                if (audios[i] == null)
                {
                    continue;
                }
                audios[i].transform.position = audios_pos[i];
                audios[i].Play();
            }
        }
    }

    /// <summary>
    /// Unlocks ACH_GOLD once the count since the last bomb reaches 150. The count is cleared only
    /// when the unlock call is actually made.
    /// </summary>
    public void ALDAREX_CheckBombGoldAchievement()
    {
        if (ALDAREXBombGoldCount >= 150)
        {
            if (godde.steamStatsAchs != null)
            {
                godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_GOLD);
                
                ALDAREXBombGoldCount = 0;
            }
        }
    }
}
