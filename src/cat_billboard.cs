/*
 * Each frame, depending on type, it resets rotation to rol and tints the sprite grey by depth, or
 * scales the object by its y rotation. Type 3 also mirrors the sprite by the parent's yaw.
 */
using UnityEngine;
public class cat_billboard : MonoBehaviour {
	public int type;
	public Vector3 rol;
	private SpriteRenderer sps;
	public float deapth = 5.0f; //。。。。。。奥行き深度。。。。。。type0,3
	public float ratio = 0.5f; //。。。。。。奥行き倍率。。。。。。type0,3

	void Start () {
		sps = GetComponent<SpriteRenderer> ();
	}
	void Update () {
		if (sps == null) {
			sps = GetComponent<SpriteRenderer> ();
		}
		Vector3 rotations = transform.rotation.eulerAngles;
		float ss = 1.0f;
		if (type == 0) {////。。。。。。基本タイプ。遠いほど暗くする。
			transform.rotation = Quaternion.Euler (rol); //。。。。。。回転値は初期化
			// Larger z gives a darker tint. With deapth 5 and ratio 0.5, z 3 gives 1.0 and z 4
			// gives 0.5.
			float hyoka = -( transform.position.z - deapth) * ratio;
			if (sps != null) {
				sps.color = new Color(hyoka, hyoka, hyoka, sps.color.a);
			}
		}
		if (type == 1) {
			if (rotations.y > 0 && rotations.y < 180) {
				// The scale is 0.5 at a y angle of 90 and rises toward 1.0 near 0 or 180.
				ss = 1.0f - (0.5f - Mathf.Abs((rotations.y - 90) / 180));
				transform.localScale = new Vector3 (ss, ss, ss);
			}
		}
		if (type == 2) {////。。。。。。基本タイプ　から、奥行情報z成分を1.0に。
			transform.rotation = Quaternion.Euler (rol);
			float hyoka = -( transform.position.z - 1.0f);
			if (sps != null) {
				sps.color = new Color(hyoka, hyoka, hyoka, sps.color.a);
			}
		}
		if (type == 3) {
			bool haha = false;
			// Later checks win, so the sprite flips when the parent's y Euler angle, reported from
			// 0 to 360, is at least 90. This type needs a parent transform.
			if (transform.parent.rotation.eulerAngles.y < 90f) {haha = false;}
			if (transform.parent.rotation.eulerAngles.y <= -90f) {haha = true;}
			if (transform.parent.rotation.eulerAngles.y >= -90f) {haha = false;}
			if (transform.parent.rotation.eulerAngles.y >= 90f) {haha = true;}
			GetComponent<SpriteRenderer>().flipX = haha;

			transform.rotation = Quaternion.Euler (rol);
			float hyoka = -( transform.position.z - deapth) * ratio;
			if (sps != null) {
				sps.color = new Color(hyoka, hyoka, hyoka, sps.color.a);
			}
		}
	}
}
