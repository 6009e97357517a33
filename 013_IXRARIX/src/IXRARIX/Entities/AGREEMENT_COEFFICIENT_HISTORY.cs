/*
 * Wraps one record of the IES.AGREEMENT_COEFFICIENT_HISTORY entity over the field collection of
 * IESDataObject. Constants give the field names, and value properties cast Fields entries to
 * GuidField, StringField, IntField, DecimalField or BoolField. Five reference properties read and
 * assign linked entity objects through each entry's Value. Static GetInstance overloads obtain new
 * or existing records, routing through an Apartment when one is given and through BaseObject
 * otherwise. Every lookup goes by name, so the constants, the StepString copies and the entity
 * name must stay in step.
 */
namespace IXRARIX.Entities
{
	using GEst;
	using GEst.Common;
	using GEst.Common.Fields;
	using GEst.Description;
	using GEst.Expression;
	using System;
	using System.Runtime.Serialization;
	using RaldaVia.Entities;

    [Serializable]
    public class AGREEMENT_COEFFICIENT_HISTORY : IESDataObject
    {
		#region Entity

		/// <summary>
		/// Constants with prefix a key value fields and constants with prefix p key entries that
		/// hold another entity; the properties below index Fields with them.
		/// </summary>
		public const string aAgreementCoefficientID = "AgreementCoefficientID";
		public const string aName = "Name";
		public const string aPriority = "Priority";
		public const string aCoefficient = "Coefficient";
		public const string aCustomCondition = "CustomCondition";
		public const string aIsRdop = "IsRdop";
		public const string aIsRvreat = "IsRvreat";
		public const string aIsMTR = "IsMTR";
		public const string aIsRound = "IsRound";
		public const string aDecimals = "Decimals";
		public const string aHistoryID = "HistoryID";
		public const string pCoefficientLexem = "CoefficientLexem";
		public const string pTariffAgreement = "TariffAgreement";
		public const string pLpu = "Lpu";
		public const string pChangeType = "ChangeType";
		public const string pChangeset = "Changeset";
		/// <summary>
		/// Description text for the entity; no member of this class uses it.
		/// </summary>
		public const string ObjectDescription = "Коэффицент - история изменений";

		/// <summary>
		/// Entity name passed to BaseObject or the apartment by GetInstance. It repeats the literal
		/// in the public constructor, and the two must stay identical.
		/// </summary>
		public const string _Entity = "IES.AGREEMENT_COEFFICIENT_HISTORY";

		public AGREEMENT_COEFFICIENT_HISTORY() : base("IES.AGREEMENT_COEFFICIENT_HISTORY") { }
		/// <summary>
		/// Builds an object from a data name alone; KernelGetObject() uses it to produce a blank
		/// copy with the same name.
		/// </summary>
		protected AGREEMENT_COEFFICIENT_HISTORY(string DataName) : base(DataName) { }
		protected AGREEMENT_COEFFICIENT_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		/// <summary>
		/// Forwards serialization data to the base without adding any fields of its own.
		/// </summary>
		protected AGREEMENT_COEFFICIENT_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Returning this concrete type from both hooks keeps the objects they build castable to
		/// AGREEMENT_COEFFICIENT_HISTORY in GetInstance.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new AGREEMENT_COEFFICIENT_HISTORY(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new AGREEMENT_COEFFICIENT_HISTORY(this.DataName);
		}

