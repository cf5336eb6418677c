/*
 * Plays a flipbook on the SpriteRenderer, advancing one frame of animat every animspd seconds.
 * Past the last frame it destroys the object or jumps back to frame loopin.
 */
using UnityEngine;

public class cat_rollanimation : MonoBehaviour {
	private SpriteRenderer spr;
	public Sprite[] animat;
	private float animgrd;
	private int animnow;
	private int animlength=1;
	public float animspd=0.1f;
	public int loopin;
	public bool enddestroy;
	public bool randomstart=false;

	// Use this for initialization
	void Start () {
		spr=gameObject.GetComponent<SpriteRenderer>();
		animlength=animat.Length;
		
		if(randomstart){
			animnow=Random.Range(0,animlength);
		}
	}

	public void run () {

		if(animat.Length == 0){return;}
		if(spr == null){return;}


		animgrd+=Time.deltaTime;
		if(animgrd>animspd){
			animgrd=0.0f;
			animnow+=1;
			// With 4 frames and loopin 2, the frames run 0,1,2,3,2,3 and so on. The first frame is
			// only set on the first advance.
			if(animnow>=animlength){
				if(enddestroy){
					Destroy(gameObject);
				}
				animnow=loopin;
			}
			spr.sprite=animat[animnow];
			
		}
	}

	// Update is called once per frame
	void Update () {
		run ();
	}
}
