/*
 * A pickup that drifts with a decaying random velocity and bounces between y -3 and 3. It is
 * pushed left until x < -4.5, then pushed right and destroyed past x 4.7. Once near the hero it
 * homes in. On contact it plays a sound, calls addneko and addscore according to charatype, spawns
 * a prefab_get effect that lasts one second, and destroys itself. gettttt holds the state: 0
 * drifting, 1 returning, 10 homing.
 */
using UnityEngine;
using System;                // Required for using Array
using System.IO;             // Required for reading documents
using System.Text;           // Required for using StringBuilder
using UnityEngine.UI;
using System.Linq;

public class cat_item : MonoBehaviour
{
	public cat_hero hr;

	private int gettttt=0;

	public GameObject prefab_get;

	public int charatype;
	public float spd=10;
	public Vector3 vec=Vector3.right;

	// Use this for initialization
	void Start () {
		// Randomizes the speed by up to 2 either way around the inspector value.
		spd+=UnityEngine.Random.Range(-2f,2f);;
		vec.x=UnityEngine.Random.Range(-1f,1f);
		vec.y=UnityEngine.Random.Range(-1f,1f);
		vec=vec.normalized;
	}

	// Update is called once per frame
	void Update ()
	{
		// Vector2 drops z, so the pickup distances below are measured in the x-y plane only.
		Vector2 mou=hr.transform.position-transform.position;

		Vector3 rven=new Vector3(0,0,360f);

		if(gettttt==0||gettttt==1)
		{
			Vector3 grav=new Vector3(-1.5f,0,0);

			// Speed falls 12 units per second but never below 0.2, so the item keeps creeping.
			spd=Mathf.Max(spd-12f*Time.deltaTime,0.2f);

			if(transform.position.y>3)
			{
				if(vec.y>0)vec.y=-vec.y;
				grav.y=-1f;
			}
			if(transform.position.y<-3)
			{
				if(vec.y<0)vec.y=-vec.y;
				grav.y=1f;
			}

			if(transform.position.x<-4.5f)gettttt=1;

			if(gettttt==1)
			{
				rven.z=180f;
				grav.x=2f;
				if(transform.position.x>4.7f)
					Destroy(this.gameObject);
			}


			transform.Translate((vec*spd+grav)*Time.deltaTime,Space.World);
			// A squared distance of 1.5 is about 1.22 units. mou was taken before this frame's
			// move.
			if(mou.sqrMagnitude<1.5f)gettttt=10;
		}
		if(gettttt==10)
		{
			transform.Translate(mou.normalized*10f*Time.deltaTime,Space.World);
			rven.z=720f;

			// A squared distance of 0.1 is about 0.32 units.
			if(mou.sqrMagnitude<0.1f)
			{
			    //プレイヤーｹｰﾌｧＧＥＴ時のオーディオ（無料取得）
                if (charatype == 0)
                {
                    hr.playsnd("snd_item", transform.position);
					hr.addneko(false);
					hr.addscore(10,false);
                }
                //ゴールドｹｰﾌｧ（ゴールド取得）
                if (charatype == 1)
                {
					hr.playsnd("snd_item", transform.position);
					hr.addneko(true);
					hr.addscore(100,false);
                }
				Destroy(Instantiate(prefab_get,transform.position,Quaternion.identity),1f);

				Destroy(this.gameObject);
			}
		}

		transform.Rotate(rven*Time.deltaTime);
	}
}
