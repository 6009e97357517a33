/*
 * Each instance is a persistent record whose fields are reached by their stored column names
 * through the runtime's field collection, and the static constructor caches one FieldName key for
 * each of those columns. InitializeDefaults fills a new card with the call time and date, the
 * creating user, a plan date 29 days ahead, and OtvT and OtvKon taken from whichever organization
 * lookup finds the session user. ComputeColorStatus picks RED, ORANGE or GREEN for the
 * "COLOR_TYPE2" color type from DateCall and the linked InsuredRigthProtect record, and
 * BuildAccessRules adds column paths to the base result for that same color type. Those paths
 * match the related fields the color rule reads. ValidateFields reports OtvT and OtvKon when they
 * are empty, and the static loaders either create a new card or fetch one by key, with or without
 * an explicit session.
 */
using System;
using System.Linq;

namespace App.ControlRegistration
{
	[global::System.Serializable]
	public partial class ControlRegistrationCard : Common.Data.PersistentObjectBase
	{
		
		/// <summary>
		/// Sets the values a freshly created card starts with. Every date is read from Clock.Now()
		/// when its line runs, and DataPlan is today's date plus 29 days: a card created on day 1
		/// gets a plan date of day 30 at midnight.
		/// </summary>
		protected override void InitializeDefaults()
		{
			// The base defaults run first, so the card-specific assignments below are applied
			// after whatever the base initializer sets.
			Runtime2.DefaultsInitializer.InitializeBase(this);
			// TimeCall keeps the full current date and time, while the next line stores only the
			// date part in DateCall. ComputeColorStatus later measures its 24-hour windows from
			// DateCall.
			Runtime2.DateValueWriter.SetValue(Runtime2.CardDates.GetTimeCall(this), Runtime2.Clock.Now());
			Runtime2.DateValueWriter.SetValue(Runtime2.CardDates.GetDateCall(this), Runtime2.Clock.Now().Date);
			// The current user is recorded as CreationUser, which the CreationUser accessors
			// further down read and write.
			Runtime2.CardUsers.SetCreationUser(this, Runtime2.CurrentUser.Get());
			Runtime2.DateValueWriter.SetValue(Runtime2.CardDates.GetDataPlan(this), Runtime2.Clock.Now().Date.AddDays(29d));
			// The primary lookup is tried first. The secondary one is consulted only when the
			// primary returns null. When both return null, OtvT and OtvKon stay unset, and
			// ValidateFields will then report both as missing.
			if (Runtime2.PrimaryOrganizationLookup.Find(Runtime2.SessionUsers.GetUser(Runtime2.SessionProvider.GetCurrent())) != null)
			{
				// Code 1 marks a primary-organization match and code 2 a secondary one, so OtvT
				// records which lookup supplied the OtvKon text.
				Runtime2.CodeValueWriter.SetValue(Runtime2.CardCodes.GetOtvT(this), 1);
				// The session, user and lookup chain is evaluated again here rather than reused
				// from the condition. The organization's name is converted to text and stored in
				// OtvKon.
				Runtime2.TextValueWriter.SetValue(Runtime2.CardTexts.GetOtvKon(this), Runtime2.StringFormatter.ToText(Runtime2.PrimaryOrganizationNames.GetName(Runtime2.PrimaryOrganizationLookup.Find(Runtime2.SessionUsers.GetUser(Runtime2.SessionProvider.GetCurrent())))));
			}
			else if (Runtime2.SecondaryOrganizationLookup.Find(Runtime2.SessionUsers.GetUser(Runtime2.SessionProvider.GetCurrent())) != null)
			{
				// Mirrors the primary branch for the secondary lookup, with OtvT set to 2 and
				// OtvKon set to the secondary organization's name.
				Runtime2.CodeValueWriter.SetValue(Runtime2.CardCodes.GetOtvT(this), 2);
				Runtime2.TextValueWriter.SetValue(Runtime2.CardTexts.GetOtvKon(this), Runtime2.StringFormatter.ToText(Runtime2.SecondaryOrganizationNames.GetName(Runtime2.SecondaryOrganizationLookup.Find(Runtime2.SessionUsers.GetUser(Runtime2.SessionProvider.GetCurrent())))));
			}
		}
		
