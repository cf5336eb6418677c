/*
 * henkasprite shows sprite spritenum on modesprren; nantoka 0 hides sprren_hide, 1 shows it, and
 * other values leave it unchanged.
 */
using UnityEngine;
public class cat_changesprite : MonoBehaviour {
    public SpriteRenderer modesprren;
    public Sprite[] modespr;
    public int spritenum;
    public int nantoka;
    public SpriteRenderer sprren_hide;
	void Start () {
		
	}
	public void henkasprite () {
		modesprren.sprite = modespr[spritenum]; 
		if (nantoka == 0){sprren_hide.enabled = false;}
		if (nantoka	== 1) {sprren_hide.enabled = true;}
	}
	void Update () {
		
	}
}
