using UnityEngine;

public class InformationTextDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Slot 1 holds the translated overlay, so two materials are needed.
		renderer.materials[1].mainTexture = TextureManager.GetTranslatedTexture("MainScreen/Scenario/MainInfoBgText");	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
