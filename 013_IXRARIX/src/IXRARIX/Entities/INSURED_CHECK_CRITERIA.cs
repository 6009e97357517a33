/*
 * Holds one policy-check setting as a GEst object: four boolean switches, a text LexemList, a
 * comment and three references to RaldaVia ENTITIES records, each reached by casting the field
 * stored under its key. Objects come from GetInstance through an Apartment when one is given and
 * through BaseObject otherwise. Initialize turns every switch on, so a setting starts with all
 * four checks enabled until a caller clears them.
 */
using System;
using System.Runtime.Serialization;

using RaldaVia.Common;
using RaldaVia.Entities;

using ZENDATRA.Entities;

using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Настройка проверки полисов
	/// </summary>
	[Serializable]
	public class INSURED_CHECK_CRITERIA : IESDataObject
	{
		/// <summary>
		/// Keys for the Fields lookups. The three p-prefixed keys all hold
		/// RaldaVia.Entities.ENTITIES references.
		/// </summary>
		public const string aPolicyCheckCriteriaID = "PolicyCheckCriteriaID";
		public const string aLexemList = "LexemList";
		public const string aIsCheckFIODR = "IsCheckFIODR";
		public const string aIsCheckDates = "IsCheckDates";
		public const string aIsCheckSerialNumber = "IsCheckSerialNumber";
		public const string aIsCheckSMO = "IsCheckSMO";
		public const string aComment = "Comment";
		public const string pBaseEntity = "BaseEntity";
		public const string pQueryEntity = "QueryEntity";
		public const string pExpertiseEntity = "ExpertiseEntity";
		public const string ObjectDescription = "Настройка проверки полисов";
		public const string _Entity = "IES.INSURED_CHECK_CRITERIA";

		public INSURED_CHECK_CRITERIA() : base(_Entity)
		{
		}

		protected INSURED_CHECK_CRITERIA(string DataName) : base(DataName)
		{
		}

		protected INSURED_CHECK_CRITERIA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected INSURED_CHECK_CRITERIA(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new INSURED_CHECK_CRITERIA(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new INSURED_CHECK_CRITERIA(DataName);
		}

		/// <summary>
		/// The ID here is a GuidField, unlike the IntField IDs of EXPERTISE_ERROR and
		/// MEDICAL_TREATMENT_TYPE.
		/// </summary>
		public GuidField PolicyCheckCriteriaID
		{
			get { return (GuidField)Fields[aPolicyCheckCriteriaID]; }
		}

		public StringField LexemList
		{
			get { return (StringField)Fields[aLexemList]; }
		}

		/// <summary>
		/// These flags are switched on by Initialize. They are BoolField objects, so callers read
		/// and set their Value.
		/// </summary>
		public BoolField IsCheckFIODR
		{
			get { return (BoolField)Fields[aIsCheckFIODR]; }
		}

		public BoolField IsCheckDates
		{
			get { return (BoolField)Fields[aIsCheckDates]; }
		}

		public BoolField IsCheckSerialNumber
		{
			get { return (BoolField)Fields[aIsCheckSerialNumber]; }
		}

		public BoolField IsCheckSMO
		{
			get { return (BoolField)Fields[aIsCheckSMO]; }
		}

		public StringField Comment
		{
			get { return (StringField)Fields[aComment]; }
		}

		/// <summary>
		/// All three references share one target type and differ only by key, so passing the wrong
		/// constant reads another reference without any cast error.
		/// </summary>
		public RaldaVia.Entities.ENTITIES BaseEntity
		{
			get { return (RaldaVia.Entities.ENTITIES)Fields[pBaseEntity].Value; }
			set { Fields[pBaseEntity].Value = value; }
		}

		public RaldaVia.Entities.ENTITIES QueryEntity
		{
			get { return (RaldaVia.Entities.ENTITIES)Fields[pQueryEntity].Value; }
			set { Fields[pQueryEntity].Value = value; }
		}

		public RaldaVia.Entities.ENTITIES ExpertiseEntity
		{
			get { return (RaldaVia.Entities.ENTITIES)Fields[pExpertiseEntity].Value; }
			set { Fields[pExpertiseEntity].Value = value; }
		}

		/// <summary>
		/// With no apartment, the static BaseObject path is used; isNew defaults to true.
		/// </summary>
		public static INSURED_CHECK_CRITERIA GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (INSURED_CHECK_CRITERIA)BaseObject.GetInstance(_Entity, isNew);
			return (INSURED_CHECK_CRITERIA)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Same apartment rule, but the object is looked up by primaryKey. A key typed as bool must
		/// be passed as object to reach this overload instead of the one above.
		/// </summary>
		public static INSURED_CHECK_CRITERIA GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (INSURED_CHECK_CRITERIA)BaseObject.GetInstance(_Entity, primaryKey);
			return (INSURED_CHECK_CRITERIA)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// base.Initialize runs first, so these four assignments take precedence over any value it
		/// gives the same fields. LexemList, Comment and the three references are left as the base
		/// sets them.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			IsCheckDates.Value = true;
			IsCheckFIODR.Value = true;
			IsCheckSerialNumber.Value = true;
			IsCheckSMO.Value = true;
		}

		/// <summary>
		/// StepString forms of the keys, usable as ILexem steps when building Path expressions.
		/// </summary>
		public static readonly StepString siaPolicyCheckCriteriaID = new StepString(aPolicyCheckCriteriaID);
		public static readonly StepString siaLexemList = new StepString(aLexemList);
		public static readonly StepString siaIsCheckFIODR = new StepString(aIsCheckFIODR);
		public static readonly StepString siaIsCheckDates = new StepString(aIsCheckDates);
		public static readonly StepString siaIsCheckSerialNumber = new StepString(aIsCheckSerialNumber);
		public static readonly StepString siaIsCheckSMO = new StepString(aIsCheckSMO);
		public static readonly StepString siaComment = new StepString(aComment);
		public static readonly StepString sipBaseEntity = new StepString(pBaseEntity);
		public static readonly StepString sipQueryEntity = new StepString(pQueryEntity);
		public static readonly StepString sipExpertiseEntity = new StepString(pExpertiseEntity);
	}
}
