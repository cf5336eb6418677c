/*
 * On start, if the hero's godde has the ura flag for this charatype ("1" to "4"), calls wakegamtr
 * and slpgamtr on fixed indexes; type "1" also plays "ura". For type "4", Update spins pos_tr[0]
 * about y at kaiten times 10 degrees per second.
 */
using UnityEngine;

public class cat_ura : cat_basic
{
	private cat_hero hr;

	//アニメーター
	public Animator[] anim;
	//しっぽ回転スピード
	public float kaiten;

	private float nowrol;

	void Start () {
		hr=GameObject.Find("hero").GetComponent<cat_hero>();
	
		if(charatype=="1"  && hr.godde.ura_stage1){
			anim[0].Play("ura");
			wakegamtr(1);
			slpgamtr(0);
		}
		if(charatype=="2" && hr.godde.ura_stage2){
			wakegamtr(1);
			slpgamtr(0);
		}
		if(charatype=="3" && hr.godde.ura_stage3){
			wakegamtr(1);
			slpgamtr(0);
		}
		if(charatype=="4"  && hr.godde.ura_stage4){
			wakegamtr(1);
			slpgamtr(0);
			wakegamtr(3);
			slpgamtr(2);
		}

	}
	
	void Update () {
		nowrol+=kaiten*10f*Time.deltaTime;
		if(charatype=="4"){
			pos_tr[0].rotation=Quaternion.Euler(0,nowrol,0);
		}
	}
}
