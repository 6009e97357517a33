/*
 * Two persistent entity types, PfrPack and PfrSnils, expose their stored fields through typed
 * accessor methods built on the Runtime2 helpers. Every accessor gets the instance's field
 * collection with EntityAccess.GetFields, picks one field by its stored string name and casts it
 * to a value type such as TextValue or CodeValue. Reference fields go through
 * ValueConverter.ToEntity when read and ValueWriter.SetEntity when written. A PfrSnils links to
 * its PfrPack through the field named PfrPack. Each type's static factories choose a helper by
 * whether a Domain.Session is given, and its static constructor builds FieldName objects for the
 * same stored names the accessors use.
 */
namespace App.Packs {
    using System;
    using System.Runtime.Serialization;
    [Serializable]
    public partial class PfrPack : Common.Data.PersistentObjectBase {
        /// <summary>
        /// The public constructor fixes the data name "IES.PFR_PACK", the same name the static
        /// factories pass to Runtime2.
        /// </summary>
        public PfrPack() : 
                base("IES.PFR_PACK") {
        }
        /// <summary>
        /// Lets an instance bind to a data name other than the default; CreateClone depends on this
        /// constructor.
        /// </summary>
        protected PfrPack(string DataName) : 
                base(DataName) {
        }
        /// <summary>
        /// Binds an instance to an object definition, a session and a primary key value;
        /// CreateInstance is the caller shown.
        /// </summary>
        protected PfrPack(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        /// <summary>
        /// Deserialization constructor in the standard ISerializable pattern, needed because the
        /// class is marked Serializable; it adds no state of its own.
        /// </summary>
        protected PfrPack(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        /// <summary>
        /// Returns a PfrPack rather than a plain base instance, so objects made through this hook
        /// pass the PfrPack casts in the factory methods below.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) {
            return new PfrPack(definition, session, pkValue);
        }
        /// <summary>
        /// The clone is built with the data name read from this instance, not the fixed default, so
        /// a pack bound through the string constructor keeps that binding in its copy.
        /// </summary>
        protected override EntityModels.EntityInstance CreateClone() {
            return new PfrPack( Runtime2.EntityHelper.GetDataName(this));
        }
        /// <summary>
        /// Each call looks the field up by name again. The string must match the stored field name
        /// exactly, and a value of another type makes the cast throw InvalidCastException.
        /// </summary>
        public Types.IdValue PfrPackId() {
            return ((Types.IdValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrPackID")));
        }
        /// <summary>
        /// The stored name is spelled RecieveDate, unlike the method, so renaming the method must
        /// leave the string as it is.
        /// </summary>
        public DateValues.DateValue ReceiveDate() {
            return ((DateValues.DateValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "RecieveDate")));
        }
        /// <summary>
        /// MessageXml, MessageName and Year all come back as TextValue, so Year is held as text
        /// here, not as a number.
        /// </summary>
        public TextValues.TextValue MessageXml() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "MessageXML")));
        }
        public TextValues.TextValue MessageName() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "MessageName")));
        }
        public TextValues.TextValue Year() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Year")));
        }
        /// <summary>
        /// Reads the field stored as Kvartal. Like FoundCount and NotFoundCount, it comes back as a
        /// CodeValue.
        /// </summary>
        public CodeValues.CodeValue Quarter() {
            return ((CodeValues.CodeValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Kvartal")));
        }
        public CodeValues.CodeValue FoundCount() {
            return ((CodeValues.CodeValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "FoundCount")));
        }
        public CodeValues.CodeValue NotFoundCount() {
            return ((CodeValues.CodeValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "NotFoundCount")));
        }
        /// <summary>
        /// Reference getters unwrap the field with ValueConverter.ToEntity before the cast; if that
        /// yields null, the cast gives null rather than throwing.
        /// </summary>
        public Staff.Worker Worker() {
            return ((Staff.Worker)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Worker"))));
        }
        /// <summary>
        /// This setter overload shares the getter's name and writes through ValueWriter.SetEntity
        /// to the same field, so both must use the identical string.
        /// </summary>
        public void Worker(Staff.Worker value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Worker"), value);
        }
        public OperationModels.Operation Operation() {
            return ((OperationModels.Operation)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Operation"))));
        }
        public void Operation(OperationModels.Operation value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Operation"), value);
        }
        public Pfr.File.PfrFile PfrFile() {
            return ((Pfr.File.PfrFile)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrFile"))));
        }
        public void PfrFile(Pfr.File.PfrFile value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrFile"), value);
        }
        public Pfr.Additional.PfrAdditionalFile PfrAdditionalFile() {
            return ((Pfr.Additional.PfrAdditionalFile)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrAdditionalFile"))));
        }
        public void PfrAdditionalFile(Pfr.Additional.PfrAdditionalFile value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrAdditionalFile"), value);
        }
        /// <summary>
        /// With no session, EntityFactory makes the pack; with one, EntityLoader creates it in that
        /// session. The initialize flag passes through unchanged in both branches.
        /// </summary>
        public static PfrPack CreatePack(bool initialize = true, Domain.Session session = null) {
            if ((session == null)) {
                return ((PfrPack)( Runtime2.EntityFactory.Create("IES.PFR_PACK", initialize)));
            }
            return ((PfrPack)( Runtime2.EntityLoader.Create(session, "IES.PFR_PACK", initialize)));
        }
        /// <summary>
        /// Lookup by key follows the same session split: EntityCreator.GetByKey without a session,
        /// EntityFinder.GetByKey with one. The cast throws if the returned object is not a PfrPack.
        /// </summary>
        public static PfrPack CreatePackFromKey(object key, Domain.Session session = null) {
            if ((session == null)) {
                return ((PfrPack)( Runtime2.EntityCreator.GetByKey("IES.PFR_PACK", key)));
            }
            return ((PfrPack)( Runtime2.EntityFinder.GetByKey(session, "IES.PFR_PACK", key)));
        }
        /// <summary>
        /// Starts from the result of QueryBuilder.Validate and appends PfrAdditionalFileField only
        /// when the context is an ArchiveRule. For any other context, the result is returned as
        /// Validate built it.
        /// </summary>
        public override ValidationResults.ValidationResult BuildSchema(Validation.ValidationContext context) {
            ValidationResults.ValidationResult result = Runtime2.QueryBuilder.Validate(this, context);
            if ((context is ArchiveRules.ArchiveRule)) {
                Runtime2.MemberAppender.Append(result, PfrAdditionalFileField);
            }
            return result;
        }
        /// <summary>
        /// Runs once before the type is first used and builds one FieldName for each accessor,
        /// using the same stored names, including RecieveDate and Kvartal. BuildSchema reads
        /// PfrAdditionalFileField.
        /// </summary>
        static PfrPack() {
            PfrPackIdField = new FieldNames.FieldName("PfrPackID");
            ReceiveDateField = new FieldNames.FieldName("RecieveDate");
            MessageXmlField = new FieldNames.FieldName("MessageXML");
            MessageNameField = new FieldNames.FieldName("MessageName");
            YearField = new FieldNames.FieldName("Year");
            QuarterField = new FieldNames.FieldName("Kvartal");
            FoundCountField = new FieldNames.FieldName("FoundCount");
            NotFoundCountField = new FieldNames.FieldName("NotFoundCount");
            WorkerField = new FieldNames.FieldName("Worker");
            OperationField = new FieldNames.FieldName("Operation");
            PfrFileField = new FieldNames.FieldName("PfrFile");
            PfrAdditionalFileField = new FieldNames.FieldName("PfrAdditionalFile");
        }
    }
}
namespace App.Snils {
    using System;
    using System.Runtime.Serialization;
    [Serializable]
    public partial class PfrSnils : Common.Data.PersistentObjectBase {
        /// <summary>
        /// Uses the same construction pattern as PfrPack, bound to "IES.PFR_SNILS", which the
        /// factories below also use.
        /// </summary>
        public PfrSnils() : 
                base("IES.PFR_SNILS") {
        }
        protected PfrSnils(string DataName) : 
                base(DataName) {
        }
        protected PfrSnils(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        protected PfrSnils(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) {
            return new PfrSnils(definition, session, pkValue);
        }
        /// <summary>
        /// As in PfrPack, the clone takes this instance's data name, not the fixed default.
        /// </summary>
        protected override EntityModels.EntityInstance CreateClone() {
            return new PfrSnils( Runtime2.EntityHelper.GetDataName(this));
        }
        public Types.IdValue PfrSnilsId() {
            return ((Types.IdValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrSnilsID")));
        }
        public TextValues.TextValue Snils() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Snils")));
        }
        public TextValues.TextValue SerialNumber() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "SerialNumber")));
        }
        /// <summary>
        /// FamilyName, FirstName and Patronymic read fields stored as Fam, Im and Otch, and
        /// BirthDate reads DR. The strings, not the method names, select the data.
        /// </summary>
        public TextValues.TextValue FamilyName() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Fam")));
        }
        public TextValues.TextValue FirstName() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Im")));
        }
        public TextValues.TextValue Patronymic() {
            return ((TextValues.TextValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Otch")));
        }
        public DateValues.DateValue BirthDate() {
            return ((DateValues.DateValue)( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "DR")));
        }
        /// <summary>
        /// Links this record to its PfrPack through the field named PfrPack, and the setter below
        /// writes that same field.
        /// </summary>
        public App.Packs.PfrPack Pack() {
            return ((App.Packs.PfrPack)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrPack"))));
        }
        public void Pack(App.Packs.PfrPack value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "PfrPack"), value);
        }
        public global::Insured.InsuredPerson Insured() {
            return ((global::Insured.InsuredPerson)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Insured"))));
        }
        public void Insured(global::Insured.InsuredPerson value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "Insured"), value);
        }
        /// <summary>
        /// The method name drops the Zwi suffix that both the stored field name and the returned
        /// type carry.
        /// </summary>
        public FomsMessageTypesZwi.FomsMessageZwi FomsMessageType() {
            return ((FomsMessageTypesZwi.FomsMessageZwi)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "FomsMessageTypeZwi"))));
        }
        public void FomsMessageType(FomsMessageTypesZwi.FomsMessageZwi value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "FomsMessageTypeZwi"), value);
        }
        /// <summary>
        /// DocumentType and Sex read fields stored with the prefixes F011 and V005. These prefixes
        /// are part of the stored names and must stay in the strings.
        /// </summary>
        public DocumentTypes.DocumentType DocumentType() {
            return ((DocumentTypes.DocumentType)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "F011DocumentType"))));
        }
        public void DocumentType(DocumentTypes.DocumentType value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "F011DocumentType"), value);
        }
        public IesDictionaries.Sex Sex() {
            return ((IesDictionaries.Sex)( Runtime2.ValueConverter.ToEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "V005Sex"))));
        }
        public void Sex(IesDictionaries.Sex value) {
            Runtime2.ValueWriter.SetEntity( Runtime2.FieldAccessor.GetField( Runtime2.EntityAccess.GetFields(this), "V005Sex"), value);
        }
        /// <summary>
        /// Mirrors CreatePack: EntityFactory without a session and EntityLoader with one, both
        /// under "IES.PFR_SNILS".
        /// </summary>
        public static PfrSnils CreateSnils(bool initialize = true, Domain.Session session = null) {
            if ((session == null)) {
                return ((PfrSnils)( Runtime2.EntityFactory.Create("IES.PFR_SNILS", initialize)));
            }
            return ((PfrSnils)( Runtime2.EntityLoader.Create(session, "IES.PFR_SNILS", initialize)));
        }
        /// <summary>
        /// Mirrors CreatePackFromKey; the cast throws if the object found for the key is not a
        /// PfrSnils.
        /// </summary>
        public static PfrSnils CreateSnilsFromKey(object key, Domain.Session session = null) {
            if ((session == null)) {
                return ((PfrSnils)( Runtime2.EntityCreator.GetByKey("IES.PFR_SNILS", key)));
            }
            return ((PfrSnils)( Runtime2.EntityFinder.GetByKey(session, "IES.PFR_SNILS", key)));
        }
        /// <summary>
        /// Builds the FieldName objects for PfrSnils. PackField uses the stored name PfrPack,
        /// matching what Pack() reads rather than its own name.
        /// </summary>
        static PfrSnils() {
            PfrSnilsIdField = new FieldNames.FieldName("PfrSnilsID");
            SnilsField = new FieldNames.FieldName("Snils");
            SerialNumberField = new FieldNames.FieldName("SerialNumber");
            FamilyNameField = new FieldNames.FieldName("Fam");
            FirstNameField = new FieldNames.FieldName("Im");
            PatronymicField = new FieldNames.FieldName("Otch");
            BirthDateField = new FieldNames.FieldName("DR");
            PackField = new FieldNames.FieldName("PfrPack");
            InsuredField = new FieldNames.FieldName("Insured");
            FomsMessageTypeField = new FieldNames.FieldName("FomsMessageTypeZwi");
            DocumentTypeField = new FieldNames.FieldName("F011DocumentType");
            SexField = new FieldNames.FieldName("V005Sex");
        }
    }
}
