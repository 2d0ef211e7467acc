/*
 * Stores a GameManager's progress in Easy Save 3: whether the final event has fired, how many
 * turns are done, and whether the stars can be looked at. WriteComponent and ReadComponent must
 * use the same three property strings, since reading finds each value only by the string it was
 * written under.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[ES3PropertiesAttribute(new string[]{"finalEventTriggered", "turnsDone", "canLookStars"})]
	public class ES3Type_GameManager : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_GameManager() : base(typeof(GameManager)){ Instance = this; }

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (GameManager)obj;
			
			writer.WriteProperty("finalEventTriggered", instance.finalEventTriggered, ES3Type_bool.Instance);
			writer.WriteProperty("turnsDone", instance.turnsDone, ES3Type_int.Instance);
			writer.WriteProperty("canLookStars", instance.canLookStars, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (GameManager)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "finalEventTriggered":
						instance.finalEventTriggered = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "turnsDone":
						instance.turnsDone = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "canLookStars":
						instance.canLookStars = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3Type_GameManagerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This passes the static Instance of ES3Type_GameManager, so that class must already be
		/// constructed when this runs; otherwise the array handler receives null as its element
		/// handler.
		/// </summary>
		public ES3Type_GameManagerArray() : base(typeof(GameManager[]), ES3Type_GameManager.Instance)
		{
			Instance = this;
		}
	}
}
