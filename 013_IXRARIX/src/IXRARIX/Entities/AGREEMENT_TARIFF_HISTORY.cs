/*
 * Wraps one record of the IES.AGREEMENT_TARIFF_HISTORY entity over the field collection of
 * IESDataObject. Constants name the fields, and value properties cast the Fields entries to typed
 * field objects. TariffType is the one ChoiceField, and the nested _TariffType lists the two
 * integer values declared for it. Reference properties read and assign linked entity objects
 * through each entry's Value. The GetInstance overloads create or load records through an
 * Apartment or through BaseObject.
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
    public class AGREEMENT_TARIFF_HISTORY : IESDataObject
    {
		#region Entity

		/// <summary>
		/// The ch prefix marks the key of the choice field, next to a for value fields and p for
		/// entries holding another entity.
		/// </summary>
		public const string chTariffType = "TariffType";
		public const string aAgreementTariffID = "AgreementTariffID";
		public const string aName = "Name";
		public const string aPriority = "Priority";
		public const string aTariff = "Tariff";
		public const string aCustomLexem = "CustomLexem";
		public const string aIsDays = "IsDays";
		public const string aIsNotCoefficients = "IsNotCoefficients";
		public const string aHistoryID = "HistoryID";
		public const string pCoefficientLexem = "CoefficientLexem";
		public const string pTariffGroup = "TariffGroup";
		public const string pSchetTariffType = "SchetTariffType";
		public const string pChangeType = "ChangeType";
		public const string pChangeset = "Changeset";
		/// <summary>
		/// Description text for the entity; nothing in this class reads it.
		/// </summary>
		public const string ObjectDescription = "Базовый тариф - история изменений";

		/// <summary>
		/// Entity name used by GetInstance; it must equal the literal in the public constructor so
		/// both paths name the same entity.
		/// </summary>
		public const string _Entity = "IES.AGREEMENT_TARIFF_HISTORY";

		public AGREEMENT_TARIFF_HISTORY() : base("IES.AGREEMENT_TARIFF_HISTORY") { }
		protected AGREEMENT_TARIFF_HISTORY(string DataName) : base(DataName) { }
		protected AGREEMENT_TARIFF_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected AGREEMENT_TARIFF_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Both hooks only construct this class. One builds from a description, apartment and key;
		/// the other builds a blank object with the current DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new AGREEMENT_TARIFF_HISTORY(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new AGREEMENT_TARIFF_HISTORY(this.DataName);
		}

		/// <summary>
		/// Each accessor casts the entry stored under its constant; a differently typed field under
		/// that name throws InvalidCastException.
		/// </summary>
		public GuidField AgreementTariffID { get { return (GuidField)this.Fields[aAgreementTariffID]; } }
		public StringField Name { get { return (StringField)this.Fields[aName]; } }
		public IntField Priority { get { return (IntField)this.Fields[aPriority]; } }
		public DecimalField Tariff { get { return (DecimalField)this.Fields[aTariff]; } }
		public StringField CustomLexem { get { return (StringField)this.Fields[aCustomLexem]; } }
		public BoolField IsDays { get { return (BoolField)this.Fields[aIsDays]; } }
		public BoolField IsNotCoefficients { get { return (BoolField)this.Fields[aIsNotCoefficients]; } }
		public IntField HistoryID { get { return (IntField)this.Fields[aHistoryID]; } }
		/// <summary>
		/// Returns the field object itself, not its value. Its allowed integers are the two
		/// declared in _TariffType below.
		/// </summary>
		public ChoiceField TariffType { get { return (ChoiceField)this.Fields[chTariffType]; } }
		/// <summary>
		/// These work on Value, so reading returns the linked object and assigning replaces the
		/// link stored in the same entry.
		/// </summary>
		public COEFFICIENT_LEXEM CoefficientLexem { get { return (COEFFICIENT_LEXEM)this.Fields[pCoefficientLexem].Value; } set { this.Fields[pCoefficientLexem].Value = value; } }
		public TARIFF_GROUP TariffGroup { get { return (TARIFF_GROUP)this.Fields[pTariffGroup].Value; } set { this.Fields[pTariffGroup].Value = value; } }
		public SCHET_TARIFF_TYPE SchetTariffType { get { return (SCHET_TARIFF_TYPE)this.Fields[pSchetTariffType].Value; } set { this.Fields[pSchetTariffType].Value = value; } }
		public ENUMS ChangeType { get { return (ENUMS)this.Fields[pChangeType].Value; } set { this.Fields[pChangeType].Value = value; } }
		public CHANGESET Changeset { get { return (CHANGESET)this.Fields[pChangeset].Value; } set { this.Fields[pChangeset].Value = value; } }

		/// <summary>
		/// StepString copies of every field name, including sichTariffType for the choice field,
		/// each with the same text as its constant.
		/// </summary>
		public static readonly StepString siaAgreementTariffID = new StepString("AgreementTariffID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaPriority = new StepString("Priority");
		public static readonly StepString siaTariff = new StepString("Tariff");
		public static readonly StepString siaCustomLexem = new StepString("CustomLexem");
		public static readonly StepString siaIsDays = new StepString("IsDays");
		public static readonly StepString siaIsNotCoefficients = new StepString("IsNotCoefficients");
		public static readonly StepString siaHistoryID = new StepString("HistoryID");
		public static readonly StepString sichTariffType = new StepString("TariffType");
		public static readonly StepString sipCoefficientLexem = new StepString("CoefficientLexem");
		public static readonly StepString sipTariffGroup = new StepString("TariffGroup");
		public static readonly StepString sipSchetTariffType = new StepString("SchetTariffType");
		public static readonly StepString sipChangeType = new StepString("ChangeType");
		public static readonly StepString sipChangeset = new StepString("Changeset");

		/// <summary>
		/// Named integer constants 0 and 1 declared for TariffType, so callers can compare against
		/// _TariffType._0 or _TariffType._1 instead of bare numbers.
		/// </summary>
		public static class _TariffType
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}

		#endregion

		/// <summary>
		/// Routes to BaseObject when apartment is null and to the apartment otherwise, then casts
		/// the result to this type. Example: GetInstance() asks BaseObject for a new
		/// IES.AGREEMENT_TARIFF_HISTORY.
		/// </summary>
		public static AGREEMENT_TARIFF_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null) return (AGREEMENT_TARIFF_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			return (AGREEMENT_TARIFF_HISTORY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Key lookup with the same routing; arguments that cannot convert to bool, such as a Guid
		/// or int, bind here rather than to the isNew overload.
		/// </summary>
		public static AGREEMENT_TARIFF_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null) return (AGREEMENT_TARIFF_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			return (AGREEMENT_TARIFF_HISTORY)apartment.GetInstance(_Entity, primaryKey);
		}
    }
}
