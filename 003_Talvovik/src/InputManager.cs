using UnityEngine;

/// <summary>
/// Lives on the main camera. Each frame it reads mouse button 0 (which touches also drive), turns
/// the screen point into a world point and sends the touch events to the InputBehaviour under it.
/// </summary>
public class InputManager : MonoBehaviour
{
	private Vector3 lastPosition;
	private Vector3 dragPosition;
	private InputBehaviour pressed;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Kept before onDown is raised, so a listener can ask where the press was.
			lastPosition = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			dragPosition = lastPosition;
			pressed = FindInput();
			if (pressed != null) pressed.Down(0);
		}
		else if (Input.GetMouseButton(0))
		{
			Vector3 position = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			if (pressed != null && Vector3.SqrMagnitude(position - dragPosition) > 0f)
			{
				pressed.Drag(0, position - dragPosition);
			}
			dragPosition = position;
		}
		else if (Input.GetMouseButtonUp(0) && pressed != null)
		{
			InputBehaviour released = pressed;
			InputBehaviour target = FindInput();
			pressed = null;
			released.Up(0);
			if (target == released) released.Click(0);
			released.Drop(0, target != null ? target.gameObject : null);
		}
	}

	/// <summary>
	/// The enabled InputBehaviour on the nearest collider under the mouse, or null.
	/// </summary>
	private InputBehaviour FindInput()
	{
		RaycastHit hit;
		if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit))
		{
			InputBehaviour input = hit.collider.GetComponent<InputBehaviour>();
			if (input != null && input.enabled) return input;
		}
		return null;
	}

	public Vector3 GetLastPosition()
	{
		return lastPosition;
	}
}
