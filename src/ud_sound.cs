using UnityEngine;

/// <summary>
/// Music or a sound on the AudioSource of the same object. Setting fadeout lowers the volume to
/// silence over one real second and then stops it; sndplay starts it again at full volume.
/// </summary>
public class ud_sound : MonoBehaviour {
	public bool fadeout;
	private AudioSource aud;

	void Awake () {
		aud = GetComponent<AudioSource>();
	}

	void Update () {
		// Unscaled time, so a fade also ends while the game is slowed or paused.
		if (fadeout) {
			aud.volume -= Time.unscaledDeltaTime;
			if (aud.volume <= 0f) {
				aud.volume = 0f;
				aud.Stop();
				fadeout = false;
			}
		}
	}

	public void sndstop () {
		fadeout = false;
		aud.Stop();
	}

	public void sndplay (Vector3 position) {
		fadeout = false;
		transform.position = position;
		aud.volume = 1f;
		aud.Play();
	}
}
