/*
 * Shared base for scripted game objects. A subclass calls run once per frame to advance the
 * section timer and apply velocity. It uses movesct, do_once and do_second as a small state
 * machine, where sct is the current section and grd is the seconds spent in it. The other helpers
 * ease values toward targets at a per-second rate, turn transforms on the z axis and spawn prefabs
 * with optional timed destruction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class cat_basic : MonoBehaviour {
	public string charatype;
	public float life = 100.0f;
	public float spd = 5.0f;
	public float firstlife = 100.0f;
	public Vector3 selfmoving = Vector3.zero;
	public Vector3 selfmoving_abs = Vector3.zero;
	public Vector3 selfrotate = Vector3.zero;
	public Vector3 firstrotate = Vector3.zero;
    public Transform[] pos_tr;
    public GameObject[] gam_tr;

	public SpriteRenderer[] sprren;
	public Sprite[] spr;
	public int sct;
	public float grd;
	bool hajime;
	bool hajime_2;
	/// <summary>
	/// Counts down at one unit per second in run and stays within 0 to 1.
	/// </summary>
	public float tenmetsu;
	public bool manualrotate;


	void Start () {
		// Captures the starting rotation so manualrotate begins from the current pose rather than
		// snapping to zero.
		selfrotate = transform.rotation.eulerAngles;
	}
	/// <summary>
	/// The subclass must call this each frame, because no Update here calls it.
	/// </summary>
	public  void run () {
		sectioncheck	();
		tenmetsu = Mathf.Clamp01 (tenmetsu - Time.deltaTime);

		// selfmoving is applied in local space, so it follows the object's facing, while
		// selfmoving_abs below is applied in world space.
		transform.Translate (selfmoving * Time.deltaTime);
		transform.Translate (selfmoving_abs * Time.deltaTime, Space.World);

		if (manualrotate) {
			transform.rotation = Quaternion.Euler (selfrotate);
		}
	}

    /// <summary>
    /// Moves hairu toward dest by dosuu per second without crossing it. For example, hairu 10, dest
    /// 0, dosuu 4 and a 0.5 s frame give 8, and a step that would pass dest stops exactly on it.
    /// </summary>
    public float kazu_dec (float hairu, float dosuu, float dest = 0.0f) {
		if (hairu >= dest) {hairu -= dosuu * Time.deltaTime; if (hairu < dest) {hairu = dest;}}
		if (hairu < dest) {hairu += dosuu * Time.deltaTime; if (hairu >= dest) {hairu = dest;}}
        return hairu;
    }

	public void selfmoving_dec_x (float dosuu, float dest = 0.0f) {
		if (selfmoving.x >= dest) {selfmoving.x -= dosuu * Time.deltaTime; if (selfmoving.x < dest) {selfmoving.x = dest;}}
		if (selfmoving.x < dest) {selfmoving.x += dosuu * Time.deltaTime; if (selfmoving.x >= dest) {selfmoving.x = dest;}}
	}
	public void selfmoving_dec_y (float dosuu, float dest = 0.0f) {
		if (selfmoving.y >= dest) {selfmoving.y -= dosuu * Time.deltaTime; if (selfmoving.y < dest) {selfmoving.y = dest;}}
		if (selfmoving.y < dest) {selfmoving.y += dosuu * Time.deltaTime; if (selfmoving.y >= dest) {selfmoving.y = dest;}}
	}

	public Vector3 randxy (float yoko, float tate) {
		Vector3 hairu = new Vector3 (Random.Range(-yoko, yoko), Random.Range(-tate, tate), 0);
		return hairu;
	}
	public float randrange (float yoko) {
		float hairu = Random.Range(-yoko, yoko);
		return hairu;
	}

	public void wakegamtr (int k) {
		if (gam_tr [k] != null) {
			gam_tr [k].SetActive (true);
		}
	}
	public void slpgamtr (int k) {
		if (gam_tr [k] != null) {
			gam_tr [k].SetActive (false);
		}
	}
	public void mutegamtr_hitbox (int k) {
		if (gam_tr [k] != null) {
			gam_tr [k].GetComponent<Collider2D> ().enabled = false;
		}
	}

	/// <summary>
	/// A non-positive deathtime leaves the spawned object alive, and a positive one destroys it
	/// after that many seconds.
	/// </summary>
	public void emit_prefab_from_postr (GameObject emitpre, int postr_num, float deathtime = -1.0f) {
		if (emitpre != null && pos_tr [postr_num] != null) {
			GameObject hairu = (GameObject)Instantiate (emitpre, pos_tr [postr_num].position, pos_tr [postr_num].rotation);
			if (deathtime > 0) {Destroy (hairu, deathtime);}
		}
	}

	public void selfmoving_dec_abs_y (float dosuu, float dest = 0.0f) {
		if (selfmoving_abs.y >= dest) {selfmoving_abs.y -= dosuu * Time.deltaTime; if (selfmoving_abs.y < dest) {selfmoving_abs.y = dest;}}
		if (selfmoving_abs.y < dest) {selfmoving_abs.y += dosuu * Time.deltaTime; if (selfmoving_abs.y >= dest) {selfmoving_abs.y = dest;}}
	}
	public void selfmoving_dec_abs_x (float dosuu, float dest = 0.0f) {
		if (selfmoving_abs.x >= dest) {selfmoving_abs.x -= dosuu * Time.deltaTime; if (selfmoving_abs.x < dest) {selfmoving_abs.x = dest;}}
		if (selfmoving_abs.x < dest) {selfmoving_abs.x += dosuu * Time.deltaTime; if (selfmoving_abs.x >= dest) {selfmoving_abs.x = dest;}}
	}

	/// <summary>
	/// The switch happens only once grd has reached _grd, so calling this every frame acts as a
	/// timed transition. Switching resets grd and re-arms do_once and do_second for the new
	/// section.
	/// </summary>
	public void movesct (int _sec, float _grd = 0.0f) {
		if (grd >= _grd) {
			grd = 0;
			sct = _sec;
			hajime = false;
			hajime_2 = false;
		}
	}
	/// <summary>
	/// Returns true on the first call in the current section once grd has reached taimu, then false
	/// until movesct changes section.
	/// </summary>
	public bool do_once (float taimu = 0.0f) {
		bool hairu = false;
		if (grd >= taimu && hajime == false) {hajime = true; hairu = true;}
		return hairu;
	}
	public bool do_second (float taimu = 0.0f) {
		bool hairu = false;
		if (grd >= taimu && hajime_2 == false) {hajime_2 = true; hairu = true;}
		return hairu;
	}

	void sectioncheck () {grd += Time.deltaTime;}



	/// <summary>
	/// Returns the direction from me to you in degrees counterclockwise from +x, from 0 to 360. The
	/// cross product's z equals minus the y offset, so points below get 360 minus the unsigned
	/// angle; (0,-1) gives 270.
	/// </summary>
	public float getZdir (Vector3 me, Vector3 you) {
		Vector3 haa = you - me;
		Vector2 dd1 = new Vector2 (haa.x, haa.y);
		Vector2 dd2 = new Vector2 (1, 0);
		float k = Vector2.Angle(dd1, dd2);
		if (Vector3.Cross(dd1, dd2).z > 0) {
			k = 360 - k;
		}
		return k;
	}

	/// <summary>
	/// Turns z toward the target by spee_360delta full turns per second, keeping x and y, and
	/// returns true once within one degree.
	/// </summary>
	public bool turn2pos (Transform trs, Vector3 pos, float spee_360delta = 1.0f) {
		bool _fl = false;
		Vector3 ro = trs.rotation.eulerAngles;
		float k = getZdir (trs.position, pos);
		ro.z = Mathf.MoveTowardsAngle (ro.z, k, spee_360delta * 360f * Time.deltaTime);
		if (Mathf.Abs(Mathf.DeltaAngle (ro.z, k)) < 1.0f) {_fl = true;}
		trs.rotation = Quaternion.Euler (ro);
		return _fl;
	}
	public bool turn2dir (Transform trs, float dir, float spee360td = 1.0f) {
		bool _fl = false;
		Vector3 ro = trs.rotation.eulerAngles;
		float k = dir;
		ro.z = Mathf.MoveTowardsAngle (ro.z, k, spee360td * 360f * Time.deltaTime);
		if (Mathf.Abs(Mathf.DeltaAngle (ro.z, k)) < 1.0f) {_fl = true;}
		trs.rotation = Quaternion.Euler (ro);
		return _fl;
	}
	public void emit (GameObject pref, Vector3 pos, Vector3 rol, float death = -1.0f) {
		GameObject gg = Instantiate(pref, pos, Quaternion.Euler(rol));		
		if (death > 0) {Destroy (gg, death);}
	}
	public void emittrans (GameObject pref, Transform trs, float death = -1.0f) {
		GameObject gg = Instantiate(pref, trs.position, trs.rotation);		
		if (death > 0) {Destroy (gg, death);}
	}
	public void emittrans_rol (GameObject pref, Transform trs, float roloffset = 0.0f, float death = -1.0f) {
		Vector3 hara = trs.rotation.eulerAngles;
		hara.z += roloffset;
		GameObject gg = Instantiate(pref, trs.position, Quaternion.Euler(hara));		
		if (death > 0) {Destroy (gg, death);}
	}
}
