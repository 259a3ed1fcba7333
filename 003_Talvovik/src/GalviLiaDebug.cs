using UnityEngine;

public class GalviLiaDebug : MonoBehaviour {
	
	public string stringToEdit = string.Empty;
	
	private string actualScene = string.Empty;

	// Use this for initialization
	void Start () {
		actualScene = "MainScreenGameScene";
		// Listens to the game's SceneManager, on PersistentObject.
		GameObject.Find("PersistentObject").GetComponent<SceneManager>().onSceneChanged += SetSceneName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetSceneName(string sceneName)
	{
		actualScene = sceneName;
	}
	
	void OnGUI()
	{       
		// The debug button appears only while the scene name matches exactly.
		if(actualScene == "MainScreenGameScene")
		{
			if(GUI.Button(new Rect(0, 0, Screen.width / 4, Screen.height / 10), "DEBUG"))
	        {
				Application.LoadLevel("DebugScene");
				// The main camera is destroyed after starting the load of the debug scene.
				Destroy(Camera.main.gameObject);
				
	        }
		}
		
		if(actualScene == "GameSceneWithBrareRix")
		{
		}
	}
}
