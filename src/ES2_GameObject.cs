/*
 * Saves a GameObject as the components that have a registered Easy Save 2 type, each preceded by
 * that type's hash, and loads them back onto an existing or a fresh GameObject. Components with no
 * registered type are filtered out before the count is written, so the count always matches the
 * entries that follow. On load each hash selects the type, and the component of that type is
 * reused or added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class ES2_GameObject : ES2Type {

	public override void Write(System.Object data, ES2Writer writer){
		GameObject obj = (GameObject)data;

		// Get serializable components
		Component[] components = obj.GetComponents(typeof(Component));
		List<Component> serializableComponents = new List<Component> ();
		foreach(Component component in components)
			if(ES2TypeManager.GetES2Type(component.GetType()) != null)
				serializableComponents.Add(component);

		// Write amount of serializable components
		writer.Write<int> (serializableComponents.Count); // 4 bytes

		// Write components
		foreach(Component component in serializableComponents)
		{
			ES2Type es2Type = ES2TypeManager.GetES2Type(component.GetType());
			// The hash goes before each component so Read can find the type to fetch or add before
			// reading its data.
			writer.Write<int>(es2Type.hash); // 4 bytes
			writer.Write<Component>(component);
		}
	}

	// Read a gameobject over an existing gameobject
	public override void Read(ES2Reader reader, System.Object c){
		GameObject obj = (GameObject)c;

		int componentCount = reader.Read<int> (); // Read component count
		for(int i = 0; i < componentCount; ++i)
		{
			ES2Type es2Type = ES2TypeManager.GetES2Type(reader.Read<int>()); // Hash

			// GetComponent returns the first match, so two saved components of one type are both
			// read into that same component.
			Component component = obj.GetComponent(es2Type.type);
			if(component == null) component = obj.AddComponent(es2Type.type);
			reader.Read<System.Object>(es2Type, component);
		}
	}

	public override object Read (ES2Reader reader)
	{
		// With no target given, a new empty GameObject is created and filled through the overload
		// above.
		GameObject g = new GameObject();
		Read(reader, g);
		return g;
	}

	public ES2_GameObject() : base(typeof(GameObject)) { }
}
