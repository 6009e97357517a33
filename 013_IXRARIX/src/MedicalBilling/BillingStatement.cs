/*
 * Maps one IXRARIX.SCHET record onto a typed object. Plain fields come back as wrapped value
 * objects. Reference fields are read and written through a converter, and child collections are
 * exposed as entity collections. Open and OpenByKey use a session-bound loader or finder when a
 * session is passed, and a session-free factory or lookup otherwise. FillField computes some
 * fields on demand: four collections are gathered from the statement's records and cases, and
 * three amounts are summed or subtracted from related values. Validate widens its result by
 * context type, and GetFieldStyle returns a gray color when the status code is 1.
 */
namespace MedicalBilling {
    [System.Serializable]
    public partial class BillingStatement: Common.Data.PersistentObjectBase {
        
        /// <summary>
        /// Each key below is set once by the static constructor to the stored field name it stands
        /// for. That stored name can differ from the C# name, as it does for isDeletedKey, which
        /// holds IsDelete.
        /// </summary>
        private static readonly FieldNames.FieldName schetIdKey;
        
        private static readonly FieldNames.FieldName versionKey;
        
        private static readonly FieldNames.FieldName dataKey;
        
        private static readonly FieldNames.FieldName codeKey;
        
        private static readonly FieldNames.FieldName yearKey;
        
        private static readonly FieldNames.FieldName schetNumberKey;
        
        private static readonly FieldNames.FieldName schetDateKey;
        
        private static readonly FieldNames.FieldName sumAvKey;
        
        private static readonly FieldNames.FieldName commentsKey;
        
        private static readonly FieldNames.FieldName summaryApKey;
        
        private static readonly FieldNames.FieldName sanctionsMekKey;
        
        private static readonly FieldNames.FieldName sanctionsMeeKey;
        
        private static readonly FieldNames.FieldName sanctionsEkmpKey;
        
        private static readonly FieldNames.FieldName receivedDateKey;
        
        private static readonly FieldNames.FieldName receivedTimeKey;
        
        private static readonly FieldNames.FieldName sluchCountKey;
        
        private static readonly FieldNames.FieldName schetMoidKey;
        
        /// <summary>
        /// Holds the stored name LastAfiliationRequest with its spelling as stored; the
        /// LastAffiliationRequest accessor passes the same literal, so the two must stay identical.
        /// </summary>
        private static readonly FieldNames.FieldName lastAffiliationRequestKey;
        
        private static readonly FieldNames.FieldName expertiseDateKey;
        
        private static readonly FieldNames.FieldName expertiseTimeKey;
        
        /// <summary>
        /// Holds the stored name IsDelete, which the IsDeleted accessor also reads.
        /// </summary>
        private static readonly FieldNames.FieldName isDeletedKey;
        
        private static readonly FieldNames.FieldName sanctionsMekRepeatKey;
        
        private static readonly FieldNames.FieldName paymentDateKey;
        
        private static readonly FieldNames.FieldName unloadToIszlKey;
        
        /// <summary>
        /// Holds the stored name SchetSluchAccomplishedCount, which the AccomplishedCount accessor
        /// reads as a code value.
        /// </summary>
        private static readonly FieldNames.FieldName accomplishedCountKey;
        
        private static readonly FieldNames.FieldName schetSluchMaxDateOutKey;
        
        private static readonly FieldNames.FieldName schetSluchMinDateOutKey;
        
        private static readonly FieldNames.FieldName dateInclusionKey;
        
        private static readonly FieldNames.FieldName monthKey;
        
        /// <summary>
        /// Validate appends this key to the result for both the colored-record and the archive-rule
        /// contexts.
        /// </summary>
        private static readonly FieldNames.FieldName statusKey;
        
        private static readonly FieldNames.FieldName schetKindKey;
        
        private static readonly FieldNames.FieldName workerKey;
        
        private static readonly FieldNames.FieldName schetMainKey;
        
        /// <summary>
        /// Validate passes this key paired with SchetLoadHistory.integrationQueue as one parameter
        /// column set for archive-rule contexts.
        /// </summary>
        private static readonly FieldNames.FieldName schetLoadHistoryKey;
        
        private static readonly FieldNames.FieldName schetPeriodKey;
        
        private static readonly FieldNames.FieldName schetFileKey;
        
        private static readonly FieldNames.FieldName schetActKey;
        
