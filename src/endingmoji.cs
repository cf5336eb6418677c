/*
 * Positions this text object for the chosen character and makes each child bob on a staggered sine
 * wave. Start records each child's local position as its base, and Update offsets only y from that
 * base.
 */
using UnityEngine;
//---------------------------------------------------------------------------

public class endingmoji : MonoBehaviour
{
	int kazu = 0;
	public ud_god godde;
	/// <summary>
	/// Holds up to 30 child base positions, indexed like the children.
	/// </summary>
	Vector3[] pos = new Vector3[30];

	void Start()
	{
		godde = GameObject.Find("god").GetComponent<ud_god>();

		// Characters 1 to 5 all get the same position, while character 0 keeps its scene
		// placement.
		if (godde.jikitype == 1)
		{
			this.transform.localPosition = new Vector3(1.78f, 2.57f, 0f);
		}

		if (godde.jikitype == 2)
		{
			this.transform.localPosition = new Vector3(1.78f, 2.57f, 0f);
		}

		if (godde.jikitype == 3)
		{
			this.transform.localPosition = new Vector3(1.78f, 2.57f, 0f);
		}

		if (godde.jikitype == 4)
		{
			this.transform.localPosition = new Vector3(1.78f, 2.57f, 0f);
		}

		if (godde.jikitype == 5)
		{
			this.transform.localPosition = new Vector3(1.78f, 2.57f, 0f);
		}

		kazu = this.transform.childCount;
		for (int i = 0; i < kazu; i++)
		{
			pos[i] = this.transform.GetChild(i).localPosition;
		}
	}

	void Update()
	{
		for (int i = 0; i < kazu; i++)
		{
			Vector3 set_pos = pos[i];
			set_pos.y += Mathf.Sin((Time.time * 2 - i * 0.2f) * 3) * 0.05f;
			this.transform.GetChild(i).localPosition = set_pos;
		}
	}
}