		/// <summary>
		/// Starts from the base query result and, only for a ColoredRecord context whose ColorType
		/// matches "COLOR_TYPE2", adds the column paths that ComputeColorStatus reads. Any other
		/// context gets the base result back unchanged.
		/// </summary>
		public override Metadata.ValidationResult BuildAccessRules(MetadataContext.ValidationContext context)
		{
			Metadata.ValidationResult thisDataObjectMouseEventTypes = Runtime2.QueryBuilder.Build(this, context);
			// The type test runs before the cast, so a context that is not a ColoredRecord skips
			// the block instead of failing the cast.
			if (context is Coloring.ColoredRecord && Runtime2.TextMatcher.Matches(((Coloring.ColoredRecord)context).ColorType, "COLOR_TYPE2"))
			{
				// Each ColumnSet is a path that starts at the InsuredRigthProtect link. This one
				// reaches the answer date, which decides between the answered and unanswered
				// branches of the color rule.
				Runtime2.PropertyAdder.Add(thisDataObjectMouseEventTypes, new Columns.ColumnSet(new Parameters.ParameterValue[]
				{
					ControlRegistrationCard.insuredRigthProtectKey,
					InsuranceRecords.InsuredRightProtect.AnswerDateKey
				}));
				// The entity-name step narrows the link to the handling entity before reaching its
				// Actions field, which the color rule checks when the linked record is a Handling.
				Runtime2.PropertyAdder.Add(thisDataObjectMouseEventTypes, new Columns.ColumnSet(new Parameters.ParameterValue[]
				{
					ControlRegistrationCard.insuredRigthProtectKey,
					new EntityRefs.EntityNameRef("IXRARIX.HANDLING"),
					HandlingModel.Handling.ActionsKey
				}));
				// The same narrowing is applied to the statement entity for ActionsName, which the
				// color rule checks when the linked record is a StatementRecord.
				Runtime2.PropertyAdder.Add(thisDataObjectMouseEventTypes, new Columns.ColumnSet(new Parameters.ParameterValue[]
				{
					ControlRegistrationCard.insuredRigthProtectKey,
					new EntityRefs.EntityNameRef("IXRARIX.STATEMENT"),
					Statements.StatementRecord.ActionsName
				}));
				// Walks from the complaint through its organizations and their items down to each
				// item's decision. This matches the nested scan in ComputeColorStatus that looks
				// for an item without a decision.
				Runtime2.PropertyAdder.Add(thisDataObjectMouseEventTypes, new Columns.ColumnSet(new Parameters.ParameterValue[]
				{
					ControlRegistrationCard.insuredRigthProtectKey,
					new EntityRefs.EntityNameRef("IXRARIX.COMPLAINT"),
					App.Complaints.Complaint.ComplaintOrganizationsKey,
					ComplaintOrganizations.ComplaintOrganization.ComplaintItemsKey,
					App.Complaints2.ComplaintItem.DecisionKey
				}));
				// DateCall is a column of the card itself, so it is added as a single key rather
				// than as a path. Every 24-hour comparison in the color rule is measured from it.
				Runtime2.PropertyAdder.Add(thisDataObjectMouseEventTypes, new Columns.ColumnSet((Keys.KeyAttributeInfo)ControlRegistrationCard.dateCallKey));
				// ResultCode feeds the unanswered branch, where only a code equal to 0 leads on to
				// the status checks.
				Runtime2.PropertyAdder.Add(thisDataObjectMouseEventTypes, new Columns.ColumnSet(new Parameters.ParameterValue[]
				{
					ControlRegistrationCard.insuredRigthProtectKey,
					InsuranceRecords.InsuredRightProtect.ResultCodeKey
				}));
				// Goes one step further, from the status to its name, because the color rule
				// compares the status name text and also tests whether the status is null.
				Runtime2.PropertyAdder.Add(thisDataObjectMouseEventTypes, new Columns.ColumnSet(new Parameters.ParameterValue[]
				{
					ControlRegistrationCard.insuredRigthProtectKey,
					InsuranceRecords.InsuredRightProtect.StatusKey,
					IrpStatuses.IrpStatus.NameField
				}));
			}
			return thisDataObjectMouseEventTypes;
		}
		
