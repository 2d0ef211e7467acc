/*
 * Saves and loads the prophecyIndex integer of a BoneLauncher component through Easy Save 3. It
 * also registers a handler for BoneLauncher arrays that reuses the single-component handler.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[ES3PropertiesAttribute(new string[]{"prophecyIndex"})]
	public class ES3Type_BoneLauncher : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_BoneLauncher() : base(typeof(BoneLauncher)){ Instance = this; }

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (BoneLauncher)obj;
			
			writer.WriteProperty("prophecyIndex", instance.prophecyIndex, ES3Type_int.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (BoneLauncher)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "prophecyIndex":
						instance.prophecyIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						// Skipping the value of any property name not listed above keeps the
						// reader lined up on the next name, so extra entries in a save don't stop
						// loading.
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3Type_BoneLauncherArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_BoneLauncherArray() : base(typeof(BoneLauncher[]), ES3Type_BoneLauncher.Instance)
		{
			Instance = this;
		}
	}
}
