/*
 * Each time it is enabled, waits half a second of scaled time and then calls DoContinueAttack once
 * on the Gameplay stage manager.
 */
using UnityEngine;

public class ContinueGameLogic : MonoBehaviour {
	
	private float delayTime = -1;
	
	void OnEnable() {
		
		delayTime = 0.5f;
	}
	
	void Update() {
		if (delayTime > 0f) {
			delayTime -= Time.deltaTime;
			if (delayTime < 0f) {
				GameObject.Find("Gameplay").GetComponent<InitBrareRixScript>().manager.DoContinueAttack();
			}
		}
	}
}
