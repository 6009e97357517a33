/*
 * Represents one conditional withholding row with validity dates, three cost amounts, form and
 * type choices, and references to a parent F014_DENY_REASON and to two F014_DENY_LEXEM objects. It
 * is created through the same GetInstance and KernelGetObject routes as the other entities.
 * F014_DENY_REASON reaches its fields through these StepString constants when it builds copy
 * paths. Validation adds one rule to the base checks: form 4 requires a computed-sum lexem.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Удержание по условию
	/// </summary>
	[Serializable]
	public class F014_DENY_TYPE : IESDataObject, IFederalDictionary
	{
		public F014_DENY_TYPE() : this(_Entity)
		{ }

		protected F014_DENY_TYPE(string DataName) : base(DataName)
		{ }

		protected F014_DENY_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{ }

		protected F014_DENY_TYPE(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		/// <summary>
		/// The base class calls these factory hooks to create this concrete type; the parameterless
		/// one reuses this object's DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new F014_DENY_TYPE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new F014_DENY_TYPE(this.DataName);
		}

		/// <summary>
		/// Each accessor casts the field it finds under its name constant, so a type mismatch shows
		/// up as an InvalidCastException.
		/// </summary>
		public GuidField DenyTypeID => (GuidField)this.Fields[aDenyTypeID];
		public DecimalField MEECost => (DecimalField)this.Fields[aMEECost];
		public DecimalField EKMPCost => (DecimalField)this.Fields[aEKMPCost];
		public DateTimeField DateBegin => (DateTimeField)this.Fields[aDateBegin];
		public DecimalField MEKCost => (DecimalField)this.Fields[aMEKCost];
		public DateTimeField DateEnd => (DateTimeField)this.Fields[aDateEnd];
		public ChoiceField DenyForm => (ChoiceField)this.Fields[chDenyForm];
		public ChoiceField DenyType => (ChoiceField)this.Fields[chDenyType];
		/// <summary>
		/// The reference properties read and write the field's Value. Casting a null value gives
		/// null, while a value of another type throws.
		/// </summary>
		public F014_DENY_REASON DenyReason { get => (F014_DENY_REASON)this.Fields[pDenyReason].Value; set => this.Fields[pDenyReason].Value = value; }
		public F014_DENY_LEXEM DenyLexem { get => (F014_DENY_LEXEM)this.Fields[pDenyLexem].Value; set => this.Fields[pDenyLexem].Value = value; }
		public F014_DENY_LEXEM CalcSumLexem { get => (F014_DENY_LEXEM)this.Fields[pCalcSumLexem].Value; set => this.Fields[pCalcSumLexem].Value = value; }
		#region Fields' names
		public const string aDenyTypeID = "DenyTypeID";
		public const string aMEECost = "MEECost";
		public const string aEKMPCost = "EKMPCost";
		public const string aDateBegin = "DateBegin";
		public const string aMEKCost = "MEKCost";
		public const string aDateEnd = "DateEnd";
		public const string chDenyForm = "DenyForm";
		public const string chDenyType = "DenyType";
		public const string pDenyReason = "DenyReason";
		public const string pDenyLexem = "DenyLexem";
		public const string pCalcSumLexem = "CalcSumLexem";
		#endregion

		public static readonly StepString siaDenyTypeID = new StepString(aDenyTypeID);
		public static readonly StepString siaMEECost = new StepString(aMEECost);
		public static readonly StepString siaEKMPCost = new StepString(aEKMPCost);
		public static readonly StepString siaDateBegin = new StepString(aDateBegin);
		public static readonly StepString siaMEKCost = new StepString(aMEKCost);
		public static readonly StepString siaDateEnd = new StepString(aDateEnd);
		/// <summary>
		/// F014_DENY_REASON also uses these steps to build paths through its DenyTypes child list.
		/// </summary>
		public static readonly StepString sichDenyForm = new StepString(chDenyForm);
		public static readonly StepString sichDenyType = new StepString(chDenyType);
		public static readonly StepString sipDenyReason = new StepString(pDenyReason);
		public static readonly StepString sipDenyLexem = new StepString(pDenyLexem);
		public static readonly StepString sipCalcSumLexem = new StepString(pCalcSumLexem);

		public const string ObjectDescription = "Удержание по условию";
		public const string _Entity = "IES.F014_DENY_TYPE";
		public const string EntityName = _Entity;

		/// <summary>
		/// Uses the given apartment when there is one and BaseObject otherwise; a bool literal
		/// argument binds here rather than to the primary-key overload.
		/// </summary>
		public static F014_DENY_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (F014_DENY_TYPE)BaseObject.GetInstance(_Entity, isNew);
			else
				return (F014_DENY_TYPE)apartment.GetInstance(_Entity, isNew);
		}

		public static F014_DENY_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (F014_DENY_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (F014_DENY_TYPE)apartment.GetInstance(_Entity, primaryKey);
		}

		protected override void Initialize()
		{
			base.Initialize();

			// New rows start at form 0 and type 0. These constant sets differ from the nested
			// classes with the same names in F014_DENY_REASON, so their values do not carry over
			// between the two types.
			this.DenyForm.Value = F014_DENY_TYPE._DenyForm._0;
			this.DenyType.Value = F014_DENY_TYPE._DenyType._0;
		}

		protected override GEst.Common.ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// Base errors are collected first, and this method only adds to them.
			GEst.Common.ValidateErrorsCollection validateErrors = base.InternalValidate(context);

			// Для формы удержания "за вычисляемый результат выражения" должен быть указан объект выражения
			if (this.DenyForm.Value == F014_DENY_TYPE._DenyForm._4 && this.CalcSumLexem == null)
			{
				// The error is keyed by this object and the CalcSumLexem path. Form 4 with no
				// CalcSumLexem adds it; form 3 with none, or form 4 with one set, adds nothing.
				validateErrors[this, sipCalcSumLexem] = "Должна быть указана вычислимая сумма";
			}

			return validateErrors;
		}

		/// <summary>
		/// 0: фонда
		/// 1: организации в целом
		/// 2: подразделения в целом
		/// 3: видов помощи
		/// 4: за вычисляемый результат выражения
		/// </summary>
		public static class _DenyForm
		{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
			public const int _3 = 3;
			public const int _4 = 4;
		}

		/// <summary>
		/// 0: контроль КЭС
		/// 1: контроль качества
		/// </summary>
		public static class _DenyType
		{
			public const int _0 = 0;
			public const int _1 = 1;
		}
	}
}
