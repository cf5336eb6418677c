using UnityEngine;

/// <summary>
/// A character root whose overlap data sits in chr, as ud_god's kasanari_yoke2 reads it. Nothing in
/// this game creates one.
/// </summary>
public class ud_basic : MonoBehaviour {
	public ud_chara chr;
}
