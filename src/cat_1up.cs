using UnityEngine;

public class cat_1up : MonoBehaviour
{
	// Declare Variables
	private cat_hero hr;
	public GameObject eff;

	// Use this for initialization
	void Start () {
		hr = GameObject.Find("hero").GetComponent<cat_hero>();
	}

	// Update is called once per frame
	void Update () {
		// Picked up when the hero is closer than 1 unit, compared by squared distance to avoid a
		// square root.
		if ((hr.transform.position - transform.position).sqrMagnitude < 1)
		{
			totta();
		}
	}

	// This function informs everything that the coin was picked up, then destroys itself.
	void totta()
	{
            // The achievement is skipped when gametype is 5.
            if (hr.godde.gametype != 5)
            {
                if (hr.godde.steamStatsAchs != null)
                {
                    hr.godde.steamStatsAchs.UnlockAchievement(SteamStatsAndAchievements.AchievementID.ACH_SECRET1UP);
                }
            }

            // Lives are capped at 5. At the cap the pickup is still removed, with no sound or
            // effect.
            if (hr.godde.zanki < 5)
			{
				hr.playsnd_num(6, Vector2.zero);	// Play Sound

				hr.godde.zanki++;	// Add Mogura Needle... I mean coin.

				Destroy(Instantiate(eff, transform.position, Quaternion.identity), 2);	// Spawn coin get effect and destroy it later.
			}

			Destroy(gameObject);
	}
}
