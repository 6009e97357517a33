/*
 * Describes a stored entity with ten scalar fields and two links to other entities, where each
 * attribute has a name constant, a typed accessor over the base Fields collection and a StepString
 * path. Callers get instances through the static GetInstance overloads, which use the given
 * Apartment when one is passed and BaseObject otherwise. The base class builds further copies
 * through the KernelGetObject overrides. Initialize gives new objects their defaults,
 * GetRequiredAttributes adds four required paths only during validation, and InternalValidate
 * requires the deny-reason link whenever the control-parameter flag is set.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class CLASSIFICATION_SETTING : IESDataObject
	{
		#region Объявление
		/// <summary>
		/// Every accessor and StepString below looks its attribute up by these exact strings, so
		/// renaming a value changes which field is read and which path is reported.
		/// </summary>
		public const string aClassificationSettingID = "ClassificationSettingID";
		public const string aPriority = "Priority";
		public const string aCondition = "Condition";
		public const string aValueLexem = "ValueLexem";
		public const string aFieldName = "FieldName";
		public const string aIsValueControlParameter = "IsValueControlParameter";
		public const string aFieldDescription = "FieldDescription";
		public const string aLateValueCalculation = "LateValueCalculation";
		public const string aLateValueLexem = "LateValueLexem";
		public const string aCalculateSectionsSum = "CalculateSectionsSum";
		public const string pPlanSection = "PlanSection";
		public const string pF014DenyReason = "F014DenyReason";
		public const string ObjectDescription = "Настройка классификации факта";
		public const string _Entity = "IES.CLASSIFICATION_SETTING";


		#endregion

		#region Конструкторы
		/// <summary>
		/// The public constructor binds the object to _Entity, the same name GetInstance passes to
		/// the factories.
		/// </summary>
		public CLASSIFICATION_SETTING() : base(_Entity) {}
		protected CLASSIFICATION_SETTING(String DataName) : base(DataName) {}
		/// <summary>
		/// Used only through KernelGetObject, so the base class can create this subclass from a
		/// description, apartment and key.
		/// </summary>
		protected CLASSIFICATION_SETTING(IObjectDescription od, Apartment apartment, Object pkValue) : base(od, apartment, pkValue) {}
		protected CLASSIFICATION_SETTING(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		#endregion
		
		/// <summary>
		/// Both factory overrides must return this subclass so base-created copies keep the typed
		/// accessors; each one pairs with a protected constructor above.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CLASSIFICATION_SETTING(od, apartment, pkValue);
		}

		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new CLASSIFICATION_SETTING(DataName);
		}



		#region Поля
		/// <summary>
		/// Each accessor casts the Fields entry on every call and caches nothing, and values are
		/// read and written through the returned field's Value.
		/// </summary>
		public GuidField ClassificationSettingID { get { return (GuidField)Fields[aClassificationSettingID]; } }
		public IntField Priority { get { return (IntField)Fields[aPriority]; } }
		public StringField Condition { get { return (StringField)Fields[aCondition]; } }
		public StringField ValueLexem { get { return (StringField)Fields[aValueLexem]; } }
		public StringField FieldName { get { return (StringField)Fields[aFieldName]; } }
		public BoolField IsValueControlParameter { get { return (BoolField)Fields[aIsValueControlParameter]; } }
		public StringField FieldDescription { get { return (StringField)Fields[aFieldDescription]; } }
		public BoolField LateValueCalculation { get { return (BoolField)Fields[aLateValueCalculation]; } }
		public StringField LateValueLexem { get { return (StringField)Fields[aLateValueLexem]; } }
		public BoolField CalculateSectionsSum { get { return (BoolField)Fields[aCalculateSectionsSum]; } }
		#endregion

		#region Свойства связей
		/// <summary>
		/// Link properties keep the related object itself in the field's Value, so an unset link
		/// reads as null, which InternalValidate checks for F014DenyReason.
		/// </summary>
		public PLAN_SECTION PlanSection
		{
			get { return (PLAN_SECTION)Fields[pPlanSection].Value; }
			set { Fields[pPlanSection].Value = value; }
		}
		public F014_DENY_REASON F014DenyReason
		{
			get { return (F014_DENY_REASON)Fields[pF014DenyReason].Value; }
			set { Fields[pF014DenyReason].Value = value; }
		}
		#endregion

		#region GetInstance
		/// <summary>
		/// With no apartment the object comes from BaseObject, and otherwise it belongs to the
		/// given apartment, and isNew is passed through unchanged.
		/// </summary>
		public static CLASSIFICATION_SETTING GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (CLASSIFICATION_SETTING)BaseObject.GetInstance(_Entity, isNew);

			return (CLASSIFICATION_SETTING)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Overload resolution sends a key typed as bool at compile time to the overload above, so
		/// a key must be passed as another type or as object.
		/// </summary>
		public static CLASSIFICATION_SETTING GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (CLASSIFICATION_SETTING)BaseObject.GetInstance(_Entity, primaryKey);

			return (CLASSIFICATION_SETTING)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion

		#region Переопределяемые методы

		/// <summary>
		/// The base initialization runs first, and then Priority becomes 0 and all three flags
		/// become false, so a new object never starts with these fields unset.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			Priority.Value = 0;
			IsValueControlParameter.Value = false;
			LateValueCalculation.Value = false;
			CalculateSectionsSum.Value = false;
		}

		/// <summary>
		/// Возвращение обязательных атрибутов для данного объекта
		/// </summary>
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			// Paths are added only when the context is a ValidationContext, and any other
			// RequiredAttributeContext gets the base list unchanged.
			var lexems = base.GetRequiredAttributes(context);
			var vContext = context as ValidationContext;
			if (vContext != null)
			{
				lexems.Add(siaIsValueControlParameter);
                lexems.Add(sipF014DenyReason);
                lexems.Add(siaFieldName);
                lexems.Add(siaFieldDescription);
			}
			return lexems;
		}

		/// <summary>
		/// Кернел проверки
		/// </summary>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			var baseValidateResult = base.InternalValidate(context);
			// Errors found by the base are kept and this rule adds to them, so a set
			// control-parameter flag with no deny reason produces a required-field error on the
			// F014DenyReason path.
			if (IsValueControlParameter.Value && F014DenyReason == null)
			{
				baseValidateResult[this, sipF014DenyReason] = "Обязательное поле";
			}
			return baseValidateResult;
		}


		#endregion



	    /// <summary>
	    /// These paths reuse the name constants and are what validation keys its errors and
	    /// required attributes by.
	    /// </summary>
	    public static readonly StepString siaClassificationSettingID = new StepString(aClassificationSettingID);
	    public static readonly StepString siaPriority = new StepString(aPriority);
	    public static readonly StepString siaCondition = new StepString(aCondition);
	    public static readonly StepString siaValueLexem = new StepString(aValueLexem);
	    public static readonly StepString siaFieldName = new StepString(aFieldName);
	    public static readonly StepString siaIsValueControlParameter = new StepString(aIsValueControlParameter);
	    public static readonly StepString siaFieldDescription = new StepString(aFieldDescription);
	    public static readonly StepString siaLateValueCalculation = new StepString(aLateValueCalculation);
	    public static readonly StepString siaLateValueLexem = new StepString(aLateValueLexem);
	    public static readonly StepString siaCalculateSectionsSum = new StepString(aCalculateSectionsSum);
	    public static readonly StepString sipPlanSection = new StepString(pPlanSection);
	    public static readonly StepString sipF014DenyReason = new StepString(pF014DenyReason);
	}
}
