using UnityEngine;

/// <summary>
/// Dropped where an enemy dies. On its first frame it throws its tokens out through the item
/// manager, gold ones (type 1) after a bomb kill and plain ones (type 0) otherwise, and removes
/// itself. braved marks a kill made while the hero was touching the enemy.
/// </summary>
public class cat_emititem : MonoBehaviour {
	public bool braved;
	public bool bombered;

	private int kosuu = 5;

	void Start () {
		cat_itemmanager itm = GameObject.Find ("itemmanager").GetComponent<cat_itemmanager> ();
		int typo = 0;
		if (bombered) {
			typo = 1;
		}
		for (int i = 0; i < kosuu; i++) {
			itm.emititem (transform.position, typo);
		}
		Destroy (gameObject);
	}
}