        /// <summary>
        /// This key, schetActKey, outerActKey and schetKindKey are each cast to KeyAttributeInfo
        /// and wrapped in a column set by Validate for archive-rule contexts.
        /// </summary>
        private static readonly FieldNames.FieldName reestrCloseInfoKey;
        
        private static readonly FieldNames.FieldName outerActKey;
        
        private static readonly FieldNames.FieldName schetSumKey;
        
        private static readonly FieldNames.FieldName schetActFileKey;
        
        private static readonly FieldNames.FieldName schetZapsKey;
        
        private static readonly FieldNames.FieldName correctSchetsKey;
        
        private static readonly FieldNames.FieldName medicalExpertiseSchetsKey;
        
        private static readonly FieldNames.FieldName paymentOrdersKey;
        
        private static readonly FieldNames.FieldName schetDocumentsKey;
        
        /// <summary>
        /// This key and the next three name the collection fields that FillField builds from the
        /// statement's records instead of loading them directly.
        /// </summary>
        private static readonly FieldNames.FieldName schetSluchsKey;
        
        private static readonly FieldNames.FieldName schetUslsKey;
        
        private static readonly FieldNames.FieldName schetSanksKey;
        
        private static readonly FieldNames.FieldName schetSluchAccomplishedsKey;
        
        /// <summary>
        /// Names SUMV_SANK_DIFF, a field that FillField computes as a base amount minus three
        /// deductions rather than reading it.
        /// </summary>
        private static readonly FieldNames.FieldName sumvSankDiffKey;
        
        /// <summary>
        /// FineSum and RetentionSum are also computed in FillField, by summing the matching amounts
        /// over the act's items.
        /// </summary>
        private static readonly FieldNames.FieldName fineSumKey;
        
        private static readonly FieldNames.FieldName retentionSumKey;
        
        private static readonly FieldNames.FieldName schetTypeKey;
        
        /// <summary>
        /// Runs once before the type is first used. The accessors and FillField cases pass these
        /// same names as string literals instead of using the keys, so renaming a stored field
        /// means changing the string here and in every matching literal.
        /// </summary>
        static BillingStatement() {
            schetIdKey = new FieldNames.FieldName("SchetID");
            versionKey = new FieldNames.FieldName("VERSION");
            dataKey = new FieldNames.FieldName("DATA");
            codeKey = new FieldNames.FieldName("CODE");
            yearKey = new FieldNames.FieldName("YEAR");
            schetNumberKey = new FieldNames.FieldName("NSCHET");
            schetDateKey = new FieldNames.FieldName("DSCHET");
            sumAvKey = new FieldNames.FieldName("SUMMAV");
            commentsKey = new FieldNames.FieldName("COMENTS");
            summaryApKey = new FieldNames.FieldName("SUMMAP");
            sanctionsMekKey = new FieldNames.FieldName("SANK_MEK");
            sanctionsMeeKey = new FieldNames.FieldName("SANK_MEE");
            sanctionsEkmpKey = new FieldNames.FieldName("SANK_EKMP");
            receivedDateKey = new FieldNames.FieldName("ReceivedDate");
            receivedTimeKey = new FieldNames.FieldName("ReceivedTime");
            sluchCountKey = new FieldNames.FieldName("SluchCount");
            schetMoidKey = new FieldNames.FieldName("SchetMOID");
            lastAffiliationRequestKey = new FieldNames.FieldName("LastAfiliationRequest");
            expertiseDateKey = new FieldNames.FieldName("ExpertiseDate");
            expertiseTimeKey = new FieldNames.FieldName("ExpertiseTime");
            isDeletedKey = new FieldNames.FieldName("IsDelete");
            sanctionsMekRepeatKey = new FieldNames.FieldName("SANK_MEK_POVT");
            paymentDateKey = new FieldNames.FieldName("PaymentDate");
            unloadToIszlKey = new FieldNames.FieldName("UnloadToIszl");
            accomplishedCountKey = new FieldNames.FieldName("SchetSluchAccomplishedCount");
            schetSluchMaxDateOutKey = new FieldNames.FieldName("SchetSluchMaxDateOut");
            schetSluchMinDateOutKey = new FieldNames.FieldName("SchetSluchMinDateOut");
            dateInclusionKey = new FieldNames.FieldName("DateInclusion");
            monthKey = new FieldNames.FieldName("MONTH");
            statusKey = new FieldNames.FieldName("Status");
            schetKindKey = new FieldNames.FieldName("SchetKind");
            workerKey = new FieldNames.FieldName("Worker");
            schetMainKey = new FieldNames.FieldName("SchetMain");
            schetLoadHistoryKey = new FieldNames.FieldName("SchetLoadHistory");
            schetPeriodKey = new FieldNames.FieldName("SchetPeriod");
            schetFileKey = new FieldNames.FieldName("SchetFile");
            schetActKey = new FieldNames.FieldName("SchetAct");
            reestrCloseInfoKey = new FieldNames.FieldName("ReestrCloseInfo");
            outerActKey = new FieldNames.FieldName("OuterAct");
            schetSumKey = new FieldNames.FieldName("SchetSum");
            schetActFileKey = new FieldNames.FieldName("SchetActFile");
            schetZapsKey = new FieldNames.FieldName("SchetZaps");
            correctSchetsKey = new FieldNames.FieldName("CorrectSchets");
            medicalExpertiseSchetsKey = new FieldNames.FieldName("MedicalExpertiseSchets");
            paymentOrdersKey = new FieldNames.FieldName("PaymentOrders");
            schetDocumentsKey = new FieldNames.FieldName("SchetDocuments");
            schetSluchsKey = new FieldNames.FieldName("SchetSluchs");
            schetUslsKey = new FieldNames.FieldName("SchetUsls");
            schetSanksKey = new FieldNames.FieldName("SchetSanks");
            schetSluchAccomplishedsKey = new FieldNames.FieldName("SchetSluchAccomplisheds");
            sumvSankDiffKey = new FieldNames.FieldName("SUMV_SANK_DIFF");
            fineSumKey = new FieldNames.FieldName("FineSum");
            retentionSumKey = new FieldNames.FieldName("RetentionSum");
            schetTypeKey = new FieldNames.FieldName("SchetType");
        }
        
