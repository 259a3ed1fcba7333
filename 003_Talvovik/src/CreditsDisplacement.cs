/*
 * Scrolls its object upward along local y at scrollSpeed units per second. Once the object passes
 * y = 45, it wraps back to -10.5.
 */
using UnityEngine;

public class CreditsDisplacement : MonoBehaviour {
	public Transform brother;
	public float scrollSpeed;
	private float offset;
	void Start () {
		offset = transform.localPosition.y;
	}
	
	// Update is called once per frame
	void Update () {
		offset = offset + Time.deltaTime* scrollSpeed;
		transform.localPosition = new Vector3(transform.localPosition.x, offset, transform.localPosition.z);
		
		if (transform.localPosition.y > 45f) {
			offset = -10.5f;
		} 
	}
}
