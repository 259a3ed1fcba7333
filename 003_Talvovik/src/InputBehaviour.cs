using UnityEngine;

/// <summary>
/// Touch events of one object, raised by the InputManager on the main camera. Every event that
/// reaches this behaviour also reaches its parent, so a list row can pass its drags to the list.
/// </summary>
public class InputBehaviour : MonoBehaviour
{
	public delegate void ButtonEvent(int button);
	public delegate void DragEvent(int button, Vector3 deltaPos);
	public delegate void DropEvent(int button, GameObject target);

	public event ButtonEvent onDown;
	public event ButtonEvent onUp;
	public event ButtonEvent onClick;
	public event DragEvent onDrag;
	public event DropEvent onDrop;

	public InputBehaviour parent;

	public void Down(int button)
	{
		if (onDown != null) onDown(button);
		if (parent != null) parent.Down(button);
	}

	public void Up(int button)
	{
		if (onUp != null) onUp(button);
		if (parent != null) parent.Up(button);
	}

	public void Click(int button)
	{
		if (onClick != null) onClick(button);
		if (parent != null) parent.Click(button);
	}

	public void Drag(int button, Vector3 deltaPos)
	{
		if (onDrag != null) onDrag(button, deltaPos);
		if (parent != null) parent.Drag(button, deltaPos);
	}

	public void Drop(int button, GameObject target)
	{
		if (onDrop != null) onDrop(button, target);
		if (parent != null) parent.Drop(button, target);
	}
}
