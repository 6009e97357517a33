/*
 * Defines a persistent entity stored under the data name IES.MAIN_MEDICAL_ACT. It exposes its
 * stored fields through accessors that look each field up by name, and through static field-name
 * keys. Instances come from GetInstance or GetInstanceFromKey: with no session they take a
 * standalone path, and with a session a session-bound one. CollectChildren fills the derived
 * fields MedicalRequestItems, MedicalErrors, ActSum and ItemsCount by walking the child acts and
 * using the MainActType code 0, 1 or 2 to pick which item set of each act to read. Those four
 * results are kept in cache fields of the class, so later calls reuse the cached value instead of
 * walking the acts again, while IsSended is worked out on every call.
 */
namespace MedicalActModels {
    [System.SerializableAttribute()] public partial class MainMedicalAct : Common.Data.PersistentObjectBase {
        /// <summary>
        /// Each static key wraps the same column name that the matching accessor passes as a string
        /// literal to FieldAccessor.GetField. The accessors do not read these keys, so renaming a
        /// field means changing both the key and the literal. In this class only BuildQuery uses
        /// the keys, and it uses three of them.
        /// </summary>
        public static FieldNames.FieldName MainMedicalActIdKey = new FieldNames.FieldName("MainMedicalActID");
        public static FieldNames.FieldName NumberKey = new FieldNames.FieldName("Number");
        public static FieldNames.FieldName IsConfirmKey = new FieldNames.FieldName("IsConfirm");
        public static FieldNames.FieldName DatePostKey = new FieldNames.FieldName("DatePost");
        public static FieldNames.FieldName DateConfirmKey = new FieldNames.FieldName("DateConfirm");
        public static FieldNames.FieldName DateOfPayKey = new FieldNames.FieldName("DateOfPay");
        public static FieldNames.FieldName IsArchiveKey = new FieldNames.FieldName("IsArchive");
        public static FieldNames.FieldName ExpertiseDateKey = new FieldNames.FieldName("ExpertiseDate");
        public static FieldNames.FieldName AdditionalNumberKey = new FieldNames.FieldName("AdditionalNumber");
        public static FieldNames.FieldName NumberByTypeInYearKey = new FieldNames.FieldName("NumberByTypeInYear");
        public static FieldNames.FieldName NumberInYearKey = new FieldNames.FieldName("NumberInYear");
        public static FieldNames.FieldName MainActTypeKey = new FieldNames.FieldName("MainActType");
        public static FieldNames.FieldName MedicalRequestKey = new FieldNames.FieldName("MedicalRequest");
        public static FieldNames.FieldName F006ControlTypeKey = new FieldNames.FieldName("F006ControlType");
        public static FieldNames.FieldName WorkerKey = new FieldNames.FieldName("Worker");
        public static FieldNames.FieldName MedicalActsKey = new FieldNames.FieldName("MedicalActs");
        /// <summary>
        /// ItemsCount, ActSum, MedicalRequestItems, MedicalErrors and IsSended have no accessor in
        /// this class. CollectChildren produces their values by name.
        /// </summary>
        public static FieldNames.FieldName ItemsCountKey = new FieldNames.FieldName("ItemsCount");
        public static FieldNames.FieldName ActSumKey = new FieldNames.FieldName("ActSum");
        public static FieldNames.FieldName MedicalRequestItemsKey = new FieldNames.FieldName("MedicalRequestItems");
        public static FieldNames.FieldName MedicalErrorsKey = new FieldNames.FieldName("MedicalErrors");
        public static FieldNames.FieldName IsSendedKey = new FieldNames.FieldName("IsSended");
        /// <summary>
        /// The public constructor binds a new object to the IES.MAIN_MEDICAL_ACT data name, which
        /// is the same name the static factory methods pass to the runtime.
        /// </summary>
        public MainMedicalAct() : 
                base("IES.MAIN_MEDICAL_ACT") {
        }
        /// <summary>
        /// Takes the data name as a parameter. CreateClone calls it with the name read from the
        /// current instance.
        /// </summary>
        protected MainMedicalAct(string DataName) : 
                base(DataName) {
        }
        /// <summary>
        /// Builds an object tied to a definition, a session and a primary key value. CreateInstance
        /// uses this path.
        /// </summary>
        protected MainMedicalAct(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        /// <summary>
        /// Deserialization constructor; it forwards the SerializationInfo and StreamingContext
        /// unchanged to the base class.
        /// </summary>
        protected MainMedicalAct(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        /// <summary>
        /// Factory override, so the base class produces objects of this type when it builds one
        /// from a definition, a session and a key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
            return new MainMedicalAct(definition, session, primaryKey);
        }
        /// <summary>
        /// The clone receives only this object's data name, not its session or key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateClone() {
            return new MainMedicalAct(Runtime2.EntityHelper.GetDataName(this));
        }
        /// <summary>
        /// Value fields such as this ID and the text, flag, date and code fields below return the
        /// field object itself, cast to its value type. None of them has a setter in this class.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()] public Types.IdValue MainMedicalActId() {
            return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MainMedicalActID")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public TextValue Number() {
            return ((TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public FlagValue IsConfirm() {
            return ((FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsConfirm")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public DateValue DatePost() {
            return ((DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DatePost")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public DateValue DateConfirm() {
            return ((DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateConfirm")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public DateValue DateOfPay() {
            return ((DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateOfPay")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public FlagValue IsArchive() {
            return ((FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsArchive")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public DateValue ExpertiseDate() {
            return ((DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseDate")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public TextValue AdditionalNumber() {
            return ((TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AdditionalNumber")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public TextValue NumberByTypeInYear() {
            return ((TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NumberByTypeInYear")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public TextValue NumberInYear() {
            return ((TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NumberInYear")));
        }
        [System.Runtime.CompilerServices.SpecialName()] public CodeValue MainActType() {
            return ((CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MainActType")));
        }
        /// <summary>
        /// Reference fields differ from the value accessors above: the field object goes through
        /// ValueConverter.GetValue to reach the linked entity. Each one has a matching Set method
        /// that writes to the same named field through ValueWriter.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()] public MedicalRequests.MedicalRequest MedicalRequest() {
            return ((MedicalRequests.MedicalRequest)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalRequest"))));
        }
        /// <summary>
        /// Writes to the same "MedicalRequest" field that the getter reads, so a set followed by a
        /// get goes through the same field object.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()] public void SetMedicalRequest(MedicalRequests.MedicalRequest value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalRequest"), value);
        }
        [System.Runtime.CompilerServices.SpecialName()] public Ies.Entities.ControlTypeEntity F006ControlType() {
            return ((Ies.Entities.ControlTypeEntity)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F006ControlType"))));
        }
        [System.Runtime.CompilerServices.SpecialName()] public void SetF006ControlType(Ies.Entities.ControlTypeEntity value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F006ControlType"), value);
        }
        [System.Runtime.CompilerServices.SpecialName()] public Staff.Worker Worker() {
            return ((Staff.Worker)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"))));
        }
        [System.Runtime.CompilerServices.SpecialName()] public void SetWorker(Staff.Worker value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"), value);
        }
        /// <summary>
        /// The child collection is returned as the field object itself, with no ValueConverter
        /// step.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()] public EntityCollection MedicalActs() {
            return ((EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalActs")));
        }
        /// <summary>
        /// With no session, EntityFactory creates an unattached object; with a session,
        /// EntityLoader creates it within that session. The initialize flag is passed through
        /// unchanged in both cases.
        /// </summary>
        public static MainMedicalAct GetInstance(bool initialize = true, Domain.Session session = null) {
            if ((session == null)) {
                return ((MainMedicalAct)(Runtime2.EntityFactory.Create("IES.MAIN_MEDICAL_ACT", initialize)));
            }
            return ((MainMedicalAct)(Runtime2.EntityLoader.Load(session, "IES.MAIN_MEDICAL_ACT", initialize)));
        }
        /// <summary>
        /// Lookup by primary key uses the same session split: with no session an object is built
        /// around the key, and with a session the key is searched for within it.
        /// </summary>
        public static MainMedicalAct GetInstanceFromKey(object key, Domain.Session session = null) {
            if ((session == null)) {
                return ((MainMedicalAct)(Runtime2.EntityCreator.CreateByKey("IES.MAIN_MEDICAL_ACT", key)));
            }
            return ((MainMedicalAct)(Runtime2.EntityFinder.FindByKey(session, "IES.MAIN_MEDICAL_ACT", key)));
        }
        /// <summary>
        /// Starts from the result the runtime query builder makes for this object, then appends
        /// Worker, IsArchive and IsConfirm to it.
        /// </summary>
        public override ValidationResult BuildQuery(ValidationContext context) {
            ValidationResult result = Runtime2.QueryBuilder.Build(this, context);
            // The appends happen after Build returns, so these three members come on top of
            // whatever the builder already put in the result.
            Runtime2.MemberAppender.Append(result, WorkerKey);
            Runtime2.MemberAppender.Append(result, IsArchiveKey);
            Runtime2.MemberAppender.Append(result, IsConfirmKey);
            return result;
        }
        /// <summary>
        /// The runtime initializer handles the changed field first. Only afterwards is the context
        /// registered as Editable, so the initializer sees the change before the registration.
        /// </summary>
        public override void ResolveField(ChangeContext context, EntityModels.EntityInstance instance, string fieldName, ChangeInfo changeInfo) {
            Runtime2.EntityInitializer.Initialize(this, context, instance, fieldName, changeInfo);
            Runtime2.FieldRegistry.Register(context, EntityModels.EntityInstance.Editable);
        }
        /// <summary>
        /// Fills one field per call by dispatching on the field's name. Each of the four derived
        /// fields follows one pattern: the first call walks the child acts and stores the result in
        /// a cache field, and later calls reuse that cache. A matched branch returns at once, and
        /// an unmatched name falls through to the base reader at the end.
        /// </summary>
        protected override void CollectChildren(FieldContext field, FieldNames.FieldName fieldName) {
            // The name is compared with TextComparer against string literals, which must match the
            // names in the static keys.
            string name = Runtime2.NameReader.GetText(Runtime2.FieldContextReader.GetFieldName(field));
            System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> actEnumerator;
            System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> itemEnumerator;
            if ((Runtime2.TextComparer.AreEqual(name, "MedicalRequestItems") == true)) {
                global::MedicalActs.MedicalAct act;
                MedicalRequests2.MedicalRequestItem firstItem, secondItem, defaultItem;
                // A null cache means the list has not been built yet. The cache is set to the
                // field's own collection, so the items added below go straight into the field and
                // stay reachable on later calls.
                if ((cachedRequestItems == null)) {
                    cachedRequestItems = ((EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                    // Outer walk over the child acts. Every enumerator opened here and below is
                    // disposed in a finally block, even if a cast or an add throws.
                    actEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MainActReader.GetMedicalActs(this));
                    try {
                        for (; Runtime2.EnumeratorReader.MoveNext(actEnumerator); ) {
                            act = ((global::MedicalActs.MedicalAct)(actEnumerator.Current));
                            // MainActType is read from this object, not from the act, so every act
                            // takes the same branch. Code 1 reads each act's first-type items,
                            // code 2 the second-type items and code 0 the default-type items; any
                            // other code adds nothing. Example: with code 2 and two acts holding 3
                            // and 4 second-type items, the field gets 7 items, in act order.
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 1)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetFirstTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        firstItem = ((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current));
                                        Runtime2.CollectionWriter.Add(cachedRequestItems, firstItem);
                                    }
                                    // continue skips the code 2 and code 0 checks for this act.
                                    // The finally block still disposes the item enumerator before
                                    // the next act starts.
                                    continue;
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                            // Reached only when the code is not 1. Its continue likewise skips the
                            // code 0 check.
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 2)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetSecondTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        secondItem = ((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current));
                                        Runtime2.CollectionWriter.Add(cachedRequestItems, secondItem);
                                    }
                                    continue;
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                            // The last case needs no continue, since the act loop body ends after
                            // it.
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 0)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetDefaultTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        defaultItem = ((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current));
                                        Runtime2.CollectionWriter.Add(cachedRequestItems, defaultItem);
                                    }
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        if ((actEnumerator != null)) {
                            Runtime2.Disposer.Dispose(actEnumerator);
                        }
                    }
                }
                else {
                    // Cache already built: the cached items are copied into whatever collection
                    // the field holds now, and the acts are not read again. Changes to the acts
                    // after the first fill therefore do not show up here.
                    EntityCollection target = ((EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                    actEnumerator = Runtime2.SequenceReader.GetEnumerator(cachedRequestItems);
                    EntityModels.EntityInstance cachedItem;
                    try {
                        for (; Runtime2.EnumeratorReader.MoveNext(actEnumerator); ) {
                            cachedItem = actEnumerator.Current;
                            Runtime2.CollectionWriter.Add(target, cachedItem);
                        }
                    }
                    finally {
                        if ((actEnumerator != null)) {
                            Runtime2.Disposer.Dispose(actEnumerator);
                        }
                    }
                }
                // Returning here keeps the later name checks from running for this field.
                return;
            }
            // Uses the same caching and type choice as MedicalRequestItems, but one level deeper:
            // for every selected item of every act, all of that item's errors are appended.
            // Example: code 1 and one act whose two first-type items carry 2 and 0 errors gives 2
            // errors.
            if ((Runtime2.TextComparer.AreEqual(name, "MedicalErrors") == true)) {
                global::MedicalActs.MedicalAct act;
                System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> errorEnumerator;
                Medical.MedicalError firstError, secondError, defaultError;
                // On the first fill, the cache again becomes the field's own collection.
                if ((cachedMedicalErrors == null)) {
                    cachedMedicalErrors = ((EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                    actEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MainActReader.GetMedicalActs(this));
                    try {
                        for (; Runtime2.EnumeratorReader.MoveNext(actEnumerator); ) {
                            act = ((global::MedicalActs.MedicalAct)(actEnumerator.Current));
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 1)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetFirstTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        // A new error enumerator is opened for each item and
                                        // disposed in its own finally block before the next item.
                                        errorEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.RequestItemReader.GetMedicalErrors(((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current))));
                                        try {
                                            for (; Runtime2.EnumeratorReader.MoveNext(errorEnumerator); ) {
                                                firstError = ((Medical.MedicalError)(errorEnumerator.Current));
                                                Runtime2.CollectionWriter.Add(cachedMedicalErrors, firstError);
                                            }
                                        }
                                        finally {
                                            if ((errorEnumerator != null)) {
                                                Runtime2.Disposer.Dispose(errorEnumerator);
                                            }
                                        }
                                    }
                                    // After the full item loop, continue moves on to the next act,
                                    // skipping the code 2 and code 0 checks.
                                    continue;
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 2)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetSecondTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        errorEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.RequestItemReader.GetMedicalErrors(((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current))));
                                        try {
                                            for (; Runtime2.EnumeratorReader.MoveNext(errorEnumerator); ) {
                                                secondError = ((Medical.MedicalError)(errorEnumerator.Current));
                                                Runtime2.CollectionWriter.Add(cachedMedicalErrors, secondError);
                                            }
                                        }
                                        finally {
                                            if ((errorEnumerator != null)) {
                                                Runtime2.Disposer.Dispose(errorEnumerator);
                                            }
                                        }
                                    }
                                    continue;
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 0)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetDefaultTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        errorEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.RequestItemReader.GetMedicalErrors(((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current))));
                                        try {
                                            for (; Runtime2.EnumeratorReader.MoveNext(errorEnumerator); ) {
                                                defaultError = ((Medical.MedicalError)(errorEnumerator.Current));
                                                Runtime2.CollectionWriter.Add(cachedMedicalErrors, defaultError);
                                            }
                                        }
                                        finally {
                                            if ((errorEnumerator != null)) {
                                                Runtime2.Disposer.Dispose(errorEnumerator);
                                            }
                                        }
                                    }
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        if ((actEnumerator != null)) {
                            Runtime2.Disposer.Dispose(actEnumerator);
                        }
                    }
                }
                else {
                    // Later calls copy the cached errors into the field's current collection
                    // without walking the acts.
                    EntityCollection target = ((EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                    actEnumerator = Runtime2.SequenceReader.GetEnumerator(cachedMedicalErrors);
                    try {
                        for (; Runtime2.EnumeratorReader.MoveNext(actEnumerator); ) {
                            EntityModels.EntityInstance cachedError = actEnumerator.Current;
                            Runtime2.CollectionWriter.Add(target, cachedError);
                        }
                    }
                    finally {
                        if ((actEnumerator != null)) {
                            Runtime2.Disposer.Dispose(actEnumerator);
                        }
                    }
                }
                return;
            }
            // For each act, ActSum adds the act's own sum and then, for codes 1 and 2, the sums of
            // its selected items that are present; code 0 adds only the act sums. Example: code 1,
            // acts with sums 100 and 50, the first act's items with sums 10 and 20, and the second
            // act's one item with no sum gives 100 + 10 + 20 + 50 = 180.
            if ((Runtime2.TextComparer.AreEqual(name, "ActSum") == true)) {
                // Zero marks the total as not yet computed, so a total that really is zero is
                // worked out again on every call.
                if ((Runtime2.DecimalComparer.AreEqual(cachedActSum, decimal.Zero) == true)) {
                    actEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MainActReader.GetMedicalActs(this));
                    try {
                        for (; Runtime2.EnumeratorReader.MoveNext(actEnumerator); ) {
                            global::MedicalActs.MedicalAct act = ((global::MedicalActs.MedicalAct)(actEnumerator.Current));
                            // The act's own sum is added before its items, whatever the code, so
                            // code 0 and any other code still add act sums.
                            cachedActSum = Runtime2.DecimalMath.Add(cachedActSum, Runtime2.AmountConverter.ToDecimal(Runtime2.ActSumReader.GetActSum(act)));
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 1)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetFirstTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        MedicalRequests2.MedicalRequestItem item = ((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current));
                                        // An item sum is skipped both when the reference is null
                                        // and when NullValueChecker reports it as null, so a
                                        // missing item sum adds nothing to the total.
                                        if (((Runtime2.ItemSumReader.GetSum(item) != null) 
                                                    && (Runtime2.NullValueChecker.IsNull(Runtime2.ItemSumReader.GetSum(item)) == false))) {
                                            cachedActSum = Runtime2.DecimalMath.Add(cachedActSum, Runtime2.AmountConverter.ToDecimal(Runtime2.ItemSumReader.GetSum(item)));
                                        }
                                    }
                                    continue;
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                            // The code 2 branch mirrors code 1. Nothing is checked after it, so it
                            // needs no continue.
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 2)) {
                                itemEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MedicalActReader.GetSecondTypeItems(act));
                                try {
                                    for (; Runtime2.EnumeratorReader.MoveNext(itemEnumerator); ) {
                                        MedicalRequests2.MedicalRequestItem item = ((MedicalRequests2.MedicalRequestItem)(itemEnumerator.Current));
                                        if (((Runtime2.ItemSumReader.GetSum(item) != null) 
                                                    && (Runtime2.NullValueChecker.IsNull(Runtime2.ItemSumReader.GetSum(item)) == false))) {
                                            cachedActSum = Runtime2.DecimalMath.Add(cachedActSum, Runtime2.AmountConverter.ToDecimal(Runtime2.ItemSumReader.GetSum(item)));
                                        }
                                    }
                                }
                                finally {
                                    if ((itemEnumerator != null)) {
                                        Runtime2.Disposer.Dispose(itemEnumerator);
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        if ((actEnumerator != null)) {
                            Runtime2.Disposer.Dispose(actEnumerator);
                        }
                    }
                    // After the walk, the computed decimal is written into the field as an object.
                    Runtime2.ValueWriter.SetValue(field, ((object)(cachedActSum)));
                    return;
                }
                // Nonzero cache: the stored total is written without walking the acts.
                Runtime2.ValueWriter.SetValue(field, ((object)(cachedActSum)));
                return;
            }
            // ItemsCount adds up, for each act, the size of the item set chosen by the code, with
            // the same 0, 1 and 2 choice as above; nothing is counted for any other code. Example:
            // code 0 and three acts with 2, 0 and 5 default-type items gives 7.
            if ((Runtime2.TextComparer.AreEqual(name, "ItemsCount") == true)) {
                // Zero is the not-yet-counted marker, so when the acts hold no selected items the
                // count is taken again on every call.
                if ((cachedItemsCount == 0)) {
                    actEnumerator = Runtime2.SequenceReader.GetEnumerator(Runtime2.MainActReader.GetMedicalActs(this));
                    try {
                        for (; Runtime2.EnumeratorReader.MoveNext(actEnumerator); ) {
                            global::MedicalActs.MedicalAct act = ((global::MedicalActs.MedicalAct)(actEnumerator.Current));
                            // Sizes come from CollectionCounter.GetCount on each item set, with no
                            // walk over the items themselves.
                            if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 1)) {
                                cachedItemsCount = (cachedItemsCount + Runtime2.CollectionCounter.GetCount(Runtime2.MedicalActReader.GetFirstTypeItems(act)));
                            }
                            else {
                                if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 2)) {
                                    cachedItemsCount = (cachedItemsCount + Runtime2.CollectionCounter.GetCount(Runtime2.MedicalActReader.GetSecondTypeItems(act)));
                                }
                                else {
                                    if ((Runtime2.CodeConverter.ToInt32(Runtime2.MainActTypeReader.GetMainActType(this)) == 0)) {
                                        cachedItemsCount = (cachedItemsCount + Runtime2.CollectionCounter.GetCount(Runtime2.MedicalActReader.GetDefaultTypeItems(act)));
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        if ((actEnumerator != null)) {
                            Runtime2.Disposer.Dispose(actEnumerator);
                        }
                    }
                    // The int count is boxed into the field; a cached nonzero count is written the
                    // same way below.
                    Runtime2.ValueWriter.SetValue(field, ((object)(cachedItemsCount)));
                    return;
                }
                Runtime2.ValueWriter.SetValue(field, ((object)(cachedItemsCount)));
                return;
            }
            // IsSended is not cached: it is 1 when a send record exists for this object and 0
            // otherwise, checked again on every call.
            if ((Runtime2.TextComparer.AreEqual(name, "IsSended") == true)) {
                if ((Runtime2.SendStateReader.GetSendRecord(this) != null)) {
                    Runtime2.ValueWriter.SetValue(field, ((object)(1)));
                    return;
                }
                Runtime2.ValueWriter.SetValue(field, ((object)(0)));
                return;
            }
            // Any other field name, the stored fields included, is read by the base field reader.
            Runtime2.BaseFieldReader.ReadFieldValue(this, field, fieldName);
        }
    }
}
