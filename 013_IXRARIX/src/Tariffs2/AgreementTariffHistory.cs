/*
 * Maps one record of IES.AGREEMENT_TARIFF_HISTORY onto a typed PersistentObjectBase object. Scalar
 * fields are exposed as get-only properties that read a field set entry by key and cast it. Linked
 * records (coefficient lexem, tariff group, bill tariff type, change type and changeset) have
 * Get/Set pairs that go through ValueConverter and ValueWriter. The static LoadByKey and
 * LoadByValue methods pick a session-free or session-bound loader depending on whether a session
 * is passed. The static constructor prepares a FieldName for every key before first use.
 */
namespace Tariffs2 {
    using System;
    using Changes;
    using Changesets;
    using Coefficients2;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Flags;
    using Ies.SchetTariffTypes;
    using Money;
    using Runtime2;
    using Tariffs4;
    using Texts;
    using Types;

    /// <summary>
    /// Entity class definition for IES.AGREEMENT_TARIFF_HISTORY
    /// </summary>
    [Serializable()]
    public partial class AgreementTariffHistory : PersistentObjectBase {
        
        /// <summary>
        /// Binds a new instance to the IES.AGREEMENT_TARIFF_HISTORY data name, the same string that
        /// LoadByKey and LoadByValue pass to the loaders.
        /// </summary>
        public AgreementTariffHistory() : 
                base("IES.AGREEMENT_TARIFF_HISTORY") {
        }
        
        /// <summary>
        /// Allows binding to a different data name; CreateCopy passes the data name of the instance
        /// being copied.
        /// </summary>
        protected AgreementTariffHistory(string DataName) : 
                base(DataName) {
        }
        
        /// <summary>
        /// Ties the instance to an object definition, a session and a primary key value;
        /// CreateInstance calls it.
        /// </summary>
        protected AgreementTariffHistory(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary>
        /// Serialization constructor that goes with the Serializable attribute; it forwards the
        /// info and context to the base class.
        /// </summary>
        protected AgreementTariffHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Override that produces an AgreementTariffHistory for a given definition, session and
        /// key, which lets the loader results below be cast to this type.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition od, Session s, object ap) {
            return new AgreementTariffHistory(od, s, ap);
        }
        
        protected override EntityInstance CreateCopy() {
            // Only the data name carries over to the copy in this method.
            return new AgreementTariffHistory(EntityHelper.GetDataName(this));
        }
        
        public IdValue AgreementTariffId {
            get {
                // The key is "AgreementTariffID" with an upper-case ID and must keep that exact
                // spelling, whatever the property is called.
                return ((IdValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "AgreementTariffID")));
            }
        }
        
        public TextValue Name {
            get {
                return ((TextValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Name")));
            }
        }
        
        /// <summary>
        /// Codes and TariffCodes each define a CodeValue; the qualified name picks the Codes one
        /// here, and the cast throws if the stored value is the other type.
        /// </summary>
        public Codes.CodeValue Priority {
            get {
                return ((Codes.CodeValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Priority")));
            }
        }
        
        public MoneyValue Tariff {
            get {
                return ((MoneyValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Tariff")));
            }
        }
        
        public TextValue CustomLexem {
            get {
                return ((TextValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "CustomLexem")));
            }
        }
        
        public FlagValue IsDays {
            get {
                return ((FlagValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "IsDays")));
            }
        }
        
        public FlagValue IsNotCoefficients {
            get {
                return ((FlagValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "IsNotCoefficients")));
            }
        }
        
        public Codes.CodeValue HistoryId {
            get {
                return ((Codes.CodeValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "HistoryID")));
            }
        }
        
        /// <summary>
        /// Cast to TariffCodes.CodeValue, unlike Priority and HistoryId, so changing this qualifier
        /// changes which stored type the cast expects.
        /// </summary>
        public TariffCodes.CodeValue TariffType {
            get {
                return ((TariffCodes.CodeValue)(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "TariffType")));
            }
        }
        
        public CoefficientLexem GetCoefficientLexem() {
            // Turns the stored field value into the referenced CoefficientLexem record; a
            // reference to another record type makes the cast throw.
            return ((CoefficientLexem)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "CoefficientLexem"))));
        }
        
        public void SetCoefficientLexem(CoefficientLexem value) {
            // Stores the reference through the field value object found under "CoefficientLexem".
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "CoefficientLexem"), value);
        }
        
        public TariffGroup GetTariffGroup() {
            return ((TariffGroup)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "TariffGroup"))));
        }
        
        public void SetTariffGroup(TariffGroup value) {
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "TariffGroup"), value);
        }
        
        public SchetTariffType GetSchetTariffType() {
            // The field key, the property name and the type name are all spelled SchetTariffType.
            return ((SchetTariffType)(ValueConverter.ToReference(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "SchetTariffType"))));
        }
        
        public void SetSchetTariffType(SchetTariffType value) {
            ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "SchetTariffType"), value);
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
        
        public static AgreementTariffHistory LoadByKey(bool force = true, Session s = null) {
            // A null session sends the lookup through EntityFactory, while a given session uses
            // EntityLoader; force defaults to true and is passed through unchanged.
            if ((s == null)) {
                return ((AgreementTariffHistory)(EntityFactory.GetByKey("IES.AGREEMENT_TARIFF_HISTORY", force)));
            }
            else {
                return ((AgreementTariffHistory)(EntityLoader.GetByKey(s, "IES.AGREEMENT_TARIFF_HISTORY", force)));
            }
        }
        
        public static AgreementTariffHistory LoadByValue(object force, Session s = null) {
            // Here force is an object lookup value rather than a flag, resolved by EntityCreator
            // without a session or EntityFinder with one.
            if ((s == null)) {
                return ((AgreementTariffHistory)(EntityCreator.GetByValue("IES.AGREEMENT_TARIFF_HISTORY", force)));
            }
            else {
                return ((AgreementTariffHistory)(EntityFinder.GetByValue(s, "IES.AGREEMENT_TARIFF_HISTORY", force)));
            }
        }
        
        /// <summary>
        /// Builds the FieldName members once per type; each string mirrors the key read by the
        /// matching accessor, such as "AgreementTariffID" and "HistoryID".
        /// </summary>
        static AgreementTariffHistory() {
            AgreementTariffIdField = new FieldName("AgreementTariffID");
            NameField = new FieldName("Name");
            PriorityField = new FieldName("Priority");
            TariffField = new FieldName("Tariff");
            CustomLexemField = new FieldName("CustomLexem");
            IsDaysField = new FieldName("IsDays");
            IsNotCoefficientsField = new FieldName("IsNotCoefficients");
            HistoryIdField = new FieldName("HistoryID");
            TariffTypeField = new FieldName("TariffType");
            CoefficientLexemField = new FieldName("CoefficientLexem");
            TariffGroupField = new FieldName("TariffGroup");
            SchetTariffTypeField = new FieldName("SchetTariffType");
            ChangeTypeField = new FieldName("ChangeType");
            ChangesetField = new FieldName("Changeset");
        }
    }
}
