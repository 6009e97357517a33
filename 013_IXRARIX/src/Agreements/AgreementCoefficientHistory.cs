/*
 * Maps one record of the IES.AGREEMENT_COEFFICIENT_HISTORY data set onto a typed object built on
 * PersistentObjectBase. Each scalar value is read through a get-only property that looks up the
 * field by its string key in the entity's field set and casts it to its value type. Each linked
 * record is reached through a Get/Set pair that either converts the stored field value to a
 * reference or writes a reference into it. Instances come from the constructors, from the
 * CreateInstance and CreateCopy overrides, or from the static LoadByKey and LoadByValue methods,
 * which choose a session-free or session-bound loader depending on whether a session is passed.
 * The static constructor builds one FieldName per field key once, before the type is first used.
 */
namespace Agreements {
    using System;
    using Changes;
    using Changesets;
    using Codes;
    using Coefficients2;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Flags;
    using Medical.OrgRegistry;
    using Money;
    using Runtime2;
    using Tariff.Agreement;
    using Texts;
    using Types;

    /// <summary>
    /// Entity class definition for IES.AGREEMENT_COEFFICIENT_HISTORY
    /// </summary>
    [Serializable()]
    public partial class AgreementCoefficientHistory : PersistentObjectBase {
        
        /// <summary>
        /// Binds a new, unloaded instance to the IES.AGREEMENT_COEFFICIENT_HISTORY data name; the
        /// loaders below use the same string, so the two must stay in step.
        /// </summary>
        public AgreementCoefficientHistory() : 
                base("IES.AGREEMENT_COEFFICIENT_HISTORY") {
        }
        
        /// <summary>
        /// Lets this type or a derived type bind to another data name; CreateCopy uses it to give
        /// the copy the data name of the source instance.
        /// </summary>
        protected AgreementCoefficientHistory(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Ties the instance to an object definition, a session and a primary key value;
        /// CreateInstance reaches it here.
        /// </summary>
        protected AgreementCoefficientHistory(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Pairs with the Serializable attribute for deserialization and hands the serialization
        /// info and context to the base constructor unchanged.
        /// </summary>
        protected AgreementCoefficientHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Override that yields this concrete type for a given definition, session and key, so the
        /// results that the loaders cast really are AgreementCoefficientHistory objects.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session s, object ap) {
            return new AgreementCoefficientHistory(od, s, ap);
        }
        
        /// <summary>
        /// The copy gets only the source's data name through the string constructor; no field
        /// values are set in this method.
        /// </summary>
        protected override EntityInstance CreateCopy() {
            return new AgreementCoefficientHistory(EntityHelper.GetDataName(this));
        }
        
        public IdValue AgreementCoefficientId {
            get {
                // The key "AgreementCoefficientID" differs in case from the property name, and
                // lookups use the string exactly as written, so renaming the property must leave
                // it unchanged. A stored value that is not an IdValue makes the cast throw
                // InvalidCastException.
                return ((IdValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "AgreementCoefficientID")));
            }
        }
        
        public TextValue Name {
            get {
                return ((TextValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Name")));
            }
        }
        
        public CodeValue Priority {
            get {
                return ((CodeValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Priority")));
            }
        }
        
        /// <summary>
        /// Returned as a MoneyValue, which is the same value type the tariff history uses for its
        /// Tariff amount.
        /// </summary>
        public MoneyValue Coefficient {
            get {
                return ((MoneyValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Coefficient")));
            }
        }
        
        public TextValue CustomCondition {
            get {
                return ((TextValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "CustomCondition")));
            }
        }
        
        public FlagValue IsRdop {
            get {
                return ((FlagValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "IsRdop")));
            }
        }
        
        public FlagValue IsRvreat {
            get {
                return ((FlagValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "IsRvreat")));
            }
        }
        
        public FlagValue IsMtr {
            get {
                // The key is "IsMTR" in upper case, unlike the property name IsMtr.
                return ((FlagValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "IsMTR")));
            }
        }
        
        public FlagValue IsRound {
            get {
                return ((FlagValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "IsRound")));
            }
        }
        
        public CodeValue Decimals {
            get {
                return ((CodeValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Decimals")));
            }
        }
        
        public CodeValue HistoryId {
            get {
                // Typed as a CodeValue, unlike the IdValue used for AgreementCoefficientId.
                return ((CodeValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "HistoryID")));
            }
        }
        
        public CoefficientLexem GetCoefficientLexem() {
            // Converts the stored field value to the referenced record and then casts it; a
            // reference to a record of another type makes the cast throw.
            return ((CoefficientLexem)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "CoefficientLexem"))));
        }
        