        /// <summary>
        /// The default constructor binds to the IXRARIX.SCHET definition. Open and OpenByKey use
        /// the same name.
        /// </summary>
        public BillingStatement() : 
                base("IXRARIX.SCHET") {
        }
        
        /// <summary>
        /// Used by CreateCopy so that a fresh instance binds to the same data name as the source.
        /// </summary>
        protected BillingStatement(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Used by CreateRecord when the base builds a record for a definition, a session and a
        /// primary key value.
        /// </summary>
        protected BillingStatement(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Lets the base rebuild the object from serialized data, as the class is marked
        /// Serializable.
        /// </summary>
        protected BillingStatement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Overriding this makes records that the base creates for the definition come back as
        /// BillingStatement and not as the base type, so the casts in Open and OpenByKey can
        /// succeed.
        /// </summary>
        protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) {
            return new BillingStatement(definition, session, pkValue);
        }
        
        /// <summary>
        /// Creates a blank instance bound to this record's data name; this method itself copies no
        /// field values.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() {
            return new BillingStatement(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        /// Reads the stored field SchetID and casts it through object to IdValue. The cast throws
        /// InvalidCastException if the field holds another type, and the same applies to every
        /// plain accessor below.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Types.IdValue SchetId() {
            return ((Types.IdValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetID"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Version() {
            return ((TextValues.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "VERSION"))));
        }
        
        /// <summary>
        /// Reads the stored field DATA as a date value, unlike Version and Code next to it, which
        /// are text.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue Data() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATA"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Code() {
            return ((TextValues.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CODE"))));
        }
        
        /// <summary>
        /// YEAR is read as a CodeValues code value, not as a date or text value.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue Year() {
            return ((CodeValues.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "YEAR"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue SchetNumber() {
            return ((TextValues.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NSCHET"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue SchetDate() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DSCHET"))));
        }
        
        /// <summary>
        /// The stored name is SUMMAV while the key field is named sumAvKey; this accessor uses the
        /// literal.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValues.MoneyValue SummaryAv() {
            return ((MoneyValues.MoneyValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SUMMAV"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue Comments() {
            return ((TextValues.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "COMENTS"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValues.MoneyValue SummaryAp() {
            return ((MoneyValues.MoneyValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SUMMAP"))));
        }
        
        /// <summary>
        /// This accessor and the next two read the SANK_MEK, SANK_MEE and SANK_EKMP money fields
        /// separately. SANK_MEK_POVT has its own accessor further down.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValues.MoneyValue SanctionsMek() {
            return ((MoneyValues.MoneyValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_MEK"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValues.MoneyValue SanctionsMee() {
            return ((MoneyValues.MoneyValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_MEE"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValues.MoneyValue SanctionsEkmp() {
            return ((MoneyValues.MoneyValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_EKMP"))));
        }
        
        /// <summary>
        /// ReceivedDate and ReceivedTime are two separate stored fields, and both are read as date
        /// values.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue ReceivedDate() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReceivedDate"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue ReceivedTime() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReceivedTime"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public TextValues.TextValue SchetMoid() {
            return ((TextValues.TextValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetMOID"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue LastAffiliationRequest() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LastAfiliationRequest"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue ExpertiseDate() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseDate"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue ExpertiseTime() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertiseTime"))));
        }
        
        /// <summary>
        /// Returns the flag stored as IsDelete, so callers read the delete mark through this method
        /// and not through a field named IsDeleted.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public FlagValues.FlagValue IsDeleted() {
            return ((FlagValues.FlagValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsDelete"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public MoneyValues.MoneyValue SanctionsMekRepeat() {
            return ((MoneyValues.MoneyValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SANK_MEK_POVT"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue PaymentDate() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentDate"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public FlagValues.FlagValue UnloadToIszl() {
            return ((FlagValues.FlagValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "UnloadToIszl"))));
        }
        
        /// <summary>
        /// Reads the count of accomplished entries as a code value, the same value type that Year
        /// and SluchCount use.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue AccomplishedCount() {
            return ((CodeValues.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluchAccomplishedCount"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public DateValues.DateValue DateInclusion() {
            return ((DateValues.DateValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateInclusion"))));
        }
        
        /// <summary>
        /// Month, Status and SchetKind use ReferenceCodes.CodeValue, a different type from the
        /// CodeValues.CodeValue returned by Year and AccomplishedCount.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public ReferenceCodes.CodeValue Month() {
            return ((ReferenceCodes.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MONTH"))));
        }
        
        /// <summary>
        /// GetFieldStyle reads the status through its own reader and compares its integer form with
        /// 1, so changing how this field is stored affects row coloring.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public ReferenceCodes.CodeValue Status() {
            return ((ReferenceCodes.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Status"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public ReferenceCodes.CodeValue SchetKind() {
            return ((ReferenceCodes.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetKind"))));
        }
        
        /// <summary>
        /// Reference fields go through ValueConverter.GetValue to get the referenced entity before
        /// the cast. A null result passes through the cast as null, and an entity of another type
        /// throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Staff.Worker Worker() {
            return ((Staff.Worker)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"))));
        }
        
        /// <summary>
        /// Writes the given worker into the Worker field object through ValueWriter. This method
        /// checks nothing, so a null value is passed on unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetWorker(Staff.Worker value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"), value);
        }
        
        /// <summary>
        /// Refers to another record of this same type. The setter below takes a BillingStatement as
        /// well.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public BillingStatement SchetMain() {
            return ((BillingStatement)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetMain"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetSchetMain(BillingStatement value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetMain"), value);
        }
        
        /// <summary>
        /// Reads the linked period entity; SetSchetPeriod below writes the same field.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public App.SchetPeriods.SchetPeriod SchetPeriod() {
            return ((App.SchetPeriods.SchetPeriod)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetPeriod"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetSchetPeriod(App.SchetPeriods.SchetPeriod value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetPeriod"), value);
        }
        
        /// <summary>
        /// Reads the linked file entity through the same converter pattern as the other reference
        /// fields.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Billing4.InvoiceFile SchetFile() {
            return ((Billing4.InvoiceFile)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetFile"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetSchetFile(Billing4.InvoiceFile value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetFile"), value);
        }
        
        /// <summary>
        /// Reads the linked act entity; FillField reaches an act for its fine and retention totals
        /// through ActNavigator and not through this accessor.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public SchetActs.SchetAct SchetAct() {
            return ((SchetActs.SchetAct)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetAct"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetSchetAct(SchetActs.SchetAct value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetAct"), value);
        }
        
        /// <summary>
        /// Reads the linked close-info entity; Validate lists this field as a column for
        /// archive-rule contexts.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public Insurance.CloseRegistry.RegistryCloseInfo ReestrCloseInfo() {
            return ((Insurance.CloseRegistry.RegistryCloseInfo)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReestrCloseInfo"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetReestrCloseInfo(Insurance.CloseRegistry.RegistryCloseInfo value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReestrCloseInfo"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public OuterActs.OuterAct OuterAct() {
            return ((OuterActs.OuterAct)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OuterAct"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetOuterAct(OuterActs.OuterAct value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OuterAct"), value);
        }
        
        /// <summary>
        /// Reads the linked sum entity. Its setter follows the same write pattern as the other
        /// reference setters.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public InvoiceSums.InvoiceSum SchetSum() {
            return ((InvoiceSums.InvoiceSum)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSum"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetSchetSum(InvoiceSums.InvoiceSum value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSum"), value);
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public SchetActFiles.SchetActFile SchetActFile() {
            return ((SchetActFiles.SchetActFile)(Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetActFile"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public void SetSchetActFile(SchetActFiles.SchetActFile value) {
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetActFile"), value);
        }
        
        /// <summary>
        /// Collections are cast straight from the field object, without ValueConverter, and have no
        /// setters, so callers change them through the returned collection.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollections.EntityCollection SchetZaps() {
            return ((EntityCollections.EntityCollection)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetZaps"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollections.EntityCollection CorrectSchets() {
            return ((EntityCollections.EntityCollection)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CorrectSchets"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollections.EntityCollection MedicalExpertiseSchets() {
            return ((EntityCollections.EntityCollection)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalExpertiseSchets"))));
        }
        
        /// <summary>
        /// Returns the payment-order collection field through the same direct cast as the other
        /// collections.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollections.EntityCollection PaymentOrders() {
            return ((EntityCollections.EntityCollection)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentOrders"))));
        }
        
        [System.Runtime.CompilerServices.SpecialName()]
        public EntityCollections.EntityCollection SchetDocuments() {
            return ((EntityCollections.EntityCollection)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetDocuments"))));
        }
        
        /// <summary>
        /// Creates a new statement for the IXRARIX.SCHET definition. The initialize flag is passed
        /// on unchanged, and a session, when given, selects the session-bound path.
        /// </summary>
        public static BillingStatement Open(bool initialize = true, Domain.Session session = null) {
            if ((session == null)) {
                // Without a session the factory creates the entity. The hard cast throws if the
                // result is not a BillingStatement, and a null result stays null.
                return ((BillingStatement)((object)(Runtime2.EntityFactory.Create("IXRARIX.SCHET", initialize))));
            }
            // With a session the entity is loaded within that session under the same definition
            // name.
            return ((BillingStatement)((object)(Runtime2.EntityLoader.Load(session, "IXRARIX.SCHET", initialize))));
        }
        
        /// <summary>
        /// Looks up a statement by its key in the IXRARIX.SCHET definition, using the session-bound
        /// finder when a session is given.
        /// </summary>
        public static BillingStatement OpenByKey(object key, Domain.Session session = null) {
            if ((session == null)) {
                // The session-free lookup; a null result casts to null, and any
                // non-BillingStatement result throws InvalidCastException.
                return ((BillingStatement)((object)(Runtime2.EntityCreator.Find("IXRARIX.SCHET", key))));
            }
            return ((BillingStatement)((object)(Runtime2.EntityFinder.Find(session, "IXRARIX.SCHET", key))));
        }
        
        /// <summary>
        /// Reads SluchCount as a code value; it sits apart from the other plain accessors but
        /// follows the same pattern.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName()]
        public CodeValues.CodeValue SluchCount() {
            return ((CodeValues.CodeValue)((object)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SluchCount"))));
        }
        
        /// <summary>
        /// Fills computed fields. Four collection fields are gathered from the records and their
        /// cases, three decimal fields are derived from amounts, and every other field goes to the
        /// base filler with the original name.
        /// </summary>
        protected override void FillField(FieldContexts.FieldContext field, FieldNames.FieldName name) {
            // The switch uses the name read from the field context; the name parameter is passed
            // on only in the default case.
            string fieldName = Runtime2.FieldNameReader.GetName(Runtime2.FieldContextReader.GetField(field));
            switch (fieldName) {
                // SchetSluchs gathers every case of every record. The first fill builds the cache
                // and later fills copy from it.
                case "SchetSluchs":
                    if ((null == schetZapsCache)) {
                        // The cache becomes the field's own collection, so the items added below
                        // go into both the field and the cache at once.
                        schetZapsCache = ((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                        var sluchItems = Runtime2.CollectionAccess.GetItems(schetZapsCache);
                        // Walks records in order and adds each of their cases with no duplicate
                        // check. Two records with 2 and 3 cases yield 5 items, and a case reached
                        // twice would appear twice.
                        foreach (InsuranceClaimsExport.InvoiceRecord record in Runtime2.StatementNavigator.GetRecords(this)) {
                            foreach (Insurance.Claims.AccountCase sluch in Runtime2.RecordNavigator.GetCases(record)) {
                                Runtime2.ItemListWriter.Add(sluchItems, sluch);
                            }
                        }
                    }
                    else {
                        // Later fills copy the cached items into the new field's collection
                        // without walking the records again, so cases added after the first fill
                        // do not appear while the cache is set.
                        var cachedSluchItems = Runtime2.CollectionAccess.GetItems(((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field))));
                        foreach (EntityModels.EntityInstance item in schetZapsCache) {
                            Runtime2.ItemListWriter.Add(cachedSluchItems, item);
                        }
                    }
                    break;
                // SchetSluchAccomplisheds gathers the accomplished entries, but only from the
                // first case of each record.
                case "SchetSluchAccomplisheds":
                    if ((null == schetSluchAccomplishedCache)) {
                        schetSluchAccomplishedCache = ((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                        var accomplishedItems = Runtime2.CollectionAccess.GetItems(schetSluchAccomplishedCache);
                        foreach (InsuranceClaimsExport.InvoiceRecord record in Runtime2.StatementNavigator.GetRecords(this)) {
                            // Records with no cases are skipped, which keeps GetAt(0) from running
                            // on an empty collection.
                            if ((Runtime2.CollectionCounter.Count(Runtime2.RecordNavigator.GetCases(record)) > 0)) {
                                Insurance.Claims.AccountCase sluch = ((Insurance.Claims.AccountCase)((object)(Runtime2.CollectionIndexer.GetAt(Runtime2.RecordNavigator.GetCases(record), 0))));
                                // Null entries are skipped and entries already in the collection
                                // are not added again. Three records whose first cases have
                                // entries A, A and null yield the single item A.
                                if (((object.ReferenceEquals(Runtime2.CaseNavigator.GetAccomplished(sluch), null) == false) 
                                            && (Runtime2.CollectionSearcher.Contains(schetSluchAccomplishedCache, Runtime2.CaseNavigator.GetAccomplished(sluch)) == false))) {
                                    Runtime2.ItemListWriter.Add(accomplishedItems, Runtime2.CaseNavigator.GetAccomplished(sluch));
                                }
                            }
                        }
                    }
                    else {
                        // Later fills copy the cached entries into the new field's collection, as
                        // in the SchetSluchs branch.
                        var cachedAccomplishedItems = Runtime2.CollectionAccess.GetItems(((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field))));
                        foreach (EntityModels.EntityInstance item in schetSluchAccomplishedCache) {
                            Runtime2.ItemListWriter.Add(cachedAccomplishedItems, item);
                        }
                    }
                    break;
                // SchetUsls gathers every service of every case of every record, with the cache
                // held in schetSluchCache.
                case "SchetUsls":
                    if ((null == schetSluchCache)) {
                        schetSluchCache = ((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                        var serviceItems = Runtime2.CollectionAccess.GetItems(schetSluchCache);
                        foreach (InsuranceClaimsExport.InvoiceRecord record in Runtime2.StatementNavigator.GetRecords(this)) {
                            foreach (Insurance.Claims.AccountCase sluch in Runtime2.RecordNavigator.GetCases(record)) {
                                // Services are added in record, case and service order with no
                                // duplicate check.
                                foreach (Billing3.AccountServiceItem service in Runtime2.ServiceNavigator.GetServices(sluch)) {
                                    Runtime2.ItemListWriter.Add(serviceItems, service);
                                }
                            }
                        }
                    }
                    else {
                        // Later fills reuse the services cached on the first fill.
                        var cachedServiceItems = Runtime2.CollectionAccess.GetItems(((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field))));
                        foreach (EntityModels.EntityInstance item in schetSluchCache) {
                            Runtime2.ItemListWriter.Add(cachedServiceItems, item);
                        }
                    }
                    break;
                // SchetSanks gathers sanctions and caches them in the same way as the other three
                // collections.
                case "SchetSanks":
                    if ((null == schetSanksCache)) {
                        schetSanksCache = ((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field)));
                        var sanctionItems = Runtime2.CollectionAccess.GetItems(schetSanksCache);
                        foreach (InsuranceClaimsExport.InvoiceRecord record in Runtime2.StatementNavigator.GetRecords(this)) {
                            // The count check comes before GetAt(0), so records with no cases are
                            // skipped.
                            if (((Runtime2.CollectionCounter.Count(Runtime2.RecordNavigator.GetCases(record)) > 0) 
                                        && (object.ReferenceEquals(Runtime2.CaseNavigator.GetAccomplished(((Insurance.Claims.AccountCase)((object)(Runtime2.CollectionIndexer.GetAt(Runtime2.RecordNavigator.GetCases(record), 0))))), null) == false))) {
                                // Sanctions come only from the accomplished entry of the first
                                // case of each record. Like the branch above, a null accomplished
                                // entry is skipped before reading its sanctions.
                                foreach (Billing.Sanctions.CaseSanction sanction in Runtime2.SanctionNavigator.GetSanctions(Runtime2.CaseNavigator.GetAccomplished(((Insurance.Claims.AccountCase)((object)(Runtime2.CollectionIndexer.GetAt(Runtime2.RecordNavigator.GetCases(record), 0))))))) {
                                    Runtime2.ItemListWriter.Add(sanctionItems, sanction);
                                }
                            }
                        }
                    }
                    else {
                        // Later fills copy the cached sanctions into the new field's collection.
                        var cachedSanctionItems = Runtime2.CollectionAccess.GetItems(((EntityCollections.EntityCollection)(Runtime2.ValueConverter.GetValue(field))));
                        foreach (EntityModels.EntityInstance item in schetSanksCache) {
                            Runtime2.ItemListWriter.Add(cachedSanctionItems, item);
                        }
                    }
                    break;
                // Computes base amount minus three deductions, skipping every empty value. A base
                // of 1000 with deductions 200, empty and 50 gives 750.
                case "SUMV_SANK_DIFF":
                    // Starts at zero, so an empty base with a first deduction of 200 gives -200,
                    // and all four values empty give 0.
                    decimal difference = default(decimal);
                    if ((Runtime2.ValueChecks.IsEmpty(Runtime2.StatementAmounts.GetBaseAmount(this)) == false)) {
                        difference = Runtime2.MoneyConverter.ToDecimal(Runtime2.StatementAmounts.GetBaseAmount(this));
                    }
                    if ((Runtime2.ValueChecks.IsEmpty(Runtime2.StatementAmounts.GetFirstDeduction(this)) == false)) {
                        difference = Runtime2.DecimalMath.Subtract(difference, Runtime2.MoneyConverter.ToDecimal(Runtime2.StatementAmounts.GetFirstDeduction(this)));
                    }
                    if ((Runtime2.ValueChecks.IsEmpty(Runtime2.StatementAmounts.GetSecondDeduction(this)) == false)) {
                        difference = Runtime2.DecimalMath.Subtract(difference, Runtime2.MoneyConverter.ToDecimal(Runtime2.StatementAmounts.GetSecondDeduction(this)));
                    }
                    if ((Runtime2.ValueChecks.IsEmpty(Runtime2.StatementAmounts.GetThirdDeduction(this)) == false)) {
                        difference = Runtime2.DecimalMath.Subtract(difference, Runtime2.MoneyConverter.ToDecimal(Runtime2.StatementAmounts.GetThirdDeduction(this)));
                    }
                    // The result is written boxed as a decimal even when every input was empty.
                    Runtime2.ValueWriter.SetValue(field, ((object)(difference)));
                    break;
                // Sums the fine amount of every act item and skips empty ones. Items with fines of
                // 100, empty and 40 give 140.
                case "FineSum":
                    decimal fineSum = default(decimal);
                    // With no act the loop is skipped, and 0 is written rather than an empty
                    // value.
                    if ((null != Runtime2.ActNavigator.GetAct(this))) {
                        foreach (MedicalBilling.ActItems.ActItem actItem in Runtime2.ActItemsReader.GetItems(Runtime2.ActNavigator.GetAct(this))) {
                            if ((Runtime2.ValueChecks.IsEmpty(Runtime2.ActItemSums.GetFine(actItem)) == false)) {
                                fineSum = Runtime2.DecimalMath.Add(fineSum, Runtime2.MoneyConverter.ToDecimal(Runtime2.ActItemSums.GetFine(actItem)));
                            }
                        }
                    }
                    Runtime2.ValueWriter.SetValue(field, ((object)(fineSum)));
                    break;
                // Sums retention amounts over the act items in the same way as FineSum. Retentions
                // of 30 and 20 give 50, and no act gives 0.
                case "RetentionSum":
                    decimal retentionSum = default(decimal);
                    if ((null != Runtime2.ActNavigator.GetAct(this))) {
                        foreach (MedicalBilling.ActItems.ActItem actItem in Runtime2.ActItemsReader.GetItems(Runtime2.ActNavigator.GetAct(this))) {
                            if ((Runtime2.ValueChecks.IsEmpty(Runtime2.ActItemSums.GetRetention(actItem)) == false)) {
                                retentionSum = Runtime2.DecimalMath.Add(retentionSum, Runtime2.MoneyConverter.ToDecimal(Runtime2.ActItemSums.GetRetention(actItem)));
                            }
                        }
                    }
                    Runtime2.ValueWriter.SetValue(field, ((object)(retentionSum)));
                    break;
                // Every other field, including the plain stored ones, goes to the base filler.
                default:
                    Runtime2.BaseFieldFiller.FillField(this, field, name);
                    break;
            }
        }
        
        /// <summary>
        /// Starts from the base-built result and adds fields depending on the context type.
        /// Contexts that are neither a colored record nor an archive rule get the base result
        /// unchanged.
        /// </summary>
        public override ValidationResults.ValidationResult Validate(ValidationContexts.ValidationContext context) {
            ValidationResults.ValidationResult result = Runtime2.QueryBuilder.BuildResult(this, context);
            // The colored-record check runs first, so a context that matched both types would only
            // get the status member.
            if ((context is ColoredRecords.ColoredRecord)) {
                Runtime2.MemberAppender.Append(result, statusKey);
            }
            else {
                // Archive rules need the status, the close info, both act links, the kind, and the
                // load-history key paired with integrationQueue.
                if ((context is ArchiveRules.ArchiveRule)) {
                    Runtime2.MemberAppender.Append(result, statusKey);
                    Runtime2.PropertyAdder.Add(result, new ColumnSets.ColumnSet(((KeyAttributes.KeyAttributeInfo)(reestrCloseInfoKey))));
                    Runtime2.PropertyAdder.Add(result, new ColumnSets.ColumnSet(((KeyAttributes.KeyAttributeInfo)(schetActKey))));
                    Runtime2.PropertyAdder.Add(result, new ColumnSets.ColumnSet(((KeyAttributes.KeyAttributeInfo)(outerActKey))));
                    Runtime2.PropertyAdder.Add(result, new ColumnSets.ColumnSet(((KeyAttributes.KeyAttributeInfo)(schetKindKey))));
                    // Unlike the single-key column sets above, this set is built from an array
                    // holding the load-history key and the integration queue value.
                    Runtime2.PropertyAdder.Add(result, new ColumnSets.ColumnSet(new ParameterValues.ParameterValue[] {
                                schetLoadHistoryKey,
                                SchetLoading.SchetLoadHistory.integrationQueue}));
                }
            }
            return result;
        }
        
        /// <summary>
        /// Handles only the COLOR_TYPE style here and sends every other style name to the base
        /// resolver.
        /// </summary>
        public override string GetFieldStyle(string styleName, string fieldName) {
            if ((styleName == "COLOR_TYPE")) {
                // The status is converted to an integer, and code 1 gives DARKGRAY for every
                // field, because fieldName is not checked.
                if ((Runtime2.CodeConverter.ToInt32(Runtime2.StatusReader.GetStatus(this)) == 1)) {
                    return "DARKGRAY";
                }
                // Any other status returns null here, and the base resolver is not consulted for
                // COLOR_TYPE.
                return null;
            }
            // Style names other than COLOR_TYPE are resolved by the base, with the same style and
            // field names.
            return Runtime2.BaseStyleResolver.GetFieldStyle(this, styleName, fieldName);
        }
    }
}
