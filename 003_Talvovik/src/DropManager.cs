/*
 * Spawns a copy of the coinsDrop prefab wherever the BrareRix drop system reports a drop. The copy
 * keeps the prefab's own z and rotation, and spawning happens only while this component is
 * enabled.
 */
using UnityEngine;
using BrareRix.Systems;

public class DropManager : MonoBehaviour {
	public GameObject coinsDrop;
	void OnEnable () {
		BrareRix.Systems.DropManager.onGeneratedDrop += OnGeneratedDrop;
	}
	
	void OnDisable () {
		BrareRix.Systems.DropManager.onGeneratedDrop -= OnGeneratedDrop;
	}
	
	void Update () {
	}
	
	public void OnGeneratedDrop(Vector3 position) {
		GameObject drop = (GameObject)Instantiate(coinsDrop, 
			new Vector3(position.x, position.y, coinsDrop.transform.position.z),
			coinsDrop.transform.rotation);
	}
	
	
	
}