		/// <summary>
		/// Only the "COLOR_TYPE2" color type gets custom handling, and the property argument is
		/// used only when the call falls through to the base provider at the end. Inside the
		/// branch, the result depends on whether a record is linked and whether it has an answer
		/// date. Any case that returns nothing explicit also falls through to the base provider.
		/// </summary>
		public override string ComputeColorStatus(string colorType, string property)
		{
			if (Runtime2.TextMatcher.Matches(colorType, "COLOR_TYPE2"))
			{
				// With no linked record, the card turns RED once today's midnight is more than 24
				// hours past DateCall. When DateCall holds only a date, as InitializeDefaults
				// stores it, the gap is a whole number of days. A call on day 1 seen on day 2
				// gives exactly 24 hours, which is not RED, while day 3 gives 48 hours, which is
				// RED. Before that point the base color applies.
				if (Runtime2.CardLinks.GetInsuredRigthProtect(this) == null)
				{
					if (Runtime2.Clock.Now().Date.Subtract(Runtime2.DateReader.GetDate(Runtime2.CardDates.GetDateCall(this))).TotalHours > 24d)
					{
						return "RED";
					}
				}
				else if (!Runtime2.EmptyCheck.IsEmpty(Runtime2.ProtectDates.GetAnswerDate(Runtime2.CardLinks.GetInsuredRigthProtect(this))))
				{
					// An answer within 24 hours of DateCall can be GREEN, and a later answer is
					// always ORANGE. For example, with DateCall at day 1 midnight, an answer on
					// day 2 at 10:00 is 34 hours later and returns ORANGE from the else path.
					if (Runtime2.DateReader.GetDate(Runtime2.ProtectDates.GetAnswerDate(Runtime2.CardLinks.GetInsuredRigthProtect(this))).Subtract(Runtime2.DateReader.GetDate(Runtime2.CardDates.GetDateCall(this))).TotalHours <= 24d)
					{
						// The flag turns true only when the linked record shows completed work: a
						// Handling with non-empty Actions, a StatementRecord with non-empty
						// ActionsName, any PropositionRecord, or a Complaint none of whose items
						// lack a decision. Any other record type leaves the flag false, which
						// gives ORANGE.
						bool flag = false;
						if (Runtime2.CardLinks.GetInsuredRigthProtect(this) is HandlingModel.Handling)
						{
							flag = !Runtime2.EmptyCheck.IsEmpty(Runtime2.HandlingFields.GetActions((HandlingModel.Handling)Runtime2.CardLinks.GetInsuredRigthProtect(this)));
						}
						else if (Runtime2.CardLinks.GetInsuredRigthProtect(this) is Statements.StatementRecord)
						{
							flag = !Runtime2.EmptyCheck.IsEmpty(Runtime2.StatementFields.GetActionsName((Statements.StatementRecord)Runtime2.CardLinks.GetInsuredRigthProtect(this)));
						}
						else if (Runtime2.CardLinks.GetInsuredRigthProtect(this) is Propositions.PropositionRecord)
						{
							flag = true;
						}
						else if (Runtime2.CardLinks.GetInsuredRigthProtect(this) is App.Complaints.Complaint && Enumerable.FirstOrDefault<EntityModels.EntityInstance>(Runtime2.ComplaintFields.GetOrganizations((App.Complaints.Complaint)Runtime2.CardLinks.GetInsuredRigthProtect(this)), new Func<EntityModels.EntityInstance, bool>((EntityModels.EntityInstance organization) => Enumerable.FirstOrDefault<EntityModels.EntityInstance>(Runtime2.ComplaintOrganizationFields.GetItems((ComplaintOrganizations.ComplaintOrganization)organization), new Func<EntityModels.EntityInstance, bool>((EntityModels.EntityInstance item) => Runtime2.EmptyCheck.IsEmpty(Runtime2.ComplaintItemFields.GetDecision((App.Complaints2.ComplaintItem)item)))) != null)) == null)
						{
							flag = true;
						}
						if (flag)
						{
							return "GREEN";
						}
						return "ORANGE";
					}
					return "ORANGE";
				}
				else
				{
					// This branch handles a linked record that has no answer date. After more than
					// 24 hours, with a non-empty result code equal to 0 and a status present, one
					// of the two fixed status names gives ORANGE. Any other status name, or a
					// non-zero code, falls through to the base color.
					if (Runtime2.Clock.Now().Date.Subtract(Runtime2.DateReader.GetDate(Runtime2.CardDates.GetDateCall(this))).TotalHours > 24d && !Runtime2.EmptyCheck.IsEmpty(Runtime2.ProtectFields.GetResultCode(Runtime2.CardLinks.GetInsuredRigthProtect(this))))
					{
						// The status is checked for null before its name is read on the next line.
						// The null case is handled separately below.
						if (Runtime2.CodeReader.GetCode(Runtime2.ProtectFields.GetResultCode(Runtime2.CardLinks.GetInsuredRigthProtect(this))).Equals(0) && Runtime2.ProtectStatuses.GetStatus(Runtime2.CardLinks.GetInsuredRigthProtect(this)) != null)
						{
							if (Runtime2.TextEquality.AreEqual(Runtime2.StringFormatter.ToText(Runtime2.StatusNames.GetName(Runtime2.ProtectStatuses.GetStatus(Runtime2.CardLinks.GetInsuredRigthProtect(this)))), "Находится на рассмотрении") || Runtime2.TextEquality.AreEqual(Runtime2.StringFormatter.ToText(Runtime2.StatusNames.GetName(Runtime2.ProtectStatuses.GetStatus(Runtime2.CardLinks.GetInsuredRigthProtect(this)))), "Рассмотрение продлено"))
							{
								return "ORANGE";
							}
						}
					}
					// This repeats the preconditions above but requires the status to be null, so
					// at most one of the two blocks can return. It gives RED when the record is
					// overdue, has a zero result code and has no status.
					if (Runtime2.Clock.Now().Date.Subtract(Runtime2.DateReader.GetDate(Runtime2.CardDates.GetDateCall(this))).TotalHours > 24d && !Runtime2.EmptyCheck.IsEmpty(Runtime2.ProtectFields.GetResultCode(Runtime2.CardLinks.GetInsuredRigthProtect(this))) && Runtime2.CodeReader.GetCode(Runtime2.ProtectFields.GetResultCode(Runtime2.CardLinks.GetInsuredRigthProtect(this))).Equals(0) && Runtime2.ProtectStatuses.GetStatus(Runtime2.CardLinks.GetInsuredRigthProtect(this)) == null)
					{
						return "RED";
					}
				}
			}
			// The base provider handles every other color type and every case the branch above
			// does not return.
			return Runtime2.BaseStyleProvider.Compute(this, colorType, property);
		}
		
