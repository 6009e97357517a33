/*
 * Defines a persistent entity bound to the data name "IXRARIX.SCHET_SLUCH_ACCOMPLISHED". It has
 * factory methods, overrides that the base class calls for record mappings, colour status,
 * sanction validation and computed totals, and typed accessors over its named fields. Each
 * accessor and override reaches the entity's data through Runtime2 helpers, by a field-name string
 * or by a static FieldName built once in the static constructor. BuildRecordMappings adds column
 * paths for the data that GetColorStatus and the archive rule read. FillTotalAmount locks on a
 * per-instance object that every constructor creates and sums FineSum or RetentionSum over
 * SchetActItems.
 */
using System;
using System.Runtime.Serialization;

namespace Medical.Billing
{
    /// <summary>
    /// The attribute works together with the (SerializationInfo, StreamingContext) constructor
    /// below, which rebuilds instances through the base class's own serialization path.
    /// </summary>
    [Serializable()]
    public class AccomplishedCaseInvoice : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// The data name passed here must stay identical to the string used by both Create
        /// overloads, or factory-built and directly constructed instances would be bound to
        /// different definitions.
        /// </summary>
        public AccomplishedCaseInvoice() : base("IXRARIX.SCHET_SLUCH_ACCOMPLISHED")
        {
            // syncRoot is readonly and FillTotalAmount locks on it, so each constructor must
            // assign it; there is no field initializer to rely on.
            syncRoot = new object();
        }

        /// <summary>
        /// CloneRecord calls this constructor, passing the data name read from the current
        /// instance, so a clone keeps the same definition even when it differs from the default
        /// name.
        /// </summary>
        protected AccomplishedCaseInvoice(string DataName) : base(DataName)
        {
            syncRoot = new object();
        }

        /// <summary>
        /// CreateWithKey calls this constructor to wrap an existing record identified by pkValue
        /// within a given object definition and session.
        /// </summary>
        protected AccomplishedCaseInvoice(
           Data2.ObjectDefinition od, Domain.Session apartment,
           object pkValue) : base(od, apartment, pkValue)
        {
            syncRoot = new object();
        }

        // Конструктор для сериализации.
        protected AccomplishedCaseInvoice(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Deserialization bypasses the other constructors, so the lock object is created here
            // too.
            syncRoot = new object();
        }

        /// <summary>
        /// With no session, the instance comes from EntityFactory; with a session, EntityLoader
        /// builds it inside that session. In both cases the result is cast to this type, so the
        /// factory must return an AccomplishedCaseInvoice for this data name. Create() and
        /// Create(true) bind to this overload, because key in the overload below has no default and
        /// bool is a closer match than object.
        /// </summary>
        public static AccomplishedCaseInvoice Create(bool initialize = true, Domain.Session session = null)
        {
            if (session == null)
            {
                return (AccomplishedCaseInvoice)Runtime2.EntityFactory.
                    Create("IXRARIX.SCHET_SLUCH_ACCOMPLISHED", initialize);
            }

            return (AccomplishedCaseInvoice)Runtime2.EntityLoader.
                Create(session, "IXRARIX.SCHET_SLUCH_ACCOMPLISHED", initialize);
        }

        /// <summary>
        /// Looks up an existing instance by key rather than making a new one: EntityCreator.Get
        /// without a session, EntityFinder.Get within one. A key typed as bool would bind to the
        /// overload above instead.
        /// </summary>
        public static AccomplishedCaseInvoice Create(object key, Domain.Session session = null)
        {
            if (session == null)
            {
                return (AccomplishedCaseInvoice)Runtime2.EntityCreator.
                    Get("IXRARIX.SCHET_SLUCH_ACCOMPLISHED", key);
            }

            return (AccomplishedCaseInvoice)Runtime2.EntityFinder.Get(session,
                "IXRARIX.SCHET_SLUCH_ACCOMPLISHED", key);
        }

