// The scenes of the game as the host builds them, in place of Unity's scene files: the objects
// each scene holds, with the values the scripts read set by hand and blank placeholders for art
// and sound.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The first scene of the build, index 0: only the objects that live across scenes.</summary>
	public const string StartScene = "start";

	/// <summary>Registers every scene, the build order and the Resources prefab.</summary>
	public static void Register()
	{
		EngineHost.SetBuildIndex(0, StartScene);
		EngineHost.SetBuildIndex(1, "00_title");
		EngineHost.SetBuildIndex(2, "01_play_all");
		EngineHost.SetBuildIndex(3, "02_ending");
		EngineHost.SetBuildIndex(4, "03_ranking");
		EngineHost.RegisterScene(StartScene, Lasting);
		EngineHost.RegisterScene("00_title", Title);
		EngineHost.RegisterScene("01_play_all", Play);
		EngineHost.RegisterScene("02_ending", Ending);
		EngineHost.RegisterScene("03_ranking", Ranking);
		EngineHost.RegisterScene("yume", Yume);
		for (int n = 0; n < 7; n++)
		{
			int stage = n;
			EngineHost.RegisterScene("stage" + n, () => Stage(stage));
		}

		GameObject loader = Blank.Prefab(ALDAREXMultilanguageSpriteLoader.ALDAREXMultilanguagePrefabPath);
		loader.AddComponent<ALDAREXMultilanguageSpriteLoader>();
		EngineHost.RegisterResource(ALDAREXMultilanguageSpriteLoader.ALDAREXMultilanguagePrefabPath, loader);
	}

	/// <summary>
	/// Starts as the build does: the start scene, one frame for god's Start to read the saves, then
	/// the scene named.
	/// </summary>
	public static void Launch(string scene)
	{
		EngineHost.LoadScene(StartScene);
		EngineHost.Step();
		EngineHost.LoadScene(scene);
	}

	/// <summary>The objects every scene has: those that live across scenes, and the main camera.</summary>
	static void Common()
	{
		Lasting();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<ALDAREXResolutionCamera>();
		Blank.Fill(cam.AddComponent<cat_finalrender>());
	}

	/// <summary>
	/// God and Steam, made only when a scene before has not left them. The SteamManager comes
	/// before the achievements object, whose OnEnable asks whether Steam is up.
	/// </summary>
	static void Lasting()
	{
		if (GameObject.Find("god") == null)
		{
			ud_god god = new GameObject("god").AddComponent<ud_god>();
			god.tag = "god";
			god._FileName = "DATA.XML";
			god._ConfigFileName = "CONFIG.XML";
		}
		if (GameObject.Find("SteamManager") == null) new GameObject("SteamManager").AddComponent<SteamManager>();
		if (GameObject.Find("ALDAREX_SteamAchStats") == null) new GameObject("ALDAREX_SteamAchStats").AddComponent<SteamStatsAndAchievements>();
		if (GameObject.Find("ALDAREX_SteamLeaderboards") == null) new GameObject("ALDAREX_SteamLeaderboards").AddComponent<SteamLeaderboards>();
	}

	/// <summary>frame, scene, score, lives, credits, stage, cat, difficulty, gametype and the state of the scene's main object.</summary>
	public static string Status()
	{
		GameObject g = GameObject.Find("god");
		ud_god god = g == null ? null : g.GetComponent<ud_god>();
		string state = "-";
		foreach (Type t in new Type[] { typeof(cat_title), typeof(cat_hero), typeof(cat_ending), typeof(cat_nameentry) })
		{
			UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(t);
			if (found.Length > 0)
			{
				state = ((cat_basic)found[0]).sct.ToString();
				break;
			}
		}
		if (god == null) return "frame " + EngineHost.FrameCount + " | scene " + EngineHost.ActiveScene + " | no god | state " + state;
		return "frame " + EngineHost.FrameCount + " | scene " + EngineHost.ActiveScene + " | score " + god.now_score + " | lives " + god.zanki
			+ " | credits " + god.nowcredit + " | stage " + god.nowstage + " | cat " + god.jikitype + " | difficulty " + god.nannidotype
			+ " | gametype " + god.gametype + " | state " + state;
	}
}
