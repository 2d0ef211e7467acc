/*
 * Persists a FaceManager's eventsIndex and faceEventsFinished flag with Easy Save 3. The write
 * side emits both as named properties and the read side restores them by name. An array handler is
 * built from the single-component handler.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[ES3PropertiesAttribute(new string[]{"eventsIndex", "faceEventsFinished"})]
	public class ES3Type_FaceManager : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_FaceManager() : base(typeof(FaceManager)){ Instance = this; }

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (FaceManager)obj;
			
			writer.WriteProperty("eventsIndex", instance.eventsIndex, ES3Type_int.Instance);
			writer.WriteProperty("faceEventsFinished", instance.faceEventsFinished, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (FaceManager)obj;
			// Properties are matched by name, not by position. A name missing from the save leaves
			// that field at whatever value the component already holds.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "eventsIndex":
						instance.eventsIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "faceEventsFinished":
						instance.faceEventsFinished = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3Type_FaceManagerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3Type_FaceManagerArray() : base(typeof(FaceManager[]), ES3Type_FaceManager.Instance)
		{
			Instance = this;
		}
	}
}
