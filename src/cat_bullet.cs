using UnityEngine;

/// <summary>
/// A bullet of the hero (tag bullet_hero) or of an enemy (tag bullet_enemy). It flies by selfmoving
/// through run(); what it hits calls hitreact, which removes it unless it is a bomb or fire that
/// passes through.
/// </summary>
public class cat_bullet : cat_basic {
	public float atk = 10.0f;
	public int atk_uchikomi = 300;
	public string bullettype = "normal";

	private cat_hero hr;

	void Start () {
		GameObject hero = GameObject.Find ("hero");
		if (hero != null) {
			hr = hero.GetComponent<cat_hero> ();
		}
	}

	void Update () {
		// Enemy bullets vanish while the hero's tamakesi is running.
		if (tag == "bullet_enemy" && hr != null && hr.tamakesi > 0) {
			Destroy (gameObject);
		}

		run ();

		// Gone once it is well outside the playfield.
		Vector3 pos = transform.position;
		if (Mathf.Abs (pos.x) > 10f || Mathf.Abs (pos.y) > 8f) {
			Destroy (gameObject);
		}
	}

	public void hitreact () {
		if (bullettype == "bomb" || bullettype == "fire") {
			return;
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// Drops one plain token where the bullet is, through the hero's item manager.
	/// </summary>
	public void uchikomiitem () {
		if (hr != null && hr.itmmgr != null) {
			hr.itmmgr.emititem (transform.position, 0);
		}
	}
}
