using System;

/// <summary>
/// The settings kept in their own file beside the user data; ud_god copies them over the same
/// fields of the user data on load, so this file wins. The defaults are what a first run with no
/// files plays with: the bindings of ALDAREXResetControls, no inversion, the volumes of
/// lets_data_reset, and 800x600 with the original aspect.
/// </summary>
[Serializable]
public class ALDAREXConfigData {
	public LanguageID FBFlanguage = LanguageID.English;
	public float music_snd_vol = 0.6f;
	public float sound_snd_vol = 0.8f;
	public bool screen_fulled = false;
	public bool no_continue_enabled = false;
	public int[] keyznum = new int[] { 0, 1, 2, 3, 4, 1000, 1001, 1002, 1003 };
	public string[] keyzstr = new string[] { "z", "x", "c", "v", "b", "up", "down", "left", "right" };
	public int yokohanten = 1;
	public int tatehanten = 1;
	public int version = 1610;
	public bool useOriginalAspectRatio = true;
	public int screenWidth = 800;
	public int screenHeight = 600;
}
