/*
 * Saves and restores a NarrativeManager's place in the story: the current list of ScriptableEvent
 * assets, the index into it, whether the stars were looked at once, and three private bonus
 * counters. Public members are accessed directly, while the bonus fields are reached by name
 * through Easy Save's private-field helpers. Reading walks only the properties the save holds and
 * skips unknown ones.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[ES3PropertiesAttribute(new string[]{"currentList", "eventIndex", "starsLookedOnce", "m_chiefBonus", "m_warriorBonus", "m_townBonus"})]
	public class ES3Type_NarrativeManager : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_NarrativeManager() : base(typeof(NarrativeManager)){ Instance = this; }

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (NarrativeManager)obj;
			
			// No ES3Type is passed here, so Easy Save picks the handler for the ScriptableEvent
			// list from the value's type at runtime.
			writer.WriteProperty("currentList", instance.currentList);
			writer.WriteProperty("eventIndex", instance.eventIndex, ES3Type_int.Instance);
			writer.WriteProperty("starsLookedOnce", instance.starsLookedOnce, ES3Type_bool.Instance);
			writer.WritePrivateField("m_chiefBonus", instance);
			writer.WritePrivateField("m_warriorBonus", instance);
			writer.WritePrivateField("m_townBonus", instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (NarrativeManager)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "currentList":
						instance.currentList = reader.Read<System.Collections.Generic.List<ScriptableEvent>>();
						break;
					case "eventIndex":
						instance.eventIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "starsLookedOnce":
						instance.starsLookedOnce = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "m_chiefBonus":
						// Each string has to match the private field's name in NarrativeManager
						// exactly, and the int read here has to match that field's declared type.
						reader.SetPrivateField("m_chiefBonus", reader.Read<System.Int32>(), instance);
						break;
					case "m_warriorBonus":
						reader.SetPrivateField("m_warriorBonus", reader.Read<System.Int32>(), instance);
						break;
					case "m_townBonus":
						reader.SetPrivateField("m_townBonus", reader.Read<System.Int32>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3Type_NarrativeManagerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_NarrativeManagerArray() : base(typeof(NarrativeManager[]), ES3Type_NarrativeManager.Instance)
		{
			Instance = this;
		}
	}
}