		/// <summary>
		/// Each accessor indexes Fields by its constant and casts the entry. A mismatch between the
		/// stored field type and the cast, for example a non-decimal field under Coefficient,
		/// throws InvalidCastException at read time.
		/// </summary>
		public GuidField AgreementCoefficientID { get { return (GuidField)this.Fields[aAgreementCoefficientID]; } }
		public StringField Name { get { return (StringField)this.Fields[aName]; } }
		public IntField Priority { get { return (IntField)this.Fields[aPriority]; } }
		public DecimalField Coefficient { get { return (DecimalField)this.Fields[aCoefficient]; } }
		public StringField CustomCondition { get { return (StringField)this.Fields[aCustomCondition]; } }
		public BoolField IsRdop { get { return (BoolField)this.Fields[aIsRdop]; } }
		public BoolField IsRvreat { get { return (BoolField)this.Fields[aIsRvreat]; } }
		public BoolField IsMTR { get { return (BoolField)this.Fields[aIsMTR]; } }
		public BoolField IsRound { get { return (BoolField)this.Fields[aIsRound]; } }
		public IntField Decimals { get { return (IntField)this.Fields[aDecimals]; } }
		public IntField HistoryID { get { return (IntField)this.Fields[aHistoryID]; } }
		/// <summary>
		/// Reference properties work on the entry's Value. Reading gives the linked
		/// COEFFICIENT_LEXEM, TARIFF_AGREEMENT, F003_MO, ENUMS or CHANGESET object, and assigning
		/// replaces that link in place.
		/// </summary>
		public COEFFICIENT_LEXEM CoefficientLexem { get { return (COEFFICIENT_LEXEM)this.Fields[pCoefficientLexem].Value; } set { this.Fields[pCoefficientLexem].Value = value; } }
		public TARIFF_AGREEMENT TariffAgreement { get { return (TARIFF_AGREEMENT)this.Fields[pTariffAgreement].Value; } set { this.Fields[pTariffAgreement].Value = value; } }
		public F003_MO Lpu { get { return (F003_MO)this.Fields[pLpu].Value; } set { this.Fields[pLpu].Value = value; } }
		public ENUMS ChangeType { get { return (ENUMS)this.Fields[pChangeType].Value; } set { this.Fields[pChangeType].Value = value; } }
		public CHANGESET Changeset { get { return (CHANGESET)this.Fields[pChangeset].Value; } set { this.Fields[pChangeset].Value = value; } }

		/// <summary>
		/// One static StepString per field, each holding the same text as the matching constant, so
		/// expression-side and field-side names stay equal.
		/// </summary>
		public static readonly StepString siaAgreementCoefficientID = new StepString("AgreementCoefficientID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaPriority = new StepString("Priority");
		public static readonly StepString siaCoefficient = new StepString("Coefficient");
		public static readonly StepString siaCustomCondition = new StepString("CustomCondition");
		public static readonly StepString siaIsRdop = new StepString("IsRdop");
		public static readonly StepString siaIsRvreat = new StepString("IsRvreat");
		public static readonly StepString siaIsMTR = new StepString("IsMTR");
		public static readonly StepString siaIsRound = new StepString("IsRound");
		public static readonly StepString siaDecimals = new StepString("Decimals");
		public static readonly StepString siaHistoryID = new StepString("HistoryID");
		public static readonly StepString sipCoefficientLexem = new StepString("CoefficientLexem");
		public static readonly StepString sipTariffAgreement = new StepString("TariffAgreement");
		public static readonly StepString sipLpu = new StepString("Lpu");
		public static readonly StepString sipChangeType = new StepString("ChangeType");
		public static readonly StepString sipChangeset = new StepString("Changeset");

		#endregion

		/// <summary>
		/// Without an apartment this delegates to the static BaseObject.GetInstance, otherwise to
		/// the apartment. The returned object is cast, so an object of another type throws.
		/// Example: GetInstance(false, a) calls a.GetInstance("IES.AGREEMENT_COEFFICIENT_HISTORY",
		/// false).
		/// </summary>
		public static AGREEMENT_COEFFICIENT_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (AGREEMENT_COEFFICIENT_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			return (AGREEMENT_COEFFICIENT_HISTORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Fetches by primary key using the same routing. Any argument not convertible to bool,
		/// such as a Guid, selects this overload. Passing true or false selects the one above.
		/// </summary>
		public static AGREEMENT_COEFFICIENT_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (AGREEMENT_COEFFICIENT_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			return (AGREEMENT_COEFFICIENT_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
