/*
 * Shows a randomly chosen sprite from sprrrr when it starts.
 */
using UnityEngine;
public class cat_eugene_bomb : MonoBehaviour {
	public Sprite[] sprrrr;
	void Start () {
		SpriteRenderer ss = GetComponent<SpriteRenderer>();
		ss.sprite = sprrrr[Random.Range(0, sprrrr.Length)];
	}
	void Update () {
		
	}
}