		/// <summary>
		/// Adds card-specific errors to the base validation result. Both checks run independently,
		/// so one result can carry errors for both OtvT and OtvKon, each attached to its own field
		/// key with the same fixed message.
		/// </summary>
		protected override Validation.ValidationResult ValidateFields(ValidationContexts.ValidationContext context)
		{
			Validation.ValidationResult result = Runtime2.BaseValidator.Validate(this, context);
			if (Runtime2.EmptyCheck.IsEmpty(Runtime2.CardCodes.GetOtvT(this)))
			{
				Runtime2.ValidationErrors.Add(result, this, ControlRegistrationCard.otvTKey, "Обязательное поле");
			}
			// OtvKon is converted to text and tested with IsBlank rather than the EmptyCheck used
			// for OtvT, because it is a text field rather than a code.
			if (Runtime2.TextChecks.IsBlank(Runtime2.StringFormatter.ToText(Runtime2.CardTexts.GetOtvKon(this))))
			{
				Runtime2.ValidationErrors.Add(result, this, ControlRegistrationCard.otvKonKey, "Обязательное поле");
			}
			return result;
		}
		
		/// <summary>
		/// Builds one FieldName per stored column. Each key's string must match the one the
		/// corresponding accessor passes to FieldAccessor.GetField. Several strings differ in case
		/// or spelling from the member names, for example FIOFreeDeclarant, AdressRegFreeDeclarant
		/// and DATA_PLAN, and they are used exactly as written.
		/// </summary>
		static ControlRegistrationCard()
		{
			ControlRegistrationCard.controlRegistrationCardIdKey = new FieldNames.FieldName("ControlRegistrationCardID");
			ControlRegistrationCard.timeCallKey = new FieldNames.FieldName("TimeCall");
			// dateCallKey is cast to KeyAttributeInfo in BuildAccessRules to add DateCall as a
			// single-column set.
			ControlRegistrationCard.dateCallKey = new FieldNames.FieldName("DateCall");
			ControlRegistrationCard.fioFreeKey = new FieldNames.FieldName("FioFree");
			ControlRegistrationCard.addressFreeKey = new FieldNames.FieldName("AddressFree");
			ControlRegistrationCard.bdFreeKey = new FieldNames.FieldName("BdFree");
			ControlRegistrationCard.phoneFreeKey = new FieldNames.FieldName("PhoneFree");
			ControlRegistrationCard.numberKey = new FieldNames.FieldName("Number");
			ControlRegistrationCard.textKey = new FieldNames.FieldName("Text");
			ControlRegistrationCard.emailFreeKey = new FieldNames.FieldName("EmailFree");
			ControlRegistrationCard.timeCallEndKey = new FieldNames.FieldName("TimeCallEnd");
			ControlRegistrationCard.fioFreeDeclarantKey = new FieldNames.FieldName("FIOFreeDeclarant");
			ControlRegistrationCard.addressFreeDeclarantKey = new FieldNames.FieldName("AddressFreeDeclarant");
			ControlRegistrationCard.bdFreeDeclarantKey = new FieldNames.FieldName("BdFreeDeclarant");
			ControlRegistrationCard.phoneFreeDeclarantKey = new FieldNames.FieldName("PhoneFreeDeclarant");
			ControlRegistrationCard.emailFreeDeclarantKey = new FieldNames.FieldName("EmailFreeDeclarant");
			ControlRegistrationCard.noteKey = new FieldNames.FieldName("Note");
			ControlRegistrationCard.sourceNameKey = new FieldNames.FieldName("SourceName");
			ControlRegistrationCard.addressRegFreeKey = new FieldNames.FieldName("AddressRegFree");
			// The stored column is spelled AdressRegFreeDeclarant, and the AddressRegFreeDeclarant
			// accessor uses the same string, so both must change together.
			ControlRegistrationCard.addressRegFreeDeclarantKey = new FieldNames.FieldName("AdressRegFreeDeclarant");
			ControlRegistrationCard.fFreeKey = new FieldNames.FieldName("F_Free");
			ControlRegistrationCard.iFreeKey = new FieldNames.FieldName("I_Free");
			ControlRegistrationCard.oFreeKey = new FieldNames.FieldName("O_Free");
			ControlRegistrationCard.fFreeDeclarantKey = new FieldNames.FieldName("F_FreeDeclarant");
			ControlRegistrationCard.iFreeDeclarantKey = new FieldNames.FieldName("I_FreeDeclarant");
			ControlRegistrationCard.oFreeDeclarantKey = new FieldNames.FieldName("O_FreeDeclarant");
			ControlRegistrationCard.commentKey = new FieldNames.FieldName("Comment");
			ControlRegistrationCard.dataPlanKey = new FieldNames.FieldName("DATA_PLAN");
			ControlRegistrationCard.snilsFreeKey = new FieldNames.FieldName("SNILSFree");
			ControlRegistrationCard.docSerFreeKey = new FieldNames.FieldName("DocSerFree");
			ControlRegistrationCard.docNumFreeKey = new FieldNames.FieldName("DocNumFree");
			ControlRegistrationCard.polSerFreeKey = new FieldNames.FieldName("PolSerFree");
			ControlRegistrationCard.polNumFreeKey = new FieldNames.FieldName("PolNumFree");
			ControlRegistrationCard.actualDateCsKey = new FieldNames.FieldName("ActualDateCS");
			ControlRegistrationCard.themeZpzKey = new FieldNames.FieldName("THEME_ZPZ");
			ControlRegistrationCard.dateCrossKey = new FieldNames.FieldName("DATE_CROSS");
			ControlRegistrationCard.timeCrossKey = new FieldNames.FieldName("TIME_CROSS");
			// otvKonKey and, further down, otvTKey are the keys ValidateFields attaches its
			// required-field errors to.
			ControlRegistrationCard.otvKonKey = new FieldNames.FieldName("OTV_KON");
			ControlRegistrationCard.specialTreatmentKey = new FieldNames.FieldName("SpecialTreatment");
			ControlRegistrationCard.forSpSecondLevelKey = new FieldNames.FieldName("ForSPSecondLevel");
			ControlRegistrationCard.zIsInKey = new FieldNames.FieldName("Z_IS_IN");
			ControlRegistrationCard.isCovidKey = new FieldNames.FieldName("IsCovid");
			ControlRegistrationCard.counterKey = new FieldNames.FieldName("Counter");
			ControlRegistrationCard.sourceKey = new FieldNames.FieldName("Source");
			ControlRegistrationCard.resultKey = new FieldNames.FieldName("Result");
			ControlRegistrationCard.prOutKey = new FieldNames.FieldName("PR_OUT");
			ControlRegistrationCard.otvTKey = new FieldNames.FieldName("OTV_T");
			// insuredRigthProtectKey is the first step of every multi-step path that
			// BuildAccessRules adds for the color rule.
			ControlRegistrationCard.insuredRigthProtectKey = new FieldNames.FieldName("InsuredRigthProtect");
			ControlRegistrationCard.smoKey = new FieldNames.FieldName("SMO");
			ControlRegistrationCard.companyKey = new FieldNames.FieldName("Company");
			ControlRegistrationCard.f002SmoDeclarantKey = new FieldNames.FieldName("F002SmoDeclarant");
			ControlRegistrationCard.creationUserKey = new FieldNames.FieldName("CreationUser");
			ControlRegistrationCard.f003MoKey = new FieldNames.FieldName("F003Mo");
			ControlRegistrationCard.insuredPolicyKey = new FieldNames.FieldName("InsuredPolicy");
			ControlRegistrationCard.insuredPolicyDeclarantKey = new FieldNames.FieldName("InsuredPolicyDeclarant");
			ControlRegistrationCard.fomsIdentificationKey = new FieldNames.FieldName("FomsIdentification");
			ControlRegistrationCard.f002SmoCsKey = new FieldNames.FieldName("F002SmoCS");
			ControlRegistrationCard.sexFreeKey = new FieldNames.FieldName("Sex_Free");
			ControlRegistrationCard.f011DocumentTypeFreeKey = new FieldNames.FieldName("F011DocumentType_Free");
			ControlRegistrationCard.f016ThemeKey = new FieldNames.FieldName("F016Theme");
			ControlRegistrationCard.callCenterInfoKey = new FieldNames.FieldName("CallCenterInfo");
		}
		
