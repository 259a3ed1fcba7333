/*
 * Moves the object right at speed units per second. Once x passes maxPosition, it jumps back to
 * minPosition, keeping y and z.
 */
using UnityEngine;

public class CloudsMovement : MonoBehaviour {
	
	public float speed;
	public float maxPosition = 50.0f;
	public float minPosition = -40.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
		transform.localPosition = transform.localPosition + ( Vector3.right * (Time.deltaTime * speed ));

		if(transform.localPosition.x > maxPosition)
		{
			transform.localPosition = new Vector3(minPosition, transform.localPosition.y, transform.localPosition.z);
		}
	}

}
