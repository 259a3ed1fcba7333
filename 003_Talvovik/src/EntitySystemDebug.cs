/*
 * Inspector tool that fills list fields from the entity system. Set RefreshEntitySystemDebug, or
 * RefreshAlways for every frame. It then lists the named root entity's subtree and the root's
 * component types, and reads one attribute of a named component into ComponentValue. The one-shot
 * flag is cleared after each refresh.
 */
using UnityEngine;
using Talvovik.Mechanics;
using Talvovik.EntitySystem;
using System.Collections.Generic;

public class EntitySystemDebug : MonoBehaviour 
{
	public string EntityRootNodeName;
	public bool RefreshEntitySystemDebug;
	public bool RefreshAlways;
	public List<string> EntitySystemTree;
	public List<string> EntityComponents;

	public string ComponentName;
	public string ComponentAttributeName;
	public string ComponentValueTypeOf;
	public string ComponentValue;

	public EntitySystemDebug()
	{
	}

	private void Start () 
	{
		EntitySystemTree = new List<string> ();
		EntityComponents = new List<string> ();

		// Cleared at start, so a value ticked in the inspector before play is overridden.
		RefreshAlways = false;
	}
		
	private void Update () 
	{
		if (RefreshEntitySystemDebug || RefreshAlways)
		{
			// The lists are rebuilt from empty on every refresh rather than appended to.
			EntitySystemTree.Clear ();
			EntityComponents.Clear();

			IEntity rootEntity = EntitySystem.FindEntity (EntityRootNodeName);
			// The two Print helpers check for a null root themselves. Only the tree walk needs the
			// guard here.
			PrintEntityComponents (rootEntity);
			if (rootEntity != null)
			{
				PrintEntityAndChilds (rootEntity);
			}

			PrintAttributeComponent (rootEntity);
			RefreshEntitySystemDebug = false;
		}
	}

	/// <summary>
	/// Depth-first and parent before children. For example, root A with child B, whose child is C,
	/// gives A, B, C.
	/// </summary>
	private void PrintEntityAndChilds(IEntity entity)
	{
		EntitySystemTree.Add (entity.Name);
		foreach(IEntity child in entity.Childs)
		{
			PrintEntityAndChilds(child);
		}
	}
	private void PrintEntityComponents(IEntity entity)
	{
		if(entity == null)
			return;

		foreach(IEntityComponent component in entity.Components)
		{
			EntityComponents.Add (component.ComponentType);
		}
	}

	private void PrintAttributeComponent(IEntity entity)
	{
		if(entity == null)
			return;

		IEntityComponent component = entity.Get (ComponentName);
		if(component == null)
			return;
		

		// ToString of the component is the fallback when ComponentValueTypeOf is none of the four
		// handled names.
		ComponentValue = component.ToString ();
		if(ComponentValueTypeOf == "string")
		{
			ComponentValue = component.Get <string>(ComponentAttributeName);
		}
		if(ComponentValueTypeOf == "double")
		{
			ComponentValue = component.Get <double>(ComponentAttributeName).ToString();
		}
		if(ComponentValueTypeOf == "float")
		{
			ComponentValue = component.Get <float>(ComponentAttributeName).ToString();
		}
		if(ComponentValueTypeOf == "int")
		{
			ComponentValue = component.Get <int>(ComponentAttributeName).ToString();
		}
	}
}
