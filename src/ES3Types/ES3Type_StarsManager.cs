/*
 * Persists the CombinationRule entries a StarsManager has discovered, so found star combinations
 * survive a reload. Loading replaces the whole list rather than merging into the current one. An
 * array handler for StarsManager reuses this element handler.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[ES3PropertiesAttribute(new string[]{"combinationsDiscovered"})]
	public class ES3Type_StarsManager : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_StarsManager() : base(typeof(StarsManager)){ Instance = this; }

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (StarsManager)obj;
			
			// No explicit ES3Type is given, so Easy Save resolves the handler for
			// List<CombinationRule> from the value's type.
			writer.WriteProperty("combinationsDiscovered", instance.combinationsDiscovered);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (StarsManager)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "combinationsDiscovered":
						instance.combinationsDiscovered = reader.Read<System.Collections.Generic.List<CombinationRule>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3Type_StarsManagerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_StarsManagerArray() : base(typeof(StarsManager[]), ES3Type_StarsManager.Instance)
		{
			Instance = this;
		}
	}
}
