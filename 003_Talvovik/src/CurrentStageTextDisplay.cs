using UnityEngine;
using BrareRix.Systems;

public class CurrentStageTextDisplay : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Shown as GetStage plus one, so a stage value of 0 displays as 1.
		GetComponent<TextMesh>().text = (StateLogic.GetStage() + 1).ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