		/// <summary>
		/// The public constructor always binds to the IXRARIX.CONTROL_REGISTRATION_CARD entity, the
		/// same name the static loaders use.
		/// </summary>
		public ControlRegistrationCard() : base("IXRARIX.CONTROL_REGISTRATION_CARD")
		{
		}
		
		/// <summary>
		/// CreateCopy uses this constructor so that a copy binds to the same data name as its
		/// source instance.
		/// </summary>
		protected ControlRegistrationCard(string DataName) : base(DataName)
		{
		}
		
		/// <summary>
		/// The runtime uses this overload through CreateEntity to materialize a card from a
		/// definition, a session and a primary-key value.
		/// </summary>
		protected ControlRegistrationCard(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		
		/// <summary>
		/// This deserialization constructor goes with the Serializable attribute on the class and
		/// passes the stored state to the base type.
		/// </summary>
		protected ControlRegistrationCard(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
		/// <summary>
		/// Returning this type lets records that the runtime loads under this definition come back
		/// as ControlRegistrationCard, which the casts in the static loaders rely on.
		/// </summary>
		protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
		{
			return new ControlRegistrationCard(definition, session, primaryKey);
		}
		
		/// <summary>
		/// Creates a new instance under the source's data name. No field values are copied in this
		/// method.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new ControlRegistrationCard(Runtime2.EntityHelper.GetDataName(this));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Types.IdValue ControlRegistrationCardId()
		{
			// Each accessor looks up its field by string name in the entity's field collection on
			// every call and casts it to the expected value type. A name that maps to a field of
			// another type would throw InvalidCastException at the cast.
			return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ControlRegistrationCardID");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue TimeCall()
		{
			// TimeCall holds the full date and time stored by InitializeDefaults, unlike DateCall
			// below, which holds only the date.
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TimeCall");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue DateCall()
		{
			// ComputeColorStatus measures all of its 24-hour windows from this value.
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateCall");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue FioFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FioFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue AddressFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AddressFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue BdFree()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BdFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue PhoneFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PhoneFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue Number()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue Text()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Text");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue EmailFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "EmailFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue TimeCallEnd()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TimeCallEnd");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue FioFreeDeclarant()
		{
			// The stored name is FIOFreeDeclarant, in a different case from the accessor name.
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FIOFreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue AddressFreeDeclarant()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AddressFreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue BdFreeDeclarant()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BdFreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue PhoneFreeDeclarant()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PhoneFreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue EmailFreeDeclarant()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "EmailFreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue Note()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Note");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue SourceName()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SourceName");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue AddressRegFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AddressRegFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue AddressRegFreeDeclarant()
		{
			// The accessor name and the stored column name differ in spelling, and the string here
			// must match the one in the static constructor.
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AdressRegFreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue FFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F_Free");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue IFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "I_Free");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue OFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "O_Free");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue FFreeDeclarant()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F_FreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue IFreeDeclarant()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "I_FreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue OFreeDeclarant()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "O_FreeDeclarant");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue Comment()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Comment");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue DataPlan()
		{
			// DataPlan is stored under DATA_PLAN and is set to 29 days after the creation date by
			// InitializeDefaults.
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATA_PLAN");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue SnilsFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SNILSFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue DocSerFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocSerFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue DocNumFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocNumFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue PolSerFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolSerFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue PolNumFree()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PolNumFree");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue ActualDateCS()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActualDateCS");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue ThemeZpz()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "THEME_ZPZ");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DateValues.DateValue DateCross()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATE_CROSS");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue TimeCross()
		{
			// TimeCross is a text value, while TimeCall and TimeCallEnd are date values.
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "TIME_CROSS");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public TextValues.TextValue OtvKon()
		{
			// OtvKon is filled from the matched organization's name when a card is created, and
			// ValidateFields rejects it when blank.
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OTV_KON");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public FlagValues.FlagValue SpecialTreatment()
		{
			return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SpecialTreatment");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public FlagValues.FlagValue ForSPSecondLevel()
		{
			return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ForSPSecondLevel");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public FlagValues.FlagValue ZIsIn()
		{
			return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Z_IS_IN");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public FlagValues.FlagValue IsCovid()
		{
			return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsCovid");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public CounterValues.CodeValue Counter()
		{
			// Counter is cast to the CodeValue type from CounterValues, not the one from
			// CodeValues used by the code fields below.
			return (CounterValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Counter");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public CodeValues.CodeValue Source()
		{
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Source");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public CodeValues.CodeValue Result()
		{
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Result");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public CodeValues.CodeValue PrOut()
		{
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PR_OUT");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public CodeValues.CodeValue OtvT()
		{
			// OtvT holds 1 or 2 after creation, depending on which organization lookup matched,
			// and it stays empty when neither did.
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OTV_T");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public InsuranceRecords.InsuredRightProtect InsuredRigthProtect()
		{
			// Reference fields differ from value fields: the getter unwraps the field through
			// ValueConverter.GetReference, and the setter writes through ValueWriter.SetReference
			// instead of returning the field object.
			return (InsuranceRecords.InsuredRightProtect)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredRigthProtect"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void InsuredRigthProtect(InsuranceRecords.InsuredRightProtect value)
		{
			// The setter writes the given record into the InsuredRigthProtect link, which decides
			// which branch of ComputeColorStatus applies.
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredRigthProtect"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public HealthInsurer.Registry.SmoRecord Smo()
		{
			// Smo and F002SmoDeclarant are both SmoRecord references, stored under different
			// columns.
			return (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SMO"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void Smo(HealthInsurer.Registry.SmoRecord value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SMO"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public App.Company.Company2 Company()
		{
			return (App.Company.Company2)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Company"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void Company(App.Company.Company2 value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Company"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public HealthInsurer.Registry.SmoRecord F002SmoDeclarant()
		{
			return (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002SmoDeclarant"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void F002SmoDeclarant(HealthInsurer.Registry.SmoRecord value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002SmoDeclarant"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Accounts.User CreationUser()
		{
			// InitializeDefaults fills CreationUser with the current user through CardUsers rather
			// than through this setter pair.
			return (Accounts.User)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CreationUser"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void CreationUser(Accounts.User value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CreationUser"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Medical.OrgRegistry.MedicalOrgForm F003Mo()
		{
			return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003Mo"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void F003Mo(Medical.OrgRegistry.MedicalOrgForm value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003Mo"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy()
		{
			// InsuredPolicy and InsuredPolicyDeclarant point to the same record type under
			// separate columns.
			return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicy"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void InsuredPolicy(App.InsurancePolicy.InsurancePolicyRecord value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicy"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicyDeclarant()
		{
			return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicyDeclarant"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void InsuredPolicyDeclarant(App.InsurancePolicy.InsurancePolicyRecord value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredPolicyDeclarant"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Identification.FomsIdentification FomsIdentification()
		{
			return (Identification.FomsIdentification)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsIdentification"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void FomsIdentification(Identification.FomsIdentification value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsIdentification"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public IxrarixDictionaries.Sex SexFree()
		{
			// The stored column is Sex_Free, with an underscore the accessor name lacks.
			return (IxrarixDictionaries.Sex)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Sex_Free"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void SexFree(IxrarixDictionaries.Sex value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Sex_Free"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DocumentTypes.DocumentType F011DocumentTypeFree()
		{
			return (DocumentTypes.DocumentType)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F011DocumentType_Free"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void F011DocumentTypeFree(DocumentTypes.DocumentType value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F011DocumentType_Free"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public IxrarixThemeForms.ThemeRecord F016Theme()
		{
			return (IxrarixThemeForms.ThemeRecord)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F016Theme"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void F016Theme(IxrarixThemeForms.ThemeRecord value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F016Theme"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public CallCenterInfos.CallCenterInfo CallCenterInfo()
		{
			// CallCenterInfo is the last column registered in the static constructor and follows
			// the same reference get and set pattern as the others.
			return (CallCenterInfos.CallCenterInfo)Runtime2.ValueConverter.GetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CallCenterInfo"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void CallCenterInfo(CallCenterInfos.CallCenterInfo value)
		{
			Runtime2.ValueWriter.SetReference(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CallCenterInfo"), value);
		}
		
		/// <summary>
		/// Despite its name, this creates a new card rather than reading a stored one. A null
		/// session uses the runtime's default factory, and otherwise the card is created in the
		/// given session. The initialize flag is passed on to the runtime unchanged.
		/// </summary>
		public static ControlRegistrationCard LoadCard(bool initialize = true, Domain.Session session = null)
		{
			if (session == default(Domain.Session))
			{
				return (ControlRegistrationCard)Runtime2.EntityFactory.CreateNew("IXRARIX.CONTROL_REGISTRATION_CARD", initialize);
			}
			return (ControlRegistrationCard)Runtime2.EntityLoader.CreateNew(session, "IXRARIX.CONTROL_REGISTRATION_CARD", initialize);
		}
		
		/// <summary>
		/// Fetches an existing card by primary key, either through the default creator when no
		/// session is given or within the supplied session. The result is cast to this type in both
		/// cases.
		/// </summary>
		public static ControlRegistrationCard LoadCardByKey(object key, Domain.Session session = null)
		{
			if (session == default(Domain.Session))
			{
				return (ControlRegistrationCard)Runtime2.EntityCreator.GetByKey("IXRARIX.CONTROL_REGISTRATION_CARD", key);
			}
			return (ControlRegistrationCard)Runtime2.EntityFinder.GetByKey(session, "IXRARIX.CONTROL_REGISTRATION_CARD", key);
		}
	}
}
