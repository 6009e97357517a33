/*
 * Defines a claim entity whose values live in the base object's Fields collection, looked up by
 * the string constants declared at the top. Typed properties either cast a Fields entry to a field
 * class or, for links, cast the stored Value to the linked entity, so each name constant, its
 * property and its StepString must hold the same text. Instances come through GetInstance, which
 * asks the base cache or a given Apartment for _Entity and casts the result. The framework
 * rebuilds objects through the KernelGetObject overrides, and Initialize sets DateCreate when an
 * object is set up.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

using RaldaVia.Entities;

using IXRARIX.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Претензия. Сущность.
	/// </summary>
	[Serializable]
	public class CLAIM : IESDataObject
	{
		#region Класс

		#region Атрибуты

		/// <summary>
		/// Each constant is the key that the property of the same name below uses to index Fields,
		/// so changing a string here changes which field that property reads.
		/// </summary>
		public const string aClaimID = "ClaimID";
		public const string aDirectDateIn = "DirectDateIn";
		public const string aDirectNumberIn = "DirectNumberIn";
		public const string aDirectDateOut = "DirectDateOut";
		public const string aDirectNumerOut = "DirectNumerOut";
		public const string aDateCreate = "DateCreate";
		public const string aDescription = "Description";
		public const string aControlDate = "ControlDate";

		#endregion

		#region Выборы
		#endregion

		#region Связи

		/// <summary>
		/// Link keys: their properties read and write the field's Value as a whole object instead
		/// of returning the field itself.
		/// </summary>
		public const string pSmoAct = "SmoAct";
		public const string pMedicalRequest = "MedicalRequest";
		public const string pMainSmoAct = "MainSmoAct";

		#endregion

		#region Классы агрегации
		#endregion

		#region Коллекции

		/// <summary>
		/// Keys of child collections, whose properties cast the field itself to ChildList.
		/// </summary>
		public const string cClaimStatus = "ClaimStatus";
		public const string cClaimAttachmentDocs = "ClaimAttachmentDocs";

		#endregion

		#region Константы класса

		public const string ObjectDescription = "Претензия";
		/// <summary>
		/// Entity name passed to the public constructor and to every GetInstance call, tying this
		/// class to the entity the framework resolves.
		/// </summary>
		public const string _Entity = "IXRARIX.CLAIM";

		#endregion

		#endregion

		public CLAIM()
			: base(_Entity)
		{ }
		/// <summary>
		/// Used by KernelGetObject() to build a fresh object under the current object's DataName.
		/// </summary>
		protected CLAIM(string DataName)
			: base(DataName)
		{ }
		protected CLAIM(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{ }
		/// <summary>
		/// Deserialization constructor: the saved info and context go straight to the base.
		/// </summary>
		protected CLAIM(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Factory hook for the framework: it returns a CLAIM, so objects built from a description,
		/// apartment and key keep this type instead of a plain base object.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CLAIM(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new CLAIM(DataName);
		}

		#region Свойства

		#region Атрибуты

		/// <summary>
		/// The cast throws InvalidCastException if the field under this key is of another type.
		/// </summary>
		public GuidField ClaimID { get { return (GuidField)this.Fields[aClaimID]; } }
		public DateTimeField DirectDateIn { get { return (DateTimeField)this.Fields[aDirectDateIn]; } }
		public StringField DirectNumberIn { get { return (StringField)this.Fields[aDirectNumberIn]; } }
		public DateTimeField DirectDateOut { get { return (DateTimeField)this.Fields[aDirectDateOut]; } }
		public StringField DirectNumerOut { get { return (StringField)this.Fields[aDirectNumerOut]; } }
		public DateTimeField DateCreate { get { return (DateTimeField)this.Fields[aDateCreate]; } }
		public StringField Description { get { return (StringField)this.Fields[aDescription]; } }
		public DateTimeField ControlDate { get { return (DateTimeField)this.Fields[aControlDate]; } }

		#endregion

		#region Выборы
		#endregion

		#region Связи

		/// <summary>
		/// Links go through Value both ways: the getter casts the stored object to SMO_ACT, and the
		/// setter writes the given object back.
		/// </summary>
		public SMO_ACT SmoAct { get { return (SMO_ACT)this.Fields[pSmoAct].Value; } set { this.Fields[pSmoAct].Value = value; } }
		public MEDICAL_REQUEST MedicalRequest { get { return (MEDICAL_REQUEST)this.Fields[pMedicalRequest].Value; } set { this.Fields[pMedicalRequest].Value = value; } }
		public MAIN_SMO_ACT MainSmoAct { get { return (MAIN_SMO_ACT)this.Fields[pMainSmoAct].Value; } set { this.Fields[pMainSmoAct].Value = value; } }

		#endregion

		#region Классы агрегации
		#endregion

		#region Коллекции

		/// <summary>
		/// Изменения по исходящим претензиям
		/// </summary>
		public ChildList ClaimStatus { get { return (ChildList)this.Fields[cClaimStatus]; } }
		/// <summary>
		/// Прикрепленные документы
		/// </summary>
		public ChildList ClaimAttachmentDocs { get { return (ChildList)this.Fields[cClaimAttachmentDocs]; } }

		#endregion
		#endregion


		#region Проверки
		#endregion

		#region Пути выражения атрибутов

		#region Атрибуты
		/// <summary>
		/// Path steps for expressions. Each repeats the text of its name constant above, so both
		/// must change together.
		/// </summary>
		public static readonly StepString siaClaimID = new StepString("ClaimID");
		public static readonly StepString siaDirectDateIn = new StepString("DirectDateIn");
		public static readonly StepString siaDirectNumberIn = new StepString("DirectNumberIn");
		public static readonly StepString siaDirectDateOut = new StepString("DirectDateOut");
		public static readonly StepString siaDirectNumerOut = new StepString("DirectNumerOut");
		public static readonly StepString siaDateCreate = new StepString("DateCreate");
		public static readonly StepString siaDescription = new StepString("Description");
		public static readonly StepString siaControlDate = new StepString("ControlDate");

		#endregion

		#region Выборы
		#endregion

		#region Связи
		public static readonly StepString sipSmoAct = new StepString("SmoAct");
		public static readonly StepString sipMedicalRequest = new StepString("MedicalRequest");
		public static readonly StepString sipMainSmoAct = new StepString("MainSmoAct");

		#endregion

		#region Классы
		#endregion

		#region Коллекции
		/// <summary>
		///Изменения по исходящим претензиям 
		/// </summary>
		public static readonly StepString sicClaimStatus = new StepString("ClaimStatus");
		/// <summary>
		///Прикрепленные документы 
		/// </summary>
		public static readonly StepString sicClaimAttachmentDocs = new StepString("ClaimAttachmentDocs");
		#endregion
		#endregion

		#region Пути выражения объектов

		#endregion
		#region Статические методы

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="isNew">Новый объект или уже существующий в БД</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого объекта(для WEB сервисов)</param>
		public static CLAIM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment the request goes to the base GetInstance for _Entity; with one,
			// that apartment resolves it. Calling GetInstance() with no arguments lands here and
			// asks for a new object, since isNew defaults to true.
			if (apartment == null)
				return (CLAIM)GetInstance(_Entity, isNew);
			else
				return (CLAIM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Создает или получает из кэша запрашиваемый Object
		/// </summary>
		/// <param name="primaryKey">Первичный ключ запрашиваемого объекта</param>
		/// <param name="apartment">Временное хранилище(object cache) для создаваемого экземпляра объекта(для WEB сервисов)</param>
		public static CLAIM GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument binds to the overload above, not here, because bool matches bool
			// exactly and only boxes to object. A key therefore has to be passed as some other
			// type.
			if (apartment == null)
				return (CLAIM)GetInstance(_Entity, primaryKey);
			else
				return (CLAIM)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion

		protected override void Initialize()
		{
			// Base set-up runs first and DateCreate is written afterwards, so any value the base
			// puts there is overwritten by LocalConfiguration.GetDateTime().
			base.Initialize();
			DateCreate.Value = LocalConfiguration.GetDateTime();
		}
	}
}
