/*
 * Bobs the object along its local up axis: it moves down at moveSpeed for movetime seconds, then
 * up for the same time, and repeats.
 */
using UnityEngine;

public class FloatingIslandDisplay : MonoBehaviour {

	public float moveSpeed = 0.5f;
	public float movetime = 2.0f;
	
	public float tiempoAcumulado = 0.0f;
	public bool haciaUnLado;
	
	// Use this for initialization
	void Start () {
		haciaUnLado = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(haciaUnLado == true)
		{
			transform.position -= (transform.up * moveSpeed * Time.deltaTime);
		}
		else
		{
			transform.position += (transform.up * moveSpeed * Time.deltaTime);
		}
		tiempoAcumulado = Time.deltaTime + tiempoAcumulado;
		
		// Resetting to zero rather than subtracting drops any overshoot. With the defaults of 0.5
		// and 2 s, each leg covers about 1 unit.
		if(tiempoAcumulado >= movetime)
		{
			if(haciaUnLado)
			{
				haciaUnLado = false;
			}
			else
			{
				haciaUnLado = true;
			}
			tiempoAcumulado = 0.0f;
		}
	}
}
