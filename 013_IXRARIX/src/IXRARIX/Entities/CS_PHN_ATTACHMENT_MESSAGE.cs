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
	/// Сообшение в ЦС о прикреплении к мед.работнику
	/// </summary>
	[Serializable]
	public class CS_PHN_ATTACHMENT_MESSAGE : CS_ATTACHMENT_MESSAGE
	{
		#region Имена полей 
	
		/// <summary>
		/// Имя поля Action
		/// </summary>
		public const string aAction = "Action";

		/// <summary>
		/// Имя поля IDMO
		/// </summary>
		public const string aIDMO = "IDMO";

		/// <summary>
		/// Имя поля Snils
		/// </summary>
		public const string aSnils = "Snils";

		/// <summary>
		/// Имя поля PostType
		/// </summary>
		public const string aPostType = "PostType";

		/// <summary>
		/// Имя поля Date
		/// </summary>
		public const string aDate = "Date";

		#endregion   

		/// <summary>
		/// Название объекта
		/// </summary>
		public new const string ObjectDescription = "Сообшение в ЦС о прикреплении к мед.работнику";

		/// <summary>
		/// Имя сущности
		/// </summary>
		public new const string _Entity = "IES.CS_PHN_ATTACHMENT_MESSAGE";

		#region Конструкторы

		/// <summary>
		/// Конструктор
		/// </summary>
		public CS_PHN_ATTACHMENT_MESSAGE()
			: base("IES.CS_PHN_ATTACHMENT_MESSAGE") {}

		/// <summary>
		/// Конструктор для наследников
		/// </summary>
		/// <param name="DataName">Уникальное имя объекта данных</param>
		protected CS_PHN_ATTACHMENT_MESSAGE(string DataName)
			: base(DataName) {}

		/// <summary>
		/// Конструктор объекта db данных
		/// </summary>
		/// <param name="od">Метаданные системы</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected CS_PHN_ATTACHMENT_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) {}

		/// <summary>
		/// Конструктор десериализации
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CS_PHN_ATTACHMENT_MESSAGE(SerializationInfo info, StreamingContext context)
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
			// This override builds the concrete type. Without it the parent factory would be used
			// and the casts in GetInstance below would fail.
			return new CS_PHN_ATTACHMENT_MESSAGE(od, apartment, pkValue);
		}

		/// <summary>
		/// Генератор новых объектов
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// The public constructor repeats _Entity as a literal, so keep the two identical.
			return new CS_PHN_ATTACHMENT_MESSAGE(this.DataName);
		}

		#endregion

		#region Описание полей

		/// <summary>
		/// Action
		/// </summary>
		public StringField Action
		{
			// Action is a string field, and no choice list for it is declared here.
			get { return ((StringField)(this.Fields[aAction])); }
		}
	
		/// <summary>
		/// IDMO
		/// </summary>
		public StringField IDMO
		{
			// CS_MED_ATTACHMENT_MESSAGE also has an IDMO field, but the two classes are siblings,
			// so each entity holds its own field under that name.
			get { return ((StringField)(this.Fields[aIDMO])); }
		}
	
		/// <summary>
		/// Snils
		/// </summary>
		public StringField Snils
		{
			get { return ((StringField)(this.Fields[aSnils])); }
		}
	
		/// <summary>
		/// PostType
		/// </summary>
		public IntField PostType
		{
			// PostType is a plain integer, and no allowed values are declared for it in this
			// class.
			get { return ((IntField)(this.Fields[aPostType])); }
		}
	
		/// <summary>
		/// Date
		/// </summary>
		public StringField Date
		{
			// Date is held as a string, unlike the inherited CreateDateTime, so it must be parsed
			// for date comparisons.
			get { return ((StringField)(this.Fields[aDate])); }
		}

		#endregion   

		#region Получение объекта из БД

		/// <summary>
		/// Получение объекта CS_PHN_ATTACHMENT_MESSAGE из БД
		/// </summary>
		/// <param name="isNew">Признак того, что объект будет добавлен в БД</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		public static new CS_PHN_ATTACHMENT_MESSAGE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// The new modifier hides the parent GetInstance so that _Entity resolves to this
			// class's entity name. The cast throws if the apartment returns another type.
			if (apartment == null)
				return (CS_PHN_ATTACHMENT_MESSAGE)BaseObject.GetInstance(_Entity, isNew);

			return (CS_PHN_ATTACHMENT_MESSAGE)apartment.GetInstance(_Entity, isNew);
		}
	
		/// <summary>
		/// Получение объекта CS_PHN_ATTACHMENT_MESSAGE из БД
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта CS_PHN_ATTACHMENT_MESSAGE</param>
		/// <param name="apartment">Колода карт текущей сессии</param>
		public static new CS_PHN_ATTACHMENT_MESSAGE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (CS_PHN_ATTACHMENT_MESSAGE)BaseObject.GetInstance(_Entity, primaryKey);

			return (CS_PHN_ATTACHMENT_MESSAGE)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		#region Объявление строковых идентификаторов 
	
			/// <summary>
			/// Строковый идентификатор Action
			/// </summary>
			public static readonly StepString siaAction = new StepString("Action");
		
			/// <summary>
			/// Строковый идентификатор IDMO
			/// </summary>
			public static readonly StepString siaIDMO = new StepString("IDMO");
		
			/// <summary>
			/// Строковый идентификатор Snils
			/// </summary>
			public static readonly StepString siaSnils = new StepString("Snils");
		
			/// <summary>
			/// Строковый идентификатор PostType
			/// </summary>
			public static readonly StepString siaPostType = new StepString("PostType");
		
			/// <summary>
			/// Строковый идентификатор Date
			/// </summary>
			public static readonly StepString siaDate = new StepString("Date");
				
		#endregion    
	}
}
