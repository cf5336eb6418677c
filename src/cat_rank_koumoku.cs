/*
 * Draws one row of a ranking table, the entry at index arraynum. It fills the name, date, stage,
 * score and sprites once, then does nothing until hyoujied is cleared again. In the Local view it
 * reads the array set chosen by nannidotype; otherwise it reads the downloaded Steam scores.
 */
using UnityEngine;

public class cat_rank_koumoku : MonoBehaviour {

	private ud_god godde;

	public bool hyoujied;
	public int arraynum;

	public TextMesh namae;
	public TextMesh nichiji;
	public TextMesh stagename;
	public numberss scorenum;

	public SpriteRenderer stagesprren;
	public Sprite[] stagesprite;

	public SpriteRenderer ranksprren;
	public Sprite[] ranksprite;

	// Use this for initialization
	void Start () {
		godde = GameObject.Find ("god").GetComponent<ud_god> ();
	}
	
	void Update () {
		
		// Runs only on the first frame and after ALDAREXUpdateScoreTexts clears the flag.
		if (hyoujied == false) {
			hyoujied = true;

			//local
			if(godde.leaderboardViewType == ud_god.LeaderboardViewType.Local){

				if (godde.nannidotype == 0) {
					
					stagesprren.sprite = stagesprite [godde.myData._iUser.ranktype [arraynum]];
					scorenum.allnum = godde.myData._iUser.rankscore [arraynum];
					namae.text = godde.myData._iUser.rankname [arraynum];
					nichiji.text = godde.myData._iUser.ranknichiji [arraynum];
					stagename.text = godde.myData._iUser.rankstage [arraynum];

				}
				
				if (godde.nannidotype == 1) {
					
					stagesprren.sprite = stagesprite [godde.myData._iUser.ranktype_easy [arraynum]];
					scorenum.allnum = godde.myData._iUser.rankscore_easy [arraynum];
					namae.text = godde.myData._iUser.rankname_easy [arraynum];
					nichiji.text = godde.myData._iUser.ranknichiji_easy [arraynum];
					stagename.text = godde.myData._iUser.rankstage_easy [arraynum];
				}

				
				if (godde.nannidotype == 2) {
					
					stagesprren.sprite = stagesprite [godde.myData._iUser.ranktype_death [arraynum]];
					scorenum.allnum = godde.myData._iUser.rankscore_death [arraynum];
					namae.text = godde.myData._iUser.rankname_death [arraynum];
					nichiji.text = godde.myData._iUser.ranknichiji_death [arraynum];
					stagename.text = godde.myData._iUser.rankstage_death [arraynum];
				}

			}
			//steam
			else{
				
				// Same mapping as the upload: nannidotype 0 maps to list 1, 2 maps to 2 and
				// anything else to 0.
				int nannidotype = 0;
				if (godde.nannidotype == 0) {
					nannidotype = 1;
				} else if (godde.nannidotype == 2) {
					nannidotype = 2;
				}
				
				// Checks both that the list exists and that it has a row at arraynum. For example,
				// with seven downloaded entries, rows 7 and up are blanked with stage sprite 0 and
				// score 0.
				if(godde.steamScores.Count > nannidotype && arraynum < godde.steamScores[nannidotype].m_scores.Count){
					stagesprren.sprite = stagesprite[godde.steamScores[nannidotype].m_scores[arraynum].m_catType];
					scorenum.allnum = godde.steamScores[nannidotype].m_scores[arraynum].m_score;
					namae.text = godde.steamScores[nannidotype].m_scores[arraynum].m_name;
					nichiji.text = godde.steamScores[nannidotype].m_scores[arraynum].m_dateText;
					stagename.text = godde.steamScores[nannidotype].m_scores[arraynum].m_stageText;
				} else{
					stagesprren.sprite = stagesprite[0];
					scorenum.allnum = 0;
					namae.text = string.Empty;
					nichiji.text = string.Empty;
					stagename.text = string.Empty;
				}

			}

			// ranksprite needs one sprite for each arraynum in use.
			ranksprren.sprite = ranksprite [arraynum];
		}

	}
}
