/*
 * Holds a visit record: a date, a number, three choice fields and references to an INSURED_POLICY,
 * a claim method and a policy form. Initialize fills in today's date and a generated number.
 * Accessors look fields up by name in the inherited Fields collection. Static GetInstance methods
 * create or load rows through BaseObject or a given Apartment.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	#region ENTITIES
	[Serializable]
	public class VISIT : IESDataObject
	{
		/// <summary>
		/// Prefixes: a for plain typed fields, ch for choice fields, p for references read and
		/// written through Fields[name].Value.
		/// </summary>
		public const string aVisitID = "VisitID";
		public const string aDateVisit = "DateVisit";
		// Номер
		public const string aNumber = "Number";
		// Тип обращения
		public const string chPetition = "Petition";
		public const string chRSMO = "RSMO";
		public const string chRPOLIS = "RPOLIS";
		public const string pInsuredPolicy = "InsuredPolicy";
		public const string pMethod = "Method";
		public const string pFPOLIS = "FPOLIS";
		public const string ObjectDescription = "Обращение застрахованного лица";
		/// <summary>
		/// Entity name passed to the base and reused as the first argument to
		/// GEN_NUMBERS.GenerateNumber in Initialize.
		/// </summary>
		public const string _Entity = "IES.VISIT";

		public VISIT() : base(_Entity)
		{
		}

		protected VISIT(string DataName) : base(DataName)
		{
		}

		protected VISIT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected VISIT(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Factory hooks returning VISIT, so instances built by the base carry this type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new VISIT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new VISIT(DataName);
		}

		public GuidField VisitID
		{
			get { return (GuidField)Fields[aVisitID]; }
		}

		public DateTimeField DateVisit
		{
			get { return (DateTimeField)Fields[aDateVisit]; }
		}

		public StringField Number
		{
			get { return (StringField)Fields[aNumber]; }
		}

		public ChoiceField Petition
		{
			get { return (ChoiceField)Fields[chPetition]; }
		}

		public ChoiceField RSMO
		{
			get { return (ChoiceField)Fields[chRSMO]; }
		}

		public ChoiceField RPOLIS
		{
			get { return (ChoiceField)Fields[chRPOLIS]; }
		}

		/// <summary>
		/// Reading returns the linked INSURED_POLICY from the field's Value; assigning replaces it.
		/// </summary>
		public INSURED_POLICY InsuredPolicy
		{
			get { return (INSURED_POLICY)Fields[pInsuredPolicy].Value; }
			set { Fields[pInsuredPolicy].Value = value; }
		}

		public R003_CLAIM_METHOD Method
		{
			get { return (R003_CLAIM_METHOD)Fields[pMethod].Value; }
			set { Fields[pMethod].Value = value; }
		}

		public R002_POLICY_FORM FPOLIS
		{
			get { return (R002_POLICY_FORM)Fields[pFPOLIS].Value; }
			set { Fields[pFPOLIS].Value = value; }
		}

		public static VISIT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (VISIT)BaseObject.GetInstance(_Entity, isNew);
			return (VISIT)apartment.GetInstance(_Entity, isNew);
		}

		public static VISIT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (VISIT)BaseObject.GetInstance(_Entity, primaryKey);
			return (VISIT)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// base.Initialize runs first, and the assignments after it set DateVisit and Number on top
		/// of whatever it prepared.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Date drops the time of day, so DateVisit holds midnight of the LocalConfiguration
			// date. It must be set before Number, because the number key is built from its year.
			DateVisit.Value = LocalConfiguration.GetDateTime().Date;
			// For a visit dated in year Y, GenerateNumber is called with IES.VISIT and the key
			// Number_Y, and its result is stored as a string.
			Number.Value = GEN_NUMBERS.GenerateNumber(_Entity, string.Format("{0}_{1}", aNumber, DateVisit.Value.Year)).ToString();
		}

		/// <summary>
		/// Path forms of the names, for APIs that take a StepString.
		/// </summary>
		public static readonly StepString siaVisitID = new StepString("VisitID");
		public static readonly StepString siaDateVisit = new StepString("DateVisit");
		public static readonly StepString siaNumber = new StepString("Number");
		public static readonly StepString sichPetition = new StepString("Petition");
		public static readonly StepString sichRSMO = new StepString("RSMO");
		public static readonly StepString sichRPOLIS = new StepString("RPOLIS");
		public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
		public static readonly StepString sipMethod = new StepString("Method");
		public static readonly StepString sipFPOLIS = new StepString("FPOLIS");

		/// <summary>
		/// Two named values, 0 and 1, grouped under the Petition choice name.
		/// </summary>
		public static class _Petition
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}

		/// <summary>
		/// Five named values, 1 to 5, grouped under the RPOLIS choice name.
		/// </summary>
		public static class _RPOLIS
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
			public const int _5 = 5;
		}

		/// <summary>
		/// Four named values, 1 to 4, grouped under the RSMO choice name.
		/// </summary>
		public static class _RSMO
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}
	}
	#endregion
}
