using UnityEngine;

public class LoadScreenManager : MonoBehaviour {

	private SceneManager sceneManager;
	
	
	// Use this for initialization
	void Start () {
		
		sceneManager = GameObject.Find("PersistentObject").GetComponent<SceneManager>();	
	}
	
	private float secondsLoadScreen = 2.0f;
	
	// Update is called once per frame
	void Update () {
		// The load screen stays for 2 seconds. StartScene is called on every frame after that.
		secondsLoadScreen -= Time.deltaTime;
		
		if (secondsLoadScreen < 0) {
			StartGame();
		}
	}
	
	private void StartGame() {
		sceneManager.StartScene("MainScreenGameScene");
	}
}
