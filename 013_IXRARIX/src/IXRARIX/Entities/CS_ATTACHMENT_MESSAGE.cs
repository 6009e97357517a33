using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Сообщения о прикреплениях в ЦС
	/// </summary>
	[Serializable]
	public class CS_ATTACHMENT_MESSAGE : IESDataObject
	{
		#region Имена полей 
	
		/// <summary>
		/// Имя поля CS_ATTACHMENT_MESSAGE_ID
		/// </summary>
		public const string aCsAttachmentMessageID = "CsAttachmentMessageID";

		/// <summary>
		/// Имя поля ERR
		/// </summary>
		public const string aERR = "ERR";

		/// <summary>
		/// Имя поля CREATE_DATE_TIME
		/// </summary>
		public const string aCreateDateTime = "CreateDateTime";

		/// <summary>
		/// Имя поля CONTENT_MESSAGE
		/// </summary>
		public const string aContentMessage = "ContentMessage";

		/// <summary>
		/// Имя поля ATTACH_ID
		/// </summary>
		public const string aAttachID = "AttachID";

		/// <summary>
		/// Имя поля DOCTOR_ATTACH_ID
		/// </summary>
		public const string aDoctorAttachID = "DoctorAttachID";

		/// <summary>
		/// Имя поля mo_attach_id
		/// </summary>
		public const string aMoAttachID = "MoAttachID";

		/// <summary>
		/// Имя поля INSURED_POLICY_ID
		/// </summary>
		public const string aInsuredPolicyID = "InsuredPolicyID";

		/// <summary>
		/// Имя поля INSURED_ID
		/// </summary>
		public const string aInsuredID = "InsuredID";

		/// <summary>
		/// Имя поля ENP
		/// </summary>
		public const string aENP = "ENP";

		/// <summary>
		/// Имя поля SEND_SIGNED
		/// </summary>
		public const string chSendSigned = "SendSigned";

		#endregion   

		/// <summary>
		/// Название объекта
		/// </summary>
		public const string ObjectDescription = "Сообщения о прикреплениях в ЦС";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public const string _Entity = "IES.CS_ATTACHMENT_MESSAGE";

		#region Конструкторы

		/// <summary>
		/// Конструктор
		/// </summary>
		public CS_ATTACHMENT_MESSAGE()
			: base("IES.CS_ATTACHMENT_MESSAGE") {}

		/// <summary>
		/// Конструктор для наследников
		/// </summary>
		/// <param name="DataName">Уникальное имя объекта данных</param>
		protected CS_ATTACHMENT_MESSAGE(string DataName)
			: base(DataName) {}

		/// <summary>
		/// Конструктор объекта db данных
		/// </summary>
		/// <param name="od">Метаданные системы</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected CS_ATTACHMENT_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}

		/// <summary>
		/// Конструктор десериализации
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CS_ATTACHMENT_MESSAGE(SerializationInfo info, StreamingContext context)
			: base(info, context) {}

		/// <summary>
		/// Генератор новых объектов
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Each class in this hierarchy overrides this factory so the framework builds the
			// concrete type. Without the override a loaded record would be the parent type, and
			// the casts in GetInstance would throw InvalidCastException.
			return new CS_ATTACHMENT_MESSAGE(od, apartment, pkValue);
		}

		/// <summary>
		/// Генератор новых объектов
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// The new object takes this object's data name, not the fixed base entity name, so the
			// entity name it was created with is kept.
			return new CS_ATTACHMENT_MESSAGE(this.DataName);
		}

		#endregion

		#region Описание полей

		/// <summary>
		/// CS_ATTACHMENT_MESSAGE_ID
		/// </summary>
		public GuidField CsAttachmentMessageID
		{
			// Every accessor below indexes Fields by its name constant, not the column name, and
			// casts to one field type. If the entity metadata declares another type under that
			// name, the cast throws InvalidCastException.
			get { return ((GuidField)(this.Fields[aCsAttachmentMessageID])); }
		}
	
		/// <summary>
		/// ERR
		/// </summary>
		public StringField ERR
		{
			get { return ((StringField)(this.Fields[aERR])); }
		}
	
		/// <summary>
		/// CREATE_DATE_TIME
		/// </summary>
		public DateTimeField CreateDateTime
		{
			get { return ((DateTimeField)(this.Fields[aCreateDateTime])); }
		}
	
		/// <summary>
		/// CONTENT_MESSAGE
		/// </summary>
		public StringField ContentMessage
		{
			get { return ((StringField)(this.Fields[aContentMessage])); }
		}
	
		/// <summary>
		/// ATTACH_ID
		/// </summary>
		public GuidField AttachID
		{
			get { return ((GuidField)(this.Fields[aAttachID])); }
		}
	
		/// <summary>
		/// DOCTOR_ATTACH_ID
		/// </summary>
		public GuidField DoctorAttachID
		{
			get { return ((GuidField)(this.Fields[aDoctorAttachID])); }
		}

		/// <summary>
		/// mo_attach_id
		/// </summary>
		public GuidField MoAttachID
		{
			// The key used here is the constant "MoAttachID", not the lowercase column name
			// mo_attach_id.
			get { return ((GuidField)(this.Fields[aMoAttachID])); }
		}	
	
		/// <summary>
		/// INSURED_POLICY_ID
		/// </summary>
		public GuidField InsuredPolicyID
		{
			get { return ((GuidField)(this.Fields[aInsuredPolicyID])); }
		}
	
		/// <summary>
		/// INSURED_ID
		/// </summary>
		public GuidField InsuredID
		{
			get { return ((GuidField)(this.Fields[aInsuredID])); }
		}
	
		/// <summary>
		/// ENP
		/// </summary>
		public StringField ENP
		{
			get { return ((StringField)(this.Fields[aENP])); }
		}
	
		/// <summary>
		/// SEND_SIGNED
		/// </summary>
		public ChoiceField SendSigned
		{
			// SendSigned is a choice field, and its integer values are listed in _SendSigned
			// below.
			get { return ((ChoiceField)(this.Fields[chSendSigned])); }
		}

		#endregion   

		#region Получение объекта из БД

		/// <summary>
		/// Получение объекта CS_ATTACHMENT_MESSAGE из БД
		/// </summary>
		/// <param name="isNew">Признак того, что объект будет добавлен в БД</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		public static CS_ATTACHMENT_MESSAGE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no arguments this overload is chosen, and isNew defaults to true. A null
			// apartment falls back to BaseObject.GetInstance, while a given apartment resolves the
			// entity inside that session.
			if (apartment == null)
				return (CS_ATTACHMENT_MESSAGE)BaseObject.GetInstance(_Entity, isNew);

			return (CS_ATTACHMENT_MESSAGE)apartment.GetInstance(_Entity, isNew);
		}
	
		/// <summary>
		/// Получение объекта CS_ATTACHMENT_MESSAGE из БД
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта CS_ATTACHMENT_MESSAGE</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		public static CS_ATTACHMENT_MESSAGE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool literal or bool-typed argument binds to the isNew overload above, never to
			// this primary-key overload. The cast throws if the entity registered under _Entity
			// yields another type.
			if (apartment == null)
				return (CS_ATTACHMENT_MESSAGE)BaseObject.GetInstance(_Entity, primaryKey);

			return (CS_ATTACHMENT_MESSAGE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region Объявление строковых идентификаторов 
	
			/// <summary>
			/// Строковый идентификатор CS_ATTACHMENT_MESSAGE_ID
			/// </summary>
			public static readonly StepString siaCsAttachmentMessageID = new StepString("CsAttachmentMessageID");
		
			/// <summary>
			/// Строковый идентификатор ERR
			/// </summary>
			public static readonly StepString siaERR = new StepString("ERR");
		
			/// <summary>
			/// Строковый идентификатор CREATE_DATE_TIME
			/// </summary>
			public static readonly StepString siaCreateDateTime = new StepString("CreateDateTime");
		
			/// <summary>
			/// Строковый идентификатор CONTENT_MESSAGE
			/// </summary>
			public static readonly StepString siaContentMessage = new StepString("ContentMessage");
		
			/// <summary>
			/// Строковый идентификатор ATTACH_ID
			/// </summary>
			public static readonly StepString siaAttachID = new StepString("AttachID");
		
			/// <summary>
			/// Строковый идентификатор DOCTOR_ATTACH_ID
			/// </summary>
			public static readonly StepString siaDoctorAttachID = new StepString("DoctorAttachID");
		
			/// <summary>
			/// Строковый идентификатор mo_attach_id
			/// </summary>
			public static readonly StepString siaMoAttachID = new StepString("MoAttachID");
		
			/// <summary>
			/// Строковый идентификатор INSURED_POLICY_ID
			/// </summary>
			public static readonly StepString siaInsuredPolicyID = new StepString("InsuredPolicyID");
		
			/// <summary>
			/// Строковый идентификатор INSURED_ID
			/// </summary>
			public static readonly StepString siaInsuredID = new StepString("InsuredID");
		
			/// <summary>
			/// Строковый идентификатор ENP
			/// </summary>
			public static readonly StepString siaENP = new StepString("ENP");
		
			/// <summary>
			/// Строковый идентификатор SEND_SIGNED
			/// </summary>
			public static readonly StepString sichSendSigned = new StepString("SendSigned");
				
			/// <summary>
			/// These are the values allowed for the SendSigned choice field. Compare against these
			/// constants rather than bare 0 and 1.
			/// </summary>
			public static class _SendSigned
			{
				public const int _0 = 0;
				public const int _1 = 1;
			}	
		#endregion    
	}
}
