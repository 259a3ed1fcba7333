/*
 * Moves its object right along local x at scrollSpeed units per second. Once it passes 45, it
 * wraps back to -45, so it keeps crossing a 90-unit span.
 */
using UnityEngine;

public class OrcDisplacement : MonoBehaviour {
	public Transform brother;
	public float scrollSpeed;
	private float offset;
	void Start () {
		offset = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		offset = offset + Time.deltaTime* scrollSpeed;
		transform.localPosition = new Vector3(offset, transform.localPosition.y, transform.localPosition.z);
		
		
		if (transform.localPosition.x > 45f) {
			offset = -45;
		} 
	}
}
