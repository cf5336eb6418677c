/*
 * Shows the current score, and once grd passes 1, pressing Z loads the ranking scene.
 */
using UnityEngine;
//---------------------------------------------------------------------------

public class cat_yume : MonoBehaviour
{
	ud_god godde;
	public numberss sco;
	float grd = 0;

	void Start()
	{
		godde = GameObject.Find("god").GetComponent<ud_god>();
	}

	void Update()
	{
		sco.allnum = godde.now_score;

		grd += Time.deltaTime;

		//zキーが押された
		if (godde.keyz == 1 && grd > 1f)
		{
			//ランキングに行きます
			Application.LoadLevel("03_ranking");
		}
	}
}
