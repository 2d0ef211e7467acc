/*
 * Saves which tutorial steps a TutorialManager has passed, as twelve private boolean flags:
 * movement, looking at stars, selecting, joining, deselecting and deleting stars, leaving the star
 * view, talking to an NPC, constellations, answers, rituals, and m_patchBool. Every flag is
 * written and read by its field name through Easy Save's private-field helpers. The names in the
 * properties attribute, the write calls and the read cases must all agree. Load never touches a
 * flag that is absent from the save, so it keeps whatever value the component already had.
 */
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[ES3PropertiesAttribute(new string[]{"m_movementBool", "m_lookStarsBool", "m_selectStarBool", "m_joinStarsBool", "m_deselectStarBool", "m_deleteStarBool", "m_exitStarsBool", "m_talkNPCBool", "m_constellationBool", "m_answerBool", "m_ritualBool", "m_patchBool"})]
	public class ES3Type_TutorialManager : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_TutorialManager() : base(typeof(TutorialManager)){ Instance = this; }

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (TutorialManager)obj;
			
			// Each call looks up the named private field on the instance. The calls follow the
			// attribute's order, but reading does not depend on that order.
			writer.WritePrivateField("m_movementBool", instance);
			writer.WritePrivateField("m_lookStarsBool", instance);
			writer.WritePrivateField("m_selectStarBool", instance);
			writer.WritePrivateField("m_joinStarsBool", instance);
			writer.WritePrivateField("m_deselectStarBool", instance);
			writer.WritePrivateField("m_deleteStarBool", instance);
			writer.WritePrivateField("m_exitStarsBool", instance);
			writer.WritePrivateField("m_talkNPCBool", instance);
			writer.WritePrivateField("m_constellationBool", instance);
			writer.WritePrivateField("m_answerBool", instance);
			writer.WritePrivateField("m_ritualBool", instance);
			writer.WritePrivateField("m_patchBool", instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (TutorialManager)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "m_movementBool":
						// Read<bool>() is called without a type handler, and its result goes to
						// SetPrivateField, which assigns the field by name.
						reader.SetPrivateField("m_movementBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_lookStarsBool":
						reader.SetPrivateField("m_lookStarsBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_selectStarBool":
						reader.SetPrivateField("m_selectStarBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_joinStarsBool":
						reader.SetPrivateField("m_joinStarsBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_deselectStarBool":
						reader.SetPrivateField("m_deselectStarBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_deleteStarBool":
						reader.SetPrivateField("m_deleteStarBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_exitStarsBool":
						reader.SetPrivateField("m_exitStarsBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_talkNPCBool":
						reader.SetPrivateField("m_talkNPCBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_constellationBool":
						reader.SetPrivateField("m_constellationBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_answerBool":
						reader.SetPrivateField("m_answerBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_ritualBool":
						reader.SetPrivateField("m_ritualBool", reader.Read<System.Boolean>(), instance);
						break;
					case "m_patchBool":
						reader.SetPrivateField("m_patchBool", reader.Read<System.Boolean>(), instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3Type_TutorialManagerArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// This relies on ES3Type_TutorialManager.Instance having been set by that class's
		/// constructor before this one runs.
		/// </summary>
		public ES3Type_TutorialManagerArray() : base(typeof(TutorialManager[]), ES3Type_TutorialManager.Instance)
		{
			Instance = this;
		}
	}
}
