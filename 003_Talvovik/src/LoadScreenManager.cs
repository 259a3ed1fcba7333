using UnityEngine;

public class LoadScreenManager : MonoBehaviour {

	private SceneManager sceneManager;
	
	
	// Use this for initialization
	void Start () {
		
		sceneManager = GameObject.Find("PersistentObject").GetComponent<SceneManager>();	
	}
	
	private float milisecondsLoadScreen = 2.0f;
	
	// Update is called once per frame
	void Update () {
		// Despite the name, this counts seconds: the load screen stays for 2 seconds. StartScene
		// is called on every frame after that.
		milisecondsLoadScreen -= Time.deltaTime;
		
		if (milisecondsLoadScreen < 0) {
			StartGame();
		}
	}
	
	private void StartGame() {
		sceneManager.StartScene("MainScreenGameScene");
	}
}
