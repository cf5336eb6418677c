/*
 * On start it copies the score and the character sprites from the object named "god", then unlocks
 * achievements by character, continue use and difficulty. Each frame it animates the scene and
 * scrolls the staff roll. After enough roll time it moves through sections 9 and 10 to the ranking
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cat_ending : cat_basic {
	private ud_god godde;
	public numberss sco;

	public Transform hum;
	private float tim;
	private float nagasa;
	public Sprite[] herosprite;
    public Sprite[] lastpicsprite;
	public Transform staffroll;
	public Transform bgcam;
	private float rollspd = 1.5f;
	private float baispd = 1.0f;
	public float shuuten = -264.25f;
	public float lasttiming = 200.0f;
	
	void Start () {
		godde = GameObject.Find ("god").GetComponent<ud_god>();
		sco.allnum = godde.now_score;
		sprren[0].sprite = herosprite[godde.jikitype];
		sprren[1].sprite = lastpicsprite[godde.jikitype];

		if (godde.steamStatsAchs != null) {
			godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_COMPLETEGAME);

			if (godde.jikitype == 5) {
				godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_COMPLETEGINNOSUKE);
			}
			if (godde.be_continued == false) {
				godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_COMPLETENOCONTINUE);
				if (godde.nannidotype == 0 || godde.nannidotype == 2) {
					godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_COMPLETEHARD);
					if (godde.nannidotype == 2) {
						godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_COMPLETEDEATH);
					}
				}
			}
		}
	}
	void Update () {
		tim += Time.deltaTime;
		// nagasa advances at baispd, so the 20x speed also shortens the wait: a lasttiming of 200
		// is reached in 10 s instead of 200.
		nagasa += baispd * Time.deltaTime;

		Vector3 hara = new Vector3 (0, Mathf.Sin (Time.time * 2f) * 0.5f, 0);
		hum.position = hara;

		// The roll scrolls left until shuuten and is then snapped exactly onto it.
		if (staffroll.localPosition.x > shuuten) {
			staffroll.Translate (Vector3.left * rollspd * baispd * Time.deltaTime);
		}
		if (staffroll.localPosition.x <= shuuten) {
			staffroll.localPosition = new Vector3 (shuuten, 0, 0);
		}

		Vector3 rand = new Vector3 (1f, Mathf.Sin (Time.time * 0.25f) * 0.3f);
		bgcam.Translate(rand * Time.deltaTime);

		float tyou = 2.4f + Mathf.Sin (Time.time * 4f) * 0.3f;
		Vector3 harasca = new Vector3 (tyou, tyou, tyou);
		pos_tr [0].localScale = harasca;

		if (sct == 0) {
			if (godde.keyz > 0) {
				baispd = 20.0f;
			}
			if (godde.keyz == 0) {
				baispd = 1.0f;
			}
			// Without a continue the ending plays section 9, which waits 30 s after fading the
			// music before section 10; otherwise it goes straight to 10.
			if (nagasa >= lasttiming) {
				if (godde.be_continued == false) {
					movesct (9);
				} else {
					movesct (10);
				}
			}			
		}
		if (sct == 9) {
			if (do_once ()) {
				gam_tr [2].GetComponent<ud_sound> ().fadeout = true;
				wakegamtr (0);
			}
			movesct (10, 30.0f);
		}
		if (sct == 10) {
			if (do_once ()) {
				wakegamtr(1);
			}
			if (grd > 1.0f) {
				SceneManager.LoadScene("03_ranking");
			}
		}

		// Advances grd, which the section timing above depends on.
		run ();
	}
}
