/*
 * Defines one key/value parameter row that belongs to a company settings record. Typed field
 * accessors read the base object's Fields collection using the column-name constants. The static
 * GetInstance overloads create or load rows through either the global BaseObject factory or a
 * given Apartment. Initialize sets the defaults, which the parent's system-parameter setup then
 * overrides by setting IsSystem to true on each row it adds. Validation rejects a key that another
 * row under the same parent already uses.
 */
using System;
using RaldaVia;
using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using IXRARIX.Processes;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Параметры настроек организации
	/// </summary>
	[Serializable]
	public class COMPANY_SETTINGS_PARAMETER : IESDataObject
	{
		/// <summary>
		/// StepString wrappers of the column names; siaParamKey is the key under which the
		/// duplicate-key error is stored during validation.
		/// </summary>
		public static readonly StepString siaCompanySettingsParameterID = new StepString(aCompanySettingsParameterID);
		public static readonly StepString siaParamKey = new StepString(aParamKey);
		public static readonly StepString siaParamValue = new StepString(aParamValue);
		public static readonly StepString siaComment = new StepString(aComment);
		public static readonly StepString siaIsSystem = new StepString(aIsSystem);
		// Ссылочные атрибуты
		public static readonly StepString sichParamType = new StepString(chParamType);
		public static readonly StepString sipCompanySettings = new StepString(pCompanySettings);

		#region _ParamType
		/// <summary>
		/// ParamType has a single defined choice, 0, which Initialize assigns and the parent's
		/// system parameters also pass.
		/// </summary>
		public static class _ParamType
		{
			public const int _0 = 0;
		}
		#endregion

		/// <summary>
		/// Идентификатор колонки "Идентификатор параметра подразделения"
		/// </summary>
		public const string aCompanySettingsParameterID = "CompanySettingsParameterID";
		/// <summary>
		/// Идентификатор колонки "Ключ"
		/// </summary>
		public const string aParamKey = "ParamKey";
		/// <summary>
		/// Идентификатор колонки "Значение"
		/// </summary>
		public const string aParamValue = "ParamValue";
		/// <summary>
		/// Идентификатор колонки "Коментарий"
		/// </summary>
		public const string aComment = "Comment";
		/// <summary>
		/// Идентификатор колонки "Признак системного параметра"
		/// </summary>
		public const string aIsSystem = "IsSystem";

		/// <summary>
		/// Идентификатор колонки "Тип"
		/// </summary>
		public const string chParamType = "ParamType";
		/// <summary>
		/// Идентификатор свойства "Настройки подразделения"
		/// </summary>
		public const string pCompanySettings = "CompanySettings";

		public const string ObjectDescription = "Параметры настроек организации";

		public const string _Entity = "IES.COMPANY_SETTINGS_PARAMETER";

		public COMPANY_SETTINGS_PARAMETER()
			: base("IES.COMPANY_SETTINGS_PARAMETER") { }
		protected COMPANY_SETTINGS_PARAMETER(string DataName)
			: base(DataName) { }
		protected COMPANY_SETTINGS_PARAMETER(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue) { }
		protected COMPANY_SETTINGS_PARAMETER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }

		/// <summary>
		/// These let the base factory build this concrete type: one overload for a row identified
		/// by description, apartment and primary key, the other for a fresh object with the same
		/// DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
			return new COMPANY_SETTINGS_PARAMETER(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new COMPANY_SETTINGS_PARAMETER(DataName);
		}

		/// <summary>
		/// Идентификатор колонки "Идентификатор параметра подразделения"
		/// </summary>
		public GuidField CompanySettingsParameterID { get { return (GuidField)Fields[aCompanySettingsParameterID]; } }

		/// <summary>
		/// Идентификатор колонки "Ключ"
		/// </summary>
		public StringField ParamKey { get { return (StringField)Fields[aParamKey]; } }

		/// <summary>
		/// Идентификатор колонки "Значение"
		/// </summary>
		public StringField ParamValue { get { return (StringField)Fields[aParamValue]; } }

		/// <summary>
		/// Идентификатор колонки "Коментарий"
		/// </summary>
		public StringField Comment { get { return (StringField)Fields[aComment]; } }

		/// <summary>
		/// Идентификатор колонки "Признак системного параметра"
		/// </summary>
		public BoolField IsSystem { get { return (BoolField)Fields[aIsSystem]; } }

		/// <summary>
		/// Идентификатор колонки "Тип"
		/// </summary>
		public ChoiceField ParamType { get { return (ChoiceField)Fields[chParamType]; } }

		public COMPANY_SETTINGS CompanySettings
		{
			// Null when no parent is linked; InternalValidate skips the sibling scan in that case.
			get { return (COMPANY_SETTINGS)Fields[pCompanySettings].Value; }
			set { Fields[pCompanySettings].Value = value; }
		}

		/// <summary>
		/// The global BaseObject factory is used only when no apartment is given; otherwise the
		/// apartment's own GetInstance is called with the same entity name.
		/// </summary>
		public static COMPANY_SETTINGS_PARAMETER GetInstance(Boolean isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (COMPANY_SETTINGS_PARAMETER)BaseObject.GetInstance(_Entity, isNew);
			return (COMPANY_SETTINGS_PARAMETER)apartment.GetInstance(_Entity, isNew);
		}

		public static COMPANY_SETTINGS_PARAMETER GetInstance(Object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (COMPANY_SETTINGS_PARAMETER)BaseObject.GetInstance(_Entity, primaryKey);
			return (COMPANY_SETTINGS_PARAMETER)apartment.GetInstance(_Entity, primaryKey);
		}

		protected override void Initialize()
		{
			base.Initialize();
			// Rows start as type 0 and non-system, so a row counts as system only when code sets
			// IsSystem explicitly afterwards.
			ParamType.Value = _ParamType._0;
			IsSystem.Value = false;
		}

		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			ValidateErrorsCollection result = base.InternalValidate(context);
			if (CompanySettings != null)
			{
				foreach (COMPANY_SETTINGS_PARAMETER csp in CompanySettings.CompanySettingsParameters)
				{
					// A sibling conflicts when its key is non-null, equals this key by
					// case-sensitive string comparison, and has a different ID. The row itself
					// appears in the list but is excluded by the ID test. Example: two rows keyed
					// "IsOnline" with different IDs each get the error, while "isonline" beside
					// "IsOnline" does not. A null key on this row never matches.
					if (csp.ParamKey.Value != null && csp.ParamKey.Value.Equals(ParamKey.Value) && !csp.CompanySettingsParameterID.Value.Equals(CompanySettingsParameterID.Value))
					{
						// The loop does not stop at the first match, so each further duplicate
						// writes to the same key slot again.
						result[this, siaParamKey] = "Данное значение уже есть в словавре!";
					}
				}
			}
			return result;
		}
	}
}
