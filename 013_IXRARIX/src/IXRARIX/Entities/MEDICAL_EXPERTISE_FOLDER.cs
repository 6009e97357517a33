/*
 * Defines MEDICAL_EXPERTISE_FOLDER, the IESDataObject type that
 * MEDICAL_EXPERTISE.MedicalExpertiseFolder refers to. It holds a Caption, an integer Code, the
 * text settings Context, Filter, SchetFilter and ReportPrefix, several flags, and the SchetType
 * and FolderType choices. Nothing in the class reads or checks those strings. Initialize switches
 * the criteria default off, sets FolderType to 0 and marks the folder active, and GetInstance
 * obtains objects from an apartment or from the global factory.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using IXRARIX.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Class implements a CRUD strategy for object [Подраздел мед. экспертизы]
	/// </summary>
	[Serializable()]
	public class MEDICAL_EXPERTISE_FOLDER : IESDataObject
	{
		/// <summary>
		/// Binds the public instance to _Entity. The protected constructors serve KernelGetObject
		/// and deserialization.
		/// </summary>
		public MEDICAL_EXPERTISE_FOLDER() : base(_Entity)
		{
		}

		protected MEDICAL_EXPERTISE_FOLDER(string DataName) : base(DataName)
		{
		}

		protected MEDICAL_EXPERTISE_FOLDER(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		protected MEDICAL_EXPERTISE_FOLDER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Keeps objects recreated by the base machinery as MEDICAL_EXPERTISE_FOLDER.
			return new MEDICAL_EXPERTISE_FOLDER(od, apartment, pkValue);
		}

		/// <summary>
		/// Overrideable method for internal object cloning
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new MEDICAL_EXPERTISE_FOLDER(DataName);
		}

		/// <summary>
		/// Each accessor casts the field found in Fields under its name constant; a mismatched type
		/// throws InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField MedExpFolderId { get { return (GEst.Common.Fields.GuidField)Fields[aMedExpFolderId]; } }
		public GEst.Common.Fields.StringField Caption { get { return (GEst.Common.Fields.StringField)Fields[aCaption]; } }
		public GEst.Common.Fields.StringField Context { get { return (GEst.Common.Fields.StringField)Fields[aContext]; } }
		public GEst.Common.Fields.StringField Filter { get { return (GEst.Common.Fields.StringField)Fields[aFilter]; } }
		public GEst.Common.Fields.IntField Code { get { return (GEst.Common.Fields.IntField)Fields[aCode]; } }
		/// <summary>
		/// SchetFilter, like Filter and Context, is a plain string field that is stored and
		/// returned as is.
		/// </summary>
		public GEst.Common.Fields.StringField SchetFilter { get { return (GEst.Common.Fields.StringField)Fields[aSchetFilter]; } }
		public GEst.Common.Fields.StringField ReportPrefix { get { return (GEst.Common.Fields.StringField)Fields[aReportPrefix]; } }
		public GEst.Common.Fields.BoolField IsExpertiseCriteriaEnableDefault { get { return (GEst.Common.Fields.BoolField)Fields[aIsExpertiseCriteriaEnableDefault]; } }
		public GEst.Common.Fields.BoolField IsActive { get { return (GEst.Common.Fields.BoolField)Fields[aIsActive]; } }
		public GEst.Common.Fields.BoolField IsReexpertise { get { return (GEst.Common.Fields.BoolField)Fields[aIsReexpertise]; } }
		/// <summary>
		/// Choice fields hold integers; their named values are in the nested _SchetType and
		/// _FolderType classes.
		/// </summary>
		public GEst.Common.Fields.ChoiceField SchetType { get { return (GEst.Common.Fields.ChoiceField)Fields[chSchetType]; } }
		public GEst.Common.Fields.ChoiceField FolderType { get { return (GEst.Common.Fields.ChoiceField)Fields[chFolderType]; } }

		/// <summary>
		/// With no apartment, the global BaseObject.GetInstance is used. A call with no arguments
		/// binds here and asks for a new object.
		/// </summary>
		public static MEDICAL_EXPERTISE_FOLDER GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE_FOLDER)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			return (MEDICAL_EXPERTISE_FOLDER)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by key through the same choice between apartment and global factory; bool
		/// arguments bind to the overload above.
		/// </summary>
		public static MEDICAL_EXPERTISE_FOLDER GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			if (apartment == null)
				return (MEDICAL_EXPERTISE_FOLDER)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			return (MEDICAL_EXPERTISE_FOLDER)apartment.GetInstance(_Entity, primaryKey);
		}

		/// <summary>
		/// Path steps built from the name constants; the new modifier hides same-named base
		/// members.
		/// </summary>
		public static readonly new GEst.Expression.StepString siaMedExpFolderId = new GEst.Expression.StepString(aMedExpFolderId);
		public static readonly new GEst.Expression.StepString siaCaption = new GEst.Expression.StepString(aCaption);
		public static readonly new GEst.Expression.StepString siaContext = new GEst.Expression.StepString(aContext);
		public static readonly new GEst.Expression.StepString siaFilter = new GEst.Expression.StepString(aFilter);
		public static readonly new GEst.Expression.StepString siaCode = new GEst.Expression.StepString(aCode);
		public static readonly new GEst.Expression.StepString siaSchetFilter = new GEst.Expression.StepString(aSchetFilter);
		public static readonly new GEst.Expression.StepString siaReportPrefix = new GEst.Expression.StepString(aReportPrefix);
		public static readonly new GEst.Expression.StepString siaIsExpertiseCriteriaEnableDefault = new GEst.Expression.StepString(aIsExpertiseCriteriaEnableDefault);
		public static readonly new GEst.Expression.StepString siaIsReexpertise = new GEst.Expression.StepString(aIsReexpertise);
		public static readonly new GEst.Expression.StepString siaIsActive = new GEst.Expression.StepString(aIsActive);
		public static readonly new GEst.Expression.StepString sichSchetType = new GEst.Expression.StepString(chSchetType);
		public static readonly new GEst.Expression.StepString sichFolderType = new GEst.Expression.StepString(chFolderType);

		#region Attributes Description

		/// <summary>
		/// Names used as Fields keys: a for scalar fields, ch for ChoiceField.
		/// </summary>
		public const string aMedExpFolderId = "MedExpFolderId";
		public const string aCaption = "Caption";
		public const string aContext = "Context";
		public const string aFilter = "Filter";
		public const string aCode = "Code";
		public const string aSchetFilter = "SchetFilter";
		public const string aReportPrefix = "ReportPrefix";
		public const string aIsExpertiseCriteriaEnableDefault = "IsExpertiseCriteriaEnableDefault";
		public const string aIsReexpertise = "IsReexpertise";
		public const string aIsActive = "IsActive";
		public const string chSchetType = "SchetType";
		public const string chFolderType = "FolderType";

        #endregion

		public const string ObjectDescription = "Подраздел мед. экспертизы";
		/// <summary>
		/// The key passed to the base constructor and to both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.MEDICAL_EXPERTISE_FOLDER";

		/// <summary>
		/// Named values of FolderType; Initialize starts it at 0.
		/// </summary>
		public static class _FolderType
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
		}
		/// <summary>
		/// Named values of SchetType. Initialize does not assign SchetType, and it leaves
		/// IsReexpertise unassigned as well.
		/// </summary>
		public static class _SchetType
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}

		protected override void Initialize()
		{
			// Base initialization runs first, so the three values below override any base
			// defaults. A new folder starts active, with FolderType 0 and the criteria default
			// off.
			base.Initialize();
			IsExpertiseCriteriaEnableDefault.Value = false;
			FolderType.Value = 0;
			IsActive.Value = true;
		}

    }
}
