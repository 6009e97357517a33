/*
 * Defines a child record type derived from `FRZL_RESPONSE_ITEM` whose values live in the inherited
 * `Fields` collection, looked up by the string constants. Most properties cast their entry to a
 * string, date or boolean field. `Gender` is a `ChoiceField` with integer constants grouped in
 * `_Gender`. `FrzlResponseParseDatahistory` reads and writes the `Value` of one field holding a
 * parent object. Instances come from the static `GetInstance` overloads, which use `BaseObject` or
 * a given `Apartment`, and the framework builds the concrete type through the `KernelGetObject`
 * overrides.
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
	/// Holds one set of values inherited from `FRZL_RESPONSE_ITEM` plus the fields named below, all
	/// stored in `Fields`; it declares no instance fields.
	/// </summary>
	[Serializable]
	public class FRZL_DUDL_ITEM : FRZL_RESPONSE_ITEM
	{

		#region Имена типов и полей
		/// <summary>
		/// Each `a` constant keys one typed property and one `sia` wrapper, so its value must match
		/// the field name in the description exactly, including case as in `issuerOksm`.
		/// </summary>
		public const string aDudlSer = "DudlSer";
		public const string aDudlNum = "DudlNum";
		public const string aDudlDateB = "DudlDateB";
		public const string aDudlDateE = "DudlDateE";
		public const string aIssuer = "Issuer";
		public const string aissuerOksm = "issuerOksm";
		public const string aCtznOksm = "CtznOksm";
		public const string aNoCitizenship = "NoCitizenship";
		public const string aSurName = "SurName";
		public const string aPatronymic = "Patronymic";
		public const string aFirstName = "FirstName";
		public const string aBirthDay = "BirthDay";
		public const string aBirthPlace = "BirthPlace";
		public const string aDsourceType = "DsourceType";
		public const string aBirthOksm = "BirthOksm";
		public const string aDudlStatus = "DudlStatus";
		public const string aDost = "Dost";
		public const string aDudlType = "DudlType";
		/// <summary>
		/// Uses the `ch` prefix because its property is a `ChoiceField` rather than a plain typed
		/// field; the key is still the literal field name.
		/// </summary>
		public const string chGender = "Gender";
		/// <summary>
		/// Integer constants named after the choice field, so code can compare or assign choice
		/// values as `_Gender._0`, `_Gender._1` or `_Gender._2` instead of bare numbers.
		/// </summary>
		public static class _Gender
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		/// <summary>
		/// The key of the field whose `Value` holds the related `FRZL_RESPONSE_PARSE_DATAHISTORY`
		/// object.
		/// </summary>
		public const string pFrzlResponseParseDatahistory = "FrzlResponseParseDatahistory";



		public const string ObjectDescription = "ФРЗЛ информация о документе";
		/// <summary>
		/// Matches the name the public constructor passes to the base, and both factory overloads
		/// create instances by it.
		/// </summary>
		public const string _Entity = "IXRARIX.FRZL_DUDL_ITEM";
		#endregion // Имена типов и полей

		#region Конструкторы
		/// <summary>
		/// Инициализация новым, не ещё не занесённым в БД объектом.
		/// </summary>
		public FRZL_DUDL_ITEM()
			: base("IXRARIX.FRZL_DUDL_ITEM") { }

		/// <summary>
		/// Инициализация новым, не ещё не занесённым в БД объектом.
		/// </summary>
		protected FRZL_DUDL_ITEM(string DataName)
			: base(DataName) { }


		/// <summary>
		/// Организует инициализацию по описанию.
		/// </summary>
		protected FRZL_DUDL_ITEM(IObjectDescription od,
		Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) { }


		/// <summary>
		/// Конструктор сериализации.
		/// </summary>
		protected FRZL_DUDL_ITEM(SerializationInfo info, StreamingContext context)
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
			// Description-driven factory callback, which makes loaded objects of this type come
			// back as `FRZL_DUDL_ITEM`.
			return new FRZL_DUDL_ITEM(od, apartment, pkValue);
		}


		/// <summary>
		/// Основной способ для реализации порождения нового екземпляра. Запускается через конструкторы.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new blank instance under the current object's `DataName`.
			return new FRZL_DUDL_ITEM(DataName);
		}
		#endregion // Конструкторы


		#region Описания свойств

		public StringField DudlSer => (StringField)Fields[aDudlSer];
		public StringField DudlNum => (StringField)Fields[aDudlNum];
		public DateTimeField DudlDateB => (DateTimeField)Fields[aDudlDateB];
		public DateTimeField DudlDateE => (DateTimeField)Fields[aDudlDateE];
		public StringField Issuer => (StringField)Fields[aIssuer];
		public StringField issuerOksm => (StringField)Fields[aissuerOksm];
		public StringField CtznOksm => (StringField)Fields[aCtznOksm];
		public BoolField NoCitizenship => (BoolField)Fields[aNoCitizenship];
		public StringField SurName => (StringField)Fields[aSurName];
		public StringField Patronymic => (StringField)Fields[aPatronymic];
		public StringField FirstName => (StringField)Fields[aFirstName];
		public DateTimeField BirthDay => (DateTimeField)Fields[aBirthDay];
		public StringField BirthPlace => (StringField)Fields[aBirthPlace];
		public StringField DsourceType => (StringField)Fields[aDsourceType];
		public StringField BirthOksm => (StringField)Fields[aBirthOksm];
		public StringField DudlStatus => (StringField)Fields[aDudlStatus];
		public StringField Dost => (StringField)Fields[aDost];
		public StringField DudlType => (StringField)Fields[aDudlType];
		/// <summary>
		/// The choice field is returned as a field object, not as an integer, so callers read or
		/// set its value through the `ChoiceField` itself.
		/// </summary>
		public ChoiceField Gender => (ChoiceField)Fields[chGender];
		
		/// <summary>
		/// The getter casts the stored `Value`, so a null value returns null and an object of
		/// another type throws. The setter writes without a type check.
		/// </summary>
		public FRZL_RESPONSE_PARSE_DATAHISTORY FrzlResponseParseDatahistory { get => (FRZL_RESPONSE_PARSE_DATAHISTORY)Fields[pFrzlResponseParseDatahistory].Value; set => Fields[pFrzlResponseParseDatahistory].Value = value; }

		#endregion

		#region Фабричные методы


		/// <summary>
		/// Возвращает существующий или создаёт новый объект.
		/// </summary>
		/// <param name="isNew">Если истина, то будет создана новая запись</param>
		/// <param name="apartment">Сессия</param>
		new public static FRZL_DUDL_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{

			// A null session routes creation to `BaseObject`, and any other session to
			// `Apartment`; either way the result is cast to this class. Calling it with no
			// arguments creates a new record.
			if (apartment == null)
			{
				return (FRZL_DUDL_ITEM)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (FRZL_DUDL_ITEM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает существующий или создаёт новый объект.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ (или полный searchMap поиска)</param>
		/// <param name="apartment">Сессия</param>
		new public static FRZL_DUDL_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{

			// This overload is chosen when the key is not statically a `bool`; a `bool` argument
			// would bind to the `isNew` overload.
			if (apartment == null)
			{
				return (FRZL_DUDL_ITEM)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (FRZL_DUDL_ITEM)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion // Фабричные методы

		/// <summary>
		/// One shared `StepString` per `a` constant, built once for the type.
		/// </summary>
		public static readonly StepString siaDudlSer = new StepString(aDudlSer);
		public static readonly StepString siaDudlNum = new StepString(aDudlNum);
		public static readonly StepString siaDudlDateB = new StepString(aDudlDateB);
		public static readonly StepString siaDudlDateE = new StepString(aDudlDateE);
		public static readonly StepString siaIssuer = new StepString(aIssuer);
		public static readonly StepString siaissuerOksm = new StepString(aissuerOksm);
		public static readonly StepString siaCtznOksm = new StepString(aCtznOksm);
		public static readonly StepString siaNoCitizenship = new StepString(aNoCitizenship);
		public static readonly StepString siaSurName = new StepString(aSurName);
		public static readonly StepString siaPatronymic = new StepString(aPatronymic);
		public static readonly StepString siaFirstName = new StepString(aFirstName);
		public static readonly StepString siaBirthDay = new StepString(aBirthDay);
		public static readonly StepString siaBirthPlace = new StepString(aBirthPlace);
		public static readonly StepString siaDsourceType = new StepString(aDsourceType);
		public static readonly StepString siaBirthOksm = new StepString(aBirthOksm);
		public static readonly StepString siaDudlStatus = new StepString(aDudlStatus);
		public static readonly StepString siaDost = new StepString(aDost);
		public static readonly StepString siaDudlType = new StepString(aDudlType);
		/// <summary>
		/// The choice and parent-reference names get their own `sich` and `sip` wrappers, following
		/// the prefixes of the constants they wrap.
		/// </summary>
		public static readonly StepString sichGender = new StepString(chGender);
		public static readonly StepString sipFrzlResponseParseDatahistory = new StepString(pFrzlResponseParseDatahistory);
	}
}
