/*
 * Sets this object's x to minus a third of moku's z (z 9 gives x -3), in edit mode as well as at
 * runtime.
 */
using UnityEngine;

[ExecuteInEditMode]
public class cat_terrainer : MonoBehaviour
{
	public Transform moku;

	private Vector3 pastpos = Vector3.zero;

	void Update () {

		if(moku==null)return;

		Vector3 ruujou=new Vector3(-moku.transform.position.z/3f,0,0);

		if( pastpos != ruujou){
			transform.position=ruujou;
			pastpos=ruujou;
		}
	}
}
