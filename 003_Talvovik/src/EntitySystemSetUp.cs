/*
 * When UpdateEntitySystem is ticked in the inspector, writes Value once into the named attribute
 * of a component on a named entity. The text is converted according to ValueTypeOf: "string",
 * "double" or "int".
 */
using UnityEngine;
using Talvovik.Mechanics;
using Talvovik.EntitySystem;

public class EntitySystemSetUp : MonoBehaviour 
{
	public string EntityName;
	public string ComponentTypeName;
	public string ComponentValueName;
	public string Value;
	public string ValueTypeOf;
	public bool UpdateEntitySystem;

	public EntitySystemSetUp()
	{
	}

	private void Start () 
	{
	}

	private void Update () 
	{
		if (UpdateEntitySystem)
		{
			IEntity entity = EntitySystem.FindEntity (EntityName);
			// Both the entity and the component must exist, otherwise nothing is written.
			if (entity != null && entity.Get (ComponentTypeName) != null)
			{
				IEntityComponent component = entity.Get (ComponentTypeName);

 				// Any other ValueTypeOf writes nothing.
 				if(ValueTypeOf == "string")
				{
					component.Set<string>(ComponentValueName,Value);
				}
				if(ValueTypeOf == "double")
				{
					double valueToSet = 0;
					// Text that does not parse leaves valueToSet at 0, so 0 is written.
					double.TryParse(Value, out valueToSet);
					component.Set<double>(ComponentValueName,valueToSet);
				}
				if(ValueTypeOf == "int")
				{
					int valueToSet = 0;
					int.TryParse(Value, out valueToSet);
					component.Set<int>(ComponentValueName,valueToSet);
				}
			}

			// Reset even when the entity or its component is not found, so a bad name does not retry
			// every frame.
			UpdateEntitySystem = false;
		}
	}
}
