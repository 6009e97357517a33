/*
 * Defines a persistent medical expertise record bound to the data name "IES.MEDICAL_EXPERTISE",
 * whose typed accessors all reach stored values by looking up a field by its string name through
 * the Runtime2 helpers. New records get defaults in InitializeDefaults: today's date, a generated
 * number, the current worker and user, and status 0. BuildRules declares which fields each kind of
 * context needs. ApplyField derives the "IncludedMo" text from the organisations behind the linked
 * invoices, and ValidateStage reads the status, control type and SchetsCount fields that the
 * stage-validation rules ask for.
 */
namespace App.MedicalExpertise
{
    [global::System.Serializable]
    public partial class MedicalExpertise2 : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The parameterless constructor fixes the data name, so every record made this way uses
        /// the same definition that LoadOrCreate and Restore pass as a string.
        /// </summary>
        public MedicalExpertise2() : base("IES.MEDICAL_EXPERTISE") { }

        protected MedicalExpertise2(string DataName) : base(DataName) { }

        /// <summary>
        /// Reached through MakeEntity when the runtime builds an instance for a known definition,
        /// session and primary key.
        /// </summary>
        protected MedicalExpertise2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Serialization constructor that the formatter calls for this [Serializable] type; it
        /// hands all state to the base class.
        /// </summary>
        protected MedicalExpertise2(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected override EntityModels.EntityInstance MakeEntity(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
        {
            return new MedicalExpertise2(definition, session, primaryKey);
        }

        protected override EntityModels.EntityInstance CopyEntity()
        {
            // Only the data name of the current object is passed on here, so the new instance
            // starts from the same definition through the protected string constructor.
            return new MedicalExpertise2(Runtime2.EntityHelper.GetDataName(this));
        }

        public Types.IdValue MedicalExpertiseId()
        {
            // Each accessor fetches the field set and looks the field up by name on every call;
            // the literal must match the stored field name, for example "Descr" for Description,
            // and must agree with the matching FieldName constant further down.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseID");
        }

        public CodeFields.CodeValue Number()
        {
            return (CodeFields.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number");
        }

        public TextFields.TextValue Description()
        {
            return (TextFields.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Descr");
        }

        public DateFields.DateValue ExpertiseDate()
        {
            return (DateFields.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseDate");
        }

        public DateFields.DateValue LastExpertiseStart()
        {
            return (DateFields.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LastExpertiseStart");
        }

        public FlagFields.FlagValue IsArchive()
        {
            return (FlagFields.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsArchive");
        }

        public FlagFields.FlagValue IsManualTaken()
        {
            // The stored field name is "IsManualTaked", the same literal that
            // isManualTakenProperty uses.
            return (FlagFields.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsManualTaked");
        }

        public LookupFields.CodeValue Status()
        {
            return (LookupFields.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Status");
        }

        public LookupFields.CodeValue GeneratedBy()
        {
            return (LookupFields.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "GeneratedBy");
        }

        public global::Ies.Entities.ControlTypeEntity ControlType()
        {
            // Reference fields are unwrapped through ValueConverter.GetValue and cast to the
            // referenced entity type, while the paired setter writes through ValueWriter.SetValue
            // on the same named field.
            return (global::Ies.Entities.ControlTypeEntity)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F006ControlType"));
        }

        public void SetControlType(global::Ies.Entities.ControlTypeEntity value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F006ControlType"), value);
        }

        public global::Staff.Worker Worker()
        {
            return (global::Staff.Worker)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"));
        }

        public void SetWorker(global::Staff.Worker value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"), value);
        }

        public Accounts.User Users()
        {
            return (Accounts.User)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Users"));
        }

        public void SetUsers(Accounts.User value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Users"), value);
        }

        public MedicalExpertiseFolderModel.MedicalExpertiseFolder MedicalExpertiseFolder()
        {
            return (MedicalExpertiseFolderModel.MedicalExpertiseFolder)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseFolder"));
        }

        public void SetMedicalExpertiseFolder(MedicalExpertiseFolderModel.MedicalExpertiseFolder value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseFolder"), value);
        }

        public Dictionaries.ExpertiseTypes.ExpertiseTypePodvid ExpertiseType()
        {
            // The getter and setter names differ from the stored field "ExpertiseTypePodvid"; any
            // lookup by name must use the stored one.
            return (Dictionaries.ExpertiseTypes.ExpertiseTypePodvid)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseTypePodvid"));
        }

        public void SetExpertiseType(Dictionaries.ExpertiseTypes.ExpertiseTypePodvid value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseTypePodvid"), value);
        }

        public EntityCollections.EntityCollection MedicalExpertiseSchets()
        {
            // Child collections come back as the field object itself, with no conversion step like
            // the one reference fields go through.
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseSchets");
        }

        public EntityCollections.EntityCollection MedicalRequests()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalRequests");
        }

        public EntityCollections.EntityCollection MedicalExpertiseSchetSluchAccomplisheds()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseSchetSluchAccomplisheds");
        }

        public EntityCollections.EntityCollection MedicalExpertiseCriterias()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseCriterias");
        }

        public EntityCollections.EntityCollection SmoActs()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SmoActs");
        }

        public static MedicalExpertise2 LoadOrCreate(bool initialize = true, Domain.Session session = null)
        {
            // With no session the entity comes from EntityFactory, otherwise it is created inside
            // the given session. Both branches make a new record and neither looks one up, and
            // initialize is passed through to both.
            if (session == null)
                return (MedicalExpertise2)Runtime2.EntityFactory.Create("IES.MEDICAL_EXPERTISE", initialize);
            return (MedicalExpertise2)Runtime2.EntityLoader.CreateInSession(session, "IES.MEDICAL_EXPERTISE", initialize);
        }

        public static MedicalExpertise2 Restore(object primaryKey, Domain.Session session = null)
        {
            // Loads an existing record by primary key, directly when no session is given and
            // through a lookup in the session otherwise.
            if (session == null)
                return (MedicalExpertise2)Runtime2.EntityCreator.Load("IES.MEDICAL_EXPERTISE", primaryKey);
            return (MedicalExpertise2)Runtime2.EntityFinder.Find(session, "IES.MEDICAL_EXPERTISE", primaryKey);
        }

        protected override void InitializeDefaults()
        {
            // The base initializer runs first so that the defaults below are written over whatever
            // it sets, not the reverse.
            Runtime2.BaseInitializer.Run(this);
            // Only the date part of the current time is stored, so a record created at 15:40 gets
            // that day at midnight.
            Runtime2.DateWriter.SetDate(Runtime2.ExpertiseDateAccessor.Get(this), Runtime2.Clock.Now().Date);
            // The number comes from the generator keyed by the data name.
            Runtime2.CodeWriter.SetCode(Runtime2.NumberAccessor.Get(this), Runtime2.NumberGenerator.Next("IES.MEDICAL_EXPERTISE", "IES.MEDICAL_EXPERTISE"));
            Runtime2.WorkerSetter.Set(this, Runtime2.CurrentWorker.Get());
            Runtime2.UsersSetter.Set(this, Runtime2.CurrentUser.Get());
            Runtime2.FlagWriter.SetFlag(Runtime2.ManualTakenAccessor.Get(this), false);
            // A status of 0 keeps the stage checks in ValidateStage from running, since they only
            // apply when the status code is greater than 0.
            Runtime2.StatusWriter.SetStatus(Runtime2.StatusAccessor.Get(this), 0);
        }

        public override RuleResults.ValidationResult BuildRules(RuleContexts.ValidationContext context)
        {
            // Builds the base rule set first; the additions below add to it and never replace it.
            RuleResults.ValidationResult result = Runtime2.QueryBuilder.Build(this, context);
            if (context != null)
            {
                // Adds the path from expertise through its invoice links to the OMS invoice, then
                // its medical organisation and that organisation's code. This code, together with
                // the name path added next, is what ApplyField reads when it builds IncludedMo.
                Runtime2.PropertyAdder.Add(result, new ColumnSets.ColumnSet(new Parameters.ParameterValue[] {
                    medicalExpertiseSchetsProperty, Medical.Schets.MedicalExpertiseSchet.omsSchetProperty, new EntityReferences.EntityNameRef("IES.OMS_SCHET"), OmsInvoices.OmsSchet.medicalOrgProperty, Medical.OrgRegistry.MedicalOrgForm.codeProperty }));
                Runtime2.PropertyAdder.Add(result, new ColumnSets.ColumnSet(new Parameters.ParameterValue[] {
                    medicalExpertiseSchetsProperty, Medical.Schets.MedicalExpertiseSchet.omsSchetProperty, new EntityReferences.EntityNameRef("IES.OMS_SCHET"), OmsInvoices.OmsSchet.medicalOrgProperty, Medical.OrgRegistry.MedicalOrgForm.nameProperty }));
            }
            // Archive contexts only need the archive flag added.
            if (context is Archiving.ArchiveRule)
                Runtime2.MemberAppender.Append(result, isArchiveProperty);
            // Stage-validation contexts get the three fields that ValidateStage reads, so that
            // status, control type and SchetsCount are available when the checks run.
            if (context is StageContexts.ValidationContext)
            {
                Runtime2.MemberAppender.Append(result, statusProperty);
                Runtime2.MemberAppender.Append(result, controlTypeProperty);
                Runtime2.MemberAppender.Append(result, schetsCountProperty);
            }
            return result;
        }

        /// <summary>
        /// Field-name constants used by the rule builders and validation; each literal must equal
        /// the one its accessor passes to GetField.
        /// </summary>
        public static readonly FieldNames.FieldName medicalExpertiseIdProperty = new FieldNames.FieldName("MedicalExpertiseID");
        public static readonly FieldNames.FieldName numberProperty = new FieldNames.FieldName("Number");
        public static readonly FieldNames.FieldName descriptionProperty = new FieldNames.FieldName("Descr");
        public static readonly FieldNames.FieldName expertiseDateProperty = new FieldNames.FieldName("ExpertiseDate");
        public static readonly FieldNames.FieldName lastExpertiseStartProperty = new FieldNames.FieldName("LastExpertiseStart");
        public static readonly FieldNames.FieldName isArchiveProperty = new FieldNames.FieldName("IsArchive");
        public static readonly FieldNames.FieldName isManualTakenProperty = new FieldNames.FieldName("IsManualTaked");
        public static readonly FieldNames.FieldName schetsCountProperty = new FieldNames.FieldName("SchetsCount");
        public static readonly FieldNames.FieldName statusProperty = new FieldNames.FieldName("Status");
        public static readonly FieldNames.FieldName generatedByProperty = new FieldNames.FieldName("GeneratedBy");
        public static readonly FieldNames.FieldName controlTypeProperty = new FieldNames.FieldName("F006ControlType");
        public static readonly FieldNames.FieldName workerProperty = new FieldNames.FieldName("Worker");
        public static readonly FieldNames.FieldName usersProperty = new FieldNames.FieldName("Users");
        public static readonly FieldNames.FieldName medicalExpertiseFolderProperty = new FieldNames.FieldName("MedicalExpertiseFolder");
        public static readonly FieldNames.FieldName expertiseTypeProperty = new FieldNames.FieldName("ExpertiseTypePodvid");
        public static readonly FieldNames.FieldName medicalExpertiseSchetsProperty = new FieldNames.FieldName("MedicalExpertiseSchets");
        public static readonly FieldNames.FieldName medicalRequestsProperty = new FieldNames.FieldName("MedicalRequests");
        public static readonly FieldNames.FieldName schetSluchAccomplishedsProperty = new FieldNames.FieldName("MedicalExpertiseSchetSluchAccomplisheds");
        public static readonly FieldNames.FieldName medicalExpertiseCriteriasProperty = new FieldNames.FieldName("MedicalExpertiseCriterias");
        public static readonly FieldNames.FieldName smoActsProperty = new FieldNames.FieldName("SmoActs");
        /// <summary>
        /// Unlike the other constants, this one is assigned in the static constructor, which runs
        /// after the field initializers above.
        /// </summary>
        public static readonly FieldNames.FieldName includedMoProperty;

        protected override void ApplyField(FieldContexts.FieldContext field, FieldNames.FieldName fieldName)
        {
            // Only the computed "IncludedMo" field is built here; every other field goes to the
            // base filler.
            if (Runtime2.TextComparer.AreEqual(Runtime2.FieldNameReader.GetName(Runtime2.ContextNameAccessor.Get(field)), "IncludedMo"))
            {
                // The text is built only while includedMo is null; otherwise neither branch writes
                // the field.
                if (includedMo == null)
                {
                    global::System.Text.StringBuilder text = new global::System.Text.StringBuilder();
                    // index counts every invoice link enumerated, including ones skipped below,
                    // and it is compared with the full collection count to decide whether a
                    // separator follows.
                    int index = 1;
                    // Organisation codes already added, so each organisation's name appears once
                    // even when several invoices point to it.
                    global::System.Collections.Generic.List<string> codes = new global::System.Collections.Generic.List<string>();
                    global::System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enumerator = Runtime2.EnumeratorProvider.GetEnumerator(Runtime2.SchetsAccessor.Get(this));
                    try
                    {
                        // The enumerator is advanced through the runtime helper and released in
                        // the finally block even if resolving an invoice throws.
                        while (Runtime2.EnumeratorStepper.MoveNext(enumerator))
                        {
                            // Links whose OMS invoice does not resolve to an OmsSchet give null
                            // and add nothing, but they still advance index.
                            OmsInvoices.OmsSchet schet = Runtime2.SchetResolver.GetOmsSchet((Medical.Schets.MedicalExpertiseSchet)enumerator.Current) as OmsInvoices.OmsSchet;
                            if (schet != null && !codes.Contains(Runtime2.StringFormatter.ToText(Runtime2.OrgFieldReader.GetCode(Runtime2.MedicalOrgAccessor.Get(schet)))))
                            {
                                codes.Add(Runtime2.StringFormatter.ToText(Runtime2.OrgFieldReader.GetCode(Runtime2.MedicalOrgAccessor.Get(schet))));
                                // The separator is left off only when the current position equals
                                // the collection count. With three links to organisations A, B and
                                // C in turn, the text becomes "A; B; C".
                                if (index == Runtime2.CollectionCounter.Count(Runtime2.SchetsAccessor.Get(this)))
                                    Runtime2.TextAppender.Append(text, Runtime2.StringFormatter.ToText(Runtime2.OrgFieldReader.GetName(Runtime2.MedicalOrgAccessor.Get(schet))));
                                else
                                    Runtime2.TextAppender.Append(text, Runtime2.TextJoiner.Concat(Runtime2.StringFormatter.ToText(Runtime2.OrgFieldReader.GetName(Runtime2.MedicalOrgAccessor.Get(schet))), "; "));
                            }
                            index++;
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                            Runtime2.Disposer.Dispose(enumerator);
                    }
                    // The joined names are written into the requested field, which is empty when
                    // there are no invoice links.
                    Runtime2.ValueWriter.SetValue(field, Runtime2.TextBuilderReader.GetText(text));
                    return;
                }
            }
            else
            {
                // Normal fields are filled by the base logic with the same field context and name.
                Runtime2.BaseFieldFiller.Fill(this, field, fieldName);
            }
        }

        static MedicalExpertise2()
        {
            // Set here instead of inline, and still assigned before any instance code can read it.
            includedMoProperty = new FieldNames.FieldName("IncludedMo");
        }

        protected override StageResults.ValidationResult ValidateStage(StageContexts.ValidationContext context)
        {
            // The base stage validation runs first, and the errors below are added to its result.
            StageResults.ValidationResult result = Runtime2.StageValidator.Validate(this, context);
            // Checks run only when a status is set and its code is above 0; new records start at 0
            // and pass.
            if (!Runtime2.StatusChecker.IsEmpty(Runtime2.StatusAccessor.Get(this)) && Runtime2.StatusReader.GetCode(Runtime2.StatusAccessor.Get(this)) > 0)
            {
                if (Runtime2.ControlTypeAccessor.Get(this) == null)
                {
                    // A control type is required once the record has left status 0; the error is
                    // attached to the F006ControlType field.
                    Runtime2.ErrorAdder.AddError(result, this, controlTypeProperty, "Обязательное поле");
                }
                if (Runtime2.StatusChecker.RequiresSchets(Runtime2.StatusAccessor.Get(this)))
                {
                    // SchetsCount is read as a plain field value, and a value that is missing or
                    // not an int counts the same as zero.
                    object count = Runtime2.FieldValueReader.GetValue(this, schetsCountProperty);
                    // The message names the target stage through StatusFormatter and asks for at
                    // least one selected invoice before moving on.
                    if (!(count is int) || (int)count == 0)
                        Runtime2.ErrorAdder.AddError(result, this, schetsCountProperty, Runtime2.MessageConcatenator.Concat("Для перехода к стадии ", Runtime2.StatusFormatter.Format(Runtime2.StatusAccessor.Get(this), null, null), " следует отобрать хотя бы 1 счёт"));
                }
            }
            return result;
        }
    }
}
