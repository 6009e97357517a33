/*
 * Represents one call-centre call record: session, operator and phone numbers as scalar fields, an
 * optional link to a control registration card, and a child list of the call's audio file objects.
 * Field objects are reached by indexing the base Fields collection with the name constants, while
 * the reference property unwraps and casts the field's Value. New or stored instances are obtained
 * through the two GetInstance overloads, and the base class constructs this type through the
 * KernelGetObject overrides.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using RaldaVia;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using System.Xml.Serialization;

namespace IXRARIX.Entities
{
	/// <summary> Объект  - Информация о звонках в Call-Center
	/// </summary>
	[Serializable]
	public class CALL_CENTER_INFO : IESDataObject
	{
		public const string aCallCenterInfoID = "CallCenterInfoID";
		public static readonly StepString siaCallCenterInfoID = new StepString(aCallCenterInfoID);
			
		public const string aSessionID = "SessionID";
		public static readonly StepString siaSessionID = new StepString(aSessionID);
			
		public const string aOperatorID = "OperatorID";
		public static readonly StepString siaOperatorID = new StepString(aOperatorID);
			
		public const string aAONPhone = "AONPhone";
		public static readonly StepString siaAONPhone = new StepString(aAONPhone);
			
		public const string aDialedPhone = "DialedPhone";
		public static readonly StepString siaDialedPhone = new StepString(aDialedPhone);
			
		public const string pControlRegistrationCard = "ControlRegistrationCard";
		public static readonly StepString sipControlRegistrationCard = new StepString(pControlRegistrationCard);
			
		/// <summary>
		/// Name of the child collection; CALL_CENTER_AUDIO_FILE carries the matching CallCenterInfo
		/// reference on the child side.
		/// </summary>
		public const string cCallCenterAudioFiles = "CallCenterAudioFiles";
		public static readonly StepString sicCallCenterAudioFiles = new StepString(cCallCenterAudioFiles);
			
		public const string ObjectDescription = "Информация о звонках в Call-Center";
		public const string _Entity = "IES.CALL_CENTER_INFO";
	
		public CALL_CENTER_INFO() :base("IES.CALL_CENTER_INFO")
		{ }

		protected CALL_CENTER_INFO(string DataName) :base(DataName)
		{ }

		protected CALL_CENTER_INFO(IObjectDescription od, Apartment apartment, object pkValue) :base(od, apartment, pkValue)
		{ }

		protected CALL_CENTER_INFO(SerializationInfo info, StreamingContext context) :base(info, context)
		{ }

		/// <summary>
		/// Called by the base class to build an instance bound to a description, apartment and
		/// primary key, so loaded objects come back as CALL_CENTER_INFO.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CALL_CENTER_INFO(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Builds an empty instance of this type under the current DataName.
			return new CALL_CENTER_INFO(DataName);
		}
		
		#region свойства

		/// <summary>Идентификатор записи в Call-Центре (связочная таблица) (Uid)</summary>
		public GuidField CallCenterInfoID 
		{ 
			get { return (GuidField)Fields[aCallCenterInfoID]; }
		}
		/// <summary>Идентификатор сессии к Asterisk серверу (String)</summary>
		public StringField SessionID 
		{ 
			get { return (StringField)Fields[aSessionID]; }
		}
		/// <summary>Идентификатор оператора, который принял звонок (Char(13))</summary>
		public StringField OperatorID 
		{ 
			// The field object is returned, not its text; callers read or assign Value on it.
			get { return (StringField)Fields[aOperatorID]; }
		}
		/// <summary>Номер абонента, с которого пришел звонок (String)</summary>
		public StringField AONPhone 
		{ 
			get { return (StringField)Fields[aAONPhone]; }
		}
		/// <summary>Номер телефона, куда был произведен звонок (string)</summary>
		public StringField DialedPhone 
		{ 
			get { return (StringField)Fields[aDialedPhone]; }
		}
		/// <summary>Карта контроля (добавляется если делали привязку записанного аудио файла в Call-Центр) </summary>
		public CONTROL_REGISTRATION_CARD ControlRegistrationCard 
		{ 
			// Returns null when no card is linked, since casting a null Value yields null.
			get { return (CONTROL_REGISTRATION_CARD)Fields[pControlRegistrationCard].Value; }
			set { Fields[pControlRegistrationCard].Value = value; }
		}
		/// <summary>Вложенные элементы - Аудио файлы звонков Call-Центра</summary>
		public ChildList CallCenterAudioFiles 
		{ 
			// Returns the list field itself, so adding or removing audio files goes through this
			// ChildList.
			get { return (ChildList)Fields[cCallCenterAudioFiles]; }
		}
		#endregion  свойства

		#region GetInstance
		public static CALL_CENTER_INFO GetInstance(
			bool isNew = true,Apartment apartment = null
			) 
		{			
			// With no apartment the static BaseObject.GetInstance creates or fetches the object;
			// otherwise the apartment does. isNew defaults to true, so a call with no arguments
			// yields a new record.
			if (apartment == null) return (CALL_CENTER_INFO)BaseObject.GetInstance(_Entity, isNew);
			else return (CALL_CENTER_INFO)apartment.GetInstance(_Entity, isNew);
		}

		public static CALL_CENTER_INFO GetInstance(
			object primaryKey, Apartment apartment = null)
		{
			// Primary-key lookup; a bool argument binds to the overload above instead of this one.
			if (apartment == null) return (CALL_CENTER_INFO)BaseObject.GetInstance(_Entity, primaryKey);
			else return (CALL_CENTER_INFO)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
	}
		
}
