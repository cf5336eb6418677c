/*
 * Scrolls this object's local position by spd per second. When loopenable is set, x wraps between
 * loopx[0] and loopx[1], keeping the overshoot.
 */
using UnityEngine;

public class cat_scroller : MonoBehaviour
{
	public Vector3 spd;

	public float[] loopx;
	public bool loopenable;
	public bool loopmuki;//右 or 左

	void Update ()
	{
		Vector3 sos=transform.localPosition;
		sos+=spd*Time.deltaTime;

		if(loopenable)
		{
			if(!loopmuki && sos.x>loopx[1]){
				float moud=sos.x-loopx[1];
				// Example: with loopx {-10, 10}, an x of 10.3 wraps to -9.7.
				sos.x=loopx[0]+moud;
			}
			if( loopmuki && sos.x<loopx[0]){
				float moud=sos.x-loopx[0];
				sos.x=loopx[1]+moud;
			}
		}

		transform.localPosition=sos;
	}

	/// <summary>
	/// Steps spd.x toward dest by dosuu times this frame's deltaTime, without overshooting.
	/// </summary>
	public void dectospd(float dosuu=1f,float dest=0){
		if(spd.x>dest){
			spd.x-=dosuu*Time.deltaTime;
			if(spd.x <= dest )spd.x=dest;
		}
		if(spd.x<dest){
			spd.x+=dosuu*Time.deltaTime;
			if(spd.x >= dest )spd.x=dest;
		}
	}

	void looper(){
		Vector3 su=transform.position;
	}
}
