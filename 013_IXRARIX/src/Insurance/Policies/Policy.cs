/*
 * Wraps one persisted "IES.POLICY" record with series, number, creation date and an OmsType
 * reference. SetDefaults presets OmsType to the IES.F008_OMS_TYPE entity with key 2, found through
 * the instance's own session. Under a verify context, GetValidationRules adds Number and OmsType
 * to the rule set. ValidateNumber then checks that Number holds only digits and, depending on
 * OmsType, has an exact length. LoadCurrent chooses between loading IES.TEMP_POLICY and IES.POLICY
 * from the current user's company settings.
 */
using System;
#pragma warning disable

namespace Insurance.Policies
{
	// Объект ПОЛИС
	[Serializable]
	public class Policy : Common.Data.PersistentObjectBase
	{
		public  Policy() : 
				base("IES.POLICY")
		{
		}
		
		protected  Policy(string DataName) : base(DataName)
		{
		}

		protected  Policy(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
				: base(od, apartment, pkValue)
		{
		}

		protected  Policy
    (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		#region Автогенерированный код

		#region Конструкторы

		// Returns an uninitialized instance
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
		{
			// Used by the framework to wrap an existing definition, session and key as a Policy.
			return new Policy(definition, session, primaryKey);
		}

		// Returns initialized instance
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new Policy(Runtime2.EntityHelper.GetDataName(this));
		}

		#endregion

		#region Attributes

		#region Integer
		#region Identifier

		#region Get

		// PolicyID
		public Types.IdValue PolicyId()
		{
			return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolicyID")));
		}

		#endregion

		#endregion

		#endregion

		#region String
		#region Text

		#region Get

		// Series
		public TextValues.TextValue Series()
		{
			return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Series")));
		}

		// Number
		public TextValues.TextValue Number()
		{
			return ((TextValues.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number")));
		}

		#endregion

		#endregion

		#endregion

		#region Date
		#region Time

		#region Get

		// CreateDate
		public DateValues.DateValue CreateDate()
		{
			return ((DateValues.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CreateDate")));
		}

		#endregion

		#endregion

		#endregion

		#region Code/Domain

		#region Get

		// OmsType
		public Ies.OmsTypes.OmsTypeEntity OmsType()
		{
			// OmsType is a reference, so it is converted through ValueConverter before the cast.
			return (Ies.OmsTypes.OmsTypeEntity)Runtime2.ValueConverter.Convert(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OmsType"));
		}

		#endregion

		#region Set

		// OmsType
		public void SetOmsType(Ies.OmsTypes.OmsTypeEntity value)
		{
			Runtime2.ValueWriter.Write(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OmsType"), value);
		}

		#endregion

		#endregion

		#endregion
		#endregion

		#region Сущности

		#region Открыть

		/// <summary>
		/// A null session creates through EntityFactory; otherwise EntityLoader loads in the given
		/// session.
		/// </summary>
		public static Policy Find(bool initialize = true, Domain.Session session = null)
		{
			if (session == null)
				return (Policy)Runtime2.EntityFactory.Create("IES.POLICY", initialize);
			return (Policy)Runtime2.EntityLoader.Load(session, "IES.POLICY", initialize);
		}

		// Открывает сущность с заданным идентификатором
		public static Policy FindByKey(object key, Domain.Session session = null)
		{
			if (session == null)
				return (Policy)Runtime2.EntityCreator.Open("IES.POLICY", key);
			return (Policy)Runtime2.EntityFinder.Find(session, "IES.POLICY", key);
		}

		#endregion

		#region Hook methods

		// Вызывается в конструкторе по умолчанию для инициализации Attributes
		protected override void SetDefaults()
		{
			Runtime2.DefaultsInitializer.Initialize(this);
			// The default type is looked up through this instance's Session, so SetDefaults relies
			// on the entity being bound to one.
			Runtime2.OmsTypeWriter.Write(this, ((Ies.OmsTypes.OmsTypeEntity)Runtime2.EntityFinder.Find(((EntityModels.EntityInstance)this).Session, "IES.F008_OMS_TYPE", 2)));
		}

		public override ValidationRules.ValidationResult GetValidationRules(ValidationContexts.ValidationContext context)
		{
			// Starts from the rules QueryBuilder produces for this entity and context.
			ValidationRules.ValidationResult rules = Runtime2.QueryBuilder.Build(this, context);
			// Only a VerifyContexts.ValidationContext gets Number and OmsType appended; any other
			// context receives the built rules unchanged.
			if (context is VerifyContexts.ValidationContext)
			{
				{
					Runtime2.MemberAppender.Append(rules, NumberField);
					Runtime2.MemberAppender.Append(rules, OmsTypeField);
				}
			}

			return rules;
		}

		// Вызывается в обработчике Verify для проверки данных объекта
		protected override VerifyResults.ValidationResult ValidateNumber(VerifyContexts.ValidationContext context)
		{
			// Errors below are added onto the base verification result. A null Number skips every
			// number check and returns that result as is.
			VerifyResults.ValidationResult result = Runtime2.EntityVerifier.Verify(this, context);
			if (!Runtime2.ValueChecker.IsNull(Runtime2.NumberReader.Read(this)))
			{
				// "^[0-9]*$" accepts only digits, and the empty string also matches. For example,
				// "12A" fails here, gets the invalid-number error, and the length checks are then
				// skipped.
				if (!Runtime2.PatternMatcher.IsMatch(Runtime2.StringFormatter.ToText(Runtime2.NumberReader.Read(this)), "^[0-9]*$"))
				{
					Runtime2.ErrorReporter.AddError(result, this, NumberField, "Не корректный номер полиса");
				}
				else
				{
					// With no OmsType, only the digits-only check applies.
					if (Runtime2.OmsTypeReader.Read(this) != null)
					{
						// Type equality goes through EntityComparer.AreEqual against a freshly
						// opened key-2 entity, not a reference comparison. For that type the
						// number must be exactly 9 digits: "123456789" passes and "12345678" adds
						// this error.
						if (Runtime2.EntityComparer.AreEqual(Runtime2.OmsTypeReader.Read(this), Runtime2.EntityCreator.Open("IES.F008_OMS_TYPE", 2)) && !Runtime2.PatternMatcher.IsMatch(Runtime2.StringFormatter.ToText(Runtime2.NumberReader.Read(this)), "^[0-9]{9}$"))
						{
							Runtime2.ErrorReporter.AddError(result, this, NumberField, "Длинна номера во временном полисе должна быть 9 цифр");
						}

						// Same pattern for the key-3 type, which requires exactly 16 digits. A
						// 9-digit number under this type fails here.
						if (Runtime2.EntityComparer.AreEqual(Runtime2.OmsTypeReader.Read(this), Runtime2.EntityCreator.Open("IES.F008_OMS_TYPE", 3)) && !Runtime2.PatternMatcher.IsMatch(Runtime2.StringFormatter.ToText(Runtime2.NumberReader.Read(this)), "^[0-9]{16}$"))
						{
							Runtime2.ErrorReporter.AddError(result, this, NumberField, "Длинна номера в полисе единого образца должна быть 16 цифр");
						}
					}
				}
			}

			// The result carries any number errors added above on top of the base verification.
			return result;
		}

		#endregion
		
		#region Deprecated


		// Открывает сущность с учетом ТВС-класса сущности
		public static Policy LoadCurrent(Domain.Session session)
		{
			// A null session is replaced by a new one, so both load calls below always receive a
			// session.
			session = session ?? new Domain.Session();
			// Without a current user, the company settings are skipped and an ordinary IES.POLICY
			// is loaded.
			if (Runtime2.CurrentUser.Get() != null)
			{
				#region Extract

				// Settings are looked up in CompanySettingsHolder.Store by the key of the current
				// user's company. A missing entry returns null, which the next condition handles.
				CompanySettingsModel.CompanySettings2 settings = ((Collections2.KeyedEntryStore<string, CompanySettingsModel.CompanySettings2>)App.CompanySettings.CompanySettingsHolder.Store).GetValue(Runtime2.EntityHelper.GetKey(Runtime2.UserInfo.GetCompany(Runtime2.CurrentUser.Get())));
				// The IES.TEMP_POLICY entity is loaded only when settings exist and both the
				// primary and secondary flags are true.
				if (settings != null && Runtime2.BoolConverter.IsTrue(Runtime2.CompanySettingsReader.GetPrimaryFlag(settings)) && Runtime2.BoolConverter.IsTrue(Runtime2.CompanySettingsReader.GetSecondaryFlag(settings)))
				{
					return (Policies2.TempPolicy2)Runtime2.EntityLoader.Load(session, "IES.TEMP_POLICY", true);
				}
			}

			// Fallback for a missing user, missing settings or any false flag.
			return (Policy)Runtime2.EntityLoader.Load(session, "IES.POLICY", true);
		}

		#endregion
		#endregion
		#region Static

		public static readonly FieldNames.FieldName PolicyIdField = new FieldNames.FieldName("PolicyID");
		public static readonly FieldNames.FieldName SeriesField = new FieldNames.FieldName("Series");
		/// <summary>
		/// GetValidationRules and ValidateNumber both reference NumberField and OmsTypeField, so
		/// renaming these fields affects validation and error attribution.
		/// </summary>
		public static readonly FieldNames.FieldName NumberField = new FieldNames.FieldName("Number");
		public static readonly FieldNames.FieldName CreateDateField = new FieldNames.FieldName("CreateDate");
		public static readonly FieldNames.FieldName OmsTypeField = new FieldNames.FieldName("OmsType");
		#endregion
		#endregion
	}
}
#pragma warning restore
