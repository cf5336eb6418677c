/*
 * A power-up that moves each frame and is collected when the object named "hero" comes within one
 * unit. It is destroyed once it passes x -6. Type 0 bounces inside the box x ±4, y ±3.5, and on
 * pickup raises godde.powerup_level toward 5. Types 1 to 6 set the matching ura_stage flag, and
 * type 1 also unlocks the route achievement.
 */
using UnityEngine;

public class cat_powitem : MonoBehaviour
{
	private cat_hero hr;

	public int itemtype;
	public GameObject eff;
	/// <summary>
	/// Types other than 0 keep this unnormalized default and move diagonally at about 1.41 units
	/// per second.
	/// </summary>
	public Vector3 vec=new Vector3(-1,-1,0);

	// Use this for initialization
	void Start ()
	{
		hr=GameObject.Find("hero").GetComponent<cat_hero>();

		if(itemtype==0)
		{
			vec.x=UnityEngine.Random.Range(-1f,1f);
			vec.y=UnityEngine.Random.Range(-1f,1f);
			vec=vec.normalized;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 poss=transform.position;
		if(itemtype==0)
		{
			if(poss.x>4){
				vec.x=-Mathf.Abs(vec.x);
			}
			if(poss.x<-4){
				vec.x=Mathf.Abs(vec.x);
			}
			if(poss.y>3.5f){
				vec.y=-Mathf.Abs(vec.y);
			}
			if(poss.y<-3.5f){
				vec.y=Mathf.Abs(vec.y);
			}
		}


		// No Space argument is given, so movement is in local space while the bounds checks use
		// the world position.
		transform.Translate(vec*Time.deltaTime);

		if((hr.transform.position-transform.position).sqrMagnitude<1f)totta();

		// poss is the position from before this frame's move.
		if(poss.x < -6)Destroy(gameObject);
	}

	void totta(){
		//スピード
		if(itemtype==0)
		{
            hr.nekomax ();
			// Trace: at level 4, a pickup raises it to 5, which grants 5,000,000 points and skips
			// the effect. At level 5, every further pickup grants the points again.
			if(hr.godde.powerup_level<5)hr.godde.powerup_level+=1;
			if(hr.godde.powerup_level==5)hr.addscore_raw (5000000);

			//スピードアップパワーアップでないときのみ，エフェクト
			if(hr.godde.powerup_level<5)Destroy(Instantiate(eff,transform.position,Quaternion.identity),2f);
		}

		//ルート解放
		if(itemtype>0){
			Destroy(Instantiate(eff,transform.position,Quaternion.identity),2f);

			if(itemtype==1){//けーふぁ
				hr.godde.ura_stage1=true;
                // Skipped for gametype 5 or when steamStatsAchs is null.
                if (hr.godde.gametype != 5) {
                    if (hr.godde.steamStatsAchs != null) {
                        hr.godde.steamStatsAchs.UnlockAchievement (SteamStatsAndAchievements.AchievementID.ACH_ROUTE);
                    }
                }
			}
			if(itemtype==2)hr.godde.ura_stage2=true;
			if(itemtype==3)hr.godde.ura_stage3=true;
			if(itemtype==4)hr.godde.ura_stage4=true;
			if(itemtype==5)hr.godde.ura_stage5=true;
			if(itemtype==6)hr.godde.ura_stage6=true;

		}

		hr.playsnd_num(12 , Vector2.zero);
		Destroy(gameObject);
	}
}
