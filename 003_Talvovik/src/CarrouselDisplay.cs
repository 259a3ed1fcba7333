using UnityEngine;
using Talvovik.Mechanics;
using Talvovik.EntitySystem;
	
public class CarrouselDisplay : MonoBehaviour {

	/// <summary>
	/// Moves back and forth along x between minPosition and maxPosition, switching its depth at
	/// each end.
	/// </summary>
	public float tiempoAcumulado;
	public bool haciaUnLado;
	public float moveSpeed = 0.5f;
	public float maxPosition = 50.0f;
	public float minPosition = -40.0f;
	public float front = -10.0f ;
	public float back = -7.0f;

	// Use this for initialization
	void Start () 
	{
		haciaUnLado = true;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(haciaUnLado)
		{	
			transform.localPosition = transform.localPosition + ( Vector3.right * (Time.deltaTime * moveSpeed ));
		}
		else
		{
			transform.localPosition = transform.localPosition - ( Vector3.right * (Time.deltaTime * moveSpeed ));
		}

		// Beyond a limit while moving towards it, it reverses direction. It moves to back when
		// turning back and to front when turning forward.
		if((transform.localPosition.x > maxPosition && haciaUnLado) || (transform.localPosition.x < minPosition && !haciaUnLado))
		{
			if(haciaUnLado)
			{
				haciaUnLado = false;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, back);
			}
			else
			{
				haciaUnLado = true;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, front);
			}
		}
	}
}