        public void SetCoefficientLexem(CoefficientLexem value) {
            // Writes through the field value object found under the key rather than putting a new
            // object into the field set.
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "CoefficientLexem"), value);
        }
        
        public TariffAgreement GetTariffAgreement() {
            return ((TariffAgreement)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "TariffAgreement"))));
        }
        
        public void SetTariffAgreement(TariffAgreement value) {
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "TariffAgreement"), value);
        }
        
        public MedicalOrgForm GetLpu() {
            return ((MedicalOrgForm)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Lpu"))));
        }
        
        public void SetLpu(MedicalOrgForm value) {
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Lpu"), value);
        }
        
        public ChangeType GetChangeType() {
            return ((ChangeType)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "ChangeType"))));
        }
        
        public void SetChangeType(ChangeType value) {
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "ChangeType"), value);
        }
        
        public ChangesetValue GetChangeset() {
            return ((ChangesetValue)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Changeset"))));
        }
        
        public void SetChangeset(ChangesetValue value) {
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Changeset"), value);
        }
        
        public static AgreementCoefficientHistory LoadByKey(bool force = true, Session s = null) {
            // Without a session, the lookup goes through EntityFactory; with one, EntityLoader
            // resolves it inside that session. The force flag is passed through unchanged in both
            // branches.
            if ((s == null)) {
                return ((AgreementCoefficientHistory)(EntityFactory.GetByKey("IES.AGREEMENT_COEFFICIENT_HISTORY", force)));
            }
            else {
                return ((AgreementCoefficientHistory)(EntityLoader.GetByKey(s, "IES.AGREEMENT_COEFFICIENT_HISTORY", force)));
            }
        }
        
        /// <summary>
        /// Uses the same session split as LoadByKey, but the object argument named force is the
        /// lookup value handed to EntityCreator or EntityFinder.
        /// </summary>
        public static AgreementCoefficientHistory LoadByValue(object force, Session s = null) {
            if ((s == null)) {
                return ((AgreementCoefficientHistory)(EntityCreator.GetByValue("IES.AGREEMENT_COEFFICIENT_HISTORY", force)));
            }
            else {
                return ((AgreementCoefficientHistory)(EntityFinder.GetByValue(s, "IES.AGREEMENT_COEFFICIENT_HISTORY", force)));
            }
        }
        
        /// <summary>
        /// Runs once before the type is first used and fills the static FieldName members; each
        /// string matches the key its accessor above reads, including the casing of
        /// "AgreementCoefficientID", "IsMTR" and "HistoryID".
        /// </summary>
        static AgreementCoefficientHistory() {
            AgreementCoefficientIdField = new FieldName("AgreementCoefficientID");
            NameField = new FieldName("Name");
            PriorityField = new FieldName("Priority");
            CoefficientField = new FieldName("Coefficient");
            CustomConditionField = new FieldName("CustomCondition");
            IsRdopField = new FieldName("IsRdop");
            IsRvreatField = new FieldName("IsRvreat");
            IsMtrField = new FieldName("IsMTR");
            IsRoundField = new FieldName("IsRound");
            DecimalsField = new FieldName("Decimals");
            HistoryIdField = new FieldName("HistoryID");
            CoefficientLexemField = new FieldName("CoefficientLexem");
            TariffAgreementField = new FieldName("TariffAgreement");
            LpuField = new FieldName("Lpu");
            ChangeTypeField = new FieldName("ChangeType");
            ChangesetField = new FieldName("Changeset");
        }
    }
}
