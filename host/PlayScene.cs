// 01_play_all: the hero with its bullet and bomb prefabs, the item manager with its tokens, the
// pause menu, the scrolling background and the stage music. The hero loads "stage" + nowstage.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void Play()
	{
		Common();
		PauseMenu();
		Music("bgm_stage").Play();
		Music("bgm_boss");
		new GameObject("yokoscroll");

		cat_scroller bg = new GameObject("BG_camera").AddComponent<cat_scroller>();
		bg.spd = new Vector3(-2f, 0f, 0f);
		bg.loopx = new float[] { -10f, 10f };
		bg.loopenable = true;
		bg.loopmuki = true;

		cat_itemmanager itm = new GameObject("itemmanager").AddComponent<cat_itemmanager>();
		itm.prefab_itm = Sprited("token");
		itm.prefab_itm2 = Sprited("token_gold");
		itm.prefab_eff = new GameObject[] { Sprited("effect") };
		itm.keycolors = new Color[7];
		Blank.Fill(itm, "spr_mazzle1", 7, "spr_hahen", 1, "spr_exp", 9, "spr_ase", 7, "spr_exp_sml", 9, "spr_smoke_min", 6);

		GameObject h = new GameObject("hero");
		h.tag = "hantei_hero";
		h.transform.position = new Vector3(-3f, 0f, 0f);
		h.AddComponent<Collider2D>().radius = 0.2f;
		cat_hero hero = h.AddComponent<cat_hero>();
		// One life point, as after a respawn: any hit is a death.
		hero.life = 1f;
		itm.hr = hero;

		GameObject shot = Bullet("shot", "bullet_hero", "normal", 10f, new Vector3(16f, 0f, 0f), 0.2f);
		GameObject side = Bullet("shot_side", "bullet_hero", "normal", 5f, new Vector3(12f, 0f, 0f), 0.2f);
		GameObject bomb = Bullet("bomb_shot", "bullet_hero", "bomb", 30f, new Vector3(10f, 0f, 0f), 0.4f);
		GameObject blast = Bullet("bomb_blast", "bullet_hero", "bomb", 20f, Vector3.zero, 3f);
		foreach (FieldInfo f in typeof(cat_hero).GetFields())
		{
			if (f.FieldType != typeof(GameObject)) continue;
			if (f.Name.StartsWith("bullet")) f.SetValue(hero, f.Name.Contains("_j_") ? side : shot);
			if (f.Name.StartsWith("bomber")) f.SetValue(hero, blast);
		}
		hero.bomber_A = bomb;
		hero.bomber_D = bomb;
		hero.bomber_C_lit = Bullet("bomb_fire", "bullet_hero", "fire", 10f, Vector3.zero, 1f);
		hero.bomber_E = Bullet("bomb_eugene", "bullet_hero", "bomb", 20f, Vector3.zero, 3f);
		Blank.Fill(hero.bomber_E.AddComponent<cat_eugene_bomb>(), "sprrrr", 3);
		hero.deathbaku = Explosion();
		hero.deathbaku_item = EmitItem();
		hero.gaugemaxcolor = new Color[6];

		// The route ticket of each stage opens the route of the next one.
		hero.gam_tr = new GameObject[37];
		for (int s = 0; s < 6; s++) hero.gam_tr[30 + s] = PowerItem("ura_ticket" + s, s + 1);
		// The clear and game-over voices are kept through the scene load, which needs root objects.
		hero.audios = new AudioSource[55];
		hero.audios[43] = Blank.Object<AudioSource>("snd_gameover_voice");
		hero.audios[44] = Blank.Object<AudioSource>("snd_clear_jingle");
		Blank.Fill(hero, "gam_tr", 37, "pos_tr", 78, "sprren", 1, "spr", 10, "gaugespr", 36,
			"zanki_icon", 5, "subtitles_spr", 15, "audios", 55);
		// Muzzles in front of the cat, fanned out.
		for (int i = 0; i < 52; i++)
		{
			hero.pos_tr[i].localPosition = new Vector3(0.6f, ((i % 10) - 4.5f) * 0.08f, 0f);
			hero.pos_tr[i].localRotation = Quaternion.Euler(0f, 0f, ((i % 10) - 4.5f) * 3f);
		}
		// The route ticket appears ahead of the cat, at a fixed place on screen.
		hero.pos_tr[77].SetParent(null);
		hero.pos_tr[77].position = new Vector3(4f, 2.5f, 0f);
	}

	static GameObject Sprited(string name, bool prefab = true)
	{
		GameObject go = prefab ? Blank.Prefab(name) : new GameObject(name);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>A bullet prefab: it flies by selfmoving and is hit-tested by its collider.</summary>
	static GameObject Bullet(string name, string tag, string type, float atk, Vector3 move, float radius)
	{
		GameObject go = Sprited(name);
		go.tag = tag;
		go.AddComponent<Collider2D>().radius = radius;
		cat_bullet b = go.AddComponent<cat_bullet>();
		b.bullettype = type;
		b.atk = atk;
		b.atk_uchikomi = 100;
		b.selfmoving = move;
		return go;
	}

	/// <summary>An explosion that plays its frames once and goes.</summary>
	static GameObject Explosion()
	{
		GameObject go = Sprited("explosion");
		cat_rollanimation roll = go.AddComponent<cat_rollanimation>();
		roll.animspd = 0.05f;
		roll.enddestroy = true;
		Blank.Fill(roll, "animat", 4);
		return go;
	}

	static GameObject EmitItem()
	{
		GameObject go = Blank.Prefab("item_drop");
		go.AddComponent<cat_emititem>();
		return go;
	}

	/// <summary>Type 0 raises the power level; 1 to 6 open the route of that stage.</summary>
	static GameObject PowerItem(string name, int type, bool prefab = true)
	{
		GameObject go = Sprited(name, prefab);
		cat_powitem item = go.AddComponent<cat_powitem>();
		item.itemtype = type;
		item.eff = Explosion();
		return go;
	}
}
