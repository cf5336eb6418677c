using UnityEngine;

/// <summary>
/// A character's overlap data, read and pushed apart by ud_god's kasanari_yoke. Nothing in this
/// game creates one.
/// </summary>
public class ud_chara : MonoBehaviour {
	public bool kasanari_pushed;
	public Vector3 kasanari_pushvec;
	public float kasanari_length;
	public float kasanari_strengs;
	public int sct;
}
