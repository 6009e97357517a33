/*
 * Defines the MEDICAL_EXPERTISE data object on top of IESDataObject. Typed accessors over the
 * framework's Fields collection expose its scalar, choice, reference and child-list attributes,
 * each keyed by one of the string constants near the end of the class. Initialize fills in
 * defaults, including a generated Number and the current worker and user. GetRequiredAttributes
 * names the paths that CalculateAttribute and InternalValidate later read, so these three methods
 * must change together. IncludedMo is built from the CODE_MO of each linked schet, and validation
 * checks F006ControlType and SchetsCount once Status rises above zero. Static GetInstance
 * overloads and the KernelGetObject overrides are how instances are obtained and recreated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using IXRARIX.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Class implements a CRUD strategy for object [Отбор на медицинскую эксперизу]
	/// </summary>
	[Serializable()]
	public class MEDICAL_EXPERTISE : IESDataObject
	{
		private string lpunames = null;

		/// <summary>
		/// The public constructor binds the object to the _Entity name. The protected constructors
		/// serve the KernelGetObject factories and subclasses, and the SerializationInfo one is
		/// used when the object is deserialized.
		/// </summary>
		public MEDICAL_EXPERTISE() : base(_Entity)
		{
		}

		protected MEDICAL_EXPERTISE(string DataName) : base(DataName)
		{
		}

		protected MEDICAL_EXPERTISE(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected MEDICAL_EXPERTISE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Returns a MEDICAL_EXPERTISE, so objects created by the base machinery keep this type
			// and its overrides.
			return new MEDICAL_EXPERTISE(od, apartment, pkValue);
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new MEDICAL_EXPERTISE(DataName);
		}

		/// <summary>
		/// Each accessor looks up its field in Fields by its name constant and casts it to the
		/// field type. A field whose runtime type does not match the cast throws
		/// InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField MedicalExpertiseID { get { return (GEst.Common.Fields.GuidField)Fields[aMedicalExpertiseID]; } }
		public GEst.Common.Fields.IntField Number { get { return (GEst.Common.Fields.IntField)Fields[aNumber]; } }
		public GEst.Common.Fields.StringField Descr { get { return (GEst.Common.Fields.StringField)Fields[aDescr]; } }
		public GEst.Common.Fields.DateTimeField ExpertiseDate { get { return (GEst.Common.Fields.DateTimeField)Fields[aExpertiseDate]; } }
		public GEst.Common.Fields.DateTimeField LastExpertiseStart { get { return (GEst.Common.Fields.DateTimeField)Fields[aLastExpertiseStart]; } }
		public GEst.Common.Fields.BoolField IsArchive { get { return (GEst.Common.Fields.BoolField)Fields[aIsArchive]; } }
		public GEst.Common.Fields.BoolField IsReexpertise { get { return (GEst.Common.Fields.BoolField)Fields[aIsReexpertise]; } }
		public GEst.Common.Fields.BoolField IsMultiEkmp { get { return (GEst.Common.Fields.BoolField)Fields[aIsMultiEkmp]; } }
		public GEst.Common.Fields.ChoiceField Status { get { return (GEst.Common.Fields.ChoiceField)Fields[chStatus]; } }
		public GEst.Common.Fields.ChoiceField GeneratedBy { get { return (GEst.Common.Fields.ChoiceField)Fields[chGeneratedBy]; } }

		/// <summary>
		/// Reference accessors go through the field's Value. They return the related object itself,
		/// cast to its entity type, and unlike the field accessors above they accept assignment.
		/// </summary>
		public F006_CONTROL_TYPE F006ControlType { get { return (F006_CONTROL_TYPE)Fields[pF006ControlType].Value; } set { Fields[pF006ControlType].Value = value; } }
		public WORKER Worker { get { return (WORKER)Fields[pWorker].Value; } set { Fields[pWorker].Value = value; } }
		public USERS Users { get { return (USERS)Fields[pUsers].Value; } set { Fields[pUsers].Value = value; } }
		public MEDICAL_EXPERTISE_FOLDER MedicalExpertiseFolder { get { return (MEDICAL_EXPERTISE_FOLDER)Fields[pMedicalExpertiseFolder].Value; } set { Fields[pMedicalExpertiseFolder].Value = value; } }
		public EXPERTISE_TYPE_PODVID ExpertiseTypePodvid { get { return (EXPERTISE_TYPE_PODVID)Fields[pExpertiseTypePodvid].Value; } set { Fields[pExpertiseTypePodvid].Value = value; } }

		/// <summary>
		/// Child collections come back as the ChildList stored in Fields. CalculateAttribute
		/// iterates MedicalExpertiseSchets.
		/// </summary>
		public GEst.Common.Collections.ChildList MedicalExpertiseSchets { get { return (GEst.Common.Collections.ChildList)Fields[cMedicalExpertiseSchets]; } }
		public GEst.Common.Collections.ChildList MedicalRequests { get { return (GEst.Common.Collections.ChildList)Fields[cMedicalRequests]; } }
		public GEst.Common.Collections.ChildList MedicalExpertiseCriterias { get { return (GEst.Common.Collections.ChildList)Fields[cMedicalExpertiseCriterias]; } }
		public GEst.Common.Collections.ChildList SmoActs { get { return (GEst.Common.Collections.ChildList)Fields[cSmoActs]; } }
		public GEst.Common.Collections.ChildList MedicalExpertiseItems { get { return (GEst.Common.Collections.ChildList)Fields[cMedicalExpertiseItems]; } }

		/// <summary>
		/// With no apartment, the global BaseObject.GetInstance is used; otherwise the given
		/// apartment's is used. GetInstance() with no arguments binds to this overload and so asks
		/// for a new object, while passing a key value selects the overload below.
		/// </summary>
		public static MEDICAL_EXPERTISE GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			return (MEDICAL_EXPERTISE)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key, with the same choice between apartment and global factory. A bool
		/// argument never reaches this overload, because the bool overload above is the better
		/// match.
		/// </summary>
		public static MEDICAL_EXPERTISE GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			return (MEDICAL_EXPERTISE)apartment.GetInstance(_Entity, primaryKey);
		}

		protected override void Initialize()
		{
			// Base initialization runs first, so each value assigned below overrides any default
			// the base sets for the same field.
			base.Initialize();
			// Only the date part of the configured current time is kept; for example, 14:30 on a
			// given day becomes midnight of that day.
			ExpertiseDate.Value = LocalConfiguration.GetDateTime().Date;
			// The number comes from GenerateNumberProceses.Run, with the entity name passed as
			// both arguments.
			Number.Value = GenerateNumberProceses.Run(_Entity, _Entity);
			Worker = LocalConfiguration.CurrentWorker;
			Users = LocalConfiguration.CurrentUser;
			IsArchive.Value = false;
			// Status 0 is not above zero, so InternalValidate skips its F006ControlType and
			// schet-count checks until Status changes.
			Status.Value = 0;
			IsReexpertise.Value = false;
			IsMultiEkmp.Value = false;
		}

		public override GEst.Expression.PathsCollection GetRequiredAttributes(GEst.RequiredAttributeContext context)
		{
			GEst.Expression.PathsCollection paths = base.GetRequiredAttributes(context);
			// For any non-null context, MCOD and NAM_MOK are requested by following each
			// MedicalExpertiseSchets item to its Schet, then StepAs IES.OMS_SCHET, then that
			// schet's CODE_MO. These are exactly the values CalculateAttribute reads for
			// IncludedMo.
			if (context != null)
			{
				paths.Add(new GEst.Expression.Path(new GEst.Expression.ILexem[] { sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sipSchet, new GEst.Expression.StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
				paths.Add(new GEst.Expression.Path(new GEst.Expression.ILexem[] { sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sipSchet, new GEst.Expression.StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaNAM_MOK }));
			}
			// The three type checks are independent, so a context matching more than one of them
			// gets every matching set of paths.
			if (context is GEst.CommandValidationContext)
			{
				paths.Add(siaIsArchive);
				paths.Add(sichGeneratedBy);
			}
			// These are the attributes InternalValidate reads.
			if (context is GEst.ValidationContext)
			{
				paths.Add(sichStatus);
				paths.Add(sipF006ControlType);
				paths.Add(siaSchetsCount);
			}
			return paths;
		}

		protected override void CalculateAttribute(IObjectField of, GEst.Expression.StepString step)
		{
			switch (of.Description.Name)
			{
				// IncludedMo is listed under VirtualAttributes and is computed here; every other
				// attribute falls through to the base.
				case aIncludedMo:
					if (lpunames != null)
						return;
					StringBuilder names = new StringBuilder();
					List<string> codes = new List<string>();
					// The result follows the iteration order of MedicalExpertiseSchets.
					foreach (MEDICAL_EXPERTISE_SCHET expertiseSchet in MedicalExpertiseSchets)
					{
						OMS_SCHET schet = expertiseSchet.Schet as OMS_SCHET;
						// Schets that are not OMS_SCHET are skipped. Names are deduplicated by
						// MCOD, so a later schet with an MCOD already seen adds nothing, even if
						// its NAM_MOK differs.
						if (schet != null && !codes.Contains(schet.CODE_MO.MCOD.Value))
						{
							codes.Add(schet.CODE_MO.MCOD.Value);
							// The separator goes before every name except the first.
							if (names.Length > 0)
								names.Append("; ");
							names.Append(schet.CODE_MO.NAM_MOK.Value);
						}
					}
					// With schets whose MCOD values are A, B, A, the result is A's NAM_MOK, then
					// "; ", then B's NAM_MOK. With no qualifying schets, the result is an empty
					// string.
					of.Value = names.ToString();
					break;
				default:
					base.CalculateAttribute(of, step);
					break;
			}
		}

		protected override GEst.Common.ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
		{
			GEst.Common.ValidateErrorsCollection errors = base.InternalValidate(context);
			// These checks run only when Status holds a value above zero; a null Status or a
			// Status of 0 adds nothing beyond the base errors.
			if (!Status.IsNull && Status.Value > 0)
			{
				// At every such status F006ControlType is required, whether or not Status was
				// edited, and the error is keyed on sipF006ControlType.
				if (F006ControlType == null)
					errors[this, sipF006ControlType] = "Обязательное поле";
				// The schet count is checked only when Status was edited. An object already at
				// status 2 with no schets is not flagged again unless Status changes.
				if (Status.WasEdited)
				{
					object count = GetAttribute(siaSchetsCount);
					// A count that is not a boxed int, such as null, is treated like zero. For
					// example, moving Status from 0 to 1 with SchetsCount 0 records an error on
					// SchetsCount whose message names the new status.
					if (!(count is int) || (int)count == 0)
						errors[this, siaSchetsCount] = "Для перехода к стадии " + Status.ToString(null, (IFormatProvider)null) + " следует отобрать хотя бы 1 счёт";
				}
			}
			return errors;
		}

		/// <summary>
		/// Path steps built from the name constants, used in GetRequiredAttributes and as error
		/// keys. The new modifier hides same-named members inherited from the base.
		/// </summary>
		public static readonly new GEst.Expression.StepString siaMedicalExpertiseID = new GEst.Expression.StepString(aMedicalExpertiseID);
		public static readonly new GEst.Expression.StepString siaNumber = new GEst.Expression.StepString(aNumber);
		public static readonly new GEst.Expression.StepString siaDescr = new GEst.Expression.StepString(aDescr);
		public static readonly new GEst.Expression.StepString siaExpertiseDate = new GEst.Expression.StepString(aExpertiseDate);
		public static readonly new GEst.Expression.StepString siaLastExpertiseStart = new GEst.Expression.StepString(aLastExpertiseStart);
		public static readonly new GEst.Expression.StepString siaIsArchive = new GEst.Expression.StepString(aIsArchive);
		/// <summary>
		/// SchetsCount has no typed accessor; it is read only through GetAttribute in
		/// InternalValidate.
		/// </summary>
		public static readonly new GEst.Expression.StepString siaSchetsCount = new GEst.Expression.StepString(aSchetsCount);
		public static readonly new GEst.Expression.StepString siaIsReexpertise = new GEst.Expression.StepString(aIsReexpertise);
		public static readonly new GEst.Expression.StepString siaIsMultiEkmp = new GEst.Expression.StepString(aIsMultiEkmp);
		public static readonly new GEst.Expression.StepString sichStatus = new GEst.Expression.StepString(chStatus);
		public static readonly new GEst.Expression.StepString sichGeneratedBy = new GEst.Expression.StepString(chGeneratedBy);
		public static readonly new GEst.Expression.StepString sipF006ControlType = new GEst.Expression.StepString(pF006ControlType);
		public static readonly new GEst.Expression.StepString sipWorker = new GEst.Expression.StepString(pWorker);
		public static readonly new GEst.Expression.StepString sipUsers = new GEst.Expression.StepString(pUsers);
		public static readonly new GEst.Expression.StepString sipMedicalExpertiseFolder = new GEst.Expression.StepString(pMedicalExpertiseFolder);
		public static readonly new GEst.Expression.StepString sipExpertiseTypePodvid = new GEst.Expression.StepString(pExpertiseTypePodvid);
		public static readonly new GEst.Expression.StepString sicMedicalExpertiseSchets = new GEst.Expression.StepString(cMedicalExpertiseSchets);
		public static readonly new GEst.Expression.StepString sicMedicalRequests = new GEst.Expression.StepString(cMedicalRequests);
		public static readonly new GEst.Expression.StepString sicMedicalExpertiseCriterias = new GEst.Expression.StepString(cMedicalExpertiseCriterias);
		public static readonly new GEst.Expression.StepString sicSmoActs = new GEst.Expression.StepString(cSmoActs);
		public static readonly new GEst.Expression.StepString sicMedicalExpertiseItems = new GEst.Expression.StepString(cMedicalExpertiseItems);

		#region Attributes Description

		/// <summary>
		/// Names used as Fields keys. The prefix matches the accessor kind: a for scalar fields, ch
		/// for ChoiceField, p for object references and c for ChildList.
		/// </summary>
		public const string aMedicalExpertiseID = "MedicalExpertiseID";
		public const string aNumber = "Number";
		public const string aDescr = "Descr";
		public const string aExpertiseDate = "ExpertiseDate";
		public const string aLastExpertiseStart = "LastExpertiseStart";
		public const string aIsArchive = "IsArchive";
		public const string aSchetsCount = "SchetsCount";
		public const string aIsReexpertise = "IsReexpertise";
		public const string aIsMultiEkmp = "IsMultiEkmp";
		public const string chStatus = "Status";
		public const string chGeneratedBy = "GeneratedBy";
		public const string pF006ControlType = "F006ControlType";
		public const string pWorker = "Worker";
		public const string pUsers = "Users";
		public const string pMedicalExpertiseFolder = "MedicalExpertiseFolder";
		public const string pExpertiseTypePodvid = "ExpertiseTypePodvid";
		public const string cMedicalExpertiseSchets = "MedicalExpertiseSchets";
		public const string cMedicalRequests = "MedicalRequests";
		public const string cMedicalExpertiseCriterias = "MedicalExpertiseCriterias";
		public const string cSmoActs = "SmoActs";
		public const string cMedicalExpertiseItems = "MedicalExpertiseItems";

        #endregion

        #region VirtualAttributes

        /// <summary>
        /// Computed in CalculateAttribute rather than exposed through a field accessor.
        /// </summary>
        public const string aIncludedMo = "IncludedMo";

        #endregion

		public const string ObjectDescription = "Отбор на медицинскую эксперизу";
		/// <summary>
		/// The entity key passed to the base constructor, to every GetInstance call and to number
		/// generation in Initialize.
		/// </summary>
		public const string _Entity = "IES.MEDICAL_EXPERTISE";

        /// <summary>
        /// Named integer values of the GeneratedBy choice field.
        /// </summary>
        public static class _GeneratedBy
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		/// <summary>
		/// Named values of Status. Initialize sets 0, and InternalValidate treats every value above
		/// 0 as requiring F006ControlType.
		/// </summary>
		public static class _Status
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}

		/// <summary>
		/// Path step for the virtual IncludedMo attribute, built the same way as the other steps.
		/// </summary>
		public static readonly new GEst.Expression.StepString siaIncludedMo = new GEst.Expression.StepString(aIncludedMo);
    }
}
