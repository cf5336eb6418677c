/*
 * After 0.1 s it slows game time to a tenth and blocks the pause settings. It times on unscaled
 * seconds, so the 3 s wait is real time. It then restores normal speed and removes itself on the
 * same frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class cat_boss_shoukai : MonoBehaviour {
	int sct;
	float grd;
	public AudioSource aud;
	public cat_hero hr;
	public GameObject kurasa;
	public GameObject telop;
	public Collider2D col;

	void Start () {
		hr = GameObject.Find ("hero").GetComponent<cat_hero>();
	}
	void Update () {
		grd += Time.unscaledDeltaTime;
		hr.paus.settingNG = true;
		if (sct == 0) {
			if (grd > 0.1f) {Time.timeScale = 0.1f;}
			movesct (1, 3.0f);
		}
		if (sct == 1) {
			hr.paus.settingNG = false;
			Time.timeScale = 1.0f;
			Destroy (this.gameObject);
		}
	}
	void movesct (int mokusct, float mokugrd = 0f) {
		if (grd >= mokugrd) {
			sct = mokusct;
			grd = 0f;
		}
	}
}
