/*
 * Defines a data-object class whose values live in the base class's `Fields` collection, looked up
 * by name. The string constants hold the field names. The typed properties use those names to
 * index `Fields` and cast each entry to its field type, and the `StepString` statics wrap the same
 * names. New instances are created through the static `GetInstance` overloads. These pick either
 * the `BaseObject` factory or a given `Apartment`, and the framework then calls back into the two
 * `KernelGetObject` overrides to build the concrete type. No state is kept here beyond what the
 * base object holds.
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
	/// One record whose fields all sit in the inherited `Fields` collection, so the class adds
	/// names and typed access but no instance fields of its own. It is marked serializable and
	/// forwards the serialization constructor to the base.
	/// </summary>
	[Serializable]
	public class EXECUTION_MEDICAL_INSURANCE_POLICY : IESDataObject
	{

		#region Имена типов и полей
		/// <summary>
		/// Each constant below is the exact key used to index `Fields` and to build the matching
		/// `StepString`. Renaming a value here, rather than the constant, changes the stored field
		/// being read, so values must match the field names in the entity's description.
		/// </summary>
		public const string aExecutionMedicalInsurancePolicyID = "ExecutionMedicalInsurancePolicyID";
		public const string aorderId = "orderId";
		public const string aRegionCode = "RegionCode";
		public const string aCode_smop = "Code_smop";
		public const string aIssuingPointAddress = "IssuingPointAddress";
		public const string aInsuranceRegionCode = "InsuranceRegionCode";
		public const string aTemporaryPolicyTypeCode = "TemporaryPolicyTypeCode";
		public const string aPolicyCarrierTypeCode = "PolicyCarrierTypeCode";
		public const string aFamilyName = "FamilyName";
		public const string aFirstName = "FirstName";
		public const string aPatronymic = "Patronymic";
		public const string aBirthDate = "BirthDate";
		public const string aBirthPlace = "BirthPlace";
		public const string aSNILS = "SNILS";
		public const string aGender = "Gender";
		public const string aSeries = "Series";
		public const string aNumber = "Number";
		public const string aIssueDate = "IssueDate";
		public const string aIssuerCode = "IssuerCode";
		public const string aPhoneNumberRFType = "PhoneNumberRFType";
		public const string aNam_smok = "Nam_smok";
		public const string aFullAddressText = "FullAddressText";
		public const string aARegionCode = "ARegionCode";
		public const string aRegionName = "RegionName";
		public const string aHouse = "House";
		public const string aBuilding = "Building";
		public const string aHouseStructure = "HouseStructure";
		public const string aFlat = "Flat";
		public const string aPostalIndex = "PostalIndex";
		public const string aRegDate = "RegDate";
		public const string aIsStayAddressTheSame = "IsStayAddressTheSame";
		public const string aApplicationDate = "ApplicationDate";
		public const string aEmail = "Email";
		public const string aCitizenship = "Citizenship";
		public const string aIdentityDocument = "IdentityDocument";

		/// <summary>
		/// A readable description of the entity, kept as a constant. The shown code never reads it.
		/// </summary>
		public const string ObjectDescription = "СМЭВ. Заявления о выборе СМО в ТФОМС";
		/// <summary>
		/// The entity name passed to both `GetInstance` factories. It equals the string the public
		/// constructor passes to the base, and both must stay identical or a factory call would
		/// resolve to a different type than the constructor builds.
		/// </summary>
		public const string _Entity = "IXRARIX.EXECUTION_MEDICAL_INSURANCE_POLICY";
		#endregion // Имена типов и полей

		#region Конструкторы
		/// <summary>
		/// Инициализация новым, не ещё не занесённым в БД объектом.
		/// </summary>
		public EXECUTION_MEDICAL_INSURANCE_POLICY()
			: base("IXRARIX.EXECUTION_MEDICAL_INSURANCE_POLICY") { }

		/// <summary>
		/// Инициализация новым, не ещё не занесённым в БД объектом.
		/// </summary>
		protected EXECUTION_MEDICAL_INSURANCE_POLICY(string DataName)
			: base(DataName) { }


		/// <summary>
		/// Организует инициализацию по описанию.
		/// </summary>
		protected EXECUTION_MEDICAL_INSURANCE_POLICY(IObjectDescription od,
		Apartment apartment, object pkValue)
			: base(od, apartment, pkValue) { }


		/// <summary>
		/// Конструктор сериализации.
		/// </summary>
		protected EXECUTION_MEDICAL_INSURANCE_POLICY(SerializationInfo info, StreamingContext context)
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
			// Factory callback for the description-driven path: it hands the description, session
			// and key through the protected constructor so that the framework receives this
			// concrete type rather than the base.
			return new EXECUTION_MEDICAL_INSURANCE_POLICY(od, apartment, pkValue);
		}


		/// <summary>
		/// Основной способ для реализации порождения нового екземпляра. Запускается через конструкторы.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			// Rebuilds a fresh instance under the current object's `DataName`, so a subclass
			// created through the protected string constructor keeps its own name.
			return new EXECUTION_MEDICAL_INSURANCE_POLICY(DataName);
		}
		#endregion // Конструкторы


		#region Описания свойств

		/// <summary>
		/// Every property is a fresh lookup on each access: it indexes `Fields` by its constant and
		/// casts the result. If the stored entry is of another field class, the cast throws
		/// `InvalidCastException` at the point of access.
		/// </summary>
		public GuidField ExecutionMedicalInsurancePolicyID => (GuidField)Fields[aExecutionMedicalInsurancePolicyID];
		public StringField orderId => (StringField)Fields[aorderId];
		public StringField RegionCode => (StringField)Fields[aRegionCode];
		public StringField Code_smop => (StringField)Fields[aCode_smop];
		public StringField IssuingPointAddress => (StringField)Fields[aIssuingPointAddress];
		public StringField InsuranceRegionCode => (StringField)Fields[aInsuranceRegionCode];
		public StringField TemporaryPolicyTypeCode => (StringField)Fields[aTemporaryPolicyTypeCode];
		public StringField PolicyCarrierTypeCode => (StringField)Fields[aPolicyCarrierTypeCode];
		public StringField FamilyName => (StringField)Fields[aFamilyName];
		public StringField FirstName => (StringField)Fields[aFirstName];
		public StringField Patronymic => (StringField)Fields[aPatronymic];
		/// <summary>
		/// Date values use `DateTimeField`. The same cast rule means the description must declare
		/// this field as a date for the getter to work.
		/// </summary>
		public DateTimeField BirthDate => (DateTimeField)Fields[aBirthDate];
		public StringField BirthPlace => (StringField)Fields[aBirthPlace];
		public StringField SNILS => (StringField)Fields[aSNILS];
		public StringField Gender => (StringField)Fields[aGender];
		public StringField Series => (StringField)Fields[aSeries];
		public StringField Number => (StringField)Fields[aNumber];
		public DateTimeField IssueDate => (DateTimeField)Fields[aIssueDate];
		public StringField IssuerCode => (StringField)Fields[aIssuerCode];
		public StringField PhoneNumberRFType => (StringField)Fields[aPhoneNumberRFType];
		public StringField Nam_smok => (StringField)Fields[aNam_smok];
		public StringField FullAddressText => (StringField)Fields[aFullAddressText];
		public StringField ARegionCode => (StringField)Fields[aARegionCode];
		public StringField RegionName => (StringField)Fields[aRegionName];
		public StringField House => (StringField)Fields[aHouse];
		public StringField Building => (StringField)Fields[aBuilding];
		public StringField HouseStructure => (StringField)Fields[aHouseStructure];
		public StringField Flat => (StringField)Fields[aFlat];
		public StringField PostalIndex => (StringField)Fields[aPostalIndex];
		public DateTimeField RegDate => (DateTimeField)Fields[aRegDate];
		/// <summary>
		/// The only boolean field in this entity, so its description entry must produce a
		/// `BoolField`.
		/// </summary>
		public BoolField IsStayAddressTheSame => (BoolField)Fields[aIsStayAddressTheSame];
		public DateTimeField ApplicationDate => (DateTimeField)Fields[aApplicationDate];
		public StringField Email => (StringField)Fields[aEmail];
		public StringField Citizenship => (StringField)Fields[aCitizenship];
		public StringField IdentityDocument => (StringField)Fields[aIdentityDocument];
		#endregion

		#region Фабричные методы


		/// <summary>
		/// Возвращает существующий или создаёт новый объект.
		/// </summary>
		/// <param name="isNew">Если истина, то будет создана новая запись</param>
		/// <param name="apartment">Сессия</param>
		new public static EXECUTION_MEDICAL_INSURANCE_POLICY GetInstance(bool isNew = true, Apartment apartment = null)
		{

			// A null session falls back to the static `BaseObject` factory; otherwise the instance
			// is created inside the given `Apartment`. Calling `GetInstance()` with no arguments
			// picks this overload with `isNew` true.
			if (apartment == null)
			{
				// The factory returns a base-typed object, and the cast throws if `_Entity`
				// resolves to a type that is not this class.
				return (EXECUTION_MEDICAL_INSURANCE_POLICY)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (EXECUTION_MEDICAL_INSURANCE_POLICY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Возвращает существующий или создаёт новый объект.
		/// </summary>
		/// <param name="primaryKey">Первичный ключ (или полный searchMap поиска)</param>
		/// <param name="apartment">Сессия</param>
		new public static EXECUTION_MEDICAL_INSURANCE_POLICY GetInstance(object primaryKey, Apartment apartment = null)
		{

			// This overload is chosen when the argument is not statically a `bool`. A key typed as
			// `bool` at compile time would bind to the overload above and be read as `isNew`
			// instead.
			if (apartment == null)
			{
				// The key, or a search map, is passed through unchanged, and the result is cast as
				// in the other overload.
				return (EXECUTION_MEDICAL_INSURANCE_POLICY)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (EXECUTION_MEDICAL_INSURANCE_POLICY)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion // Фабричные методы

		/// <summary>
		/// One `StepString` per field constant, built once when the class is first used and then
		/// shared. The `sia` prefix marks these as wrappers of the `a` constants of the same
		/// suffix.
		/// </summary>
		public static readonly StepString siaExecutionMedicalInsurancePolicyID = new StepString(aExecutionMedicalInsurancePolicyID);
		public static readonly StepString siaorderId = new StepString(aorderId);
		public static readonly StepString siaRegionCode = new StepString(aRegionCode);
		public static readonly StepString siaCode_smop = new StepString(aCode_smop);
		public static readonly StepString siaIssuingPointAddress = new StepString(aIssuingPointAddress);
		public static readonly StepString siaInsuranceRegionCode = new StepString(aInsuranceRegionCode);
		public static readonly StepString siaTemporaryPolicyTypeCode = new StepString(aTemporaryPolicyTypeCode);
		public static readonly StepString siaPolicyCarrierTypeCode = new StepString(aPolicyCarrierTypeCode);
		public static readonly StepString siaFamilyName = new StepString(aFamilyName);
		public static readonly StepString siaFirstName = new StepString(aFirstName);
		public static readonly StepString siaPatronymic = new StepString(aPatronymic);
		public static readonly StepString siaBirthDate = new StepString(aBirthDate);
		public static readonly StepString siaBirthPlace = new StepString(aBirthPlace);
		public static readonly StepString siaSNILS = new StepString(aSNILS);
		public static readonly StepString siaGender = new StepString(aGender);
		public static readonly StepString siaSeries = new StepString(aSeries);
		public static readonly StepString siaNumber = new StepString(aNumber);
		public static readonly StepString siaIssueDate = new StepString(aIssueDate);
		public static readonly StepString siaIssuerCode = new StepString(aIssuerCode);
		public static readonly StepString siaPhoneNumberRFType = new StepString(aPhoneNumberRFType);
		public static readonly StepString siaNam_smok = new StepString(aNam_smok);
		public static readonly StepString siaFullAddressText = new StepString(aFullAddressText);
		public static readonly StepString siaARegionCode = new StepString(aARegionCode);
		public static readonly StepString siaRegionName = new StepString(aRegionName);
		public static readonly StepString siaHouse = new StepString(aHouse);
		public static readonly StepString siaBuilding = new StepString(aBuilding);
		public static readonly StepString siaHouseStructure = new StepString(aHouseStructure);
		public static readonly StepString siaFlat = new StepString(aFlat);
		public static readonly StepString siaPostalIndex = new StepString(aPostalIndex);
		public static readonly StepString siaRegDate = new StepString(aRegDate);
		public static readonly StepString siaIsStayAddressTheSame = new StepString(aIsStayAddressTheSame);
		public static readonly StepString siaApplicationDate = new StepString(aApplicationDate);
		public static readonly StepString siaEmail = new StepString(aEmail);
		public static readonly StepString siaCitizenship = new StepString(aCitizenship);
		public static readonly StepString siaIdentityDocument = new StepString(aIdentityDocument);
	}
}
