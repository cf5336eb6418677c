// 00_title: the title with its mode, difficulty and character screens, the settings menu, the
// title music and the multi-language logo sprites.
using UnityEngine;

public static partial class Scenes
{
	static void Title()
	{
		Common();
		ud_pausemenu paus = PauseMenu();

		cat_title title = new GameObject("title").AddComponent<cat_title>();
		title.sct = -100;
		title.paus = paus;
		title.bgm_title = Music("bgm_title");
		title.bgm_select = Music("bgm_select");
		title.bgm_title.Play();
		title.catchsp = ChangeSprite(title.transform, "catchsp", 5);
		title.catstagesp = ChangeSprite(title.transform, "catstagesp", 7);
		// The confirm sound is kept through the scene load, which Unity allows only for a root object.
		title.aud = new AudioSource[13];
		title.aud[8] = Blank.Object<AudioSource>("snd_decide");
		Blank.Fill(title, "gam_tr", 34, "pos_tr", 17, "sprren", 8, "anim", 6, "aud", 13,
			"nannido_spr", 3, "nannido_spr_aura", 3, "mongon_spr", 3, "kunshow_spr", 12);

		SpriteRenderer logo = Blank.Object<SpriteRenderer>("title_logo");
		logo.gameObject.AddComponent<ALDAREXMultilanguageSprite>()._spriteID = ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_GameName;
		SpriteRenderer logoAnim = Blank.Object<SpriteRenderer>("title_logo_anim");
		cat_animation anim = logoAnim.gameObject.AddComponent<cat_animation>();
		anim.ALDAREX_IsMultiLanguageAnimation = true;
		Blank.Fill(anim, "animat", 3);
	}

	/// <summary>"pausemenu" with its four screens (hidden), cursors, labels, language flags and sounds.</summary>
	static ud_pausemenu PauseMenu()
	{
		ud_pausemenu paus = new GameObject("pausemenu").AddComponent<ud_pausemenu>();
		Blank.Fill(paus, "nowcursors_gamen1", 3, "nowcursors_gamen2", 4, "nowcursors_gamen3", 11, "nowcursors_gamen4", 9,
			"setgamen_num", 2, "setgamen_tx", 20, "ALDAREXLanguageFlags", 8, "aud", 5);
		paus.setgamen.SetActive(false);
		paus.setgamen2.SetActive(false);
		paus.setgamen3.SetActive(false);
		paus.setgamen4.SetActive(false);
		return paus;
	}

	/// <summary>A music source at the root, driven through its ud_sound.</summary>
	static AudioSource Music(string name)
	{
		AudioSource source = Blank.Object<AudioSource>(name);
		source.gameObject.AddComponent<ud_sound>();
		return source;
	}

	static cat_changesprite ChangeSprite(Transform parent, string name, int sprites)
	{
		SpriteRenderer shown = Blank.Object<SpriteRenderer>(name, parent);
		cat_changesprite change = shown.gameObject.AddComponent<cat_changesprite>();
		change.modesprren = shown;
		return Blank.Fill(change, "modespr", sprites);
	}
}
