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
	/// Сообщение о прикреплении к МО 
	/// </summary>
	[Serializable]
	public class CS_MED_ATTACHMENT_MESSAGE : CS_ATTACHMENT_MESSAGE
	{
		#region Имена полей 
	
		/// <summary>
		/// Имя поля DpfsType
		/// </summary>
		public const string aDpfsType = "DpfsType";

		/// <summary>
		/// Имя поля IDPolicy
		/// </summary>
		public const string aIDPolicy = "IDPolicy";

		/// <summary>
		/// Имя поля IDMO
		/// </summary>
		public const string aIDMO = "IDMO";

		/// <summary>
		/// Имя поля AttachCause
		/// </summary>
		public const string aAttachCause = "AttachCause";

		/// <summary>
		/// Имя поля AttachType
		/// </summary>
		public const string aAttachType = "AttachType";

		/// <summary>
		/// Имя поля AttachDate
		/// </summary>
		public const string aAttachDate = "AttachDate";

		/// <summary>
		/// Имя поля DetachDate
		/// </summary>
		public const string aDetachDate = "DetachDate";

		#endregion   

		/// <summary>
		/// Название объекта
		/// </summary>
		public new const string ObjectDescription = "Сообщение о прикреплении к МО ";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.CS_MED_ATTACHMENT_MESSAGE";

		#region Конструкторы

		/// <summary>
		/// Конструктор
		/// </summary>
		public CS_MED_ATTACHMENT_MESSAGE()
			: base("IES.CS_MED_ATTACHMENT_MESSAGE") {}

		/// <summary>
		/// Конструктор для наследников
		/// </summary>
		/// <param name="DataName">Уникальное имя объекта данных</param>
		protected CS_MED_ATTACHMENT_MESSAGE(string DataName)
			: base(DataName) {}

		/// <summary>
		/// Конструктор объекта db данных
		/// </summary>
		/// <param name="od">Метаданные системы</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected CS_MED_ATTACHMENT_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}

		/// <summary>
		/// Конструктор десериализации
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CS_MED_ATTACHMENT_MESSAGE(SerializationInfo info, StreamingContext context)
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
			// This override is needed again at this level so the factory builds
			// CS_MED_ATTACHMENT_MESSAGE. Relying on the parent override would create the parent
			// type and break the casts in GetInstance below.
			return new CS_MED_ATTACHMENT_MESSAGE(od, apartment, pkValue);
		}

		/// <summary>
		/// Генератор новых объектов
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// The public constructor repeats _Entity as a literal, so keep the two identical.
			return new CS_MED_ATTACHMENT_MESSAGE(this.DataName);
		}

		#endregion

		#region Описание полей

		/// <summary>
		/// DpfsType
		/// </summary>
		public StringField DpfsType
		{
			get { return ((StringField)(this.Fields[aDpfsType])); }
		}
	
		/// <summary>
		/// IDPolicy
		/// </summary>
		public StringField IDPolicy
		{
			// IDPolicy is a string field, distinct from the inherited Guid field InsuredPolicyID.
			get { return ((StringField)(this.Fields[aIDPolicy])); }
		}
	
		/// <summary>
		/// IDMO
		/// </summary>
		public StringField IDMO
		{
			get { return ((StringField)(this.Fields[aIDMO])); }
		}
	
		/// <summary>
		/// AttachCause
		/// </summary>
		public IntField AttachCause
		{
			// AttachCause and AttachType are plain integers, and this class declares no list of
			// allowed values for them.
			get { return ((IntField)(this.Fields[aAttachCause])); }
		}
	
		/// <summary>
		/// AttachType
		/// </summary>
		public IntField AttachType
		{
			get { return ((IntField)(this.Fields[aAttachType])); }
		}
	
		/// <summary>
		/// AttachDate
		/// </summary>
		public StringField AttachDate
		{
			// AttachDate and DetachDate are string fields, unlike the inherited DateTimeField
			// CreateDateTime. They must be parsed before any date comparison.
			get { return ((StringField)(this.Fields[aAttachDate])); }
		}
	
		/// <summary>
		/// DetachDate
		/// </summary>
		public StringField DetachDate
		{
			get { return ((StringField)(this.Fields[aDetachDate])); }
		}

		#endregion   

		#region Получение объекта из БД

		/// <summary>
		/// Получение объекта CS_MED_ATTACHMENT_MESSAGE из БД
		/// </summary>
		/// <param name="isNew">Признак того, что объект будет добавлен в БД</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		public static new CS_MED_ATTACHMENT_MESSAGE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// The new modifier hides the parent GetInstance, so _Entity here is this class's
			// entity name. Calling CS_ATTACHMENT_MESSAGE.GetInstance would request the parent
			// entity and return the parent type.
			if (apartment == null)
				return (CS_MED_ATTACHMENT_MESSAGE)BaseObject.GetInstance(_Entity, isNew);

			return (CS_MED_ATTACHMENT_MESSAGE)apartment.GetInstance(_Entity, isNew);
		}
	
		/// <summary>
		/// Получение объекта CS_MED_ATTACHMENT_MESSAGE из БД
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта CS_MED_ATTACHMENT_MESSAGE</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		public static new CS_MED_ATTACHMENT_MESSAGE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The cast throws InvalidCastException if the object found for this key is not a
			// CS_MED_ATTACHMENT_MESSAGE.
			if (apartment == null)
				return (CS_MED_ATTACHMENT_MESSAGE)BaseObject.GetInstance(_Entity, primaryKey);

			return (CS_MED_ATTACHMENT_MESSAGE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region Объявление строковых идентификаторов 
	
			/// <summary>
			/// Строковый идентификатор DpfsType
			/// </summary>
			public static readonly StepString siaDpfsType = new StepString("DpfsType");
		
			/// <summary>
			/// Строковый идентификатор IDPolicy
			/// </summary>
			public static readonly StepString siaIDPolicy = new StepString("IDPolicy");
		
			/// <summary>
			/// Строковый идентификатор IDMO
			/// </summary>
			public static readonly StepString siaIDMO = new StepString("IDMO");
		
			/// <summary>
			/// Строковый идентификатор AttachCause
			/// </summary>
			public static readonly StepString siaAttachCause = new StepString("AttachCause");
		
			/// <summary>
			/// Строковый идентификатор AttachType
			/// </summary>
			public static readonly StepString siaAttachType = new StepString("AttachType");
		
			/// <summary>
			/// Строковый идентификатор AttachDate
			/// </summary>
			public static readonly StepString siaAttachDate = new StepString("AttachDate");
		
			/// <summary>
			/// Строковый идентификатор DetachDate
			/// </summary>
			public static readonly StepString siaDetachDate = new StepString("DetachDate");
				
		#endregion    
	}
}
