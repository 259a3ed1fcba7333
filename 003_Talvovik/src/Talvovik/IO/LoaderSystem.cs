/*
 * Converts between JSON and the entity system. Load turns a JSON object, or an array of objects,
 * into entities keyed by "id", reusing existing entities and creating the rest. It then loads
 * nested "childs" and fills each "components" entry property by property. GetJson walks entities
 * back into the same shape. Components are created from the types registered with AddType under
 * the interface's short name, and that name must match the component keys in the JSON.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Talvovik.EntitySystem;
using JsonFx.Json;
using Talvovik.Mechanics;

namespace Talvovik.IO {
public class LoaderSystem {
	
	// Diccionarios de nombres de tipos e implementaciones
	private IDictionary<string, Type> dicImplementationTypes = new Dictionary<string, Type>();
	private IDictionary<string, Type> dicInterfaceTypes = new Dictionary<string, Type>();	
	
	public LoaderSystem() {}
	
	// Metodos para Carga
	public void Load (string json) {
		// A null string loads nothing. Top-level entries get a null parent, so they are looked up
		// through EntitySystem.FindEntity.
		if (json != null) {
			object objectJson = JsonReader.Deserialize(json);
			if (objectJson.GetType().IsArray){
				IDictionary<string, object>[] entitiesJson = (IDictionary<string, object>[])objectJson;
				LoadMultipleEntity(entitiesJson, null);
			} else {
				IDictionary<string, object> entityJson = (IDictionary<string, object>)objectJson;
				LoadSingleEntity(entityJson, null);
			}
		}
	}
	private IEntity LoadSingleEntity(IDictionary<string, object> jsonObj, IEntity parent) {
		IDictionary jsonData = (IDictionary) jsonObj;
		
		// Children are searched under their parent only. Because existing entities are reused,
		// loading the same JSON twice updates them instead of making copies.
		IEntity currentEntity = (parent!=null) ? parent.FindChild(jsonData["id"].ToString()) : EntitySystem.EntitySystem.FindEntity(jsonData["id"].ToString());
		
		bool createdNow = (currentEntity==null);
		
		if (createdNow) {
			// A newly created child is attached to its parent by the caller's loop after
			// LoadMultipleEntity returns.
			currentEntity = EntitySystem.EntitySystem.CreateEntity(jsonData["id"].ToString());
		}
		
		if (jsonData.Contains("childs")) {
			IDictionary<string, object>[] jsonArrayChilds = (IDictionary<string, object>[])jsonData["childs"];

			// Children are loaded fully, including their own components, before this entity's
			// components.
			ICollection<IEntity> childs = LoadMultipleEntity(jsonArrayChilds, currentEntity);
			// Atachamos las entidades; Atach leaves a child that is already attached as it is
			foreach(IEntity child in childs) {
				currentEntity.Atach(child);
			}
		}
		
		// Creamos y cargamos los componentes
		if (jsonData.Contains("components")) {
			LoadComponent(currentEntity, (IDictionary<string, object>)jsonData["components"]);
		}
		
		// Devolvemos la entidad que hemos creado
		return currentEntity;
	}
	private ICollection<IEntity> LoadMultipleEntity(IDictionary<string, object>[] jsonObj, IEntity parent) {
		ICollection<IEntity> entities = new List<IEntity>();
		foreach(IDictionary<string, object> entityJson in jsonObj) {
			entities.Add(LoadSingleEntity(entityJson, parent));
		}
		return entities;
	}
	private void LoadComponent(IEntity e, IDictionary<string, object> dicComponents) {
		// cargamos los componentes uno a uno
		foreach (KeyValuePair<string, object> kvp in dicComponents) {
			IEntityComponent ec;
			if (!e.Contains(kvp.Key)) {
				// The key must be an interface name registered through AddType; an unknown key
				// makes the dictionary lookup throw KeyNotFoundException.
				ec = (IEntityComponent) Activator.CreateInstance(dicImplementationTypes[kvp.Key]);
				e.Add(dicInterfaceTypes[kvp.Key], ec);
            } else {
				// An existing component is kept, and only the properties listed in the JSON are
				// set; any others keep their current values.
				ec = e.Get(kvp.Key);
			}
			IDictionary<string,object> valoresComponent = (IDictionary<string,object>)kvp.Value;
			// Cargamos sus valores de uno a uno
			foreach (KeyValuePair<string, object> kvpp in valoresComponent) {
				ec.Set<object>(kvpp.Key, kvpp.Value);
			}
			
		}
	}
	
	// Metodos para registar tipos
	public void AddType (Type interfaceType, Type implementationType) {
		// Sólo las metemos si no están
		if (!dicInterfaceTypes.ContainsKey(interfaceType.Name)) {
			// Only the first registration of an interface name counts; a later call with the same
			// name is ignored, even if it gives a different implementation.
			dicInterfaceTypes.Add(new KeyValuePair<string, Type>(interfaceType.Name, interfaceType));
			dicImplementationTypes.Add(new KeyValuePair<string, Type>(interfaceType.Name, implementationType));
		}
	}
	
	// Métodos para serialización
	public string GetJson(ICollection<IEntity> e) {
		// The result is always an array. GetJson(IEntity) on the stats entity therefore yields a
		// one-element array, which Load reads back through its array branch.
		IDictionary<string, object>[] dic = processEntities(e);
		return JsonWriter.Serialize(dic);	
	}
	public string GetJson(IEntity e) {
		ICollection<IEntity> entities = new List<IEntity>();
		entities.Add(e);
		return GetJson(entities);
	}
	
	private IDictionary<String, object>[] processEntities(ICollection<IEntity> e) {
		// The array is sized from Count and filled in enumeration order.
		IDictionary<string,object>[] dicementidades = new IDictionary<string, object>[e.Count];
		int i = 0;
		foreach (IEntity em in e) {
			dicementidades[i++] = processEntity(em);
		}
		return dicementidades;		
	}
	private IDictionary<String, object> processEntity(IEntity e) {
		IDictionary<String,object> entidad = new Dictionary<String, object>();
		entidad.Add("id", e.Name);
		
		
		// "childs" and "components" are written only when nonempty, which matches Load treating
		// both keys as optional.
		if (e.childCount > 0) {
			entidad.Add("childs", processEntities(e.Childs));
		}
		string[] keys;
		if ((keys = e.ComponentsTypes).Length > 0) {
			IDictionary<String, object> componentes = new Dictionary<String, object>();
			foreach (string key in keys) {
				componentes.Add(key, processComponent(e.Get(key)));
			}
			entidad.Add("components", componentes);
		}
		return entidad;
		
	}
	private IDictionary<String, object> processComponent(IEntityComponent ec) {
		IDictionary<String, object> valoresComponente = new Dictionary<string, object>();
		foreach (string s in ec.PropertyNames) {
			// Each name in PropertyNames is written with its current value, read back as object.
			object val = ec.Get<object>(s);
			valoresComponente.Add(s, val);
		}
		return valoresComponente;
	}
	
	
	
}}
