using UnityEngine;

/// <summary>
/// Shows the number in allnum. The digit sprites are not part of this project, so the number is
/// written to the TextMesh on the same object.
/// </summary>
public class numberss : MonoBehaviour {
	public long allnum;
	private TextMesh moji;

	void Start () {
		moji = GetComponent<TextMesh>();
	}

	void Update () {
		if (moji != null) {
			moji.text = allnum.ToString();
		}
	}
}
