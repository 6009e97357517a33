/*
 * Defines the persisted entity "IES.ONCOLOGY_MONITOR": a record of personal details, several
 * dates, string codes and one flag, plus references to lookup entities and to a SCHET_SLUCH, and a
 * child list named OncologySluchs. Each value lives in the inherited Fields collection under its
 * name constant. Scalar attributes are exposed as typed field objects, while references are
 * exposed as the referenced entity, cast on read and assigned on write. ONCOLOGY_SLUCH holds a
 * reference back to this type through its OncologyMonitor property. Instances are obtained through
 * the GetInstance overloads or created by the framework via KernelGetObject.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using ZENDATRA.Entities;
using RaldaVia.Entities;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Монитор онкологии
	/// </summary>
	[Serializable]
	public class ONCOLOGY_MONITOR : IESDataObject
	{
		/// <summary>
		/// Scalar attribute names, each used by exactly one typed property below as its key into
		/// Fields, so a constant and its property have to change together.
		/// </summary>
		public const string aOncologyMonitorID = "OncologyMonitorID";
		public const string aLastName = "LastName";
		public const string aFirstName = "FirstName";
		public const string aPatronymic = "Patronymic";
		public const string aBirthday = "Birthday";
		public const string aNPOLIS = "NPOLIS";
		public const string aSuspectDate = "SuspectDate";
		public const string aDateFirstOncology = "DateFirstOncology";
		public const string aDS = "DS";
		public const string aIsKTorMRT = "IsKTorMRT";
		public const string aDateIn = "DateIn";
		public const string aDIAG_RSLT = "DIAG_RSLT";
		public const string aDATE_1 = "DATE_1";
		public const string aDS_SPEC = "DS_SPEC";
		public const string aDateDsOncology = "DateDsOncology";
		public const string aPhoneNumber = "PhoneNumber";

		/// <summary>
		/// Names of references to other entities; the last one, with the c prefix, names a child
		/// collection rather than a single reference.
		/// </summary>
		public const string pF002Smo = "F002Smo";
		public const string pV021MedSpec = "V021MedSpec";
		public const string pMedicalType = "MedicalType";
		public const string pSchetSluch = "SchetSluch";
		public const string pSTAD = "STAD";
		public const string pSTAD_SPEC = "STAD_SPEC";
		public const string pF003MoSuspicious = "F003MoSuspicious";
		public const string pF003MoFirstOncology = "F003MoFirstOncology";
		public const string pF003MoDS = "F003MoDS";
		public const string pF003MoSpec = "F003MoSpec";
		public const string cOncologySluchs = "OncologySluchs";

		public const string ObjectDescription = "Монитор онкологии";
		public const string _Entity = "IES.ONCOLOGY_MONITOR";
		/// <summary>
		/// StepString copies of every attribute, reference and child name above, for building paths
		/// in the same way that ONCOLOGY_SLUCH.GetRequiredAttributes combines sipSchetSluch with a
		/// SCHET_SLUCH step.
		/// </summary>
		public static readonly StepString siaOncologyMonitorID = new StepString("OncologyMonitorID");
		public static readonly StepString siaLastName = new StepString("LastName");
		public static readonly StepString siaFirstName = new StepString("FirstName");
		public static readonly StepString siaPatronymic = new StepString("Patronymic");
		public static readonly StepString siaBirthday = new StepString("Birthday");
		public static readonly StepString siaNPOLIS = new StepString("NPOLIS");
		public static readonly StepString siaSuspectDate = new StepString("SuspectDate");
		public static readonly StepString siaDateFirstOncology = new StepString("DateFirstOncology");
		public static readonly StepString siaDS = new StepString("DS");
		public static readonly StepString siaIsKTorMRT = new StepString("IsKTorMRT");
		public static readonly StepString siaDateIn = new StepString("DateIn");
		public static readonly StepString siaDIAG_RSLT = new StepString("DIAG_RSLT");
		public static readonly StepString siaDATE_1 = new StepString("DATE_1");
		public static readonly StepString siaDS_SPEC = new StepString("DS_SPEC");
		public static readonly StepString siaDateDsOncology = new StepString("DateDsOncology");
		public static readonly StepString siaPhoneNumber = new StepString("PhoneNumber");
		public static readonly StepString sipF002Smo = new StepString("F002Smo");
		public static readonly StepString sipV021MedSpec = new StepString("V021MedSpec");
		public static readonly StepString sipMedicalType = new StepString("MedicalType");
		public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
		public static readonly StepString sipSTAD = new StepString("STAD");
		public static readonly StepString sipSTAD_SPEC = new StepString("STAD_SPEC");
		public static readonly StepString sipF003MoSuspicious = new StepString("F003MoSuspicious");
		public static readonly StepString sipF003MoFirstOncology = new StepString("F003MoFirstOncology");
		public static readonly StepString sipF003MoDS = new StepString("F003MoDS");
		public static readonly StepString sipF003MoSpec = new StepString("F003MoSpec");
		public static readonly StepString sicOncologySluchs = new StepString("OncologySluchs");

		/// <summary>
		/// The public constructor uses the fixed entity name; the protected overloads serve the
		/// framework factory and deserialization.
		/// </summary>
		public ONCOLOGY_MONITOR() : base(_Entity) { }

		protected ONCOLOGY_MONITOR(string DataName) : base(DataName) { }

		protected ONCOLOGY_MONITOR(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) { }

		protected ONCOLOGY_MONITOR(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Both factory overrides must return this concrete class so that framework-created copies
		/// keep the typed properties and the casts in GetInstance succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ONCOLOGY_MONITOR(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new ONCOLOGY_MONITOR(DataName);
		}

		/// <summary>
		/// Typed field objects are returned instead of raw values, so callers read and write
		/// through Value and can test IsEmpty, as VALIDATE_ATTACHMENT_LEXEM does with its own
		/// fields.
		/// </summary>
		public GuidField OncologyMonitorID => (GuidField)Fields[aOncologyMonitorID];

		public StringField LastName => (StringField)Fields[aLastName];

		public StringField FirstName => (StringField)Fields[aFirstName];

		public StringField Patronymic => (StringField)Fields[aPatronymic];

		public DateTimeField Birthday => (DateTimeField)Fields[aBirthday];

		public StringField NPOLIS => (StringField)Fields[aNPOLIS];

		public DateTimeField SuspectDate => (DateTimeField)Fields[aSuspectDate];

		public DateTimeField DateFirstOncology => (DateTimeField)Fields[aDateFirstOncology];

		public StringField DS => (StringField)Fields[aDS];

		public BoolField IsKTorMRT => (BoolField)Fields[aIsKTorMRT];

		public DateTimeField DateIn => (DateTimeField)Fields[aDateIn];

		public StringField DIAG_RSLT => (StringField)Fields[aDIAG_RSLT];

		public DateTimeField DATE_1 => (DateTimeField)Fields[aDATE_1];

		public StringField DS_SPEC => (StringField)Fields[aDS_SPEC];

		public DateTimeField DateDsOncology => (DateTimeField)Fields[aDateDsOncology];

		public StringField PhoneNumber => (StringField)Fields[aPhoneNumber];

		/// <summary>
		/// Reference properties cast Fields[name].Value to the target entity type, so an object of
		/// another type stored under that key throws on read.
		/// </summary>
		public F002_SMO F002Smo { get => (F002_SMO)Fields[pF002Smo].Value; set => Fields[pF002Smo].Value = value; }

		public V021_MED_SPEC V021MedSpec { get => (V021_MED_SPEC)Fields[pV021MedSpec].Value; set => Fields[pV021MedSpec].Value = value; }

		public V008_MEDICAL_TYPE MedicalType { get => (V008_MEDICAL_TYPE)Fields[pMedicalType].Value; set => Fields[pMedicalType].Value = value; }

		public SCHET_SLUCH SchetSluch { get => (SCHET_SLUCH)Fields[pSchetSluch].Value; set => Fields[pSchetSluch].Value = value; }

		/// <summary>
		/// STAD and STAD_SPEC both reference N002_STADIUM, and the four F003Mo properties all
		/// reference F003_MO; they differ only in their key, so a wrong constant compiles and
		/// quietly reads a different link.
		/// </summary>
		public N002_STADIUM STAD { get => (N002_STADIUM)Fields[pSTAD].Value; set => Fields[pSTAD].Value = value; }

		public N002_STADIUM STAD_SPEC { get => (N002_STADIUM)Fields[pSTAD_SPEC].Value; set => Fields[pSTAD_SPEC].Value = value; }

		public F003_MO F003MoSuspicious { get => (F003_MO)Fields[pF003MoSuspicious].Value; set => Fields[pF003MoSuspicious].Value = value; }

		public F003_MO F003MoFirstOncology { get => (F003_MO)Fields[pF003MoFirstOncology].Value; set => Fields[pF003MoFirstOncology].Value = value; }

		public F003_MO F003MoDS { get => (F003_MO)Fields[pF003MoDS].Value; set => Fields[pF003MoDS].Value = value; }

		public F003_MO F003MoSpec { get => (F003_MO)Fields[pF003MoSpec].Value; set => Fields[pF003MoSpec].Value = value; }

		/// <summary>
		/// The collection is reached only through this getter and has no setter, so callers work
		/// with the ChildList it returns and cannot swap in another list.
		/// </summary>
		public ChildList OncologySluchs => (ChildList)Fields[cOncologySluchs];

		/// <summary>
		/// Without an apartment the inherited static lookup is used; otherwise the given apartment
		/// supplies the instance for _Entity.
		/// </summary>
		public static ONCOLOGY_MONITOR GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if(apartment == null)
				return (ONCOLOGY_MONITOR)GetInstance(_Entity, isNew);
			return (ONCOLOGY_MONITOR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// The key-based overload follows the same apartment rule as the one above, and the cast
		/// throws if the object returned is not an ONCOLOGY_MONITOR.
		/// </summary>
		public static ONCOLOGY_MONITOR GetInstance(object primaryKey, Apartment apartment = null)
		{
			if(apartment == null)
				return (ONCOLOGY_MONITOR)GetInstance(_Entity, primaryKey);
			return (ONCOLOGY_MONITOR)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
