/*
 * Runs the behaviour of every enemy and boss type from one cat_basic subclass. Each Update
 * advances timers and, once life is gone, disables the collider and calls movesct toward 5000 for
 * normal enemies or 4000 for bosses. It then dispatches on charatype to a per-type routine and
 * finishes with run(). Routines branch on the state number sct: many bosses leave via 3000 on a
 * time limit, play explosions at 4000 through the renbaku helpers, and at 5000 death_kyo pays
 * score, drops items and removes or hides the object. Trigger callbacks apply hero bullet damage
 * and open the bombered and brave windows that death_kyo reads; both windows decay until sct
 * reaches 4000 and are copied to oya_chr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cat_enemy : cat_basic {

	/// <summary>
	/// Score value passed to hr.addscore when death_kyo or the kikyousan arm pays out a kill.
	/// </summary>
	public int suten = 100;
	public cat_hero hr;
	public Collider2D col;
	/// <summary>
	/// Seconds since this enemy started updating; boss routines compare it with 100 to 200 s to
	/// force a leave or end state, and the debug Y key jumps it to 298.
	/// </summary>
	private float entiretime = 0;
	/// <summary>
	/// Countdown reset to 0.06 s whenever it drops below zero, so dasuase runs at most about 16
	/// times per second when asedasu is set.
	/// </summary>
	private float x06grd = 0;
	public bool asedasu;
	/// <summary>
	/// When true, hero bullets still get hitreact() but deal no damage, set no bomb flag and give
	/// no score.
	/// </summary>
	public bool muteki;
	/// <summary>
	/// Set to 0.5 s by bomb, fire or homing-bomb hits and decayed each frame; if still above zero
	/// at the kill, death_kyo pays bomb score and marks the dropped item as bombered instead of
	/// braved.
	/// </summary>
	private float bombered = 0;
	public GameObject prefab_bullet;
	public GameObject prefab_exp;
	public GameObject prefab_exp_sub;
	public GameObject prefab_exp_sub2;
	public GameObject prefab_item;
	public GameObject prefab_hahen;
	public GameObject prefab_braveset;
	public string snd_exp_shurui = "snd_exp_mid";
	public string snd_exp_sub_shurui = "snd_exp_mid";
	public string snd_exp_sub_shurui2 = "snd_exp_mid";
	/// <summary>
	/// Parent enemy that receives this enemy's brave and bombered values every frame, so a kill on
	/// the parent is scored by the child's last hit state.
	/// </summary>
	public cat_enemy oya_chr;
	/// <summary>
	/// When set, Start re-parents the enemy under the "yokoscroll" object, so it moves with that
	/// object.
	/// </summary>
	public bool yokoscroll;
	public Animator[] anim;
	/// <summary>
	/// Countdown between staggered explosions, shared by the renbaku helpers, senkan and the
	/// mokuren engine; each resets it to its own interval.
	/// </summary>
	private float deathbaku = 0;
	private float bakubaku = 0;
	/// <summary>
	/// Index into pos_tr for the senkan chain explosion: entries 0 to 10 explode in turn, and
	/// reaching 11 triggers the final blast.
	/// </summary>
	private int bakuhanum = 0;
	/// <summary>
	/// Set in Start when the enemy spawns below y = 0; kurage and donut use it to mirror their
	/// vertical motion.
	/// </summary>
	private bool downer;
	private Vector3 hrpos;
	private cat_scroller bgscr;
	/// <summary>
	/// Reused timer or speed depending on type: interval between arm explosions, spawn interval for
	/// potatomash, gam_tr[19] emission interval in renbaku_lastboss, and spin speed in boss_gyunyu.
	/// </summary>
	private float ude_baku = 0;
	/// <summary>
	/// Next pos_tr index for the kikyousan arm's piece-by-piece explosion.
	/// </summary>
	private int ude_num = 0;
	/// <summary>
	/// Copy of transform.position taken each Update before dispatch; routines and gamengai_dest
	/// read it, and niku and tutinoko modify it and write it back.
	/// </summary>
	private Vector3 pos = Vector3.zero;
	/// <summary>
	/// Set to 1 while a "hantei_hero" collider touches this enemy and decayed each frame; above
	/// zero at the kill it plays sound 7 and marks the item as braved.
	/// </summary>
	private float brave = 0;
	/// <summary>
	/// Vertical speed for niku: it starts at 2 and falls by 3 per second.
	/// </summary>
	private float grav = 2f;
	/// <summary>
	/// Current tilt angle that katamuki_moku pulls toward; katamukigrd counts down to the next
	/// random target in potatomash.
	/// </summary>
	private float katamuki = 0;
	private float katamuki_moku = 0;
	private float katamukigrd = 0;
	/// <summary>
	/// Random destination picked for the tutinoko head in its roaming state.
	/// </summary>
	private Vector3 randmoku;
	/// <summary>
	/// Accumulated seconds for tutinoko; after the first second it calls wakegamtr(5) every frame.
	/// </summary>
	private float shoukaimade = 0;
	public bool bossdesu;

	/// <summary>
	/// Caches the hero, starting rotation and starting life; firstlife feeds the 30% sweat
	/// threshold in dasuase.
	/// </summary>
	void Start()
	{
		hr=GameObject.Find("hero").GetComponent<cat_hero>();
		selfrotate = transform.rotation.eulerAngles;
		firstrotate = selfrotate;
		firstlife = life;

		if (yokoscroll) {transform.SetParent(GameObject.Find("yokoscroll").transform);}

		col = GetComponent<Collider2D>();

		if(transform.position.y < 0) downer = true;

		// The no-damage boss flag is only armed outside gametype 5; boss_peiyo and boss_mozuku
		// read it at their 4000 state to unlock an achievement.
		if(hr!=null && hr.godde!=null && hr.godde.gametype!=5) {
			if (charatype == "boss_peiyo" || charatype == "boss_mozuku") {
				Debug.Log("No damage boss challenge started.");
				hr.ALDAREXIsNoDamageBoss = true;
			}
		}
	}
	
	/// <summary>
	/// Order matters: timers tick first, death states are requested next, pos is cached before the
	/// per-type routine reads it, and run() comes last.
	/// </summary>
	void Update(){
		entiretime+=Time.deltaTime;
		x06grd-=Time.deltaTime;

		// Debug keys: Y pushes entiretime past the boss time limits, and G zeroes life to force
		// the death path.
		if (hr.godde.nowdebug) {
			if(Input.GetKeyUp(KeyCode.Y)) {entiretime = 298;}
			if(Input.GetKeyUp(KeyCode.G)) {life = 0;}
		}

		// sctの変化で、自動的にprefabがまかれるサイズ大の爆破を行う。
		if (life <= 0) {
			// Disabling the collider stops further bullet hits and score from a body that is
			// already dying.
			if(col!=null) col.enabled = false;
			// Normal enemies go straight to 5000, where death_kyo acts. Bosses stop at 4000 so
			// renbaku_boss can play explosions before calling movesct(5000, 4).
			if(!bossdesu) if(sct < 5000) movesct(5000, 0);
			if(bossdesu) if(sct < 4000) movesct(4000, 0);
		}

		pos = transform.position;

		// oya_chrで、死亡時に複数個一斉死させられるようにした。
		if (oya_chr != null) {
			// Copied every frame so whatever hit this child last is what the parent's death_kyo
			// sees.
			oya_chr.brave = brave;
			oya_chr.bombered = bombered;
		}

		// A charatype with no case runs no routine here, but still gets the shared timers and
		// run().
		switch(charatype){
		case "bgmfader": bgmfader(); break;
		case "bgmfader2": bgmfader(); break;

		// テスト用。Enemyとして出てきた状態で、Ｇと押すと倒せる。 
		case "test": tester(); break;
		case "test_nothing": tester(); break;
		case "test_nodest": tester(); break;
		case "test_inv": tester(); break;
		case "test_oya": tester_oyabreak(); break;

			// 汎用型。
		case "itemcarry": itemcarry(); break;
		case "kemusi2": kemusi2(); break;
		case "musi": musi(); break;
		case "kurage": kurage(); break;
		case "kurage_warp": kurage(); break;
		case "capsule": capsule(); break;
		case "capsule_nakami": capsule_nakami(); break;
		case "capsule_nakami_b": capsule_nakami(); break;
		case "capsule_ko": capsule_ko(); break;
		case "tori": tori(); break;

			// やや詳しい型
		case "ibo": ibo(); break;
		case "ibo_mother": ibo_mother(); break;
		case "jelly": jelly(); break;
		case "jelly_boss": jelly(); break;
		case "plane": plane(); break;
		case "plane_heli": plane(); break;
		case "plane_bomb": plane_bomb(); break;
		case "tower": tower (); break;
		case "sensha": sensha(); break;
		case "suihan": suihan(); break;

		case "senkan": senkan (); break;
		case "senkan_houdai": senkan_houdai(); break;
		case "senkan_houdai_head": senkan_houdai(); break;

		case "mambo": mambo (); break;
		case "mambo_tori": mambo_tori(); break;
		case "waller": teki_waller(); break;
		case "waller_oya": teki_waller_oya(); break;
		case "waller_oya_1up": teki_waller_oya(); break;
		case "hito": hito(); break;
		case "hako": hako(); break;
		case "hako_ue": hako(); break;
		case "kaeru": frog(); break;
		case "torso": torso(); break;
		case "nyoki": nyoki(); break;
		case "fuyuu": fuyuu(); break;
		case "donut": donut(); break;
		case "niku_emitter": niku_emitter(); break;
		case "niku": niku(); break;
		case "imomushi": imomushi(); break;
		case "armed": armed_ch(); break;
		case "armed_ko": armed_ch_ko(); break;

			// ボス型
		case "melt": boss_melt (); break;
		case "broken": boss_broken(); break;
		case "hominglaser": boss_hominglaser();break;
		case "straightlaser": boss_straightlaser();break;
		case "sausage": sausage();break;
		case "nikujin": boss_nikujin (); break;
		case "nikujin_bmr": boss_nikujin_boomer (); break;
		case "nikujin_ssg": boss_nikujin_sausage (); break;
		case "boss_nikujin_insuru": boss_nikujin_insuru (); break;

		case "trucker": boss_trucker (); break;
		case "trucker_missile": boss_trucker_missile (); break;
		case "tekkyuu": boss_trucker_tekkyuu (); break;
		case "trucker_pilot": boss_trucker_pilot (); break;

		case "fuzai": boss_fuzai (); break;

		case "boss_peiyo": boss_peiyo (); break;
		case "boss_peiyo_bit_oya": boss_peiyo_bit_oya (); break;
		case "boss_peiyo_bit_ko": boss_peiyo_bit_ko (); break;

		case "kouen": boss_kouen (); break;

		case "boss_mozuku": boss_mozuku (); break;
		case "boss_mozuku_missile": boss_mozuku_missile (); break;

		case "boss_gyunyu": boss_gyunyu (); break;
		case "boss_gyunyu_houdai": boss_gyunyu_houdai (); break;

		case "baikonur": boss_potatomash (); break;
		case "baikonur_arm": boss_potatomash_claws (); break;
		case "potato_imo": boss_potatomash_imo (); break;
		case "imo_ko": boss_potatomash_imo_ko (); break;

		case "kikyousann": boss_kikyousan (); break;
		case "kikyousann_arm": boss_kikyousan_arm (); break;

		case "mokuren": boss_mokuren_shuttle (); break;
		case "shuttle_houdai": boss_mokuren_shuttle_houdai (); break;
		case "mokuren_core": boss_mokumokuren (); break;
		case "mokuren_burner": boss_mokuren_engine (); break;
		case "mokuren_missile": boss_mokuren_missile (); break;
		case "mokuren_ball" : boss_mokuren_ball(); break;

		case "tutinoko": boss_tutinoko (); break;
		case "tutinoko_head": boss_tutinoko_head (); break;
		case "tutinoko_missile": boss_tutinoko_missile (); break;
		}

		if(x06grd<0){
			x06grd=0.06f;

			if(asedasu)dasuase();
		}

		// 撃破演出(sct4000)以降は、減衰を止める。
		if (sct < 4000) {
			bombered = Mathf.Max (bombered - Time.deltaTime, 0);
			brave = Mathf.Max (brave - Time.deltaTime, 0);
		}

		//共通終了
		run();
	}

	//さしかかるとアセアセドカドカドン
	void dasuase(){
		// Fires only below 30% of starting life and before any leave or death state; for example,
		// with firstlife 1000, life must drop under 300 while sct is under 3000.
		if((life<firstlife*0.3f)&&(sct<3000)){
			Vector3 masuda = transform.position;
			// Emits from the first pos_tr marker when it exists, otherwise from the enemy's own
			// position.
			if (pos_tr.Length > 0 && pos_tr[0] != null) masuda = pos_tr[0].position;
			hr.itmmgr.emiteff_pro_vec(masuda,new Vector3(0,0,randrange(30)) ,20 ,4 ,0);
		}
	}

	// ブレイク型ブレイブ
	// 触っていれば判定有効
	void OnTriggerStay2D(Collider2D aite){
		// Refreshed every physics step of contact, so brave stays at 1 while touching and decays
		// only after separation.
		if (aite.tag == "hantei_hero") {
			brave = 1f;
		}
	}

	/// <summary>
	/// Handles each collider tag separately; one contact can match several of the blocks below.
	/// </summary>
	void OnTriggerEnter2D(Collider2D aite){

		// 自機のたまが当たった。
		if(aite.tag=="bullet_hero"){
			cat_bullet hh=aite.GetComponent<cat_bullet>();
			// hitreact is called before the muteki check, so bullets are consumed even by
			// invincible enemies.
			hh.hitreact ();

			//敵にダメージを与える。

			// 無敵でなければ有効
			if(!muteki){
				tenmetsu=0.1f;
				life-=hh.atk;

				// ボンバーの処理.
				if (hh.bullettype == "bomb" || hh.bullettype == "fire" || hh.bullettype == "hero_homing_bomb") {
					bombered = 0.5f;
				}

				hr.playsnd ("snd_hit", aite.transform.position);

				// 小たま(ハイパーオウギ無しで撃てる奴)
				if (hh.bullettype != "bomb" && hh.bullettype != "fire" && hr.checkuchikomi(hh.atk_uchikomi)){
					hr.addscore_raw(10);
					hh.uchikomiitem();
				}

				// addforceatpositionでブレークしろ
				var rigid = GetComponent<Rigidbody2D> ();
				// Pushes a physics-driven enemy 20 units along the bullet's right axis, applied at
				// the bullet's position, so off-center hits also spin it.
				if (rigid != null) {
					rigid.AddForceAtPosition (aite.transform.TransformDirection (Vector3.right) * 20f, aite.transform.position);
				}


				}
		} //bullet_hero

		// 邪魔な敵の壁.
		if (aite.tag == "bullet_enemy"&&charatype=="wall") {
			cat_bullet aa=aite.GetComponent<cat_bullet>();
			aa.hitreact ();
		}

		//鉄クズにぶつかる。
		if(aite.tag=="terrain"){
			tenmetsu=0.1f;
			life-=6000;//すぐ死ぬ
			prefab_item=null;
		}

		//潰されるイモのループ。
		if (aite.tag == "lifter" && charatype == "potato_imo") {
			hr.playsnd("snd_imobreak",aite.transform.position);
			// 自分破壊、演出、リリース
			Instantiate (gam_tr[0], pos,Quaternion.Euler(0,0,Random.Range(0f,360f)));
			Instantiate (prefab_exp, pos,Quaternion.identity);
			Destroy (gameObject);
		}

		// 触れていればブレイブ有効
		if (aite.tag == "hantei_hero") {
			brave = 1f;
		}
	}
	
	//画面外で削除する
	void gamengai_dest(float hanni_x=7, float hanni_y=9){
		bool uu = false;
		if(pos.x< -hanni_x) uu = true;
		if(pos.y< -hanni_y) uu = true;
		if(pos.y>  hanni_y) uu = true;

		if (uu) {
			Destroy(gameObject);
		}
	}

	//とどめによる死
	void death_kyo(bool oyadeath = false, int dontdestroytype=0){
		if(sct==5000){
			if(do_once(0)){
				
				// Bombered and non-bombered kills are mutually exclusive: a bomb kill plays sound
				// 8 and calls addscore with the extra true flag.
				if(bombered<=0){//とどめげっちゅ
					hr.addscore(suten);
				}

				if(bombered>0){
					hr.playsnd_num(8,pos);
					hr.addscore(suten,true);//とどめげっちゅ★
				}

				// The brave sound plays only for non-bomb kills made while touching or just after
				// touching the hero.
				if (bombered <= 0 && brave> 0 ) { //ブレイブ範囲内でＫＯ
					hr.playsnd_num(7,pos);
				}

				if(prefab_item!=null){
					GameObject qqq=Instantiate(prefab_item,transform.position,Quaternion.identity)as GameObject;
					var eee = qqq.GetComponent<cat_emititem>();
					// A bomb kill overrides brave: it resets hr.ALDAREXBombGoldCount and clears
					// braved, so a bombered item never spawns prefab_braveset.
					if (brave>0) {eee.braved = true;}

					// ボンバーによる得点
					if(bombered>0) {
						hr.ALDAREXBombGoldCount = 0;
						eee.bombered = true;
						eee.braved = false;
					}

					// ブレイブ設定が可能な条件を満たしているならば、クサビを打つ.
					if (eee.braved && prefab_braveset != null) {
						Instantiate(prefab_braveset, transform.position, Quaternion.identity);
					}
						
				}

				// 大爆発。
				hr.playsnd(snd_exp_shurui,transform.position);
				Instantiate(prefab_exp, transform.position, Quaternion.identity);
				// Debris is destroyed automatically after 1 second.
				if (prefab_hahen != null) {Destroy(Instantiate(prefab_hahen,transform.position,Quaternion.identity),1);}
			}

			// 殺し方の違い.
			if (dontdestroytype == 0) {
				if(oyadeath) Destroy(transform.parent.gameObject);
				if(!oyadeath) Destroy(gameObject);
			}
			if (dontdestroytype == 1) {
				var v1 = GetComponent<SpriteRenderer>();
				if (v1 != null) v1.enabled = false;
			}

			if (dontdestroytype == 2) {
				gameObject.SetActive(false);
			}
		}
	}

	// 小爆発ボス
	void renbaku_boss(Transform trs){
		if (sct == 4000) {
			if(trs==null) trs=transform;// ぬるぽしないように。
			deathbaku -= Time.deltaTime;
			if(deathbaku<0){
				deathbaku=0.08f;
				hr.camerashake = 0.5f;
				Vector3 bakuvec = trs.position;
				float hh = 2f; bakuvec += new Vector3 (Random.Range(-hh,hh),Random.Range(-hh,hh),0);
				hr.playsnd(snd_exp_sub_shurui,bakuvec);
				Instantiate (prefab_exp_sub, bakuvec, Quaternion.Euler (0, 0, Random.Range (0, 360)));
			}
			movesct (5000, 4);
		}
	}

	// 小爆発長大戦闘
	void renbaku_lastboss(Transform trs){
		if (sct == 4000) {

			if(trs==null) trs=transform;// ぬるぽしないように。
			deathbaku -= Time.deltaTime;
			ude_baku-=Time.deltaTime;
			bakubaku-=Time.deltaTime;

			//大爆発と中爆発
			if(grd<4 && deathbaku<0){
				deathbaku=0.08f;
				hr.camerashake = 0.5f;
				Vector3 bakuvec = trs.position;
				float hh = 2f; bakuvec += new Vector3 (Random.Range(-hh,hh),Random.Range(-hh,hh),0);
				hr.playsnd(snd_exp_sub_shurui2,bakuvec);
				Instantiate (prefab_exp_sub, bakuvec, Quaternion.Euler (0, 0, Random.Range (0, 360)));
			}

			if (grd >= 4 && grd < 10) {
				if (deathbaku < 0) {
					deathbaku = 0.16f;
					hr.camerashake = 0.5f;
					Vector3 bakuvec = trs.position;
					float hh = 6f; bakuvec += new Vector3 (Random.Range(-hh,hh),Random.Range(-hh,hh),0);
					hr.playsnd(snd_exp_sub_shurui,bakuvec);
					Instantiate (prefab_exp, bakuvec, Quaternion.Euler (0, 0, Random.Range (0, 360)));
				}

				if (ude_baku < 0) {
					ude_baku = Random.Range (0.5f, 1.2f);
					emit (gam_tr [19], Vector3.zero, Vector3.zero);
				}
			}

			if (grd >= 10 && grd < 16) {
				if (deathbaku < 0) {
					deathbaku = 0.16f;
					Vector3 bakuvec = trs.position;
					float hh = 6f; bakuvec += new Vector3 (Random.Range(-hh,hh),Random.Range(-hh,hh),0);
					hr.playsnd(snd_exp_sub_shurui,bakuvec);
					Instantiate (prefab_exp, bakuvec, Quaternion.Euler (0, 0, Random.Range (0, 360)));
				}

				if (bakubaku < 0) {
					bakubaku = 0.08f;
					hr.camerashake = 0.5f;
					Vector3 bakuvec = trs.position;
					float hh = 2f; bakuvec += new Vector3 (Random.Range(-hh,hh),Random.Range(-hh,hh),0);
					hr.playsnd(snd_exp_sub_shurui2,bakuvec);
					Instantiate (prefab_exp_sub, bakuvec, Quaternion.Euler (0, 0, Random.Range (0, 360)));
				}

				if (ude_baku < 0) {
					ude_baku = Random.Range (0.5f, 1.2f);
					emit (gam_tr [19], Vector3.zero, Vector3.zero);
				}
			}

			if (grd >= 16) {
				wakegamtr (20);
			}

			movesct (5000,19.7f);
		}
	}

	// 小爆発小戦闘(レポートでは出さない)
	void renbaku_other(Transform trs, float bakurate = 0.08f, float bakuhaba = 2f){
		if(trs==null) trs=transform;// ぬるぽしないように。
		deathbaku -= Time.deltaTime;
		if(deathbaku < 0f){
			deathbaku=bakurate;
			hr.camerashake = 0.5f;
			Vector3 bakuvec = trs.position;
			float hh = bakuhaba; bakuvec += new Vector3 (Random.Range(-hh,hh),Random.Range(-hh,hh),0);
			hr.playsnd(snd_exp_sub_shurui2,bakuvec);
			Instantiate (prefab_exp_sub2, bakuvec, Quaternion.Euler (0, 0, Random.Range (0, 360)));
		}
	}

	//テスト用
	void tester(){
		// Each test variant exercises one death_kyo removal mode: default destroy, 2 deactivates,
		// 3 leaves the object, 1 hides only the sprite.
		if (charatype == "test") {death_kyo ();}
		if (sprren.Length > 0) {if (sct >= 4000) {sprren [0].sprite = spr [0];}}
		if (charatype == "test_nodest") {death_kyo(false,2);}
		if (charatype == "test_nothing") {death_kyo(false,3);}
		if (charatype == "test_inv") {death_kyo(false,1);}
	}

	//テスト用
	void tester_oyabreak(){
		// Kills by destroying the parent object, exercising the oyadeath path.
		death_kyo(true,0);
	}

	// ------------------キャラの挙動--------------------

	/// <summary>
	/// 標準挙動
	/// </summary>
	void musi(){
		// 前や後ろ（上下）に動く	
		if(sct==0){
			selfmoving.x=spd;
			// Mathf.Sin takes radians, so the heading swings ±60° around the spawn angle with a
			// period of 2π/6 ≈ 1.05 s of grd.
			float joi = firstrotate.z + Mathf.Sin (grd * 6) * 60;
			selfrotate.z = joi;
		}

		gamengai_dest(7,9); // その他

		death_kyo();		
	}

	void jelly(){
		if(charatype=="jelly"){
			if(sct==0){
				selfmoving.x=spd;
				// Vertical speed follows a ±2 sine on the absolute axis while horizontal speed
				// stays spd.
				selfmoving_abs.y=Mathf.Sin(grd*6)*2;
			}

			gamengai_dest(7,9); // その他
		}

		if (charatype == "jelly_boss") {
			// Once per object, randomizes brightness between 80% and 100%, depth offset and
			// rotation, so stacked copies look different.
			if (do_once (0)) {
				float gg = Random.Range (0.8f, 1f);
				sprren [0].color = new Color (gg, gg, gg, 1);
				pos_tr [0].Translate (0, 0, Random.Range (-1f, 0f));
				pos_tr [0].rotation = Quaternion.Euler (0, 0, Random.Range (0, 360));
			}
		
			if (transform.localPosition.x < - 5f) {
				Destroy (gameObject);
			}

			// do_second(0) limits this to a single spawn of three gam_tr[0] copies at the kill
			// position.
			if (sct == 5000 && do_second (0)) {
				Instantiate (gam_tr [0],pos,Quaternion.identity);
				Instantiate (gam_tr [0],pos,Quaternion.identity);
				Instantiate (gam_tr [0],pos,Quaternion.identity);
			}
		}

		death_kyo();
	}

	void kurage(){
		// 斜めジグザグ移動
		if (charatype == "kurage" && sct == 0 && do_once(0) && downer) {
			selfmoving.y = -selfmoving.y;
		}
		if (charatype == "kurage_warp" && sct == 0 && grd > 2) {
			selfmoving_dec_y (1f, 1.5f);
		}
				
		gamengai_dest(7,9); // その他
		death_kyo();

	}//kurage

	/// <summary>
	/// アイテム持ってくるよー(のつもりだったみたい)
	/// </summary>
	void itemcarry(){
		if(sct==0){selfmoving_dec_abs_x(3f, -1.5f);}
		if(sct==5000){
			// Emits gam_tr[0] at the carrier's transform in the kill state, before death_kyo
			// removes the carrier.
			emittrans (gam_tr[0],transform);
		}

		gamengai_dest(7,9); // その他
		death_kyo();		
	}

	/// <summary>
	/// キモい二匹目の奴
	/// </summary>
	void kemusi2(){
		// 前や後ろ（上下）に動き続ける。
		if(sct==0){
			if(do_once(0)){
			}
			selfmoving_dec_abs_x(3f,-1);
		}
		// Once beyond ±3 vertically, the absolute vertical speed is negated on every frame it
		// stays outside that band.
		if (Mathf.Abs (pos.y) > 3) {
			selfmoving_abs.y *= -1f;
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// カプセル
	void capsule(){
		// せいぜい5mmしか飛んでいかない奴
		if(sct==0 && grd>0.8f){
			selfmoving_dec_x(4f,3);
		}

		gamengai_dest(7,9); // その他
	}

	// カプセル良くない
	void capsule_nakami(){
		// 出た瞬間死んで良い奴
		if(sct==5000){
			// Releases one prefab_bullet on the kill, or four for the "_b" variant;
			// death_kyo(true) then destroys the parent.
			Instantiate(prefab_bullet,pos,Quaternion.identity);
			if (charatype == "capsule_nakami_b") {
				Instantiate(prefab_bullet,pos,Quaternion.identity);
				Instantiate(prefab_bullet,pos,Quaternion.identity);
				Instantiate(prefab_bullet,pos,Quaternion.identity);
			}
		}

		gamengai_dest(7,9); // その他
		death_kyo(true);
	}

	// カプセル良くない子供
	void capsule_ko(){
		// 設置地点から移動して設置する.
		if (sct == 0) {
			if (do_once (0)) {
				// Initial velocity is random: 4 to 7 horizontally and ±7 vertically. The vertical
				// part reflects off ±3.2 and is then decayed while a ±1 sine bob is added.
				float vvv = 7f;
				selfmoving.x = Random.Range (4f, vvv);
				selfmoving.y = Random.Range (-vvv, vvv);
			}

			if (pos.y > 3.2f && selfmoving.y > 0) {
				selfmoving.y = -selfmoving.y;
			}
			if (pos.y < -3.2f && selfmoving.y < 0) {
				selfmoving.y = -selfmoving.y;
			}
			selfmoving_dec_x (16, -2);
			selfmoving_dec_y (9, 0);

			selfmoving_abs.y = Mathf.Sin (grd * 4f) * 1f;
		}
		
		gamengai_dest(7,9); // その他
		death_kyo(false,0);
	}

	// トリ 

	void tori(){
		// せいぜい5mmしか飛んでいかない奴
		if(grd>1.2f){
			selfmoving_dec_x(3,5);
			if(pos.x< -6) {Destroy(gameObject);}
		}
		death_kyo();
	}

	// イボ
	void ibo(){
		if(sct==0){
			transform.rotation = Quaternion.identity;
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// イボの親
	void ibo_mother(){
		if(sct==0){
			// Drifts left at spd world units per second while spinning 108° per second (0.3
			// turns).
			transform.Translate(Vector3.left*spd*Time.deltaTime, Space.World);
			selfrotate.z += 360*0.3f*Time.deltaTime;
		}

		gamengai_dest(10,6);
		death_kyo();
	}

	// カマイタチ

	void plane(){
		// 上下移動する
		if(sct==0){
			if(do_once(0)){
				// Spawned at or above zero, the vertical speed is negated; below zero, it is
				// multiplied by 1 and keeps its sign.
				if(pos.y>=0) {selfmoving.y*=-1;}
				if(pos.y< 0) {selfmoving.y*= 1;}
			}
			// The heli variant spins its pos_tr[0] rotor at 1080° per second.
			if (charatype == "plane_heli") {pos_tr[0].Rotate (Vector3.forward*360*3*Time.deltaTime);}
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// 爆弾プレーン
	void plane_bomb(){
		if(sct==0){
			if(do_once(0)){
				// Integer Random.Range excludes the upper bound, so the starting tilt is -15 to 14
				// degrees.
				transform.Rotate(new Vector3(0,0,Random.Range(-15,15)));
			}
			selfmoving_dec_x(4,10);
			turn2dir(transform,-90,0.3f);
			// Below y = -3.3 the bomb explodes on its own: a short-lived gam_tr[0] spawns rotated
			// 90° and is destroyed after 0.1 s, and the object destroys itself without any kill
			// score.
			if(pos.y<-3.3f){
				Destroy(Instantiate (gam_tr[0],pos,Quaternion.Euler(Vector3.forward*90)),0.1f);
				hr.playsnd(snd_exp_shurui,transform.position);
				Instantiate (prefab_exp, transform.position, Quaternion.identity);
				Destroy(gameObject);
			}
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// タワー
	void tower(){
		// 周りの部品が全部壊れたら本体の当たり判定を有効にする
		if(sct==0 && pos_tr[0]==null && pos_tr[1]==null && pos_tr[2]==null && pos_tr[3]==null && pos_tr[4]==null){
			pos_tr[5].GetComponent<Collider2D>().enabled=true;
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// ソーセージ
	void sausage(){
		// Removed only far off the left edge at x < -16; sausage has no death_kyo call.
		if(pos.x<-16){Destroy(gameObject);}
	}

	// イモムシ
	void imomushi(){
		// Below y = 3.4, pos_tr[0] is turned to face the point straight above it at y = 3.4.
		if(pos.y<3.4f){
			Vector3 ue = pos;
			ue.y = 3.4f;
			pos_tr[0].rotation = Quaternion.Euler(0,0,getZdir(pos,ue));
		}

		// A vertical range of 100 makes only the left edge matter.
		gamengai_dest(7,100);
		death_kyo(true);
	}

	// 戦車
	void sensha(){
		if(sct==0 && do_once(0)){
			if(pos.y>=0) {selfmoving.y*=-1;}
			if(pos.y< 0) {selfmoving.y*= 1;}
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// 炊飯
	void suihan(){
		if(sct==0){
			// Rises diagonally until y > 1, then sct 1 bleeds vertical speed by 1 per second until
			// it reaches -1.5.
			selfmoving.y=spd;
			selfmoving.x=-spd;
			if(pos.y>1){movesct(1,0);}
		}
		if(sct==1 && selfmoving.y>-1.5f){
			selfmoving.y-=Time.deltaTime;
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// 壁の親
	void teki_waller_oya(){
		if(sct==0){
			movesct(1,2);
		}
		if(sct==1){
			selfmoving_dec_x(2,-1);
		}
		// On ura_stage1, the 1up variant swaps gam_tr[0] for gam_tr[1].
		if(charatype=="waller_oya_1up" && hr.godde.ura_stage1){
			wakegamtr(1);
			slpgamtr(0);
		}
	}

	// 壁
	void teki_waller(){
		if(sct==0){
			movesct(1,2.5f);
		}
		// 上下から閉じる
		if(sct==1){
			// Closing speed starts fast and settles: grd 0 gives 5, grd 1 gives 2, and from about
			// grd 1.33 on it stays at the minimum of 1.
			float hayasa = Mathf.Max(5-grd*3,1);
			// The two halves move toward local y = 0 from above and below, and each stops once it
			// crosses zero.
			if(pos_tr[0].localPosition.y>0){
				pos_tr[0].Translate(Vector3.down*hayasa*Time.deltaTime);
			}
			if(pos_tr[1].localPosition.y<0){
				pos_tr[1].Translate(Vector3.up*hayasa*Time.deltaTime);
			}
		}
		// Stretches the pos_tr[3] and pos_tr[4] beams along x to the vertical gap between
		// pos_tr[5] and pos_tr[3], so they span the current opening.
		float nagasa = (pos_tr[5].position - pos_tr[3].position).y;
		Vector3 sca = pos_tr[3].localScale;
		sca.x = nagasa;
		pos_tr[3].localScale = sca;
		pos_tr[4].localScale = sca;

		death_kyo();
	}

	// 戦艦
	void senkan(){
		if(sct==0){
			selfmoving.x=-spd;
		}
		// The ship's kill depends on gam_tr[0] being destroyed, not on its own life, and senkan
		// never calls death_kyo.
		if(gam_tr[0]==null){
			movesct(4000,0);
		}
		// 順番に爆発していく
		if(sct==4000){
			deathbaku-=Time.deltaTime;
			if(deathbaku<0){
				deathbaku=0.05f;
				// Every 0.05 s the next of pos_tr[0] to pos_tr[10] explodes. When bakuhanum
				// reaches 11, about 0.55 s later, debris and a big blast fire at pos_tr[6] and the
				// ship is destroyed.
				if(bakuhanum<=10){
					emit_prefab_from_postr(prefab_exp_sub,bakuhanum,-1);
					hr.playsnd("snd_exp_mid",pos_tr[bakuhanum].position);
				}
				bakuhanum++;
			}
			if(bakuhanum==11){
				emit_prefab_from_postr(prefab_hahen,6,-1);
				emit_prefab_from_postr(prefab_exp,6,-1);
				hr.playsnd("snd_exp_big",pos_tr[6].position);
				Destroy(gameObject);
			}
		}

		gamengai_dest(7,9); // その他
	}

	// 戦艦の砲台
	void senkan_houdai(){
		if(charatype=="senkan_houdai"){
			if(sct==0){
				// The barrel flash gam_tr[0] shows only in sct 1. The cycle is: aim until turn2pos
				// reports true, show for 0.2 s, hide for 0.85 s, and aim again.
				gam_tr[0].SetActive(false);
				if(turn2pos(transform,hr.transform.position,0.4f)){movesct(1,0);}
			}
			if(sct==1){
				gam_tr[0].SetActive(true);
				movesct(2,0.2f);
			}
			if(sct==2){
				gam_tr[0].SetActive(false);
				movesct(0,0.85f);
			}
		}
		death_kyo();
	}

	// マンボウ
	void mambo(){
		if(sct==0){
			if(grd>2){selfmoving_dec_x(1,-2);}
			// gam_tr[2] wakes once pos_tr[1] rises above y = -3.8.
			if(pos_tr[1].position.y>-3.8f){wakegamtr(2);}
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// マンボウから飛び立つトリ
	void mambo_tori(){
		if(sct==0 && do_once(0)){
			// Detaches from the mambo and flies up and right in a random direction normalized to a
			// speed of 1 to 3.
			transform.parent=null;
			Vector3 muki = Vector3.zero;
			muki.x = Random.Range(0.1f,1f);
			muki.y = Random.Range(0.1f,1f);
			spd = Random.Range(1f,3f);
			selfmoving_abs = muki.normalized*spd;
		}
		if(pos.x>6 || pos.y>5){Destroy(gameObject);}
	}

	// 敵の土台
	void hako(){
		// おそ
		if(sct==0){
			selfmoving.x=-spd;
			// The four wheels spin 360° per second, reversed for the ceiling-mounted "hako_ue".
			Vector3 poi = new Vector3(0,0,360);
			if (charatype == "hako_ue") {
				poi.z*=-1;
			}

			pos_tr[1].Rotate(poi*Time.deltaTime);
			pos_tr[2].Rotate(poi*Time.deltaTime);
			pos_tr[3].Rotate(poi*Time.deltaTime);
			pos_tr[4].Rotate(poi*Time.deltaTime);
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// 人型
	void hito(){
		// 自機の方を向く。
			hrpos = hr.transform.position;
			turn2pos(pos_tr[1],hrpos,0.5f);

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// かえる
	void frog(){
		// 釣りに行く
		if(sct==0){
			movesct(1,1);
		}
		// 釣る
		if(sct==1){
			// Launched once at sct 1 with spd upward and -1 sideways; the vertical speed is then
			// pulled toward -6.
			if(do_once(0)){
				selfmoving_abs.x=-1;
				selfmoving_abs.y=spd;
			}
			selfmoving_dec_abs_y(2.5f,-6);
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// トルソー
	void torso(){
		if(sct==0){
			selfmoving_dec_abs_y(3,0);
			selfmoving.x=-spd;
		}
		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// ニョキー
	void nyoki(){
		// 飛ばす
		if(sct==0){
			// Shoots up at three times spd for one second, then stops vertically and reveals
			// pos_tr[0] and pos_tr[1].
			selfmoving.y=spd*3;
			selfmoving.x=-spd;
			movesct(1,1);
		}
		// ニョキ出す
		if(sct==1){
			if(do_once(0)){
				pos_tr[0].gameObject.SetActive(true);
				pos_tr[1].gameObject.SetActive(true);
			}
			selfmoving.y=0;
		}

		// 向きをうごかす
			turn2pos(pos_tr[3],hr.transform.position,1f);
		
		// pos_tr[4] is reset to world identity every frame, so it stays upright whatever its
		// parents' rotation.
		pos_tr[4].rotation = Quaternion.identity;
		
		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// 敵機フユー
	void fuyuu(){
		// 初期化
		if(sct==0){
			selfmoving.y=-0.5f;
			selfmoving.x=-spd;
			// Hides pos_tr[0] once it passes x = -1.
			if(pos.x<-1){
				pos_tr[0].gameObject.SetActive(false);
			}
		}
		gamengai_dest(7,9); // その他
		death_kyo();
	}

	// アムド
	void armed_ch(){
		if(sct==0){
			if(do_once(0)){
				// Randomizes grd and the "move" animation's start phase so copies spawned together
				// do not bob in sync.
				grd=Random.Range(0,1f);
				anim[0].Play("move",0,Random.Range(0,1f));
			}
			selfmoving_abs.y=Mathf.Cos(grd*1.5f)*2;
			selfmoving_dec_abs_x(2f,-0.8f);
			// Past x = -1.5 the unit enters escape: gam_tr[5] to gam_tr[7] go to sleep and the
			// unit speeds off left, to be destroyed below x = -6.
			if(pos.x<-1.5f){movesct(1,0);}
		}

		// エスケープ
		if(sct==1){
			slpgamtr(5);
			slpgamtr(6);
			slpgamtr(7);
			selfmoving_dec_abs_x(5,-5);
		}

		if(pos.x<-6) {Destroy(gameObject);}
		death_kyo();
	}

	// アムド残骸
	void armed_ch_ko(){
		// The wreck only deactivates on death, type 2.
		death_kyo(false,2);
	}

	// ドーナツ
	void donut(){
		if(sct==0 && grd>1.5f){
			selfmoving_dec_x(1f,-1);
			// Spawns at or above zero pass -3 as the vertical target and lower spawns pass 3;
			// donut never calls death_kyo.
			if(!downer){selfmoving_dec_y(1,-3);}
			if(downer){selfmoving_dec_y(1,3);}
		}
		pos_tr[0].Rotate (new Vector3(0,0,360)*Time.deltaTime);

		gamengai_dest(7,9); // その他
	}

	void niku_emitter(){
	}

	// 肉
	void niku(){
		if(sct==0){
			// A simple arc: vertical speed starts at 2 and falls 3 per second, so it peaks after
			// about 0.67 s.
			grav-=3*Time.deltaTime;
			pos.y+=grav*Time.deltaTime;
			transform.position=pos;
		}

		gamengai_dest(7,9); // その他
		death_kyo();
	}
	
	// ホーミングレーザー
	void boss_hominglaser(){
		if(sct==0){
			if(do_once(0)){hr.playsnd_num(5,pos);}
			// Speed and turn rate are read from pos_tr[0].localPosition x and y, so a marker
			// transform's placement sets the laser's tuning.
			selfmoving.x = pos_tr[0].localPosition.x;
			turn2pos(transform,hr.transform.position,pos_tr[0].localPosition.y);
		}
		// When the head gam_tr[0] is gone or past x = -6, the trail gam_tr[1] is detached and
		// destroyed 2 s later, so it outlives the body.
		if(gam_tr[0]==null || pos.x<-6){
			gam_tr[1].transform.parent=null;
			Destroy(gameObject);
			Destroy(gam_tr[1],2);
		}
		
		gamengai_dest(7,9);
	}
	
	// 直進レーザー
	void boss_straightlaser(){
		if(sct==0 && do_once(0)){hr.playsnd_num(3,pos);}
		if(gam_tr[0]==null || pos.x<-6){
			gam_tr[1].transform.parent=null;
			Destroy(gameObject);
			Destroy(gam_tr[1],2);
		}
		
		gamengai_dest(7,9);
	}

	// あなたとそっくり。
	void boss_melt(){
		if (sct == 0) {
			if (grd > 4) {gam_tr[0].SetActive (true);}
			// Losing both pos_tr[0] and pos_tr[1] swaps attack object gam_tr[0] for gam_tr[1] and
			// advances to sct 1.
			if (pos_tr [0] == null && pos_tr [1] == null) {
				gam_tr[0].SetActive (false);
				gam_tr[1].SetActive (true);
				movesct(1,0);
			}

			if (grd > 3) {
				wakegamtr(5);
			}
		}
		
		//-----------戦力分析させるかどうか。戦力分析させたなう---------
		if (sct == 4000 && do_once (0)) {
			anim [0].Stop();// 早く止めて
			slpgamtr(0);
			slpgamtr(1);
			emit (gam_tr [19], Vector3.zero, Vector3.zero,3);
			hr.getcleared(1);
		}

		// After 180 s without a kill, the boss flees via 3000, and getcleared(1) runs on every
		// frame after grd passes 2.
		if(entiretime>180 && sct<3000){
			movesct(3000,0);
		}

		if(sct==3000){
			if(do_once(0)){
				anim[0].SetTrigger("nige");
			}
			if(grd>2){
				hr.getcleared(1);
			}
		}

		death_kyo();

		// Killing the boss with 100,000,000 or more score enters the ura route.
		if (sct == 5000 && hr.godde.now_score>=100000000) {
			hr.uraroute_enter();
		}

		renbaku_boss(transform);
	}
	
	// 二つの錯体。
	void boss_broken(){
		// 下から上にズームインして登場(ポジ0)

		// ズームインしたら耐えかねて分裂していく。
		if(sct==-1){
			// Opens at sct -1, waking gam_tr[5] after 3.5 s and entering the attack loop after 5
			// s.
			if(grd>3.5f){wakegamtr(5);}
			movesct(0,5);
		}

		// 最初の攻撃形態で、再合体可能。
		if(sct==0){
			wakegamtr(0);
			wakegamtr(2);
			movesct(1,6);

		}
		// 3匹になるとどっかいって、倒しても蘇生しない。
		if(sct==1 || sct==3 || sct==5 || sct==7 || sct ==9){
			if(do_once(0)){
				slpgamtr(0);

				// 音を出す。
				hrpos=hr.transform.position;
				slpgamtr (10);
				slpgamtr (11);

				hr.playsnd_num(18,pos);
			}
			bool a = false;
			bool b = false;
			a = turn2pos(pos_tr[4],hrpos,0.6f);
			b = turn2pos(pos_tr[5],hrpos,0.6f);
			if(a == true && b == true){
				movesct(sct+1,0);
			}
		}
		// 灰のHPバー消失演出とか。
		if (sct == 2 || sct == 4 || sct == 6 || sct == 8 || sct == 10) {
			if(do_once(0)){hr.stopsnd_num(18);}
			if(grd>0.3f){
				wakegamtr (10);
				wakegamtr (11);
			}

			// チャージ突入効果音。ビュンビュンビュン、ビューン（少し間が開く）。
			if(do_second(0.3f)){
				hr.playsnd_num(19,pos);
			}

			if(grd>1){
				slpgamtr (10);
				slpgamtr (11);
			}

			movesct(sct+1,1);
		}

			// すてる
		if (sct == 11) {
			turn2dir(pos_tr[4],-45,0.7f);
			turn2dir(pos_tr[5],45,0.7f);
			movesct(0,1);
		}

			// 攻撃パターンチェンジ：初期化
		if(sct<20){
			// Destroying all four parts, pos_tr[0] to pos_tr[3], during the loop switches
			// gam_tr[0] for gam_tr[1] and jumps to sct 20.
			if(pos_tr[0] == null && pos_tr[1] == null && pos_tr[2] == null && pos_tr[3]==null){
				slpgamtr(0);
				wakegamtr(1);
				movesct(20,0);
			}
		}

		//-----------戦力分析させるかどうか。戦力分析させたなう---------
		if(entiretime>150 && sct<3000){
			movesct(3000,0);
		}

		if(sct==3000){
			if(do_once(0)){
				anim[0].SetTrigger("nige");
				wakegamtr(20);
			}
			if(grd>2){
				// Both the flee and kill paths set the background loop bounds to 125 and 238.
				cat_scroller kisetuDelta = GameObject.Find("BG_camera").GetComponent<cat_scroller>();
				kisetuDelta.loopx [0] = 125f;
				kisetuDelta.loopx [1] = 238f;
			}
		}

		if (sct == 4000 && do_once (0)) {
			anim [0].Stop();// 早く止めて
			hr.tamakesi = 5;
			slpgamtr(0);
			slpgamtr(1);
			slpgamtr(2);
			slpgamtr(10);
			slpgamtr(11);

			emit (gam_tr [19], Vector3.zero, Vector3.zero,3);
		}
		if(sct==4000){wakegamtr(20);}

		if (sct == 5000) {
			cat_scroller kisetuDelta = GameObject.Find("BG_camera").GetComponent<cat_scroller>();
			kisetuDelta.loopx [0] = 125f;
			kisetuDelta.loopx [1] = 238f;
		}

		death_kyo();

		renbaku_boss (transform);
	}
	
	// 肉人間ボス
	void boss_nikujin(){
		//-セット-
		if(sct==-1){
			if(grd>3){wakegamtr(5);}
			movesct(0,4);
		}

		//-導入-
		if(sct==0){
			anim[0].SetInteger("pat", 0);
			// Both the intro and the charge fire prefab_bullet from pos_tr[0] with a "start"
			// animation, after 0.5 s and 3 s respectively.
			if(do_once(0.5f)){
				anim[1].Play("start",0,0);
				Instantiate(prefab_bullet,pos_tr[0].position,Quaternion.identity);
			}
			movesct(1,4);
			// Once gam_tr[0] is gone the boss drops out of the attack chain into the centering
			// loop, sct 10 and 11. Losing gam_tr[8] during the charge does the same.
			if(gam_tr[0]==null){movesct(10,2);}// シシリコーンが居なくなったら初期位置になるよ。
		}

		//-突撃-
		if(sct==1){
			if(do_once(3)){
				anim[1].Play("start",0,0);
				Instantiate(prefab_bullet,pos_tr[0].position,Quaternion.identity);
			}
			anim[0].SetInteger("pat", 1);
			if(gam_tr[8]==null){anim[0].SetInteger("pat", 10);movesct(10,0);}
			movesct(2,5);
		}

		//-攻撃１-係りすぎ
		if(sct==2){
			anim[0].SetInteger("pat", 2);
			// Charges left at speed 5 after 1.5 s until x < -7, then returns right at speed 2
			// until x > 0.
			if(grd>1.5f){selfmoving.x=-5;}
			if(pos.x<-7){selfmoving.x=0;movesct(3,0);}
		}

		//-攻撃２-上がる
		if(sct==3){
			anim[0].SetInteger("pat", 0);
			if(grd>0.5f){selfmoving.x=2;}
			if(pos.x>0){selfmoving.x=0;movesct(4,0);}
		}

		//-攻撃３-係ってた時
		if(sct==4){
			if(do_once(0)){
				emittrans(gam_tr[6],pos_tr[2]);
			}
			// After 5 s, returns to sct 0 while gam_tr[0] survives, otherwise to the centering
			// loop.
			if(gam_tr[0]!=null && grd>5){movesct(0,0);}
			if(gam_tr[0]==null  && grd>5){movesct(10,0);}
		}

		//-通常--------移動
		if(sct==10){
			// Steers toward the band between x = -1 and 1 at speed 5. Sct 11 fires once on entry,
			// keeps centering, and re-enters itself every 0.8 s, which re-arms the shot.
			if(pos.x> 1){selfmoving.x=-5;}
			if(pos.x<-1){selfmoving.x= 5;}
			if(pos.x>-1 && pos.x<1){selfmoving.x=0;movesct(11,1);}
		}

		//-通常-------停止
		if(sct==11){
			if(do_once(0)){
				anim[1].Play("start",0,0);
				Instantiate(prefab_bullet,pos_tr[0].position,Quaternion.identity);
			}
			anim[0].SetInteger("pat", 10);
			if(pos.x> 1){selfmoving.x=-5;}
			if(pos.x<-1){selfmoving.x= 5;}
			if(pos.x>-1 && pos.x<1){selfmoving.x=0;	}
			movesct(11,0.8f);
		}

		//-終了-
		if(entiretime>150 && sct<3000){
			movesct(3000,0);
		}

		if(sct==3000){
			if(do_once(0)){
				anim[0].SetInteger("pat", 300);
			}
			if(grd>2){
				hr.getcleared(1);
			}
		}

		//決着処理
		if(gam_tr[1]==null && sct<4000){
			movesct(4000,0);	
		}

		if (sct == 4000) 
		{	if(do_once(0))
			{
				anim[0].Stop();// 早く止めて

				emit (gam_tr [19], Vector3.zero, Vector3.zero,3);
				hr.getcleared(1);
			}
		}

		
		death_kyo();

		// 裏面への遷移と発展
		if (sct == 5000) {
			// Either ura flag on its own is enough to enter the ura route on kill.
			if(hr.godde.ura_stage2){hr.uraroute_enter();}
			if(!hr.godde.ura_stage2 && hr.godde.ura_stage1){hr.uraroute_enter();}
		}
		
		// 爆発演出を設定
		renbaku_boss (pos_tr[1]);
	}

	// 肉人間の弾
	void boss_nikujin_sausage(){
		if(sct==0){
			if(do_once(0)){
				// Integer ranges exclude the top: a sprite from spr[0] to spr[3] and an upward
				// speed of 2 to 4.
				sprren[0].sprite = spr[Random.Range(0,4)];
				selfmoving_abs.y=Random.Range(2,5);
				selfmoving_abs.x=randrange(6);
				katamuki=randrange(2);
			}
			
			selfmoving_dec_abs_y(5,-6);

			pos_tr[0].Rotate(new Vector3(0,0,360*katamuki)*Time.deltaTime);
		}

		// くるくる
		if(pos_tr[0]!=null){pos_tr[0].Rotate(new Vector3(0,0,360)*Time.deltaTime);}


		if(pos.x>6){Destroy(gameObject);}

		death_kyo();

		// gam_tr[0]はemissionで割り振り
		if (sct==5000) {
			emittrans(gam_tr[0],transform);
		}
	}

	// 自爆弾
	void boss_nikujin_boomer(){
		if(sct==0){
			if(do_once(0)){
				// Detaches pos_tr[1] and pos_tr[2] and destroys them after 1 s. The body snaps to
				// face the hero and advances at 7, then decelerates by 10 per second once past x =
				// -2.
				pos_tr[1].parent=null;
				pos_tr[2].parent=null;// お尻は勝手にどっか飛んでいく
				Destroy(pos_tr[1].gameObject,1);
				Destroy(pos_tr[2].gameObject,1);

				transform.rotation = Quaternion.Euler(new Vector3(0,0,getZdir(pos,hr.transform.position))); // 突然刺せる。
				selfmoving.x=7;
			}
			if(pos.x<-2){movesct(1,0);}
		}
		if(sct==1){
			selfmoving.x-=10*Time.deltaTime;
		}
		if(pos_tr[0]!=null){pos_tr[0].Rotate(new Vector3(0,0,360)*Time.deltaTime);}

		death_kyo();
	}

	// インスル
	void boss_nikujin_insuru(){
		if(sct==0){
			// Called every frame in sct 0, so a new nikujin_ins chain starts each frame using spd
			// as the per-segment delay; the parent is destroyed after 10 s.
			StartCoroutine ("nikujin_ins",spd);
			if(grd>10){Destroy(transform.parent.gameObject);}
		}
		death_kyo(false,2);
	}

	// トラッカー
	void boss_trucker(){
		if(sct==-1){
			// Outside ura_stage4 the intro slows the background scroller and sets loopmuki. In
			// ura_stage4 it instead lowers the cat_ura kaiten on gam_tr[16] by 1 per second until
			// it reaches -1.
			if (!hr.godde.ura_stage4) {
				bgscr = GameObject.Find("BG_camera").GetComponent<cat_scroller>();
				bgscr.dectospd(2,-2);
				bgscr.loopmuki=true;
			}
			if (hr.godde.ura_stage4) {
				cat_ura aa = gam_tr [16].GetComponent<cat_ura> ();
				if (aa.kaiten > -1f) {
					aa.kaiten -= Time.deltaTime;
				}
			}
			
			if(grd>2.5){wakegamtr(15);}
			if(pos.x<2.5f){movesct(0,0);}
		}

		if (sct == 0) {
			if(do_once(0)){
				wakegamtr (5);
				wakegamtr (6);
			}
			// gam_tr[7] wakes only after both gam_tr[10] and gam_tr[12] are destroyed. Each
			// destroyed part also wakes its replacement, gam_tr[11] or gam_tr[13].
			if(gam_tr[10]==null && gam_tr[12]==null){wakegamtr (7);}

			selfmoving_dec_x (3f, 0);
			// Attack cycle: 10 s in sct 0, 1 s bomber animation, then sct 2 spawns gam_tr[0] at
			// pos_tr[0] and returns to 0 after 1 s.
			movesct (1, 10);
		}
		
		if (sct == 1) {
			if (do_once (0)) {
				slpgamtr (5);
				slpgamtr (6);
				slpgamtr (7);
				anim [0].SetTrigger ("bomber");
			}
			
			movesct (2, 1);
		}
		
		if (sct == 2) {
			if (do_once (0)) {
				hr.playsnd_num (10, transform.position);
				Instantiate (gam_tr [0], pos_tr [0].position, Quaternion.identity);
			}
			movesct (0,  1);
		}
		
		if (gam_tr [10] == null) {
			wakegamtr(11);
		}
		if (gam_tr [12] == null) {
			wakegamtr(13);
		}
		// 戦力分析．
		if (entiretime > 150 && sct < 3000) {
			movesct (3000, 0);
		}
		if (sct == 3000) {
			selfmoving_dec_x (3, 3);
			
			// 去っていけ。
			if (transform.position.x > 8) {
				anim [0].Stop ();
			}
			
			if(grd>2){
				hr.getcleared(1);
			}
		}
		
		// ミサトンちゃんが居なくなった処理(死亡モーション経由)。
		// gam_tr[1]終了でOK
		if (gam_tr [1].GetComponent<cat_basic> ().sct == 5000 && sct < 4000) {
			slpgamtr(5);
			slpgamtr(6);
			slpgamtr(7);
			movesct (4000, 0);
		}
		if (sct == 4000) {
			if (do_once (0)) {
				selfmoving.x=0;
				emit (gam_tr [19], Vector3.zero, Vector3.zero,3);
				hr.getcleared(1);
			}
		}
		
		death_kyo();
		renbaku_boss (transform);
	}

	// 車輪
	void boss_trucker_tekkyuu(){
		if(sct==0){
			pos_tr[0].Rotate(new Vector3(0,0,-360)*Time.deltaTime);

			// 壁貼り付きルーチン．
			selfmoving_dec_abs_y(4,-9);
			if(pos.y<-3 && selfmoving_abs.y<0) {selfmoving_abs.y=3;}
		}
		// Forced deaths after 5 s, after 3 s on nannidotype 2, or past x = 5 go through the normal
		// death path, so death_kyo still pays suten.
		if(grd>5){life=-100;}
		if (hr.godde.nannidotype == 2 && grd > 3) {life = -100;}
		if(pos.x>5){life=-100;}

		gamengai_dest(7,9); // その他

		death_kyo();

		if (sct == 5000) {
			emit_prefab_from_postr(gam_tr [1],0,2);
		}
	}

	// とおるちゃん
	void boss_trucker_pilot(){
		if(sct==5000){
			wakegamtr(1);
			slpgamtr(0);
		}
		death_kyo(false,3);
	}

	// ロリコーン
	void boss_trucker_missile(){
		if(sct==0){
			if(do_once(0)){
				selfmoving.x=Random.Range(-2f,2f);
				selfmoving_abs.y+=Random.Range(-2f,2f);
			}
			
			selfmoving_dec_abs_y(12,-9);
			movesct(1,0.7f);
		}
		if(sct==1){
			if(do_second(0)){
				hr.playsnd_num(16,pos);
			}
			wakegamtr(1);
			if(do_once(0.6f)){wakegamtr(0);}
			selfmoving_abs.y=0;
			selfmoving_dec_x(6,9);
			// Homing strength is max((3 - grd) × 0.3, 0): 0.9 at grd 0, 0.6 at grd 1, and none
			// from grd 3 on.
			turn2pos(transform,hr.transform.position,Mathf.Max( (3-grd)*0.3f ,0));
		}

		if(sct==5000){
			// The exhaust gam_tr[1] is detached with emission off and destroyed 1 s later, so its
			// particles fade instead of vanishing.
			gam_tr[1].transform.parent=null;
			 ParticleSystem.EmissionModule kesu = gam_tr[1].GetComponent<ParticleSystem>().emission;
			 kesu.enabled=false;
			 Destroy(gam_tr[1],1);
		}

		if(pos.x<-6){Destroy(gameObject);}
		
		gamengai_dest(7,9); // その他

		death_kyo();
	}

	// キキョウさん
	void boss_kikyousan(){
		if (sct == 0) {
			if(grd>3){wakegamtr(10);}
			int ttt = 0;
			// Counts the surviving arms, gam_tr[0] to gam_tr[4]. The fewer remain, the faster
			// pos_tr[0] spins about Y at grdd × 360° per second; with nannidotype 0 and two arms
			// left, that is 0.31 × 360 ≈ 112°/s. With all five, or an unlisted nannidotype, grdd
			// stays 0.1.
			for (int i = 0; i < 5; i++) {
				if(gam_tr[i]!=null){ttt++;}
			}

			// hr.godde.nannidotype==0
			float grdd = 0.1f;
			if (hr.godde.nannidotype == 0) {
				if (ttt == 4) {grdd = 0.17f;}
				if (ttt == 3) {grdd= 0.24f;}
				if (ttt == 2) {grdd= 0.31f;}
				if (ttt == 1) {grdd= 0.38f;}
			}

			// hr.godde.nannidotype==1
			if (hr.godde.nannidotype == 1) {
				if (ttt == 4) {grdd= 0.11f;}
				if (ttt == 3) {grdd= 0.14f;}
				if (ttt == 2) {grdd= 0.17f;}
				if (ttt == 1) {grdd= 0.20f;}
			}

			// hr.godde.nannidotype==2
			if (hr.godde.nannidotype == 2) {
				if (ttt == 4) {grdd= 0.20f;}
				if (ttt == 3) {grdd= 0.35f;}
				if (ttt == 2) {grdd= 0.50f;}
				if (ttt == 1) {grdd= 0.70f;}
			}

			// Destroying every arm is this boss's kill path.
			if (ttt == 0) {
				movesct(4000, 0);
			}

			pos_tr [0].Rotate (new Vector3(0, 360, 0) * grdd * Time.deltaTime);
		}
		
		// 戦力分析．
		if (entiretime > 150 && sct < 3000) {
			movesct (3000, 0);
		}
		if (sct == 3000) {
			if(do_once(0)){
				anim [0].SetTrigger ("nige");
			}
			if(grd>2){
				hr.getcleared(1);
			}
		}
		
		// 中破以上になると自爆して消滅．
		if (sct == 4000 && do_once(0)) {
			anim [0].Stop ();
			emit (gam_tr [19], Vector3.zero, Vector3.zero, 3);
			hr.getcleared(1);
		}
		
		//爆発演出を設定
		renbaku_boss (transform);
		
		death_kyo();

		//中破までスコアをたくさんいじめて天膜回収。
		if (sct == 5000 && hr.godde.ura_stage1) {hr.uraroute_enter();}
	}

	// キキョウさんの腕
	void boss_kikyousan_arm(){
		if(sct == 0){
			// The arm is hittable only while its z is below zero and has no collider while above;
			// gam_tr[0] wakes on the near side after 6 s.
			if(pos.z<0){
				gameObject.GetComponent<Collider2D> ().enabled = true;
				if(grd>6){wakegamtr(0);}
			}
			if (pos.z > 0) {
				gameObject.GetComponent<Collider2D> ().enabled = false;
				slpgamtr(0);
			}
		}

		if (sct == 5000) {
			// death_kyo with type 3 pays suten once and leaves the arm in place. The loop below
			// then explodes one pos_tr piece every 0.08 s, paying suten again per piece, so an arm
			// with 4 pieces scores 5 × suten.
			death_kyo(false,3);
			slpgamtr(0);
			ude_baku -= Time.deltaTime;
			if(ude_baku<0){
				ude_baku=0.08f;
				if(ude_num<pos_tr.Length){
					// A missing piece returns without advancing ude_num, so later pieces do not
					// explode and removal falls to the 3-second Destroy.
					if(pos_tr[ude_num] == null){
						return;
					}
					//とどめげっちゅ
					if(bombered<=0){
						hr.addscore(suten);
					}

					if(bombered>0){
						hr.addscore(suten,true);
					}

					// 出現初期状態の確認
					if(prefab_item!=null){
						GameObject trr = Instantiate(prefab_item, pos_tr[ude_num].position,Quaternion.identity) as GameObject;
						if (bombered > 0) {
							trr.GetComponent<cat_emititem> ().bombered = true;
						}
					}
					
					// 大爆発。
					if(ude_num==0){
						hr.playsnd(snd_exp_shurui,pos_tr[ude_num].position);
						Instantiate(prefab_exp, pos_tr[ude_num].position, Quaternion.identity);
					}
					if(ude_num>0){
						hr.playsnd(snd_exp_sub_shurui,pos_tr[ude_num].position);
						Instantiate(prefab_exp_sub, pos_tr[ude_num].position, Quaternion.identity);
					}
					
					pos_tr[ude_num].GetComponent<SpriteRenderer>().enabled=false;
					
					ude_num++;
				
				}
				// The arm is destroyed immediately once every piece has exploded; otherwise
				// Destroy(gameObject, 3) below ends it.
				if(ude_num>=pos_tr.Length){Destroy(gameObject);}
			}
			Destroy (gameObject,3);
			
		}
	}

	// ミステリー残骸
	void boss_fuzai(){
		if(sct==0){
			// The scroller is looked up on the first call and slowed each frame; after 5 s, sct 1
			// moves hr to state 1001 once.
			if(do_second(0)){bgscr=GameObject.Find("BG_camera").GetComponent<cat_scroller>();}
			bgscr.dectospd(2,0);
			if(do_once(3)){wakegamtr(0);}
			movesct(1,5);
		}

		if(sct==1){
			if(do_once(0)){
				hr.movesct(1001,0);
			}
		}

	}

	// ぺいよん隊長
	void boss_peiyo(){
		// 演出
		if(sct==0){
			// The scroller is looked up only on the first call; every later frame in sct 0 uses
			// the cached reference.
			if(do_second(0)){
				slpgamtr(1);
				bgscr=GameObject.Find("BG_camera").GetComponent<cat_scroller>();
				hr.playsnd_num(39,transform.position);
			}
			bgscr.dectospd(2,0);
			if(do_once(3)){wakegamtr(0);}
			movesct(1,4);
		}
		// Attack cycle: sct 1 (0.5 s) → 10, triple strike for 6 s → 20, missiles for 5 s → 29,
		// rest for 1 s → 30, summon for 2 s → back to 1.
		if(sct==1){
			if(do_once(0)){
				anim[0].Play("stand");
				slpgamtr(5);
				slpgamtr(6);
			}
			movesct(10,0.5f);
		}

		// Ａパターン（三連撃）
		if(sct==10){
			if(do_once(0)){
				slpgamtr(5);
				slpgamtr(6);
				anim[0].Play("attack1");
			}
			if(do_second(1)){
				wakegamtr(6);
			}
			if(grd>5){slpgamtr(6);}
			movesct(20,6);
		}
		// Ｂパターン(誘導ミサイル＋弾幕攻撃)
		if(sct==20){
			if(do_once(0)){
				anim[0].Play("stand");
				slpgamtr(5);
				slpgamtr(6);
			}
			if(do_second(1)){
				anim[0].Play("attack2");
				wakegamtr(5);
			}
			movesct(29,5);
		}
		if(sct==29){
			if(do_once(0)){
				slpgamtr(5);
				slpgamtr(6);anim[0].Play("stand");
			}
			movesct(30,1);
		}
		// Ｃパターン(残骸呼び出し)
		if(sct==30){
			if(do_once(0)){
				anim[0].Play("attack3");
			}
			if(do_second(1)){
				emit_prefab_from_postr(gam_tr[8],3,-1);
				hr.playsnd_num(40,transform.position);
			}
			movesct(1,2);
		}

		// From 4000 on, both attack objects are forced asleep every frame.
		if(sct>=4000){
			slpgamtr(5);
			slpgamtr(6);
		}

		// 死亡演出と音声、シーン遷移
		if(sct==4000 && do_once(0)){
			slpgamtr(0);
			slpgamtr(1);
			emit (gam_tr [19], Vector3.zero, Vector3.zero,3);
			hr.getcleared(1);

			// ノーダメージチャレンジ(トドメボスの場合)
			if(hr.godde.gametype!=5 && hr.ALDAREXIsNoDamageBoss && hr.godde.steamStatsAchs!=null) {hr.godde.steamStatsAchs.UnlockAchievement (SteamStatsAndAchievements.AchievementID.ACH_BOSSNODMG1);}

			// Pyochin射出
			emit_prefab_from_postr(gam_tr [10], 10,-1);
		}

		// 戦力分析と演出と音声、シーン遷移
		if(entiretime>180 && sct==1){
			movesct(3000,0);
		}

		if(sct==3000){
			if(do_once(0)){
				anim[0].Play("stand");
				slpgamtr(5);
				slpgamtr(6);
			}
			movesct(3001,3);
		}

		if(sct==3001){
			if(do_once(0)){
				hr.playsnd_num(41,pos);
				anim[0].Play("nige");
			}
			if(grd>2){hr.getcleared(1);}
		}

		// 裏面への遷移と発展.
		if (sct == 5000 && do_second(0)) {
			// On the first kill frame gam_tr[18] wakes and is moved to the boss position.
			wakegamtr (18);
			gam_tr [18].transform.position = transform.position;
		}
		
		// 裏面への遷移と発展
		if (sct == 5000) {
			if(hr.godde.ura_stage2){hr.uraroute_enter();}
		}

		death_kyo();
		renbaku_boss (transform);
	}

	// 弟果龍
	void boss_peiyo_bit_oya(){
		// Spins the bit ring 90° per second; the wide 14-unit bounds keep it alive while it
		// orbits.
		pos_tr[0].Rotate(new Vector3(0,0,90)*Time.deltaTime);
		gamengai_dest(14,14);
	}

	// 子皿令
	void boss_peiyo_bit_ko(){
		// Each child bit snaps to its ring marker pos_tr[0] every frame.
		transform.position=pos_tr[0].position;

		// ピエヨンと同時消滅
		death_kyo();
	}

	// 光猿
	void boss_kouen(){
		// Ａパターン
		if(sct==0){
			// The four rings turn at 18, -72, 36 and -36 degrees per second.
			pos_tr[0].Rotate(new Vector3(0,0,360)*(0.05f)*Time.deltaTime);
			pos_tr[1].Rotate(new Vector3(0,0,360)*(-0.2f)*Time.deltaTime);
			pos_tr[2].Rotate(new Vector3(0,0,360)*(0.1f)*Time.deltaTime);
			pos_tr[3].Rotate(new Vector3(0,0,360)*(-0.1f)*Time.deltaTime);

			// 全部壊したら発狂しなさい！！
			if(gam_tr[8]==null && gam_tr[9]==null && gam_tr[10]==null && gam_tr[11]==null && gam_tr[12]==null && gam_tr[13]==null && gam_tr[14]==null && gam_tr[15]==null){gam_tr[3].SetActive(true);}
		}
		if(sct==4000 && do_once(0)){
			hr.getcleared(1);
		}
		
		renbaku_boss (transform);

		death_kyo();
	}

	// 裸
	void boss_mozuku(){
		// jjsel is local and starts at 0 every frame; only sct 3 sets it to 1, which swaps gear
		// gam_tr[30] for gam_tr[31] in the switch below.
		int jjsel = 0;
		if(sct==0){
			if(do_once(2)){
				wakegamtr(20);
			}
			// Cycle: intro, then sct 1 for 9 s, sct 2 for 7 s and sct 3 for 8 s, then back to 1.
			movesct(1,3);
		}
		if(sct==1){
			if(do_once(0)){
				wakegamtr(21);
				slpgamtr(22);
				slpgamtr(23);
				jjsel = 0;
			}
			movesct(2,9);
		}
		// ０真ん中新６
		if(sct==2){
			slpgamtr(23);
			slpgamtr(21);
			if(do_once(1)){
				pos_tr[10].rotation = Quaternion.Euler(0,0,150);
				pos_tr[11].rotation = Quaternion.Euler(0,0,210);
				wakegamtr(22);
			}
			movesct(3,7);
		}
		// ５回に分けて
		if(sct==3){
			if(do_once(0)){
				wakegamtr(23);
				slpgamtr(22);
				slpgamtr(21);
			}
			jjsel = 1;
			if(grd>6){slpgamtr(23);}
			movesct(1,8);
		}

		//-----------戦力分析させるかどうか。戦力分析させたなう---------
		if(entiretime>150 && sct<3000){
			movesct(3000,0);
		}
		
		if(sct==3000){
			if(do_once(0)){
				wakegamtr(0);
				anim[0].SetTrigger("nige");
			}
			// A fleeing boss is destroyed after 8 s; death_kyo only acts at 5000, so no kill
			// reward is paid.
			if(grd>8){Destroy(gameObject);}
		}
		
		if (sct == 4000 && do_once (0)) {
			if(hr.godde.gametype!=5 && hr.ALDAREXIsNoDamageBoss && hr.godde.steamStatsAchs!=null) {hr.godde.steamStatsAchs.UnlockAchievement (SteamStatsAndAchievements.AchievementID.ACH_BOSSNODMG2);}
			slpgamtr(23);
			slpgamtr(22);
			slpgamtr(21);
			anim[0].Stop();// 早く止めて
			hr.tamakesi = 1;
			emit (gam_tr [19], Vector3.zero, Vector3.zero,3);
			wakegamtr(0);
		}

		// 回転．
		pos_tr[2].Rotate(new Vector3(0,0,360)* 1.2f *Time.deltaTime);
		pos_tr[3].Rotate(new Vector3(0,0,360)* 1f *Time.deltaTime);
		pos_tr[4].Rotate(new Vector3(0,0,360)* 0.25f*Time.deltaTime);
		pos_tr[5].Rotate(new Vector3(0,0,30)*Time.deltaTime);
		// pos_tr[12] is re-placed each frame at x = 5.4 with a random y.
		pos_tr[12].position = new Vector3(5.4f,randrange(3),0);
	
		//歯車
		gam_tr [21].transform.Rotate(new Vector3(0,0,30)*Time.deltaTime);
		switch(jjsel){
		case 0:
			wakegamtr(30);
			slpgamtr(31);
			break;
		case 1:
			slpgamtr(30);
			wakegamtr(31);
			break;
		}

		renbaku_boss (transform);
		
		death_kyo();

		// ミサイルの発射.
		if (sct == 5000) {
			// On the kill, the missile gam_tr[7] is moved to the boss and woken, and gam_tr[6]
			// sleeps.
			gam_tr [7].transform.position = transform.position;
			slpgamtr (6);
			wakegamtr (7);
		}
	}
	
	void boss_mozuku_missile(){
		if(sct==5000){
			gam_tr[1].transform.parent=null;
			ParticleSystem.EmissionModule kesu = gam_tr[1].GetComponent<ParticleSystem>().emission;
			kesu.enabled=false;
			Destroy(gam_tr[1],1);
		}

		// Escaping off the left or top edge increments hr.stage6_kakusiboss; a missile killed by
		// the player does not.
		if(pos.x<-6 || pos.y>5){
			//スタステジによる使用
			hr.stage6_kakusiboss++;
			Destroy(gameObject);
		}
		
		death_kyo();
	}

	// 砲煙
	void boss_gyunyu(){
		// 後方
		for(int i=0;i<4;i++){
			// 目が安定振幅スイングする.
			Vector3 masu = Vector3.zero;
			Vector3 kustu = Vector3.zero;
			// Each of the four eye columns sways with a 0.25 s phase lag per index, with a
			// horizontal amplitude of 0.1 and a vertical amplitude of 0.1 × i. For example, column
			// 2 moves up to 0.2 vertically. The same offset goes to the five pos_tr groups
			// starting at 10, 15, 20, 25 and 30.
			kustu.x = Mathf.Sin((Time.time - 0.25f*i)*4) * 0.1f;
			kustu.y = Mathf.Sin((Time.time - 0.25f*i)*4) * 0.1f * i;
			pos_tr[20+i].localPosition = masu + kustu;
			pos_tr[25+i].localPosition = masu + kustu;
			pos_tr[30+i].localPosition = masu + kustu;
			pos_tr[10+i].localPosition = masu + kustu;
			pos_tr[15+i].localPosition = masu + kustu;
		}

		// 終了後の移動
		if(sct==0){
			// Yaw targets cycle 0 → 180 → 95 → -85 degrees, held for 5, 4, 5 and 5 s.
			katamuki_moku = 0;
			movesct (1, 5);
		}
		if(sct==1){
			katamuki_moku = 180;
			movesct (2, 4);
		}
		if(sct==2){
			katamuki_moku = 95;
			movesct (3, 5);
		}
		if(sct==3){	
			katamuki_moku = -85;
			movesct (0, 5);
		}
		
		// 動いたら、本体が弾を発射
		if (sct < 10) {
			// The step is the remaining gap times deltaTime, so the turn slows as it closes. At 60
			// fps a 180° gap first moves 3°.
			katamuki = Mathf.MoveTowards (katamuki, katamuki_moku, Mathf.Abs (katamuki_moku - katamuki) * Time.deltaTime * 1f);
			transform.rotation = Quaternion.Euler (0, katamuki, 0);

			// Destroying all eight parts, gam_tr[30] to gam_tr[37], exposes the core collider on
			// gam_tr[11] and starts the 2 s explosion state, sct 11.
			if(gam_tr[30]==null && gam_tr[31]==null && gam_tr[32]==null && gam_tr[33]==null && gam_tr[34]==null && gam_tr[35]==null
			   && gam_tr[36]==null && gam_tr[37]==null)
			{
				movesct(11,0);
				gam_tr[11].GetComponent<Collider2D>().enabled=true;
			}
		}

		if (sct == 11) {
			slpgamtr (9);
			renbaku_other(transform,0.05f,1);
			movesct (sct + 1,2);
		}
		
		//-突進-
		if(sct==12){
			if(do_once(0)){
				wakegamtr (15);
				wakegamtr (16);
				
				sprren[0].sprite = spr [0];// 外見戻し
				emit (prefab_exp_sub, transform.position,Vector3.zero);
			}

			wakegamtr (7);
			wakegamtr (10);// 出現灰被り
			// Spin speed grows by 0.3 turns per second each second up to 1.5 turns, i.e. 540°/s,
			// reached about 5 s into the charge.
			ude_baku=Mathf.Min(ude_baku + Time.deltaTime* 0.3f , 1.5f);
			transform.Rotate(new Vector3(0,ude_baku*360,0) * Time.deltaTime);
		}

		//-終了-
		if(entiretime>150 && sct<3000){
			movesct(3000,0);
		}
		if(sct==3000){
			if(do_once(0)){
				wakegamtr(0);
				anim[0].SetTrigger("nige");
			}
			if(grd>8){
				Destroy(gameObject);
			}			
		}

		//最終処理
		if(sct==4000 && do_once(0)){
			anim[0].Stop();
			slpgamtr(7);
			slpgamtr(8);
			slpgamtr(9);
			slpgamtr(10);
			hr.tamakesi=1;
			// Both core colliders are turned off on the kill, so the dying boss takes no more
			// hits.
			gam_tr[11].GetComponent<Collider2D>().enabled=false;
			gam_tr[12].GetComponent<Collider2D>().enabled=false;
			emit (gam_tr[19],Vector3.zero,Vector3.zero,3);
			wakegamtr(0);
		}

		//下降．
		gam_tr[6].transform.rotation=Quaternion.identity;

		renbaku_boss (transform);

		death_kyo();

	}

	// 砲煙奥のマスロケ
	void boss_gyunyu_houdai(){
		
		float kakudo=transform.rotation.eulerAngles.y;
		bool haha=true;
		// The collider is off while the y rotation is strictly between 45 and 135 degrees. For
		// example, at 90° the turret can't be hit; at 30° it can.
		if(kakudo>45 && kakudo<135){haha=false;}
		gameObject.GetComponent<Collider2D>().enabled=haha;
		death_kyo();

	}

	// ポテマッシュ
	void boss_potatomash(){
		// -演出
		if(sct==0){
			slpgamtr(9);
			if(grd>2.5f){
				wakegamtr(10);
			}
			if(pos.x>0) {movesct(1,0);}
		}
		// -セット-
		if(sct==1){
			selfmoving_dec_x(3,0);

			// カイコ召喚
			ude_baku-=Time.deltaTime;
			// Every 0.6 s, spawns gam_tr[0] at each of pos_tr[1] to pos_tr[19], nineteen in all,
			// parented under pos_tr[20] with zeroed local rotation.
			if(ude_baku<0){
				// 初期化処理．
				for(int i=1;i<20;i++){
					GameObject naka = Instantiate(gam_tr[0],pos_tr[i].position,pos_tr[i].localRotation) as GameObject;
					naka.transform.parent = pos_tr[20];
					naka.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
				ude_baku=0.6f;
			}

			katamukigrd-=Time.deltaTime;
			if(katamukigrd<0){
				// Every 5 s picks a tilt target of 0, 15, 30, 45 or 60 degrees; integer Range(0,5)
				// gives 0 to 4.
				katamuki_moku = Random.Range(0,5) *15;
				katamukigrd=5;
			}
			//カースル
			float ck = katamuki_moku - katamuki;
			// Approach speed is proportional to the gap but capped at 60° per second.
			ck = Mathf.Clamp(ck,-60,60);
			katamuki +=  ck * Time.deltaTime;
			// 因幡
			transform.rotation = Quaternion.Euler(0,0,katamuki);
			// pos_tr[21] gets the opposite rotation so it stays level while the body tilts.
			pos_tr[21].rotation = Quaternion.Euler(0,0,-katamuki);
		}
		// 前進
		if(sct==2){
			movesct(3,2);
		}

			// -戦闘開始-
		if(sct==3){
			gam_tr[5].SetActive(false);
			gam_tr[6].SetActive(true);
			movesct(1,6);
		}

		//-戦力分析-
		if(entiretime>180 && sct<3000){
			movesct(3000,0);
		}

		if(sct==3000){
			selfmoving_dec_x(3,-3);
			if(grd>2){hr.getcleared(1);}
		}

		//-退場-
		//選択型
		if(sct==4000){
			if(do_once(0)){
				emit (gam_tr[19],Vector3.zero,Vector3.zero,3);
				hr.getcleared(1);
			}
			selfmoving.x=0;
		}

		renbaku_boss (transform);

		death_kyo();

	}

	void boss_potatomash_claws(){
		// バグ取り．
		if (sct == 5000) { sprren [0].sprite = spr [0]; }
		death_kyo(false,3);
	}
	void boss_potatomash_imo(){
		// 造花は一発でやられる。
		if (do_once (0)) {
			// Same one-time randomizing as jelly_boss; on the kill it spawns two gam_tr[0] copies
			// instead of three.
			float gg = Random.Range (0.8f, 1f);
			sprren [0].color = new Color (gg, gg, gg, 1);
			pos_tr [0].Translate (0, 0, Random.Range (-1f, 0f));
			pos_tr [0].rotation = Quaternion.Euler (0, 0, Random.Range (0, 360));
		}
		if (transform.localPosition.x < -5) {
			Destroy (gameObject);
		}

		if (sct == 5000 && do_second (0)) {
			Instantiate (gam_tr [0],pos,Quaternion.identity);
			Instantiate (gam_tr [0],pos,Quaternion.identity);
		}

		death_kyo();
	}
	
	void boss_potatomash_imo_ko(){
		// セット
		if(sct==0){
			if(do_once(0)){
				selfmoving_abs.y=3+randrange(2);
				selfmoving_abs.x=-3+randrange(2);

				//たまにアイテムが出る。
				int ui = Random.Range(0,10);
				if(ui==1){wakegamtr (0);}
				else if(ui==2){wakegamtr (1);}
				else{prefab_item = null;}
			}
			// Falls with a gravity of 6 per second squared down to a speed of -4.
			selfmoving_abs.y=selfmoving_abs.y-6*Time.deltaTime;
			selfmoving_abs.y=Mathf.Max(selfmoving_abs.y,-4);
		}
		
		// The tight 5 by 4 bounds remove the fragments soon after they leave the play area.
		gamengai_dest (5,4);//自滅
		death_kyo();		
	}

	// 戦艦陸奥
	void boss_mokuren_shuttle(){
		Vector3 masu = Vector3.zero;
		//-登場-
		if(sct==0){
			masu.x = 2;
			masu.y = 0;
			// Once gam_tr[18] is gone, gam_tr[16] and gam_tr[17] wake.
			if(gam_tr[18]==null){
				wakegamtr(16);
				wakegamtr(17);
			}

			// Losing parts 2 to 5 and gam_tr[17] starts the slow explosion, sct 2980: hitboxes
			// muted, blasts around pos_tr[0] every 0.06 s, then 2990 after 3 s.
			if(gam_tr[2]==null && gam_tr[3]==null && gam_tr[4]==null && gam_tr[5]==null && gam_tr[17]==null){movesct(2980,0);}// やっとか
		}

			// じわじわと爆発し、放出してＸなし⑨に進む
		if(sct==2980){
			if(do_once(0)){
				slpgamtr(16);
				mutegamtr_hitbox (2);
						mutegamtr_hitbox (3);
						mutegamtr_hitbox (4);
						mutegamtr_hitbox (5);
				mutegamtr_hitbox (17);
			}

			renbaku_other (pos_tr [0], 0.06f, 2f);


			movesct(2990,3);
		}
		// The 150 s limit skips the explosion stage and goes straight to sinking.
		if (entiretime > 150 && sct < 2990) {
			movesct (2990, 0);
		}

			// 最後に沈む。
		if(sct==2990){
			slpgamtr(2);
			slpgamtr(3);
			slpgamtr(4);
			slpgamtr(5);
			slpgamtr(10);
			slpgamtr(11);
			slpgamtr(12);
			slpgamtr(13);
			slpgamtr(14);
			slpgamtr(15);
			slpgamtr(16);
			slpgamtr(20);
			// The sinking frame hides the parts, plays "break", places gam_tr[1] at the ship and
			// fires the big blast from pos_tr[5]. The ship is destroyed 5 s after reaching 3000;
			// no death_kyo call here pays a kill.
			anim[0].Play("break");
			wakegamtr(1);
			gam_tr[1].transform.position = transform.position;

			// 発破
			hr.playsnd(snd_exp_shurui, pos);
			emit_prefab_from_postr(prefab_exp,5,1);
			emit_prefab_from_postr(prefab_hahen, 5, 1);

			// 沈没．
			movesct(3000,0);
		}
		if(sct==3000){
			// 撃破.
			Destroy(gameObject,5);
		}

		// Moves toward masu at a rate proportional to the distance. For example, from x = 4 toward
		// 2 it starts at 2 units/s and slows as it closes; masu is zero outside sct 0.
		transform.Translate((masu-pos)*Time.deltaTime);
	}

	//戦艦陸奥の砲塔と戦闘
	void boss_mokuren_shuttle_houdai(){
		// 向きを変えて艦砲射撃．
		if (sct == 0) {
			// Fires only after pos_tr[1] has turned onto the hero. The shot comes 0.4 s into sct
			// 1, and the turret rests 0.5 s after each volley.
			if(turn2pos(pos_tr [1], hr.transform.position, 1)){movesct (1, 0);}
		}

		// 砲撃
		if (sct == 1) {
			if (do_once (0.4f)) {
				anim [0].Play ("shoot", 0, 0);
				wakegamtr (5);
			}
			movesct (2, 0.9f);
		}

		// 砲撃終了．
		if (sct == 2) {
			slpgamtr (5);
			movesct (0, 0.5f);
		}

		death_kyo();
	}

	// 戦艦本体．
	void boss_mokumokuren(){
		Vector3 masu = Vector3.zero;

		//-突入-
		if(sct==0){
			if(do_once(0f)){
				bgscr=GameObject.Find("BG_camera").GetComponent<cat_scroller>();
			}
			if(do_second(2)){
				// The core's collider on gam_tr[0] is enabled 2 s into the entry, so the boss
				// can't be hit while arriving.
				gam_tr[0].GetComponent<Collider2D>().enabled=true;
			}
			movesct(1,3);
		}
		// Until the kill, the scroller's speed is pushed and it is raised by 1 unit per second
		// until its y reaches 13.
		if(sct<4000){
			bgscr.dectospd(2,20);
			if(bgscr.transform.position.y< 13f){
				bgscr.transform.Translate(Vector3.up * Time.deltaTime);
			}
		}
		// -振り向き-
		if(sct==1){
			// Cycle sct 1 → 5 and back to 1, each state setting its own masu target that the
			// Translate below moves toward.
			if(grd>1){wakegamtr(5);}
			turn2dir(pos_tr[1],0,1);
			masu.x = 2;
			masu.y = 0;
			movesct(sct+1,2);
		}

		// -わるまわり-
		if(sct==2){
			pos_tr[1].Rotate(new Vector3(0,0,360)*3*Time.deltaTime);

			if(grd>0.5f){wakegamtr(3);}
			
			masu.x = 2;
			masu.y = -2;
			
			if(grd>4){
				slpgamtr(3);
				movesct(sct+1,5);
			}
		}
		if(sct==3){
			turn2dir(pos_tr[1],0,1);

			masu.x = -2;
			masu.y = 0;
			if(grd>0.5f){wakegamtr(4);}
			if(grd>2.5f){slpgamtr(4);}

			movesct(sct+1,5);
		}
		if(sct==4){
			masu.x = 3;
			masu.y = 0;
			// The wings open 3 s into sct 4 and close at 6 s.
			if(do_once(3)){hr.playsnd_num(26,pos);anim[1].Play("wing");anim[2].Play("wing");}
			if(do_second(6)){anim[1].Play("close");anim[2].Play("close");}
			movesct(sct+1,8);
		}
		//  薙ぎ払い攻撃
		if(sct==5){
			if(grd>1){wakegamtr(40);}
			turn2pos(pos_tr[1],hr.transform.position,0.8f);
			if(grd>5){slpgamtr(40);movesct(1,0);}
		}		
		
		transform.Translate((masu-pos)*Time.deltaTime);

		//-戦力分析-
		if(entiretime>200 && sct<4000){
			movesct(4000,0);
		}

		//-敗北-
		if(gam_tr[0].GetComponent<cat_enemy>().sct==5000 && sct<4000){
			movesct(4000,0);
		}
		if(sct==4000){
			if(do_once(0)){
				emit(gam_tr[19],Vector3.zero,Vector3.zero,3);
				hr.tamakesi=5;
				slpgamtr(24);
				slpgamtr(25);
				wakegamtr(26);
				// On defeat, the scroller's position and loop bounds (0 and 112.7) are reset.
				bgscr.transform.localPosition=Vector3.zero;
				bgscr.loopx[0] = 0;
				bgscr.loopx[1] = 112.7f;
			}

			slpgamtr(3);
			slpgamtr(4);
			slpgamtr(30);
			slpgamtr(31);
			slpgamtr(32);
			slpgamtr(33);
			slpgamtr(34);
			slpgamtr(35);
			slpgamtr(36);
			slpgamtr(37);
			slpgamtr(40);
		}

		renbaku_boss(pos_tr[0]);
		if (sct == 5000) {
			wakegamtr (1);
			gam_tr[1].transform.position = pos_tr[0].position;
		}

		death_kyo();
	}

	// 戦艦陸奥のエンジン//爆発ボス
	void boss_mokuren_engine(){

		if (sct == 0) {
			if (grd > 3) {wakegamtr (0);}
		}

		// 全員ねじ込んで爆破．
		if (sct == 4000) {
			// Every 0.03 s the marker pos_tr[0] steps 0.4 units along local x and an explosion is
			// emitted there. Over the 0.4 s before 5000, that is about 13 blasts across about 5
			// units.
			deathbaku -= Time.deltaTime;
			if(deathbaku<0){
				Vector3 masu = pos_tr[0].localPosition;
				masu.x += 0.4f;
				pos_tr[0].localPosition = masu;
				emittrans(prefab_exp_sub,pos_tr[0]);
				hr.playsnd(snd_exp_sub_shurui,pos_tr[0].position);
				deathbaku=0.03f;
			}
			if(do_once(0)){
				anim[0].Play("bakuha",0);
			}

			movesct(5000,0.4f);
		}

		death_kyo();
	
	}

	// 戦艦陸奥のスルメ
	void boss_mokuren_ball(){
		death_kyo();
		if(do_once(0)){
			hr.playsnd_num(27,pos);
			// Random start: x speed 1 to 6 and vertical speed ±3, both decayed toward fixed values
			// afterwards.
			selfmoving.x=Random.Range(1f,6f);
			selfmoving_abs.y=Random.Range(-3f,3f);
		}

		
		selfmoving_dec_x(6,0);
		selfmoving_dec_abs_x(3f,-3);
		
		// 壁貼り付き
		if(pos.y<-2.5f){selfmoving_dec_abs_y(3,0);}
		if(pos.y > 2.5f){selfmoving_dec_abs_y(3,0);}
		if(pos.x<-7){Destroy(gameObject);}
		
		// HP回復
		if(life<400){life+=200*Time.deltaTime;}
		
		// 大きくなる
		float hoi = life*0.005f;
		hoi = Mathf.Max(hoi,0.4f);
		pos_tr[0].localScale = new Vector3(hoi,hoi,hoi);
		
		// 回転させる
		pos_tr[2].Rotate(new Vector3(180,360,60)*0.2f*Time.deltaTime);
		
		// ピンク系の色を付ける
		for(int i =0;i < 66; i++){
			Transform ttt = pos_tr[2].GetChild(i);
			
			ttt.rotation = Quaternion.identity;			
			float yo = 1/hoi * 0.5f;
			ttt.localScale = new Vector3(yo,yo,yo);

			float hgg = 1f + (-ttt.position.z -0.5f);
			Color gg = new Color (hgg*1.2f, hgg*0.8f, hgg*0.5f, 1);
			gg.r = Mathf.Max(gg.r,0.5f);
			gg.g = Mathf.Max(gg.g,0.3f);
			gg.b = Mathf.Max(gg.b,0.1f);
			ttt.GetComponent<SpriteRenderer>().color = gg;
		}
	}

	// 戦艦陸奥のミサイル発射
	void boss_mokuren_missile(){
		//セット
		death_kyo();
		
		if(sct==0){ 
			if(do_second(0)){
				hr.playsnd_num(16,pos);
			}
			// After 1.2 s the launcher emits gam_tr[0] from pos_tr[0] and destroys itself.
			if(do_once(1.2f)){
				hr.playsnd_num(17,pos);
				emittrans (gam_tr [0], pos_tr[0]);
				Destroy(gameObject);	
			}
		}
		selfmoving_dec_x(11f,1);

	}

	//ツチノコ（頭部）
	void boss_tutinoko_head(){
		// Cycles through four weapons, showing one of gam_tr[0] to gam_tr[3] per state.
		if (sct == 0) {
			if (grd > 2) {wakegamtr (0);}
			if(do_once(0)){slpgamtr(1);slpgamtr(2);slpgamtr(3);}
			movesct (1, 6);
		}
		if (sct == 1) {
			if(do_once(0)){
				slpgamtr (0);
				slpgamtr (2);
				wakegamtr (1);
				slpgamtr (3);
			}
			movesct (2, 5);
		}
		if (sct == 2) {
			if (grd > 2) {wakegamtr (2);}
			if(do_once(0)){
				slpgamtr(0);
				slpgamtr(1);
				slpgamtr(3);
			}
			movesct (3, 6);
		}
		if (sct == 3) {
			if(do_once(0)){
				wakegamtr (3);
				slpgamtr (0);
				slpgamtr (1);
				slpgamtr (2);
			}
			movesct (0, 5);
		}
		// When the body gam_tr[5] reaches 4000, the head hides all weapons and moves to 3000 on
		// every frame after.
		if (gam_tr [5].GetComponent<cat_enemy> ().sct == 4000) {
				movesct (3000, 0);
				slpgamtr(0);
				slpgamtr(1);
				slpgamtr(2);
				slpgamtr(3);
		}
	}

	//ツチノコ（尾部）
	void boss_tutinoko_missile(){
		if(sct==0){
			wakegamtr(1);

			if(do_second(0)){
				hr.playsnd_num(16,pos);
			}
			if(do_once(0.6f)){wakegamtr(0);}
			selfmoving_abs.y=0;
			selfmoving_dec_x(6,9);
			// Same homing as the trucker missile with a 0.2 gain, so tracking fades out by grd 3.
			turn2pos(transform,hr.transform.position,Mathf.Max( (3-grd)*0.2f ,0));
		}
		
		
		if(sct==5000){
			gam_tr[1].transform.parent=null;
			ParticleSystem.EmissionModule kesu = gam_tr[1].GetComponent<ParticleSystem>().emission;
			kesu.enabled=false;
			// The kill spawns gam_tr[2], destroyed after 1 s, and releases the trail to fade.
			Destroy(Instantiate(gam_tr[2],pos,transform.rotation),1);
			Destroy(gam_tr[1],1);
		}
		
		if(pos.x<-6){Destroy(gameObject);}
		
		gamengai_dest(7,9); // その他
		death_kyo();		
	}

	void boss_tutinoko(){
		// 種族共通
		shoukaimade+=Time.deltaTime;
		if(shoukaimade>1){wakegamtr (5);}// aiming_charge.

		// 浮遊演出
		if(sct==-1){
			// ゆらゆら。
			for (int i = 0; i<7;i++){
				Vector3 hoi = pos_tr [i].localPosition;
				hoi.y = 0.0f;
				// In the intro, the seven body segments bob in a ±0.3 sine wave, each 0.14 s
				// behind the previous one; after 3 s the eight colliders gam_tr[9] to gam_tr[16]
				// are enabled.
				hoi.y = Mathf.Sin ((Time.time + i * 0.14f) * 10) * 0.3f;
				pos_tr [i].localPosition = hoi;
			}
			if(grd>3){
				for(int i =0;i<8;i++){
					gam_tr[i+9].GetComponent<Collider2D>().enabled=true;
				}
				movesct(0,0);
			}
		}

		// ランダム召喚挙動
		if(sct==0){
			selfmoving.x=0;

			if(do_once(0)){
				// Picks a target in x -1 to 5 and y ±4.2, then moves toward it at spd. Within 1
				// unit (squared distance under 1) it calls movesct(0, 0).
				randmoku = new Vector3(Random.Range(-1.0f,5.0f),Random.Range(-4.2f,4.2f),0);
			}

			// 移動処理．
			Vector3 sita = randmoku - pos;
			pos+=sita.normalized * spd * Time.deltaTime;

			// 尾の誘導制御　行くぜ！
			turn2pos(transform,pos,2);

			transform.position = pos;
			if(sita.sqrMagnitude<1f){movesct(0,0);}

			// A tail coroutine is started every frame in sct 0, so several overlap, each trailing
			// the head by its own snapshot.
			StartCoroutine ("tail",0.03f);
		}

		//（長大戦闘終了、自爆）

		if (entiretime > 100 && sct < 4000) {
			movesct (4000, 0);
			if (hr.godde.gametype != 5 && hr.godde.steamStatsAchs != null) {hr.godde.steamStatsAchs.UnlockAchievement (SteamStatsAndAchievements.AchievementID.ACH_ENDURANCE);}
		}
		if (sct == 4000) {
			if (do_once (0)) {
				selfmoving.x=0;
				
				for (int i = 0; i < 8;i++) {
					gam_tr[9+i].GetComponent<Collider2D>().enabled=false;
				}
				
				GameObject.Find("bgm_stage").GetComponent<ud_sound>().fadeout=true;
				GameObject.Find("bgm_boss").GetComponent<ud_sound>().fadeout=true;

				emit (gam_tr[19],Vector3.zero,Vector3.zero,3);
				hr.getcleared(2);
			}
			
			// StopCoroutine with a name stops every running "tail" started on this behaviour.
			StopCoroutine("tail");
		}

		//爆発演出を設定
		renbaku_lastboss (transform);

		death_kyo();
	}
	
	/// <summary>
	/// Snapshots the head position once, then every rag seconds moves the next of seven segments
	/// onto it and turns it toward the segment ahead, or the head. With rag 0.03, the last segment
	/// lands about 0.21 s later, giving a trailing body.
	/// </summary>
	IEnumerator tail (float rag = 0){
		Vector3 pos = transform.position;
		Quaternion rol = transform.rotation;
		for (int i = 0; i<7; i++){
			yield return new WaitForSeconds(rag);
			pos_tr [i].position = pos;
			Vector3 vrol = Vector3.zero;
			if (i == 0) {
				vrol.z = getZdir (pos_tr [i].position, transform.position);
			}
			if (i > 0) {
				vrol.z = getZdir (pos_tr [i].position, pos_tr [i - 1].position);
			}
			pos_tr [i].rotation = Quaternion.Euler(vrol);
		}
	}

	/// <summary>
	/// Same trailing scheme as tail over twenty-one segments.
	/// </summary>
	IEnumerator nikujin_ins (float rag = 0){
		Vector3 pos = transform.position;
		Quaternion rol = transform.rotation;
		for (int i = 0; i<21; i++){
			yield return new WaitForSeconds(rag);
			pos_tr [i].position = pos;
			Vector3 vrol = Vector3.zero;
			if (i == 0) {
				vrol.z = getZdir (pos_tr [i].position, transform.position);
			}
			if (i > 0) {
				vrol.z = getZdir (pos_tr [i].position, pos_tr [i - 1].position);
			}
			pos_tr [i].rotation = Quaternion.Euler(vrol);
		}
	}
	
	// BGMのフェードアウト or フェードイン．
	void bgmfader(){
		// フェードアウト
		if(sct==0){ 
			// Fades the stage track once. The "bgmfader2" variant then destroys itself on the same
			// frame; "bgmfader" waits 5 s, starts bgm_boss once and destroys itself.
			if(do_once(0)){
				GameObject.Find("bgm_stage").GetComponent<ud_sound>().fadeout=true;
			}
			
			// フェードアウト効果音．
			if(charatype=="bgmfader2"){
				Destroy(gameObject);
			}
			movesct(1,5);
		}
		
		// フェードイン．
		if(sct==1 && charatype=="bgmfader"){
			if(do_once(0)){
				GameObject.Find("bgm_boss").GetComponent<ud_sound>().sndplay(Vector3.zero);
				Destroy(gameObject);
			}
		}
	}

}//class kanketsu
