/*
 * Sets the material color "_Tenmetsu" from affectchr.tenmetsu: clear when it is not positive,
 * otherwise alternating between two tints.
 */
using UnityEngine;

public class cat_tenmetsu : MonoBehaviour {
	
	private SpriteRenderer spr;
	public cat_basic affectchr;

	void Start () {
		spr=GetComponent<SpriteRenderer>();
	}

	void Update () {

		if(affectchr == null){return;}

		Color col=new Color(0f,0f,0f,0f);

		if(affectchr.tenmetsu > 0.0f){
			col=new Color(0.5f,0.3f,0f,0f);

			// The tint switches every 0.03; for example, 0.07 % 0.06 = 0.01 selects the weaker
			// color.
			if(affectchr.tenmetsu % 0.06f < 0.03f){
				col=new Color(0.2f,0.1f,0f,0f);
			}
		}

		spr.material.SetColor ("_Tenmetsu", col);
	}
}
