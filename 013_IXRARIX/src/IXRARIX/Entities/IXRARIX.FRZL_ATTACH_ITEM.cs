/*
 * Defines a child record type derived from `FRZL_RESPONSE_ITEM`, whose field values live in the
 * inherited `Fields` collection keyed by the string constants. The typed properties index `Fields`
 * by those names and cast each entry, while `FrzlResponseParseDatahistory` reads and writes the
 * `Value` of one field holding a parent object. The static `GetInstance` overloads create or load
 * instances through either `BaseObject` or a given `Apartment`, and the framework calls the
 * `KernelGetObject` overrides to build this concrete type. The `StepString` statics wrap the same
 * names.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;
using GEst;
using RaldaVia.Entities;
using System.Runtime.Serialization;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Adds its own fields on top of whatever `FRZL_RESPONSE_ITEM` defines; it declares no instance
	/// fields of its own.
	/// </summary>
	[Serializable]
	public class FRZL_ATTACH_ITEM : FRZL_RESPONSE_ITEM
	{

		#region Имена типов и полей
		/// <summary>
		/// Each `a` constant is the key for one typed field property below and for the matching
		/// `sia` wrapper, so its value must match the field name in the entity's description.
		/// </summary>
		public const string aAreaType = "AreaType";
		public const string aAreaID = "AreaID";
		public const string aAttachMethod = "AttachMethod";
		public const string aMCapitation = "MCapitation";
		public const string aDateAttachB = "DateAttachB";
		public const string aDateAttachE = "DateAttachE";
		public const string aMoID = "MoID";
		public const string aMoCode = "MoCode";
		public const string aMoFID = "MoFID";
		public const string aSnilsDoctor = "SnilsDoctor";
		public const string aDoctorID = "DoctorID";
		public const string aDoctorSince = "DoctorSince";
		public const string aMoOkato = "MoOkato";
		public const string aAttachStatus = "AttachStatus";
		public const string aEnp = "Enp";

		/// <summary>
		/// The name of the field whose `Value` holds the related `FRZL_RESPONSE_PARSE_DATAHISTORY`
		/// object, rather than a plain typed value.
		/// </summary>
		public const string pFrzlResponseParseDatahistory = "FrzlResponseParseDatahistory";



		public const string ObjectDescription = "ФРЗЛ Информация о прикреплениях";
		/// <summary>
		/// Must stay equal to the string the public constructor passes to the base, since both
		/// factories create instances by this name.
		/// </summary>
		public const string _Entity = "IXRARIX.FRZL_ATTACH_ITEM";
		#endregion // Имена типов и полей

		#region Конструкторы
		/// <summary>
		/// Инициализация новым, не ещё не занесённым в БД объектом.
		/// </summary>
		public FRZL_ATTACH_ITEM()
			: base("IXRARIX.FRZL_ATTACH_ITEM") { }

		/// <summary>
		/// Инициализация новым, не ещё не занесённым в БД объектом.
		/// </summary>
		protected FRZL_ATTACH_ITEM(string DataName)
			: base(DataName) { }


		/// <summary>
		/// Организует инициализацию по описанию.
		/// </summary>
		protected FRZL_ATTACH_ITEM(IObjectDescription od,
		Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) { }


		/// <summary>
		/// Конструктор сериализации.
		/// </summary>
		protected FRZL_ATTACH_ITEM(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// Основной метод для реализации порождения екземпляров. Вызывается ТОЛЬКО при
		/// фабричной(!) генерации объекта.
		/// </summary>
		/// <param name="od">Описание рабочего типа</param>
		/// <param name="apartment">Сессия рабочего типа</param>
		/// <param name="pkValue">pkvalue при инициализации существующего объекта; при новом объекте пустая ссылка</param>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Factory callback that builds this concrete class from a description, a session and a
			// key, so that loaded objects are typed as this class.
			return new FRZL_ATTACH_ITEM(od, apartment, pkValue);
		}


		/// <summary>
		/// Основной способ для реализации порождения нового екземпляра. Запускается через конструкторы.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new FRZL_ATTACH_ITEM(DataName);
		}
		#endregion // Конструкторы


		#region Описания свойств

		public StringField AreaType => (StringField)Fields[aAreaType];
		public StringField AreaID => (StringField)Fields[aAreaID];
		public StringField AttachMethod => (StringField)Fields[aAttachMethod];
		/// <summary>
		/// The one integer field here; its description entry must produce an `IntField` or the cast
		/// throws on access.
		/// </summary>
		public IntField MCapitation => (IntField)Fields[aMCapitation];
		public DateTimeField DateAttachB => (DateTimeField)Fields[aDateAttachB];
		public DateTimeField DateAttachE => (DateTimeField)Fields[aDateAttachE];
		public StringField MoID => (StringField)Fields[aMoID];
		public StringField MoCode => (StringField)Fields[aMoCode];
		public StringField MoFID => (StringField)Fields[aMoFID];
		public StringField SnilsDoctor => (StringField)Fields[aSnilsDoctor];
		public StringField DoctorID => (StringField)Fields[aDoctorID];
		public DateTimeField DoctorSince => (DateTimeField)Fields[aDoctorSince];
		public StringField MoOkato => (StringField)Fields[aMoOkato];
		public StringField AttachStatus => (StringField)Fields[aAttachStatus];
		public StringField Enp => (StringField)Fields[aEnp];
		
		/// <summary>
		/// Unlike the typed properties, this one goes through `Value`. The getter casts whatever
		/// object is stored, so null stays null but an object of another type throws. The setter
		/// stores the given object without checking its type.
		/// </summary>
		public FRZL_RESPONSE_PARSE_DATAHISTORY FrzlResponseParseDatahistory { get => (FRZL_RESPONSE_PARSE_DATAHISTORY)Fields[pFrzlResponseParseDatahistory].Value; set => Fields[pFrzlResponseParseDatahistory].Value = value; }

		#endregion

		#region Фабричные методы


		/// <summary>
		/// Возвращает существующий или создаёт новый объект.
		/// </summary>
		/// <param name="isNew">Если истина, то будет создана новая запись</param>
		/// <param name="apartment">Сессия</param>
		new public static FRZL_ATTACH_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{

			// With no session, creation goes through the static `BaseObject` factory; otherwise
			// through the `Apartment`. The returned object is then cast, which throws if `_Entity`
			// resolves to another type.
			if (apartment == null)
			{
				return (FRZL_ATTACH_ITEM)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (FRZL_ATTACH_ITEM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает существующий или создаёт новый объект.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ (или полный searchMap поиска)</param>
		/// <param name="apartment">Сессия</param>
		new public static FRZL_ATTACH_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{

			// This overload is used for a key typed as anything but `bool`; a statically `bool`
			// argument binds to the `isNew` overload instead.
			if (apartment == null)
			{
				return (FRZL_ATTACH_ITEM)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (FRZL_ATTACH_ITEM)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion // Фабричные методы

		/// <summary>
		/// Shared `StepString` wrappers, one per `a` constant, created once per type.
		/// </summary>
		public static readonly StepString siaAreaType = new StepString(aAreaType);
		public static readonly StepString siaAreaID = new StepString(aAreaID);
		public static readonly StepString siaAttachMethod = new StepString(aAttachMethod);
		public static readonly StepString siaMCapitation = new StepString(aMCapitation);
		public static readonly StepString siaDateAttachB = new StepString(aDateAttachB);
		public static readonly StepString siaDateAttachE = new StepString(aDateAttachE);
		public static readonly StepString siaMoID = new StepString(aMoID);
		public static readonly StepString siaMoCode = new StepString(aMoCode);
		public static readonly StepString siaMoFID = new StepString(aMoFID);
		public static readonly StepString siaSnilsDoctor = new StepString(aSnilsDoctor);
		public static readonly StepString siaDoctorID = new StepString(aDoctorID);
		public static readonly StepString siaDoctorSince = new StepString(aDoctorSince);
		public static readonly StepString siaMoOkato = new StepString(aMoOkato);
		public static readonly StepString siaAttachStatus = new StepString(aAttachStatus);
		public static readonly StepString siaEnp = new StepString(aEnp);
		/// <summary>
		/// Wraps the parent-reference name under the `sip` prefix, following the `p` constant it is
		/// built from.
		/// </summary>
		public static readonly StepString sipFrzlResponseParseDatahistory = new StepString(pFrzlResponseParseDatahistory);
	}
}
