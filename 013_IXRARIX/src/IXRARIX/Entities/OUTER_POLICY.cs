/*
 * Typed wrapper over the entity "IES.OUTER_POLICY", the widest record in this group. It has an
 * integer key, a long run of string and date fields, a REGSTATE choice field, and links to
 * F002_SMO, F008_OMS_TYPE, V005_SEX and F011_DOCUMENT_TYPE objects. Each accessor fetches its
 * field from Fields by the matching constant: scalar and choice fields come back as field objects,
 * while links go through Value. Instances come from BaseObject or a supplied Apartment through
 * GetInstance, and the KernelGetObject overrides keep copies typed as OUTER_POLICY.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;

namespace IXRARIX.Entities
{	
	[Serializable]
	public class OUTER_POLICY : IESDataObject
	{	
		/// <summary>
		/// Unlike the Guid keys of the other entities in this group, this key is read as an
		/// IntField. Code that treats every entity key as a Guid must not assume that for
		/// OUTER_POLICY.
		/// </summary>
		public const string aOuterPolicyID = "OuterPolicyID";
		public const string aSPOLIS = "SPOLIS";
		public const string aNPOLIS = "NPOLIS";
		public const string aDBEG = "DBEG";
		public const string aDEND = "DEND";
		public const string aFAM = "FAM";
		public const string aIM = "IM";
		public const string aOT = "OT";
		public const string aDR = "DR";
		public const string aDDEATH = "DDEATH";
		public const string aSS = "SS";
		public const string aDOCSER = "DOCSER";
		public const string aDOCNUM = "DOCNUM";
		public const string aDOCDATE = "DOCDATE";
		public const string aNAME_VP = "NAME_VP";
		/// <summary>
		/// The REG-prefixed keys from REGOKATO to REGFLAT are separate string fields. Nothing in
		/// this class joins or validates them, so any combined value has to be built by callers.
		/// </summary>
		public const string aREGOKATO = "REGOKATO";
		public const string aREGINDEX = "REGINDEX";
		public const string aREGREGION = "REGREGION";
		public const string aREGDISTRICT = "REGDISTRICT";
		public const string aREGCITY = "REGCITY";
		public const string aREGSTREET = "REGSTREET";
		public const string aREGHOUSE = "REGHOUSE";
		public const string aREGCORP = "REGCORP";
		public const string aREGFLAT = "REGFLAT";
		public const string aPHONE = "PHONE";
		public const string aEMAIL = "EMAIL";
		/// <summary>
		/// The ch prefix marks a choice field. REGSTATE is read as a ChoiceField rather than a
		/// StringField or IntField, and it gets its own sich step below.
		/// </summary>
		public const string chREGSTATE = "REGSTATE";
		/// <summary>
		/// p-prefixed keys are links whose Value holds another entity object. They are read and
		/// written through Value, not handed out as field objects.
		/// </summary>
		public const string pSMO = "SMO";
		public const string pTIPPOL = "TIPPOL";
		public const string pSEX = "SEX";
		public const string pDOCTYPE = "DOCTYPE";
		public const string ObjectDescription = "Внешний полис";
		public const string _Entity = "IES.OUTER_POLICY";
		public OUTER_POLICY() : base("IES.OUTER_POLICY") { }
		protected OUTER_POLICY(string DataName) : base(DataName) { }
		protected OUTER_POLICY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected OUTER_POLICY(SerializationInfo info, StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Integer codes named after their own values; for example, _REGSTATE._12 is 12. The set is
		/// sparse (1, 2, 5, 9, 11 to 14, 19 to 21), so compare against these names rather than
		/// testing numeric ranges. Nothing in this class checks that REGSTATE holds one of them.
		/// </summary>
		public static class _REGSTATE
		{
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _5 = 5;
			public const int _9 = 9;
			public const int _11 = 11;
			public const int _12 = 12;
			public const int _13 = 13;
			public const int _14 = 14;
			public const int _19 = 19;
			public const int _20 = 20;
			public const int _21 = 21;
		}


		#region Наборы
		#endregion
		#region Обратные ссылки
		#endregion
		#region Методы

		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new OUTER_POLICY(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new OUTER_POLICY(this.DataName);
		}

#endregion
#region Сгенерированные методы доступа к полям и связям объекта
	#region Поля

		/// <summary>
		/// These casts fix each field's kind. If a field stored under one of these keys had a
		/// different kind, reading it here would throw InvalidCastException.
		/// </summary>
		public IntField OuterPolicyID { get { return (IntField)(this.Fields[aOuterPolicyID]); } }
		public StringField SPOLIS { get { return (StringField)(this.Fields[aSPOLIS]); } }
		public StringField NPOLIS { get { return (StringField)(this.Fields[aNPOLIS]); } }
		public DateTimeField DBEG { get { return (DateTimeField)(this.Fields[aDBEG]); } }
		public DateTimeField DEND { get { return (DateTimeField)(this.Fields[aDEND]); } }
		public StringField FAM { get { return (StringField)(this.Fields[aFAM]); } }
		public StringField IM { get { return (StringField)(this.Fields[aIM]); } }
		public StringField OT { get { return (StringField)(this.Fields[aOT]); } }
		public DateTimeField DR { get { return (DateTimeField)(this.Fields[aDR]); } }
		public DateTimeField DDEATH { get { return (DateTimeField)(this.Fields[aDDEATH]); } }
		public StringField SS { get { return (StringField)(this.Fields[aSS]); } }
		public StringField DOCSER { get { return (StringField)(this.Fields[aDOCSER]); } }
		public StringField DOCNUM { get { return (StringField)(this.Fields[aDOCNUM]); } }
		public DateTimeField DOCDATE { get { return (DateTimeField)(this.Fields[aDOCDATE]); } }
		public StringField NAME_VP { get { return (StringField)(this.Fields[aNAME_VP]); } }
		public StringField REGOKATO { get { return (StringField)(this.Fields[aREGOKATO]); } }
		public StringField REGINDEX { get { return (StringField)(this.Fields[aREGINDEX]); } }
		public StringField REGREGION { get { return (StringField)(this.Fields[aREGREGION]); } }
		public StringField REGDISTRICT { get { return (StringField)(this.Fields[aREGDISTRICT]); } }
		public StringField REGCITY { get { return (StringField)(this.Fields[aREGCITY]); } }
		public StringField REGSTREET { get { return (StringField)(this.Fields[aREGSTREET]); } }
		public StringField REGHOUSE { get { return (StringField)(this.Fields[aREGHOUSE]); } }
		public StringField REGCORP { get { return (StringField)(this.Fields[aREGCORP]); } }
		public StringField REGFLAT { get { return (StringField)(this.Fields[aREGFLAT]); } }
		public StringField PHONE { get { return (StringField)(this.Fields[aPHONE]); } }
		public StringField EMAIL { get { return (StringField)(this.Fields[aEMAIL]); } }
		public ChoiceField REGSTATE { get { return (ChoiceField)(this.Fields[chREGSTATE]); } }
		/// <summary>
		/// Each link getter casts Value, so an unset link returns null and a value of another type
		/// throws InvalidCastException. Each setter writes Value with only the compile-time
		/// parameter type as a check.
		/// </summary>
		public F002_SMO SMO { get { return (F002_SMO)(this.Fields[pSMO].Value); } set { this.Fields[pSMO].Value = value; } }
		public F008_OMS_TYPE TIPPOL { get { return (F008_OMS_TYPE)(this.Fields[pTIPPOL].Value); } set { this.Fields[pTIPPOL].Value = value; } }
		public V005_SEX SEX { get { return (V005_SEX)(this.Fields[pSEX].Value); } set { this.Fields[pSEX].Value = value; } }
		public F011_DOCUMENT_TYPE DOCTYPE { get { return (F011_DOCUMENT_TYPE)(this.Fields[pDOCTYPE].Value); } set { this.Fields[pDOCTYPE].Value = value; } }
		/// <summary>
		/// isNew defaults to true. Passing an apartment routes creation through that Apartment
		/// instead of BaseObject's static GetInstance.
		/// </summary>
		public static OUTER_POLICY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (OUTER_POLICY)BaseObject.GetInstance(_Entity, isNew);
			else
				return (OUTER_POLICY)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// The integer key fits here naturally: GetInstance(42) binds to this overload because 42
		/// is not a bool, while a key typed as bool would bind to the isNew overload above.
		/// </summary>
		public static OUTER_POLICY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (OUTER_POLICY)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (OUTER_POLICY)apartment.GetInstance(_Entity, primaryKey);
		}

	#endregion
	#region Пакеты
	#endregion
	#endregion	

	#region Шаги идентификации для полей и связей объекта

		/// <summary>
		/// Steps follow the key constants in the same order and naming: sia for a-keys, sich for
		/// the choice key and sip for links. Each new field therefore needs its key, accessor and
		/// step added together.
		/// </summary>
		public static readonly StepString siaOuterPolicyID = new StepString(aOuterPolicyID);
		public static readonly StepString siaSPOLIS = new StepString(aSPOLIS);
		public static readonly StepString siaNPOLIS = new StepString(aNPOLIS);
		public static readonly StepString siaDBEG = new StepString(aDBEG);
		public static readonly StepString siaDEND = new StepString(aDEND);
		public static readonly StepString siaFAM = new StepString(aFAM);
		public static readonly StepString siaIM = new StepString(aIM);
		public static readonly StepString siaOT = new StepString(aOT);
		public static readonly StepString siaDR = new StepString(aDR);
		public static readonly StepString siaDDEATH = new StepString(aDDEATH);
		public static readonly StepString siaSS = new StepString(aSS);
		public static readonly StepString siaDOCSER = new StepString(aDOCSER);
		public static readonly StepString siaDOCNUM = new StepString(aDOCNUM);
		public static readonly StepString siaDOCDATE = new StepString(aDOCDATE);
		public static readonly StepString siaNAME_VP = new StepString(aNAME_VP);
		public static readonly StepString siaREGOKATO = new StepString(aREGOKATO);
		public static readonly StepString siaREGINDEX = new StepString(aREGINDEX);
		public static readonly StepString siaREGREGION = new StepString(aREGREGION);
		public static readonly StepString siaREGDISTRICT = new StepString(aREGDISTRICT);
		public static readonly StepString siaREGCITY = new StepString(aREGCITY);
		public static readonly StepString siaREGSTREET = new StepString(aREGSTREET);
		public static readonly StepString siaREGHOUSE = new StepString(aREGHOUSE);
		public static readonly StepString siaREGCORP = new StepString(aREGCORP);
		public static readonly StepString siaREGFLAT = new StepString(aREGFLAT);
		public static readonly StepString siaPHONE = new StepString(aPHONE);
		public static readonly StepString siaEMAIL = new StepString(aEMAIL);
		public static readonly StepString sichREGSTATE = new StepString(chREGSTATE);
		public static readonly StepString sipSMO = new StepString(pSMO);
		public static readonly StepString sipTIPPOL = new StepString(pTIPPOL);
		public static readonly StepString sipSEX = new StepString(pSEX);
		public static readonly StepString sipDOCTYPE = new StepString(pDOCTYPE);
	#endregion
	}
}
