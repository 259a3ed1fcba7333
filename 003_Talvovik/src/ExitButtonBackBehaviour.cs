/*
 * Checks the Escape key every frame and quits the application when it is pressed.
 */
using UnityEngine;

/**
 *  Exit button.
 */
public class ExitButtonBackBehaviour : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ExitApp();
        }
    }

    public void ExitApp() {
        Application.Quit();
    }
} 
