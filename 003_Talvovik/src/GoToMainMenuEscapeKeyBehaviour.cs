using UnityEngine;

/**
 * Escape button.
 */
public class GoToMainMenuEscapeKeyBehaviour : MonoBehaviour {

	public GoToMainMenuEscapeKeyBehaviour() {}

	void Start () {}
	
	void Update () {
        // If escape is pressed change scene to main menu.
        if (Input.GetKeyDown(KeyCode.Escape)) {
			// GetKeyDown is true only in the frame of the press, so each press requests the scene
			// once.
			GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("MainScreenGameScene");   
        }
	}
}
