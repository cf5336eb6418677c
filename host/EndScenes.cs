// 02_ending (credits, score and the ending's achievements), 03_ranking (name entry, the rank
// table and the leaderboards) and yume (the score and a way on to the ranking).
using UnityEngine;

public static partial class Scenes
{
	static void Ending()
	{
		Common();
		cat_ending ending = new GameObject("ending").AddComponent<cat_ending>();
		ending.staffroll = new GameObject("staffroll").transform;
		ending.staffroll.SetParent(ending.transform);
		ending.gam_tr = new GameObject[3];
		ending.gam_tr[2] = Music("bgm_ending").gameObject;
		ending.gam_tr[2].GetComponent<AudioSource>().Play();
		Blank.Fill(ending, "sprren", 2, "pos_tr", 1, "gam_tr", 3, "herosprite", 6, "lastpicsprite", 6);
		ending.gam_tr[0].SetActive(false);
		ending.gam_tr[1].SetActive(false);

		endingmoji moji = new GameObject("endingmoji").AddComponent<endingmoji>();
		for (int i = 0; i < 8; i++) new GameObject("moji" + i).transform.SetParent(moji.transform);
	}

	static void Ranking()
	{
		Common();
		Music("bgm").Play();

		cat_ranking table = new GameObject("ranking").AddComponent<cat_ranking>();
		Blank.Fill(table, "pos_tr", 1);
		table.gam_tr = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			cat_rank_koumoku row = new GameObject("rank" + i).AddComponent<cat_rank_koumoku>();
			row.transform.SetParent(table.pos_tr[0]);
			row.transform.localPosition = new Vector3(0f, -i, 0f);
			row.arraynum = i;
			Blank.Fill(row, "stagesprite", 6, "ranksprite", 10);
			row.gameObject.SetActive(false);
			table.gam_tr[i] = row.gameObject;
		}

		cat_nameentry entry = new GameObject("nameentry").AddComponent<cat_nameentry>();
		entry.sct = -1;
		entry.nameentry_mojis = new string[] { "_", "_", "_" };
		Blank.Fill(entry, "gam_tr", 5, "pos_tr", 1, "sprren", 1, "spr", 5, "nameentry_mojis_hyouji", 3, "aud", 4);
		// The view badge takes a sprite, and it and its frame show only once the boards are in.
		entry.gam_tr[3].AddComponent<SpriteRenderer>();
		for (int i = 0; i < 5; i++) entry.gam_tr[i].SetActive(false);
	}

	static void Yume()
	{
		Common();
		Blank.Fill(new GameObject("yume").AddComponent<cat_yume>());
	}
}
