/*
 * Spawns emitprefabs once at z 0 and then destroys itself. It triggers either when its own z turns
 * positive or, with horizon_pos, when its x drops below gamenhaba.x. Spawned objects are
 * registered with parenter when one is set. With waker, it instead activates emitprefabs or
 * waker2, depending on the hero's stage6_kakusiboss count.
 */
using UnityEngine;

public class cat_spawner : MonoBehaviour
{
	public GameObject emitprefabs;
	public GameObject waker2;
	public cat_endless_array parenter;
	public bool horizon_pos=false;
	public Vector3 gamenhaba=Vector3.one;
	public bool waker=false;

	public cat_hero hr;

	void Start () {
		hr=GameObject.Find("hero").GetComponent<cat_hero>();

		//ｽﾊﾟｳﾅｰ自体の奥行きを超えた時に移動するタイプの時は，動かない
		if(transform.position.z>0)Destroy(gameObject);
	}
	
	void Update ()
	{
		Vector3 saa=transform.position;

		//ｽﾊﾟｳﾅｰ自体の奥行きを超えた時に移動するタイプの時
		if(!horizon_pos)if(saa.z>0)
		{
			if(!waker)spawn();

            if (waker) {
                // Below 27 this activates emitprefabs; 27 or more activates waker2.
                if (hr.stage6_kakusiboss < 27) {
                    emitprefabs.SetActive (true);
                }
                if (hr.stage6_kakusiboss >= 27) {
                    waker2.SetActive (true);
                }
                Destroy (gameObject);
            }
		}

		//画面左端を超えた時に移動させるタイプの時
		if(horizon_pos)
			if(saa.x<gamenhaba.x)spawn();

	}

	void spawn(){
		Vector3 saa=transform.position;
		saa.z=0;
		GameObject a=Instantiate(emitprefabs,saa,transform.rotation);

		cat_enemy b=a.GetComponent<cat_enemy>();

		if(parenter!=null)
			parenter.tourolku(a);

		Destroy(gameObject);
	}
}
