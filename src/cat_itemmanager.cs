/*
 * Runs collectible items and short sprite effects as plain records in itemslist. The emit methods
 * instantiate a prefab, fill a cat_item_koes record and append it. Each Update, itemslist_run
 * sends type 0 and 1 records through runitem and type 2 and above through runeff; both write the
 * record's pos back onto its GameObject. Either routine can mark a record dead, and a second pass
 * then destroys its GameObject and removes it. Both read the hero's sct and position, and treat
 * sct below 5000 as the hero being alive.
 */
using System.Collections.Generic;
using UnityEngine;
using System;                // Required for using Array
using System.IO;             // Required for reading documents
using System.Text;           // Required for using StringBuilder
using UnityEngine.UI;
using System.Linq;           // Required for Select()

public class cat_itemmanager : cat_basic
{
	public cat_hero hr;

	public GameObject prefab_itm;
	public GameObject prefab_itm2;
	public GameObject[] prefab_eff;

	public Sprite[] spr_mazzle1;
	public Sprite[] spr_hahen;
	public Sprite[] spr_exp;
	public Sprite[] spr_ase;
	public Sprite[] spr_exp_sml;
	public Sprite[] spr_smoke_min;
	public Color[] keycolors;

	public Transform tss;//パーティクルを持つ親
	/// <summary>
	/// Owned by this manager: each record's GameObject is destroyed when the record is removed.
	/// </summary>
	private List<cat_item_koes> itemslist=new List<cat_item_koes>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		itemslist_run();

	}

	/// <summary>
	/// typo 0 uses prefab_itm and 1 uses prefab_itm2; any other value instantiates nothing.
	/// </summary>
	public void emititem(Vector3 positi,int typo=0){
		cat_item_koes aru=new cat_item_koes();

		aru.pos=positi;

		if(typo==0)aru.gam=Instantiate(prefab_itm  , positi , Quaternion.identity);
		if(typo==1)aru.gam=Instantiate(prefab_itm2 , positi , Quaternion.identity);

		// The record's pos, not the instantiated object, is the authoritative position. It is
		// copied onto the object each frame, so this z applies from the first update.
		aru.pos.z=0;
		if(typo==9)aru.pos.z=1;
		aru.tyoe=typo;
		// Int Range excludes the max. Direction is therefore 0 to 359 degrees, and speed and
		// upward push are each 3 to 5.
		aru.houkou=UnityEngine.Random.Range(0,360);
		aru.spd=UnityEngine.Random.Range(3,6);
		aru.grav=UnityEngine.Random.Range(3,6);
		// runitem starts the first bounce once grav falls below this negative of the starting
		// push.
		aru.grav_first=-aru.grav;

		itemslist.Add(aru);
	}

	public void emiteff(Transform trs , int typo=0){

		// A null transform is ignored. emiteff_pro_vec takes plain vectors and has no such check.
		if(trs==null)return;

		cat_item_koes aru=new cat_item_koes();

		aru.pos=trs.position;
		aru.gam=Instantiate(prefab_eff[0] , trs.position , trs.rotation);
		aru.pos.z=-1f;
		aru.tyoe=typo;
		// Travel direction follows the source's z rotation, so the effect moves the way the source
		// faces.
		aru.houkou=trs.rotation.eulerAngles.z;
		aru.spd=1;
		aru.sprren=aru.gam.GetComponent<SpriteRenderer>();

		itemslist.Add(aru);
	}

	public void emiteff_pro(Transform trs, int typo=0 , float speeed=0 , float houkouplus=0){

		if(trs==null)return;

		cat_item_koes aru=new cat_item_koes();


		aru.pos=trs.position;
		aru.gam=Instantiate(prefab_eff[0] , trs.position , trs.rotation);
		aru.pos.z=1f;
		aru.tyoe=typo;
		// houkouplus adds that many degrees to the direction; for example, 15 on a source facing 0
		// degrees sends the effect at 15 degrees.
		aru.houkou=trs.rotation.eulerAngles.z+houkouplus;
		aru.spd=speeed;
		aru.sprren=aru.gam.GetComponent<SpriteRenderer>();
		itemslist.Add(aru);
	}

	public void emiteff_pro_vec(Vector3 poss,Vector3 rols ,int typo=0 , float speeed=0 , float houkouplus=0){

		cat_item_koes aru=new cat_item_koes();

		aru.pos=poss;
		aru.gam=Instantiate(prefab_eff[0] , poss , Quaternion.Euler(rols));
		aru.pos.z=1f;
		aru.tyoe=typo;
		aru.houkou=rols.z+houkouplus;
		aru.spd=speeed;
		aru.sprren=aru.gam.GetComponent<SpriteRenderer>();
		itemslist.Add(aru);
	}

	void runeff(int i){
		//よこっちょに飛んでく黒い煙のエフェクト
		int  tyo  =itemslist[i].tyoe;
		int  sct  =itemslist[i].sct  ;
		// grd is read before this frame's increment, so the sorting check below uses last frame's
		// age.
		float grd =itemslist[i].grd  ;

		// Runs once per record, on its first update. It sets the lifetime per type, adds random
		// offsets with randrange, draws a speed between spd and spd+2, and sets a 0.04 s frame
		// interval. Types without a case keep the defaults: life 5 and interval 0.03.
		if(sct==0){
			itemslist[i].sct=1;
			if(tyo==2){
				itemslist[i].life=0.2f;
			}
			//煙
			if(tyo==7){
				itemslist[i].pos.x+=randrange(0.2f);
				itemslist[i].pos.y+=randrange(0.2f);
				itemslist[i].houkou+=randrange(15f);
				itemslist[i].life=0.3f;
				itemslist[i].spd=UnityEngine.Random.Range(itemslist[i].spd,itemslist[i].spd+2);
				itemslist[i].sprgrd_rate=0.040f;
			}

			if(tyo==9){
				itemslist[i].pos.x+=randrange(0.2f);
				itemslist[i].pos.y+=randrange(0.2f);
				itemslist[i].houkou+=randrange(15f);
				itemslist[i].life=0.3f;
				itemslist[i].spd=UnityEngine.Random.Range(itemslist[i].spd,itemslist[i].spd+2);
				itemslist[i].sprgrd_rate=0.040f;
			}

			if(tyo==10){
				itemslist[i].pos.x+=randrange(0.5f);
				itemslist[i].pos.y+=randrange(0.5f);
				itemslist[i].houkou+=randrange(15f);
				itemslist[i].life=0.5f;
				itemslist[i].spd=UnityEngine.Random.Range(itemslist[i].spd,itemslist[i].spd+2);
				itemslist[i].sprgrd_rate=0.040f;
			}

			if(tyo==20){
				itemslist[i].pos.x+=randrange(0.4f);
				itemslist[i].pos.y+=randrange(0.9f);
				itemslist[i].pos.z+=-1f;
				itemslist[i].houkou+=randrange(15f);
				itemslist[i].life=0.5f;
				itemslist[i].spd=UnityEngine.Random.Range(itemslist[i].spd,itemslist[i].spd+2);
				itemslist[i].sprgrd_rate=0.040f;
			}
		}

		// Type 20 falls faster over time. grav drops 5 per second, so after 0.4 s it adds -2 to
		// the vertical speed.
		if (tyo==20) {
			itemslist[i].rol=Mathf.MoveTowardsAngle(itemslist[i].rol,-90f,180f*Time.deltaTime);
			itemslist[i].grav-=5f*Time.deltaTime;
		}

		Vector3 juj=Vector3.zero;
		Vector3 pos=itemslist[i].pos;
		juj.x=Mathf.Cos(itemslist[i].houkou*Mathf.Deg2Rad)*itemslist[i].spd;
		juj.y=Mathf.Sin(itemslist[i].houkou*Mathf.Deg2Rad)*itemslist[i].spd;
		juj.y+=itemslist[i].grav;

		if(hr.sct<5000)itemslist[i].tgtpos = hr.transform.position;

		itemslist[i].grd   +=Time.deltaTime;
		itemslist[i].life  -=Time.deltaTime;

		//kemuri anime
		if(!itemslist[i].noanim)
		{
			// sprgrd starts at 0, so the first update already advances to sprflame 1. Each later
			// advance waits sprgrd_rate seconds.
			itemslist[i].sprgrd-=Time.deltaTime;
			if(itemslist[i].sprgrd<0){
				itemslist[i].sprflame++;
				itemslist[i].sprgrd=itemslist[i].sprgrd_rate;
				int flame=itemslist[i].sprflame;
				if (tyo == 2) {
					// Clamping holds the last sprite once the sequence ends. Type 2 reaches index
					// 6 after six advances, about 0.15 s at the default 0.03 interval, inside its
					// 0.2 s life.
					flame = Mathf.Min(flame, 6);
					itemslist[i].sprren.sprite = spr_mazzle1[flame];
				}
				if (tyo == 3) {
					flame = Mathf.Min(flame, 6);
					itemslist[i].sprren.sprite = spr_mazzle1[flame];
				}
				if (tyo == 7) {
                    // The tint is picked from keycolors by the current stage index, so keycolors
                    // needs an entry for every stage.
                    itemslist[i].sprren.color=keycolors[hr.godde.nowstage];
					flame = Mathf.Min(flame, 5);
					itemslist[i].sprren.sprite = spr_smoke_min[flame];
				}
				if (tyo == 9) {
					flame = Mathf.Min(flame, 8);
					itemslist[i].sprren.sprite = spr_exp_sml[flame];
				}
				if (tyo == 10) {
					flame = Mathf.Min(flame, 8);
					itemslist[i].sprren.sprite = spr_exp[flame];
				}
				if (tyo == 11) {
					flame = Mathf.Min(flame, 8);
					itemslist[i].sprren.sprite = spr_exp[flame];
				}
				if (tyo == 20) {
					flame = Mathf.Min(flame, 6);
					itemslist[i].sprren.sprite = spr_ase[flame];
				}
			}
		}

		// Types 9, 10 and 11 move along z at 10 units per second. After 0.1 s of age they drop to
		// sorting order -1, and they slow by 30 units per second down to a floor of 2.
		if(tyo==10 || tyo==9|| tyo==11)
		{
			pos.z+=10f*Time.deltaTime;

			if(grd>0.1f)itemslist[i].sprren.sortingOrder=-1;
			itemslist[i].spd=Mathf.Max(itemslist[i].spd - Time.deltaTime*30f,2f);
		}

		// Expiry goes through sct 5000 and then dead. itemslist_run removes the record after this
		// frame's position update.
		if (itemslist [i].life < 0) {
			itemslist [i].sct = 5000;
        }

		pos+=juj*Time.deltaTime;
		itemslist[i].pos=pos;
		itemslist[i].gam.transform.position=itemslist[i].pos;

		if(itemslist[i].sct==5000){
			itemslist[i].dead=true;
		}
	}

	void itemslist_run(){

		if(itemslist.Count <= 0)return;

		for(int i=0 ; i<itemslist.Count ; i++){
			// The branches are exclusive: types below 2 are collectibles, 2 and above are effects.
			if(itemslist[i].tyoe < 2 ){
				runitem(i);
			}

			if(itemslist[i].tyoe >= 2 ){
				runeff(i);
			}
		}

		// Removal runs after every record has been updated, so indexes in the first loop stay
		// valid. i-- re-checks the element that shifted into the removed slot.
		for(int i=0 ; i<itemslist.Count ; i++){
			if (itemslist [i].dead) {
				Destroy(itemslist[i].gam);
				itemslist.RemoveAt(i);
				i--;
			}
		}
	}

	void runitem(int i){

		Vector3 juj=Vector3.zero;
		Vector3 pos=itemslist[i].pos;
		juj.x=Mathf.Cos(itemslist[i].houkou*Mathf.Deg2Rad)*itemslist[i].spd;
		juj.y=Mathf.Sin(itemslist[i].houkou*Mathf.Deg2Rad)*itemslist[i].spd;

		// While the hero is alive the target follows it. Otherwise the last position is kept, and
		// the end of this method sends any homing item back to state 0.
		if(hr.sct<5000)itemslist[i].tgtpos = hr.transform.position;

		itemslist[i].grd   +=Time.deltaTime;
		// Outward speed decays 10 units per second down to 0.
		itemslist[i].spd  -=Time.deltaTime*10f;
		itemslist[i].spd=Mathf.Max(itemslist[i].spd,0);

		// Bounce trace: grav falls 20 per second. With a start of 4, grav_first is -4. After 0.4 s
		// grav is reset to 2 (chakuti 1); after another 0.2 s it drops below -2 and is zeroed for
		// good (chakuti 2).
		itemslist[i].grav       -=Time.deltaTime*20;
		if (itemslist[i].grav < itemslist[i].grav_first && itemslist[i].chakuti==0) {
			itemslist[i].grav =2;
			itemslist[i].chakuti=1;
		}

		if (itemslist[i].grav <-2 && itemslist[i].chakuti==1) {
			itemslist[i].grav =0;
			itemslist[i].chakuti=2;
		}

		if (itemslist[i].chakuti ==2) {
			itemslist[i].grav =0;
		}



		//外に飛んでく
		if(itemslist[i].sct==0){
			
			juj.x-=1.5f;
			if(pos.x<-4.5f)itemslist[i].sct=1;

			if(itemslist[i].chakuti <2)itemslist[i].gam  .transform.Rotate(new Vector3(0,0,-360f)*2f*Time.deltaTime);
			if(itemslist[i].chakuti==2)itemslist[i].gam  .transform.Rotate(new Vector3(0,0,-360f)*0.5f*Time.deltaTime);
		}

		//追いかけるぞー
		if(itemslist[i].sct==1){
			juj.x=3;
			itemslist[i].gam  .transform.Rotate(new Vector3(0,0,-360f)*1f*Time.deltaTime);
		}




		juj.y+=itemslist[i].grav;

		pos+=juj*Time.deltaTime;

		pos.y=Mathf.Clamp(pos.y ,-3.34f, 3.34f );

		//プレイヤーが生きてるとき
		if(hr.sct<5000){
			Vector3 sar=itemslist[i].tgtpos-pos;
			float mgn = sar.sqrMagnitude;
			//追いかけるぞー距離近になったら
			if (mgn <3) {
				itemslist[i].sct =10;
			}
			//追いかける
			if(itemslist[i].sct==10 && itemslist[i].grd > 0.3f)
			{
				// Homing moves 20 units per second. mgn was measured before this move, so
				// collection triggers on a later frame's check within about 0.32 units.
				pos+=sar.normalized*Time.deltaTime*20;
				//ｹｰﾌｧ取った
				if(mgn<0.1f){
					itemslist[i].sct =20;
				}
			}

			//プレイヤーｹｰﾌｧＧＥＴ時のオーディオ（無料取得）
			if(itemslist[i].sct==20){
				if(itemslist[i].tyoe==0){
                    hr.playsnd("snd_item" , pos);
					hr.addneko(false);
					hr.addscore(10,false);
				}
				//ゴールドｹｰﾌｧ（ゴールド取得）
				if(itemslist[i].tyoe==1){
					hr.playsnd_num(15 , pos);
					hr.addneko(true);
					hr.addscore_raw (55550);

                    // The gold bomb count and its achievement check are skipped when godde is null
                    // or when gametype or jikitype is 5.
                    if (hr.godde != null && hr.godde.gametype != 5 && hr.godde.jikitype != 5)
                    {
                        hr.ALDAREXBombGoldCount++;
                        hr.ALDAREX_CheckBombGoldAchievement ();
                    }
				}
				itemslist[i].dead =true;
			}
		}

		//追跡ｽﾄｯﾌﾟ時に，追跡中の時，初期状態へ
		if(hr.sct>=5000 && itemslist[i].sct >=10){
			itemslist[i].sct=0;
		}

		itemslist[i].pos=pos;
		itemslist[i].gam.transform.position=itemslist[i].pos;
	}
}



/// <summary>
/// Mutable per-item record shared by runitem and runeff. It is created with new and used here only
/// as data.
/// </summary>
public class cat_item_koes : UnityEngine.Object{
	public GameObject gam;
	public bool noanim;
	public float spd;
	public float rol;
	public float houkou;
	/// <summary>
	/// Bounce stage: 0 before the first landing, 1 during the small hop, 2 landed.
	/// </summary>
	public int chakuti=0;
	/// <summary>
	/// State value. Items use 0, 1, 10 and 20; effects use 0 before setup, 1 after setup, and 5000
	/// when expired.
	/// </summary>
	public int sct=0;
	/// <summary>
	/// Age in seconds.
	/// </summary>
	public float grd;
	public float grav_first;
	/// <summary>
	/// Extra vertical speed added each frame.
	/// </summary>
	public float grav;
	public int tyoe;
	public SpriteRenderer sprren;
	/// <summary>
	/// Seconds left until the next sprite frame.
	/// </summary>
	public float sprgrd=0;
	public float life=5;
	public int sprflame=0;
	public float sprgrd_rate=0.03f;
	public bool dead=false;
	public Vector3 tgtpos=Vector3.zero;
	public Vector3 pos=Vector3.zero;
}
