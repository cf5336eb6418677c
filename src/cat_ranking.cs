/*
 * Drives the ranking scene through the inherited sct step. Steps 0 to 9 wake objects 0 to 9, one
 * every half second. Step 10 calls selfmoving_dec_abs_y and waits a second, then step 11 lets up
 * and down scroll pos_tr[0].
 */
using UnityEngine;

public class cat_ranking : cat_basic {
	
	private ud_god godde;
	private float scroll_manual=15.21F;

	// Use this for initialization
	void Start () {
		godde = GameObject.Find ("god").GetComponent<ud_god> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (sct < 10) {
			if (do_once (0.0f)) {
				wakegamtr (sct);
			}
			movesct (sct + 1, 0.5f);
		}


		if (sct == 10) {
			selfmoving_dec_abs_y (2.0f, 0.0f);
			movesct (11, 1.0f);
		}

		//スクロール操作
		if (sct == 11) {
			float buhinspd = 3.0f;
			if (godde.keyup > 0) {
				scroll_manual -= buhinspd * Time.deltaTime;
			}
			if (godde.keyup < 0) {
				scroll_manual += buhinspd * Time.deltaTime;
			}
			
			// The scroll stays between 15.21 and 20.1 and starts at 15.21. It moves 3 units a
			// second.
			scroll_manual = Mathf.Clamp (scroll_manual, 15.21F, 20.1F);
			
			Vector3 buhinpos = pos_tr [0].localPosition;
			buhinpos.y = scroll_manual;
			pos_tr [0].localPosition = buhinpos;
		}

		run ();

	}
}
