using UnityEngine;

/// <summary>
/// Holds what the spawners release: tourolku takes a spawned object under this transform, so it
/// moves along with the array.
/// </summary>
public class cat_endless_array : MonoBehaviour {

	public void tourolku (GameObject obj) {
		obj.transform.SetParent (transform);
	}
}
