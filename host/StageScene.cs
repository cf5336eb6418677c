// stage0 .. stage6, loaded additively by the hero: a stage that scrolls in depth, with spawners
// releasing enemies into an endless array, enemies placed by hand, scenery, power, route and 1UP
// items, and a boss with its intro and music fader that a depth spawner wakes.
using UnityEngine;

public static partial class Scenes
{
	const float StageSpeed = 2f;

	static void Stage(int n)
	{
		// The stage moves toward the camera; spawners wake as they pass depth 0.
		cat_scroller scroll = new GameObject("stage" + n + "_scroll").AddComponent<cat_scroller>();
		scroll.spd = new Vector3(0f, 0f, StageSpeed);
		scroll.loopx = new float[2];
		cat_endless_array array = new GameObject("endless_array").AddComponent<cat_endless_array>();
		GameObject bullet = Bullet("enemy_bullet", "bullet_enemy", "normal", 10f, new Vector3(-4f, 0f, 0f), 0.15f);

		GameObject musi = Enemy("musi", 30f, 2f);
		musi.GetComponent<cat_enemy>().manualrotate = true;
		Spawner(scroll.transform, musi, array, new Vector3(6f, 1.5f, -2f), 180f);
		Spawner(scroll.transform, musi, array, new Vector3(6f, -1.5f, -3f), 180f);
		GameObject kurage = Enemy("kurage", 30f, 2f);
		kurage.GetComponent<cat_enemy>().selfmoving = new Vector3(-2f, 1f, 0f);
		Spawner(scroll.transform, kurage, array, new Vector3(6f, -2f, -5f), 0f);

		// A spawner that wakes when the sideways scroll carries it past the screen's right part.
		cat_scroller side = new GameObject("stage" + n + "_side").AddComponent<cat_scroller>();
		side.spd = new Vector3(-2f, 0f, 0f);
		side.loopx = new float[2];
		GameObject plane = Enemy("plane", 30f, 3f);
		plane.GetComponent<cat_enemy>().selfmoving = new Vector3(-3f, 1f, 0f);
		cat_spawner edge = Spawner(side.transform, plane, array, new Vector3(12f, 2.5f, 0f), 0f);
		edge.horizon_pos = true;
		edge.gamenhaba = new Vector3(5f, 0f, 0f);

		// A capsule that lets out an enemy bullet when the enemy inside is shot.
		cat_enemy capsule = Enemy("capsule", 30f, 0f, false).GetComponent<cat_enemy>();
		// Turned round, so its own forward drift carries it left.
		capsule.transform.position = new Vector3(5f, 0f, 0f);
		capsule.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
		capsule.selfmoving = new Vector3(1f, 0f, 0f);
		GameObject inside = Enemy("capsule_nakami", 20f, 0f, false);
		inside.transform.SetParent(capsule.transform);
		inside.transform.localPosition = Vector3.zero;
		inside.GetComponent<cat_enemy>().prefab_bullet = bullet;

		Scenery(n, scroll.transform);
		PowerItem("power_item", 0, false).transform.position = new Vector3(1.5f, 2.5f, 0f);
		PowerItem("route_item", Mathf.Min(n + 1, 6), false).transform.position = new Vector3(4f, -1f, 0f);
		cat_1up oneup = new GameObject("1up").AddComponent<cat_1up>();
		oneup.transform.position = new Vector3(-2f, -2.5f, 0f);
		oneup.eff = Explosion();

		// The boss and its intro wait, inactive, for the depth spawner.
		GameObject boss = new GameObject("boss_group");
		boss.SetActive(false);
		cat_boss_shoukai intro = new GameObject("boss_intro").AddComponent<cat_boss_shoukai>();
		intro.transform.SetParent(boss.transform);
		Blank.Fill(intro);
		cat_enemy melt = Enemy("melt", 1000f, 0f, false).GetComponent<cat_enemy>();
		melt.transform.SetParent(boss.transform);
		melt.transform.position = new Vector3(3.5f, 0f, 0f);
		melt.bossdesu = true;
		melt.suten = 10000;
		melt.GetComponent<Collider2D>().radius = 1f;
		Blank.Fill(melt, "gam_tr", 21, "pos_tr", 3, "anim", 2);
		// Fades the stage music out as the boss comes, then starts the boss music.
		cat_enemy fader = new GameObject("bgmfader").AddComponent<cat_enemy>();
		fader.transform.SetParent(boss.transform);
		fader.charatype = "bgmfader";
		cat_spawner waker = Spawner(scroll.transform, null, null, new Vector3(0f, 0f, -12f), 0f);
		waker.waker = true;
		waker.emitprefabs = boss;
	}

	/// <summary>An enemy: a prefab for spawners, or a scene object when prefab is false.</summary>
	static GameObject Enemy(string type, float life, float speed, bool prefab = true)
	{
		GameObject go = prefab ? Blank.Prefab(type) : new GameObject(type);
		go.tag = "enemy";
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Collider2D>().radius = 0.4f;
		cat_enemy e = go.AddComponent<cat_enemy>();
		e.charatype = type;
		e.life = life;
		e.spd = speed;
		e.prefab_item = EmitItem();
		e.prefab_exp = Explosion();
		e.prefab_exp_sub = e.prefab_exp;
		// A flash layer that blinks while the enemy is hit.
		SpriteRenderer flash = Blank.Object<SpriteRenderer>("flash", go.transform);
		flash.gameObject.AddComponent<cat_tenmetsu>().affectchr = e;
		return go;
	}

	static cat_spawner Spawner(Transform parent, GameObject enemy, cat_endless_array array, Vector3 local, float turn)
	{
		cat_spawner sp = new GameObject("spawner").AddComponent<cat_spawner>();
		sp.transform.SetParent(parent);
		sp.transform.localPosition = local;
		sp.transform.rotation = Quaternion.Euler(0f, 0f, turn);
		sp.emitprefabs = enemy;
		sp.parenter = array;
		return sp;
	}

	/// <summary>Billboards shaded by depth, ground that follows the scroll, and the hidden-route scenery.</summary>
	static void Scenery(int n, Transform scroll)
	{
		for (int i = 0; i < 3; i++)
		{
			SpriteRenderer tree = Blank.Object<SpriteRenderer>("billboard" + i, scroll);
			tree.transform.localPosition = new Vector3(-3f + 3f * i, -3f, -4f * (i + 1));
			tree.gameObject.AddComponent<cat_billboard>();
		}
		cat_terrainer ground = new GameObject("terrain").AddComponent<cat_terrainer>();
		ground.moku = scroll;
		cat_ura ura = new GameObject("ura_scenery").AddComponent<cat_ura>();
		ura.charatype = n.ToString();
		ura.kaiten = 36f;
		Blank.Fill(ura, "gam_tr", 4, "pos_tr", 1, "anim", 1);
		cat_rollanimation torch = Blank.Object<SpriteRenderer>("torch", scroll).gameObject.AddComponent<cat_rollanimation>();
		Blank.Fill(torch, "animat", 4);
	}
}
