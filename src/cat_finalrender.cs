/*
 * After the camera renders, copies rend to the screen, also in the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[ExecuteInEditMode]
public class cat_finalrender : MonoBehaviour {
	public RenderTexture rend;
	void OnPostRender () {
		Graphics.Blit (rend, null);
	}
}
