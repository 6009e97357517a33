/*
 * Wraps one stored call-centre audio recording as a data object whose values live in the base
 * class's Fields collection, keyed by the string constants declared below. Scalar properties
 * return the field objects themselves. The two reference properties unwrap and cast the field's
 * Value, so a missing link reads as null. Instances come from the static GetInstance overloads,
 * which create a new object or load one by primary key, either through the static
 * BaseObject.GetInstance or inside a given Apartment. The base class calls the KernelGetObject
 * overrides to construct this concrete type.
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
	/// <summary> Объект  - Аудио файлы звонков Call-Центра
	/// </summary>
	[Serializable]
	public class CALL_CENTER_AUDIO_FILE : IESDataObject
	{
		/// <summary>
		/// Each attribute has a name constant, used to index Fields, and a StepString built from
		/// it. The constant must match the name the object description uses, because the properties
		/// look their fields up by it.
		/// </summary>
		public const string aIDConnection = "IDConnection";
		public static readonly StepString siaIDConnection = new StepString(aIDConnection);
			
		public const string aCreateDate = "CreateDate";
		public static readonly StepString siaCreateDate = new StepString(aCreateDate);
			
		public const string aAudioFileID = "AudioFileID";
		public static readonly StepString siaAudioFileID = new StepString(aAudioFileID);
			
		public const string aContentBase64 = "ContentBase64";
		public static readonly StepString siaContentBase64 = new StepString(aContentBase64);
			
		public const string chMessageType = "MessageType";
		public static readonly StepString sichMessageType = new StepString(chMessageType);
        /// <summary>
        /// Named constants for the two stored values of the MessageType choice field.
        /// </summary>
        public static class _MessageType {public const int _0= 0; public const int _1= 1;}
			
		public const string pCallCenterInfo = "CallCenterInfo";
		public static readonly StepString sipCallCenterInfo = new StepString(pCallCenterInfo);
			
		public const string pControlRegistrationCard = "ControlRegistrationCard";
		public static readonly StepString sipControlRegistrationCard = new StepString(pControlRegistrationCard);
			
		public const string ObjectDescription = "Аудио файлы звонков Call-Центра";
		public const string _Entity = "IES.CALL_CENTER_AUDIO_FILE";
	
		/// <summary>
		/// Public constructor for a fresh object; its entity name literal is identical to _Entity.
		/// </summary>
		public CALL_CENTER_AUDIO_FILE() :base("IES.CALL_CENTER_AUDIO_FILE")
		{ }

		protected CALL_CENTER_AUDIO_FILE(string DataName) :base(DataName)
		{ }

		protected CALL_CENTER_AUDIO_FILE(IObjectDescription od, Apartment apartment, object pkValue) :base(od, apartment, pkValue)
		{ }

		protected CALL_CENTER_AUDIO_FILE(SerializationInfo info, StreamingContext context) :base(info, context)
		{ }

		/// <summary>
		/// Factory hook that lets the base class produce instances of this concrete type, bound to
		/// a description, apartment and primary key, instead of a plain base object.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CALL_CENTER_AUDIO_FILE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new CALL_CENTER_AUDIO_FILE(DataName);
		}
		
		#region свойства

		/// <summary>Уникальный идентификатор звонка, приходит когда начинается соединение (String)</summary>
		public StringField IDConnection 
		{ 
			get { return (StringField)Fields[aIDConnection]; }
		}
		/// <summary>Дата записи (DataTime)</summary>
		public DateTimeField CreateDate 
		{ 
			get { return (DateTimeField)Fields[aCreateDate]; }
		}
		/// <summary>Уникальный идентификатор аудиофайла (Uid)</summary>
		public GuidField AudioFileID 
		{ 
			get { return (GuidField)Fields[aAudioFileID]; }
		}
		/// <summary>Данные аудиофайла (String).
		/// Данные должны быть закодированны в Base64 и быть в формате Mp3</summary>
		public StringField ContentBase64 
		{ 
			get { return (StringField)Fields[aContentBase64]; }
		}
		public ChoiceField MessageType 
		{ 
			get { return (ChoiceField)Fields[chMessageType]; }
		}
		public CALL_CENTER_INFO CallCenterInfo 
		{ 
			// A null Value casts to null, so a file with no linked call record reads as null here.
			get { return (CALL_CENTER_INFO)Fields[pCallCenterInfo].Value; }
			set { Fields[pCallCenterInfo].Value = value; }
		}
		/// <summary>Карта контроля (добавляется если делали привязку записанного аудио файла в Call-Центр) </summary>
		public CONTROL_REGISTRATION_CARD ControlRegistrationCard 
		{ 
			get { return (CONTROL_REGISTRATION_CARD)Fields[pControlRegistrationCard].Value; }
			set { Fields[pControlRegistrationCard].Value = value; }
		}
		#endregion  свойства

		#region GetInstance
		public static CALL_CENTER_AUDIO_FILE GetInstance(
			bool isNew = true,Apartment apartment = null
			) 
		{			
			// With no apartment the lookup goes through the static BaseObject.GetInstance;
			// otherwise it goes through that apartment. isNew is passed on unchanged, and the
			// result is cast to this type.
			if (apartment == null) return (CALL_CENTER_AUDIO_FILE)BaseObject.GetInstance(_Entity, isNew);
			else return (CALL_CENTER_AUDIO_FILE)apartment.GetInstance(_Entity, isNew);
		}

		public static CALL_CENTER_AUDIO_FILE GetInstance(
			object primaryKey, Apartment apartment = null)
		{
			// Loads an existing object by primary key, through the apartment when one is given. A
			// bool argument binds to the overload above instead of this one, because identity
			// conversion beats boxing.
			if (apartment == null) return (CALL_CENTER_AUDIO_FILE)BaseObject.GetInstance(_Entity, primaryKey);
			else return (CALL_CENTER_AUDIO_FILE)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
	}
		
}