        /// <summary>
        /// The base class calls this to materialise a keyed record. Overriding it makes such
        /// records come back as this type rather than a bare EntityInstance.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWithKey(Data2.ObjectDefinition definition,
            Domain.Session session, object primaryKey)
        {
            return new AccomplishedCaseInvoice(definition, session, primaryKey);
        }

        /// <summary>
        /// Only the data name is carried over here; whatever field values a clone needs are not set
        /// by this method.
        /// </summary>
        protected override EntityModels.EntityInstance CloneRecord()
        {
            return new AccomplishedCaseInvoice(Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// Starts from the QueryBuilder result and adds column paths according to the runtime type
        /// of context. Each ColumnSet lists a starting field followed by keys of related entities,
        /// forming a path. The type tests are checked in order, so a context matching more than one
        /// type takes only the first branch.
        /// </summary>
        public override QueryResults.ValidationResult BuildRecordMappings(
            QueryContexts.ValidationContext context)
        {
            QueryResults.ValidationResult result = Runtime2.QueryBuilder.Build(this, context);
            // For validation contexts, only the SUMV field is added. It is cast to
            // KeyAttributeInfo to pick the single-column ColumnSet constructor.
            if (context is ValidationContexts.ValidationContext)
            {
                Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(
                    (KeyAttributes.KeyAttributeInfo)sumvField));
            }
            else if (context is Coloring.ColoredRecord)
            {
                // Both colour types get the SchetZap→invoice path and, next, the
                // SchetSluchs→SchetZap→invoice path. GetColorStatus resolves the billing statement
                // through either route, preferring SchetZap.
                Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(new
                    Parameters.ParameterValue[]
                    {
                        schetZapField,
                        InsuranceClaimsExport.InvoiceRecord.InvoiceKey,
                    }));
                Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(new
                    Parameters.ParameterValue[]
                    {
                        schetSluchsField,
                        Insurance.Claims.AccountCase.SchetZapKey,
                        InsuranceClaimsExport.InvoiceRecord.InvoiceKey,
                    }));

                // Only the exact ColorType "COLOR_TYPE2" loads the expertise columns. Any other
                // value, "COLOR_TYPE" included, takes the else branch.
                if (Runtime2.StringMatcher.AreEqual(((Coloring.ColoredRecord)context).ColorType,
                        "COLOR_TYPE2"))
                {
                    // Loads the accepted flag and the expertise link of each MedicalExpertiseItems
                    // entry, which the COLOR_TYPE2 rule in GetColorStatus reads.
                    Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(new
                        Parameters.ParameterValue[]
                        {
                            medicalExpertiseItemsField,
                            Medical.Expertise.MedicalExpertiseItem.AcceptedKey,
                        }));
                    Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(new
                        Parameters.ParameterValue[]
                        {
                            medicalExpertiseItemsField,
                            Medical.Expertise.MedicalExpertiseItem.ExpertiseKey,
                        }));
                }
                else
                {
                    // Corrected and OuterActItems are added as single columns. GetColorStatus
                    // tests the OuterActItems count first in its COLOR_TYPE rule.
                    Runtime2.PropertyAdder.Add(result,
                        new Columns.ColumnSet(
                            (KeyAttributes.KeyAttributeInfo)correctedField));
                    Runtime2.PropertyAdder.Add(result,
                        new Columns.ColumnSet(
                            (KeyAttributes.KeyAttributeInfo)outerActItemsField));
                    // The act link of each SchetActItems entry is loaded here. GetColorStatus
                    // tests this collection's count and CaseInvoiceChecks.HasOpenIssues when there
                    // are no outer act items.
                    Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(
                        new Parameters.ParameterValue[]
                        {
                            schetActItemsField,
                            MedicalBilling.ActItems.ActItem.ActKey,
                        }));
                    // The EntityNameRef narrows the path to IXRARIX.MTR_SCHET_OUT before reading
                    // its state key. This matches the MtrSchetOut status check that can yield BLUE
                    // in GetColorStatus.
                    Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(
                        new Parameters.ParameterValue[]
                        {
                            schetSluchsField,
                            Insurance.Claims.AccountCase.SchetZapKey,
                            InsuranceClaimsExport.InvoiceRecord.InvoiceKey,
                            new EntityNames.EntityNameRef("IXRARIX.MTR_SCHET_OUT"),
                            global::Billing.SchetOut.MtrSchetOut.StateKey,
                        }));
                    // Narrows SchetSluchs to IXRARIX.MTR_SCHET_SLUCH, then follows the main result
                    // and its accepted key. These are the result links that the GREEN/RED loop in
                    // GetColorStatus walks.
                    Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(
                        new Parameters.ParameterValue[]
                        {
                            schetSluchsField,
                            new EntityNames.EntityNameRef("IXRARIX.MTR_SCHET_SLUCH"),
                            SchetSluch.SchetSluch2.SchetResultsSluchMainKey,
                            Results.SchetResults.schetSluchAcceptedKey,
                        }));
                }
            }
            else if (context is Archiving.ArchiveRule)
            {
                // Archive rules only need the status of the billing statement reached through
                // SchetZap and the invoice.
                Runtime2.PropertyAdder.Add(result, new Columns.ColumnSet(
                    new Parameters.ParameterValue[]
                    {
                        schetZapField,
                        InsuranceClaimsExport.InvoiceRecord.InvoiceKey,
                        MedicalBilling.BillingStatement.statusKey,
                    }));
            }

            // Contexts matching none of the three types get the QueryBuilder result unchanged.
            return result;
        }

        /// <summary>
        /// key selects the rule set ("COLOR_TYPE" or "COLOR_TYPE2"); field is only forwarded to
        /// ColorResolver.GetBaseColor. Every path that doesn't return GREEN, RED or BLUE ends in
        /// the base colour.
        /// </summary>
        public override string GetColorStatus(string key, string field)
        {
            // statement is resolved before the key is checked, because the COLOR_TYPE rule needs
            // its runtime type. It stays null when there is neither a SchetZap nor any SchetSluchs
            // item.
            MedicalBilling.BillingStatement statement = null;
            if (Runtime2.CaseInvoiceLinks.GetSchetZap(this) != null)
            {
                statement = Runtime2.InvoiceRecordLinks.GetSchet(Runtime2.CaseInvoiceLinks.GetSchetZap(this));
            }
            else if (Runtime2.CollectionCounter.Count(Runtime2.CaseInvoiceCollections.GetSchetSluchs(this)) > 0)
            {
                // Only element 0 of SchetSluchs is consulted, read here as an AccountCase. Its
                // SchetZap leads to the statement, so other items never affect the statement
                // choice.
                statement = Runtime2.InvoiceRecordLinks.GetSchet(
                    Runtime2.AccountCaseLinks.GetSchetZap((Insurance.Claims.
                        AccountCase)Runtime2.CollectionItems.GetAt(Runtime2.
                        CaseInvoiceCollections.GetSchetSluchs(this), 0)));
            }

            if (Runtime2.StringMatcher.AreEqual(key, "COLOR_TYPE"))
            {
                // A null statement fails the is test, as does any statement that isn't an
                // MtrAccountRecord. Such entries fall to the act-item test in the outer else-if.
                if (Runtime2.CollectionCounter.Count(Runtime2.CaseInvoiceCollections.GetSchetSluchs(this)) > 0 && statement is
                        MtrAccounts.MtrAccountRecord)
                {
                    // With outer act items, the result is GREEN as soon as one SchetSluch has a
                    // result whose accomplished case key differs from this entity's key, and RED
                    // otherwise. Example: with this key 10, results pointing to 10 and 10 give
                    // RED; one pointing to 12 gives GREEN. Items without a result never count
                    // toward GREEN.
                    if (Runtime2.CollectionCounter.Count(Runtime2.CaseInvoiceCollections.GetOuterActItems(this)) > 0)
                    {
                        System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enumerator =
                            Runtime2.EnumerableAccess.GetEnumerator(Runtime2.CaseInvoiceCollections.
                                GetSchetSluchs(this));
                        try
                        {
                            while (Runtime2.EnumeratorAccess.MoveNext(enumerator))
                            {
                                SchetSluch.SchetSluch2 schetSluch = (SchetSluch.SchetSluch2)enumerator.Current;
                                // The && chain short-circuits, so GetAccomplishedCase is never
                                // called with a null result and the key comparison never runs on a
                                // null accomplished case.
                                if (Runtime2.SchetSluchLinks.GetResult(schetSluch) != null &&
                                    Runtime2.SchetResultLinks.GetAccomplishedCase(Runtime2.SchetSluchLinks.GetResult(schetSluch)) != null && !
                                    Runtime2.ObjectComparer.AreEqual(Runtime2.EntityKeys.GetLinkedKey(Runtime2.SchetResultLinks.GetAccomplishedCase(
                                        Runtime2.SchetSluchLinks.GetResult(schetSluch))),
                                        Runtime2.EntityKeys.GetKey(this)))
                                {
                                    return "GREEN";
                                }
                            }
                        }
                        finally
                        {
                            // The finally block disposes the enumerator on the early GREEN return
                            // as well as after a full pass.
                            if (enumerator != null)
                            {
                                Runtime2.Disposer.Dispose(enumerator);
                            }
                        }

                        // Reached only after every SchetSluch was checked without a match,
                        // including when the collection gave no items to the enumerator.
                        return "RED";
                    }
                    else if (Runtime2.CollectionCounter.Count(Runtime2.CaseInvoiceCollections.GetSchetActItems(this)) > 0)
                    {
                        // Without outer act items, existing act items decide alone: GREEN when
                        // CaseInvoiceChecks.HasOpenIssues reports none, RED otherwise.
                        if (!Runtime2.CaseInvoiceChecks.HasOpenIssues(this))
                        {
                            return "GREEN";
                        }

                        return "RED";
                    }

                    // This is reached only when both act-item collections are empty. as yields
                    // null for any statement that isn't an MtrSchetOut, and then control falls to
                    // the base colour.
                    global::Billing.SchetOut.MtrSchetOut schetOut = statement as global::Billing.SchetOut.MtrSchetOut;
                    // BLUE needs the statement status to convert to exactly 1 and the primary code
                    // to be non-zero. ClearTotals sets the primary code to 0, so BLUE cannot come
                    // back until the code is set again.
                    if (schetOut != null && Runtime2.CodeConverter.ToInt32(
                            Runtime2.MtrSchetOutFields.GetStatus(schetOut)) == 1 &&
                        Runtime2.CodeConverter.ToInt32(
                            Runtime2.CaseInvoiceCodes.GetPrimaryCode(this)) != 0)
                    {
                        return "BLUE";
                    }
                }
                else if (Runtime2.CollectionCounter.Count(Runtime2.CaseInvoiceCollections.GetSchetActItems(this)) > 0)
                {
                    // The same act-item rule applies when the SchetSluchs/MtrAccountRecord test
                    // failed, so the statement type does not matter for GREEN or RED here.
                    if (!Runtime2.CaseInvoiceChecks.HasOpenIssues(this))
                    {
                        return "GREEN";
                    }

                    return "RED";
                }

                // For COLOR_TYPE with no linked SchetSluch on an MtrAccountRecord and no act
                // items, the base colour is used.
                return Runtime2.ColorResolver.GetBaseColor(this, key, field);
            }
            else if (Runtime2.StringMatcher.AreEqual(key, "COLOR_TYPE2"))
            {
                // Without any expertise item, the COLOR_TYPE2 branch skips straight to the base
                // colour.
                if (Runtime2.CollectionCounter.Count(Runtime2.CaseInvoiceCollections.GetMedicalExpertiseItems(this)) > 0)
                {
                    // hasAccepted and expertiseKinds carry state across the loop: any accepted
                    // item gives BLUE, but a second distinct expertise kind gives RED first.
                    // Example: kinds A, A with accepted false, true give BLUE; kinds A, B give RED
                    // on the second item whatever its flag says.
                    bool hasAccepted = false;
                    System.Collections.Hashtable expertiseKinds = new System.Collections.Hashtable();
                    System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enumerator =
                        Runtime2.EnumerableAccess.GetEnumerator(Runtime2.CaseInvoiceCollections.GetMedicalExpertiseItems(this));
                    try
                    {
                        while (Runtime2.EnumeratorAccess.MoveNext(enumerator))
                        {
                            Medical.Expertise.MedicalExpertiseItem expertiseItem = (Medical.Expertise.MedicalExpertiseItem)enumerator.Current;
                            // Items without a linked expertise are skipped entirely; their
                            // accepted flag is never read and their kind is never recorded.
                            if (Runtime2.ExpertiseItemLinks.GetExpertise(expertiseItem) != null)
                            {
                                // The value stored under AcceptedKey must be a boxed bool, because
                                // the unboxing cast in the check below requires it.
                                object accepted = Runtime2.FieldReader.GetValue(expertiseItem, Medical.Expertise.MedicalExpertiseItem.AcceptedKey);
                                // Kinds serve as hashtable keys with a constant value, so
                                // recording a kind already seen leaves the count unchanged and the
                                // count tracks distinct kinds.
                                Runtime2.HashtableWriter.Set(expertiseKinds, Runtime2.KeyConverter.ToKey(
                                        Runtime2.ExpertiseFields.GetKind(Runtime2.ExpertiseItemLinks.GetExpertise(expertiseItem))),
                                        true);
                                // The count is tested right after each insert, so a conflict is
                                // reported on the item that introduces the second kind, before
                                // that item's acceptance is considered.
                                if (Runtime2.HashtableCounter.Count(expertiseKinds) > 1)
                                {
                                    return "RED";
                                }
                                else if ((bool)accepted)
                                {
                                    hasAccepted = true;
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            Runtime2.Disposer.Dispose(enumerator);
                        }
                    }

                    // If no accepted item was seen, control leaves the branch and reaches the base
                    // colour below.
                    if (hasAccepted)
                    {
                        return "BLUE";
                    }
                }
            }

            // Reached for keys other than the two handled ones, and for COLOR_TYPE2 when there are
            // no expertise items or none was accepted.
            return Runtime2.ColorResolver.GetBaseColor(this, key, field);
        }

        /// <summary>
        /// Runs the base validation first and adds to its result. It then checks that the total of
        /// the case's sanctions does not exceed the case amount from
        /// CaseInvoiceAmounts.GetCaseAmount. The error is attached to the SchetSluchSanks field, so
        /// it shows against the sanctions collection.
        /// </summary>
        protected override ValidationResults.ValidationResult ValidateSanctionSum(
            ValidationContexts.ValidationContext context)
        {
            ValidationResults.ValidationResult result = Runtime2.SanctionValidation.ValidateBase(this, context);
            decimal sanctionTotal;
            // The total starts at zero, so an empty sanctions collection or one with only null
            // sums gives 0 and can never trigger the error.
            sanctionTotal = default(decimal);
            {
                System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enumerator =
                    Runtime2.EnumerableAccess.GetEnumerator(Runtime2.CaseInvoiceCollections.GetSchetSluchSanks(this));
                try
                {
                    while (Runtime2.EnumeratorAccess.MoveNext(enumerator))
                    {
                        global::Billing.Sanctions.CaseSanction sanction = (global::Billing.Sanctions.CaseSanction)enumerator.Current;
                        // Sanctions whose sum is null are skipped rather than counted as zero.
                        // Example: 300, null and 250 add up to 550.
                        if (!Runtime2.MoneyChecks.IsNull(Runtime2.CaseSanctionFields.GetSum(sanction)))
                        {
                            sanctionTotal = Runtime2.DecimalMath.Add(sanctionTotal, Runtime2.MoneyConverter.ToDecimal(
                                Runtime2.CaseSanctionFields.GetSum(sanction)));
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        Runtime2.Disposer.Dispose(enumerator);
                    }
                }
            }
            // && binds tighter than ||, so this reads (total > 0 and amount is null) or (amount
            // present and total > amount). Example: a total of 550 fails against 500 but passes
            // against 600. Any positive total fails when the amount is null, while a total equal
            // to the amount passes.
            if (Runtime2.DecimalCompare.IsGreater(sanctionTotal, decimal.Zero) &&
                    Runtime2.MoneyChecks.IsNull(Runtime2.CaseInvoiceAmounts.GetCaseAmount(this)) ||
                (!Runtime2.MoneyChecks.IsNull(Runtime2.CaseInvoiceAmounts.GetCaseAmount(this)) && Runtime2.DecimalCompare.IsGreater(
                     sanctionTotal, Runtime2.MoneyConverter.ToDecimal(
                         Runtime2.CaseInvoiceAmounts.GetCaseAmount(this)))))
            {
                Runtime2.ValidationMessages.AddError(result, this, schetSluchSanksField, "Сумма санкций не может превышать сумму выставленную");
            }

            return result;
        }

        /// <summary>
        /// The base initialization runs first and the two codes are zeroed after it, so the zeros
        /// are the final values even if the base step wrote these codes.
        /// </summary>
        protected override void ClearTotals()
        {
            Runtime2.InitializationBase.Initialize(this);
            Runtime2.CodeWriter.SetValue(Runtime2.CaseInvoiceCodes.GetPrimaryCode(this), 0);
            Runtime2.CodeWriter.SetValue(Runtime2.CaseInvoiceCodes.GetSecondaryCode(this), 0);
        }

        /// <summary>
        /// Fills computed totals when asked for a field. FineSum and RetentionSum are summed here
        /// over SchetActItems; every other field is passed with name to FieldFiller.FillBase. The
        /// whole call runs under this instance's syncRoot, so concurrent fills on one instance run
        /// one after another, while different instances do not block each other.
        /// </summary>
        protected override void FillTotalAmount(FieldContexts.FieldContext field,
           FieldNames.FieldName name)
        {
            object syncObject = syncRoot;
            Runtime2.SyncLock.Enter(syncObject);
            try
            {
                // The field name is read as text and compared with literal strings. These must
                // stay equal to the names given to fineSumField and retentionSumField in the
                // static constructor.
                string fieldName = Runtime2.TextConverter.ToText(Runtime2.FieldContextInfo.GetName(field));
                if (Runtime2.StringMatcher.AreEqual(fieldName, "FineSum"))
                {
                    decimal fineSum;
                    fineSum = default(decimal);
                    {
                        System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enumerator =
                            Runtime2.EnumerableAccess.GetEnumerator(Runtime2.CaseInvoiceCollections.GetSchetActItems(this));
                        MedicalBilling.ActItems.ActItem actItem;
                        try
                        {
                            while (Runtime2.EnumeratorAccess.MoveNext(enumerator))
                            {
                                actItem = (MedicalBilling.ActItems.ActItem)enumerator.Current;
                                // Act items with a null fine sum are skipped. Example: 100, null
                                // and 40.5 give 140.5; an empty collection gives 0.
                                if (!Runtime2.MoneyChecks.IsNull(Runtime2.ActItemSums.GetFineSum(actItem)))
                                {
                                    fineSum = Runtime2.DecimalMath.Add(fineSum, Runtime2.MoneyConverter.ToDecimal(
                                        Runtime2.ActItemSums.GetFineSum(actItem)));
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                Runtime2.Disposer.Dispose(enumerator);
                            }
                        }
                    }
                    // The sum is written even when it is zero, so the field never keeps an older
                    // value after a fill.
                    Runtime2.ValueWriter.SetValue(field, fineSum);
                }
                else if (Runtime2.StringMatcher.AreEqual(fieldName, "RetentionSum"))
                {
                    decimal retentionSum;
                    retentionSum = default(decimal);
                    {
                        System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enumerator =
                            Runtime2.EnumerableAccess.GetEnumerator(Runtime2.CaseInvoiceCollections.GetSchetActItems(this));
                        try
                        {
                            while (Runtime2.EnumeratorAccess.MoveNext(enumerator))
                            {
                                MedicalBilling.ActItems.ActItem item = (MedicalBilling.ActItems.ActItem)enumerator.Current;
                                // Retention follows the same rule as fines: null sums are skipped
                                // and the total starts at zero.
                                if (!Runtime2.MoneyChecks.IsNull(Runtime2.ActItemSums.GetRetentionSum(item)))
                                {
                                    retentionSum = Runtime2.DecimalMath.Add(retentionSum, Runtime2.MoneyConverter.ToDecimal(
                                        Runtime2.ActItemSums.GetRetentionSum(item)));
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                Runtime2.Disposer.Dispose(enumerator);
                            }
                        }
                    }
                    Runtime2.ValueWriter.SetValue(field, retentionSum);
                }
                else
                {
                    Runtime2.FieldFiller.FillBase(this, field, name);
                }
            }
            finally
            {
                // Exiting in finally pairs with the Enter above, so an exception while summing or
                // in FillBase still releases the lock.
                Runtime2.SyncLock.Exit(syncObject);
            }
        }

        // @Start::Declare
        public Types.IdValue SchetSluchAccomplishedId()
        {
            // These getters look the field up by its string name in EntityAccess.GetFields and
            // cast the returned field object to its value type. The string must match the column
            // name in the data definition and the static FieldName of the same column. They have
            // no setters in this class.
            return (Types.IdValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SchetSluchAccomplishedID");
        }

        public TextValues.TextValue CaseId()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "IDCASE");
        }

        public MoneyValues.MoneyValue SanctionMek()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SANK_MEK");
        }

        public MoneyValues.MoneyValue SanctionMee()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SANK_MEE");
        }

        public MoneyValues.MoneyValue SanctionEkmp()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SANK_EKMP");
        }

        public DateValues.DateValue ReferralDate()
        {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "NPR_DATE");
        }

        public DateValues.DateValue DateZ1()
        {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "DATE_Z_1");
        }

        public DateValues.DateValue DateZ2()
        {
            return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "DATE_Z_2");
        }

        public CodeValues.CodeValue TreatmentDaysCount()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "KD_Z");
        }

        public CodeValues.CodeValue NewbornMarker()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "VNOV_M");
        }

        public TextValues.TextValue MainCaseFlag()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "OS_SLUCH");
        }

        public CodeValues.CodeValue VbPrimary()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "VB_P");
        }

        public CodeValues.CodeValue PaymentMethodHidden()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "IDSP_HIDDEN");
        }

        public MoneyValues.MoneyValue CaseAmount()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SUMV");
        }

        public MoneyValues.MoneyValue PaidAmount()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SUMP");
        }

        public MoneyValues.MoneyValue TotalSanctionAmount()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SANK_IT");
        }

        public FlagValues.FlagValue IsReturned()
        {
            return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "VBR");
        }

        public FlagValues.FlagValue RejectionReason()
        {
            return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "P_OTK");
        }

        public CodeValues.CodeValue DispensaryGroup()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "P_DISP2");
        }

        public CodeValues.CodeValue HiddenResultD()
        {
            return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "RSLT_D_HIDDEN");
        }

        public FlagValues.FlagValue IsDelete()
        {
            return (FlagValues.FlagValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "IsDelete");
        }

        public MoneyValues.MoneyValue Tariff()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "TARIF");
        }

        public MoneyValues.MoneyValue RepeatSanctionMek()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SANK_MEK_POVT");
        }

        public MoneyValues.MoneyValue RefundRetentionProcent()
        {
            // RefundRetentionProcent, SumRefundMeans and ErrorCodeMeans use their names verbatim
            // as column keys, unlike the upper-case columns above, so the exact casing matters.
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "RefundRetentionProcent");
        }

        public MoneyValues.MoneyValue SumRefundMeans()
        {
            return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SumRefundMeans");
        }

        public TextValues.TextValue ErrorCodeMeans()
        {
            return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "ErrorCodeMeans");
        }

        public ReferenceCodes.CodeValue PaymentType()
        {
            // OPLATA, Corrected and MedicalExpertiseStatus come back as ReferenceCodes.CodeValue
            // rather than the CodeValues.CodeValue used for the plain code columns above.
            return (ReferenceCodes.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "OPLATA");
        }

        public ReferenceCodes.CodeValue Corrected()
        {
            return (ReferenceCodes.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "Corrected");
        }

        public ReferenceCodes.CodeValue MedicalExpertiseStatus()
        {
            return (ReferenceCodes.CodeValue)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseStatus");
        }

        public IxrarixMedicalTerms.MedicalTerm CareCondition()
        {
            // Reference getters convert the field through ValueConverter.ToEntity before the cast.
            // Each has a setter that writes through ValueWriter to the same named field, so getter
            // and setter names must change together.
            return (IxrarixMedicalTerms.MedicalTerm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "USL_OK"));
        }

        public void SetCareCondition(IxrarixMedicalTerms.MedicalTerm value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "USL_OK"), value);
        }

        public IxrarixMedicalType.MedicalType AidType()
        {
            return (IxrarixMedicalType.MedicalType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "VIDPOM"));
        }

        public void SetAidType(IxrarixMedicalType.MedicalType value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "VIDPOM"), value);
        }

        public MedicalForms.MedicalFormRecord ForPom()
        {
            return (MedicalForms.MedicalFormRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "FOR_POM"));
        }

        public void SetForPom(MedicalForms.MedicalFormRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "FOR_POM"), value);
        }

        public Medical.OrgRegistry.MedicalOrgForm ReferralDoctor()
        {
            return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "NPR_MO"));
        }

        public void SetReferralDoctor(Medical.OrgRegistry.MedicalOrgForm value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "NPR_MO"), value);
        }

        public Medical.OrgRegistry.MedicalOrgForm MedicalOrganization()
        {
            return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "LPU"));
        }

        public void SetMedicalOrganization(Medical.OrgRegistry.MedicalOrgForm value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "LPU"), value);
        }

        public IxrarixResult.Result Result()
        {
            return (IxrarixResult.Result)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "RSLT"));
        }

        public void SetResult(IxrarixResult.Result value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "RSLT"), value);
        }

        public Outcomes.OutcomeRecord Outcome()
        {
            return (Outcomes.OutcomeRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "ISHOD"));
        }

        public void SetOutcome(Outcomes.OutcomeRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "ISHOD"), value);
        }

        public InsuranceClaimsExport.InvoiceRecord SchetZap()
        {
            // SchetZap is the reference GetColorStatus tries first when resolving the billing
            // statement, ahead of the first SchetSluchs item.
            return (InsuranceClaimsExport.InvoiceRecord)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SchetZap"));
        }

        public void SetSchetZap(InsuranceClaimsExport.InvoiceRecord value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SchetZap"), value);
        }

        public MedicalRequests2.MedicalRequestItem MedicalRequestItem()
        {
            return (MedicalRequests2.MedicalRequestItem)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "MedicalRequestItem"));
        }

        public void SetMedicalRequestItem(MedicalRequests2.MedicalRequestItem value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "MedicalRequestItem"), value);
        }

        public Outer.Acts.OuterActItemConcat OuterActItemConcat()
        {
            return (Outer.Acts.OuterActItemConcat)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "OuterActItemConcat"));
        }

        public void SetOuterActItemConcat(Outer.Acts.OuterActItemConcat value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "OuterActItemConcat"), value);
        }

        public MedicalBilling.BillingStatement Schet()
        {
            // Schet is a separate reference to a BillingStatement; GetColorStatus does not read it
            // and instead derives the statement through SchetZap or SchetSluchs.
            return (MedicalBilling.BillingStatement)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "Schet"));
        }

        public void SetSchet(MedicalBilling.BillingStatement value)
        {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "Schet"), value);
        }

        public EntityCollections.EntityCollection SchetSluchs()
        {
            // Collection getters return the field object cast to EntityCollection. The overrides
            // above reach the same collections through Runtime2.CaseInvoiceCollections instead.
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SchetSluchs");
        }

        public EntityCollections.EntityCollection SchetSluchSanks()
        {
            // SchetSluchSanks holds the sanctions that ValidateSanctionSum adds up and against
            // which it reports its error.
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SchetSluchSanks");
        }

        public EntityCollections.EntityCollection MedicalRequestItems()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "MedicalRequestItems");
        }

        public EntityCollections.EntityCollection SchetActItems()
        {
            // SchetActItems feeds both FineSum and RetentionSum in FillTotalAmount and the
            // GREEN/RED act-item rule in GetColorStatus.
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SchetActItems");
        }

        public EntityCollections.EntityCollection OuterActItems()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "OuterActItems");
        }

        public EntityCollections.EntityCollection MedicalExpertiseItems()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseItems");
        }

        public EntityCollections.EntityCollection MedicalErrors()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "MedicalErrors");
        }

        public EntityCollections.EntityCollection PaymentsSluchs()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "PaymentsSluchs");
        }

        public EntityCollections.EntityCollection SmoActItems()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "SmoActItems");
        }

        public EntityCollections.EntityCollection MedicalExpertiseSchetSluchAccomplisheds()
        {
            return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(
           Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseSchetSluchAccomplisheds");
        }

        /// <summary>
        /// The lock object is private to each instance and, in this class, only FillTotalAmount
        /// takes it.
        /// </summary>
        private readonly object syncRoot;

        /// <summary>
        /// The FieldName statics give BuildRecordMappings and ValidateSanctionSum typed handles for
        /// columns. Each is built once in the static constructor from the same string the matching
        /// accessor uses.
        /// </summary>
        private static readonly FieldNames.FieldName schetSluchAccomplishedIdField;

        private static readonly FieldNames.FieldName idCaseField;

        private static readonly FieldNames.FieldName sankMekField;

        private static readonly FieldNames.FieldName sankMeeField;

        private static readonly FieldNames.FieldName sankEkmpField;

        private static readonly FieldNames.FieldName nprDateField;

        private static readonly FieldNames.FieldName dateZ1Field;

        private static readonly FieldNames.FieldName dateZ2Field;

        private static readonly FieldNames.FieldName kdZField;

        private static readonly FieldNames.FieldName vnovMField;

        private static readonly FieldNames.FieldName osSluchField;

        private static readonly FieldNames.FieldName vbPField;

        private static readonly FieldNames.FieldName idspHiddenField;

        /// <summary>
        /// sumvField is the only column BuildRecordMappings adds for validation contexts.
        /// </summary>
        private static readonly FieldNames.FieldName sumvField;

        private static readonly FieldNames.FieldName sumpField;

        private static readonly FieldNames.FieldName sankItField;

        private static readonly FieldNames.FieldName vbrField;

        private static readonly FieldNames.FieldName pOtkField;

        private static readonly FieldNames.FieldName pDisp2Field;

        private static readonly FieldNames.FieldName rsltDHiddenField;

        private static readonly FieldNames.FieldName isDeleteField;

        private static readonly FieldNames.FieldName tarifField;

        private static readonly FieldNames.FieldName sankMekPovtField;

        private static readonly FieldNames.FieldName refundRetentionProcentField;

        private static readonly FieldNames.FieldName sumRefundMeansField;

        private static readonly FieldNames.FieldName errorCodeMeansField;

        private static readonly FieldNames.FieldName oplataField;

        private static readonly FieldNames.FieldName correctedField;

        private static readonly FieldNames.FieldName medicalExpertiseStatusField;

        private static readonly FieldNames.FieldName uslOkField;

        private static readonly FieldNames.FieldName vidpomField;

        private static readonly FieldNames.FieldName forPomField;

        private static readonly FieldNames.FieldName nprMoField;

        private static readonly FieldNames.FieldName lpuField;

        private static readonly FieldNames.FieldName rsltField;

        private static readonly FieldNames.FieldName ishodField;

        private static readonly FieldNames.FieldName idspField;

        /// <summary>
        /// schetZapField starts the invoice paths used for colouring and archiving.
        /// </summary>
        private static readonly FieldNames.FieldName schetZapField;

        private static readonly FieldNames.FieldName rsltDField;

        private static readonly FieldNames.FieldName medicalRequestItemField;

        private static readonly FieldNames.FieldName outerActItemConcatField;

        private static readonly FieldNames.FieldName schetField;

        /// <summary>
        /// schetSluchsField starts three colouring paths: to the invoice, to the MTR_SCHET_OUT
        /// state and to the MTR_SCHET_SLUCH result.
        /// </summary>
        private static readonly FieldNames.FieldName schetSluchsField;

        /// <summary>
        /// schetSluchSanksField is the field ValidateSanctionSum attaches its error to.
        /// </summary>
        private static readonly FieldNames.FieldName schetSluchSanksField;

        private static readonly FieldNames.FieldName medicalRequestItemsField;

        private static readonly FieldNames.FieldName schetActItemsField;

        private static readonly FieldNames.FieldName outerActItemsField;

        private static readonly FieldNames.FieldName medicalExpertiseItemsField;

        private static readonly FieldNames.FieldName medicalErrorsField;

        private static readonly FieldNames.FieldName paymentsSluchsField;

        private static readonly FieldNames.FieldName smoActItemsField;

        private static readonly FieldNames.FieldName medicalExpertiseSchetSluchAccomplishedsField;

        /// <summary>
        /// FineSum and RetentionSum have no typed accessors here; their values are produced by
        /// FillTotalAmount, whose string comparisons must match these names.
        /// </summary>
        private static readonly FieldNames.FieldName fineSumField;

        private static readonly FieldNames.FieldName retentionSumField;

        /// <summary>
        /// The runtime runs the static constructor before the type is first used, so every
        /// FieldName is set before any override or mapping reads it. Renaming a column means
        /// changing its string here and in the matching accessor.
        /// </summary>
        static AccomplishedCaseInvoice()
        {
            schetSluchAccomplishedIdField = new FieldNames.FieldName("SchetSluchAccomplishedID");
            idCaseField = new FieldNames.FieldName("IDCASE");
            sankMekField = new FieldNames.FieldName("SANK_MEK");
            sankMeeField = new FieldNames.FieldName("SANK_MEE");
            sankEkmpField = new FieldNames.FieldName("SANK_EKMP");
            nprDateField = new FieldNames.FieldName("NPR_DATE");
            dateZ1Field = new FieldNames.FieldName("DATE_Z_1");
            dateZ2Field = new FieldNames.FieldName("DATE_Z_2");
            kdZField = new FieldNames.FieldName("KD_Z");
            vnovMField = new FieldNames.FieldName("VNOV_M");
            osSluchField = new FieldNames.FieldName("OS_SLUCH");
            vbPField = new FieldNames.FieldName("VB_P");
            idspHiddenField = new FieldNames.FieldName("IDSP_HIDDEN");
            sumvField = new FieldNames.FieldName("SUMV");
            sumpField = new FieldNames.FieldName("SUMP");
            sankItField = new FieldNames.FieldName("SANK_IT");
            vbrField = new FieldNames.FieldName("VBR");
            pOtkField = new FieldNames.FieldName("P_OTK");
            pDisp2Field = new FieldNames.FieldName("P_DISP2");
            rsltDHiddenField = new FieldNames.FieldName("RSLT_D_HIDDEN");
            isDeleteField = new FieldNames.FieldName("IsDelete");
            tarifField = new FieldNames.FieldName("TARIF");
            sankMekPovtField = new FieldNames.FieldName("SANK_MEK_POVT");
            refundRetentionProcentField = new FieldNames.FieldName("RefundRetentionProcent");
            sumRefundMeansField = new FieldNames.FieldName("SumRefundMeans");
            errorCodeMeansField = new FieldNames.FieldName("ErrorCodeMeans");
            oplataField = new FieldNames.FieldName("OPLATA");
            correctedField = new FieldNames.FieldName("Corrected");
            medicalExpertiseStatusField = new FieldNames.FieldName("MedicalExpertiseStatus");
            uslOkField = new FieldNames.FieldName("USL_OK");
            vidpomField = new FieldNames.FieldName("VIDPOM");
            forPomField = new FieldNames.FieldName("FOR_POM");
            nprMoField = new FieldNames.FieldName("NPR_MO");
            lpuField = new FieldNames.FieldName("LPU");
            rsltField = new FieldNames.FieldName("RSLT");
            ishodField = new FieldNames.FieldName("ISHOD");
            idspField = new FieldNames.FieldName("IDSP");
            schetZapField = new FieldNames.FieldName("SchetZap");
            rsltDField = new FieldNames.FieldName("RSLT_D");
            medicalRequestItemField = new FieldNames.FieldName("MedicalRequestItem");
            outerActItemConcatField = new FieldNames.FieldName("OuterActItemConcat");
            schetField = new FieldNames.FieldName("Schet");
            schetSluchsField = new FieldNames.FieldName("SchetSluchs");
            schetSluchSanksField = new FieldNames.FieldName("SchetSluchSanks");
            medicalRequestItemsField = new FieldNames.FieldName("MedicalRequestItems");
            schetActItemsField = new FieldNames.FieldName("SchetActItems");
            outerActItemsField = new FieldNames.FieldName("OuterActItems");
            medicalExpertiseItemsField = new FieldNames.FieldName("MedicalExpertiseItems");
            medicalErrorsField = new FieldNames.FieldName("MedicalErrors");
            paymentsSluchsField = new FieldNames.FieldName("PaymentsSluchs");
            smoActItemsField = new FieldNames.FieldName("SmoActItems");
            medicalExpertiseSchetSluchAccomplishedsField = new FieldNames.FieldName("MedicalExpertiseSchetSluchAccomplisheds");
            fineSumField = new FieldNames.FieldName("FineSum");
            retentionSumField = new FieldNames.FieldName("RetentionSum");
        }

        // @End::Declare
    }
}
