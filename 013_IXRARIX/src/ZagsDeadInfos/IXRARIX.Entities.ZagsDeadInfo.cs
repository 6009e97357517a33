/*
 * Wraps one IXRARIX.ZAGS_DEAD_INFO record in a typed entity whose accessors each fetch a field by
 * its literal name through the Runtime2 field accessor and cast the result. Scalar fields (id,
 * names, dates, document data, status) are read-only, while the document type, sex, package and
 * insured-person links also have setters that pass the same field handle to ValueWriter. Instances
 * come from Load and LoadByKey, which pick a session-free or session-bound runtime call, or from
 * the CreateInstance and CreateClone hooks. BuildSelect widens the base query using field-name
 * keys built in the static constructor.
 */
namespace ZagsDeadInfos {
    using Insured;
    using IxrarixDictionaries;
    using DocumentTypes;
    using ZagsPacks;
    using System;
    using __ne48c0643124cfecc19c98cff;
    using d750f4b30bed4173934c2a4d543d0eb1;
    using b48ed280d5714673a5a2285833469aac;
    using Common.Data;
    using Types;
    using d6d118a0234a4d72ba085a2eb52bc70c;
    using Domain;
    using f7862eadbcc14a7e8b132812492a1e92;
    using __n80f474ed0ca38e45698de3c5;
    using FieldNames;
    using f66a78535f394dee8f973086ff9aeca8;
    using EntityModels;
    using Data2;
    using System.Runtime.Serialization;

    [Serializable()]
    public partial class ZagsDeadInfo : PersistentObjectBase {

        /// <summary>
        /// Creates a detached notice bound to the "IXRARIX.ZAGS_DEAD_INFO" definition; the same
        /// name is used by Load and LoadByKey, so a change here must be made in all three.
        /// </summary>
        public ZagsDeadInfo() :
                base("IXRARIX.ZAGS_DEAD_INFO") {
        }

        /// <summary>
        /// Lets a derived type bind to another definition name; CreateClone also reaches this
        /// constructor, since it is the only one taking a single argument, so the helper's result
        /// there must convert to string.
        /// </summary>
        protected ZagsDeadInfo(string DataName) :
                base(DataName) {
        }

        /// <summary>
        /// Reached through CreateInstance; the definition, session and primary-key value pass
        /// unchanged to the base.
        /// </summary>
        protected ZagsDeadInfo(ObjectDefinition od, Session apartment, object pkValue) :
                base(od, apartment, pkValue) {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] ISerializable pattern; it adds
        /// nothing, so all state is restored by the base.
        /// </summary>
        protected ZagsDeadInfo(SerializationInfo info, StreamingContext context) :
                base(info, context) {
        }

        /// <summary>
        /// Overrides the base factory so instances built from a definition, session and key are
        /// ZagsDeadInfo objects, not the base type.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap) {
            return new ZagsDeadInfo(f, s, ap);
        }

        /// <summary>
        /// Builds the copy through the string constructor, using a value the Runtime2 helper
        /// derives from this instance.
        /// </summary>
        protected override EntityInstance CreateClone() {
            return new ZagsDeadInfo(Runtime2.EntityHelper.osj(this));
        }

        public IdValue ZagsDeadInfoId() {
            // Each getter passes this entity's handle and a literal field name to the accessor and
            // casts the result; the literal must match the key set in the static constructor, and
            // a misspelt name isn't caught by the compiler. An explicit cast throws
            // InvalidCastException if the stored value has another type.
            return (IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsDeadInfoID"));
        }

        public TextValue FamilyName() {
            return (TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FAM"));
        }

        public TextValue FirstName() {
            return (TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IM"));
        }

        public TextValue MiddleName() {
            return (TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OTCH"));
        }

        public DateValue BirthDate() {
            return (DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DR"));
        }

        public DateValue DeathDate() {
            return (DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateDeath"));
        }

        public TextValue DocumentSeries() {
            return (TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCSER"));
        }

        public TextValue DocumentNumber() {
            return (TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCNUM"));
        }

        public DateValue DocumentDate() {
            return (DateValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DOCDATE"));
        }

        public CodeValue Status() {
            return (CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Status"));
        }

        public DocumentType DocumentType() {
            // Reference fields take one extra step: the raw field value goes through
            // ValueConverter before the cast to the linked type, whereas scalar getters such as
            // Status cast the accessor result directly.
            return (DocumentType)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "F011DocumentType")));
        }

        public void SetDocumentType(DocumentType value) {
            // The setter fetches the same field handle the getter uses and hands it with the new
            // value to ValueWriter, so getter and setter must name the same field.
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "F011DocumentType"), value);
        }

        public ZagsPack ZagsPack() {
            return (ZagsPack)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsPack")));
        }

        public void SetZagsPack(ZagsPack value) {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ZagsPack"), value);
        }

        public Sex Sex() {
            return (Sex)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "V005Sex")));
        }

        public void SetSex(Sex value) {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "V005Sex"), value);
        }

        /// <summary>
        /// The linked person is stored under the field name Insured, not under its type's name.
        /// </summary>
        public InsuredPerson Insured() {
            return (InsuredPerson)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Insured")));
        }

        public void SetInsured(InsuredPerson value) {
            Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Insured"), value);
        }

        public static ZagsDeadInfo Load(bool f = true, Session s = null) {
            // A null session selects the session-free factory call; otherwise the load goes
            // through the given session. The flag f, default true, is passed unchanged in both
            // branches.
            if ((null == s)) {
                return (ZagsDeadInfo)(Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ZAGS_DEAD_INFO", f));
            }
            else {
                return (ZagsDeadInfo)(Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.ZAGS_DEAD_INFO", f));
            }
        }

        public static ZagsDeadInfo LoadByKey(object f, Session s = null) {
            // Same split as Load, but f is the key value, passed through untouched with no null or
            // type check here.
            if ((null == s)) {
                return (ZagsDeadInfo)(Runtime2.EntityCreator.osz("IXRARIX.ZAGS_DEAD_INFO", f));
            }
            else {
                return (ZagsDeadInfo)(Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.ZAGS_DEAD_INFO", f));
            }
        }

        public override ValidationResult BuildSelect(ValidationContext f) {
            // Starts from the base query built for this entity and context, then appends this
            // record's Status field.
            ValidationResult s = Runtime2.QueryBuilder.f9f8cdbda45740908e971e320e8c48ea(this, f);
            Runtime2.MemberAppender.oxq(s, ZagsDeadInfo.StatusKey);
            // Pairs this record's ZagsPack reference with ZagsPack's Status name, so the linked
            // package's status is requested along with the record. ZagsPack.StatusName is assigned
            // in ZagsPack's static constructor, which C# runs before this first access.
            Runtime2.PropertyAdder.omg(s, new ColumnSet(new ParameterValue[] {
                            ZagsDeadInfo.ZagsPackKey,
                            ZagsPacks.ZagsPack.StatusName}));
            return s;
        }

        /// <summary>
        /// Creates the FieldName keys used by BuildSelect; each string repeats the literal in the
        /// matching accessor, so renaming a column means changing both. C# runs this once, before
        /// the first static member access or instance creation.
        /// </summary>
        static ZagsDeadInfo() {
            ZagsDeadInfo.ZagsDeadInfoIdKey = new FieldName("ZagsDeadInfoID");
            ZagsDeadInfo.FamilyNameKey = new FieldName("FAM");
            ZagsDeadInfo.FirstNameKey = new FieldName("IM");
            ZagsDeadInfo.MiddleNameKey = new FieldName("OTCH");
            ZagsDeadInfo.BirthDateKey = new FieldName("DR");
            ZagsDeadInfo.DeathDateKey = new FieldName("DateDeath");
            ZagsDeadInfo.DocumentSeriesKey = new FieldName("DOCSER");
            ZagsDeadInfo.DocumentNumberKey = new FieldName("DOCNUM");
            ZagsDeadInfo.DocumentDateKey = new FieldName("DOCDATE");
            ZagsDeadInfo.StatusKey = new FieldName("Status");
            ZagsDeadInfo.DocumentTypeKey = new FieldName("F011DocumentType");
            ZagsDeadInfo.ZagsPackKey = new FieldName("ZagsPack");
            ZagsDeadInfo.SexKey = new FieldName("V005Sex");
            ZagsDeadInfo.InsuredKey = new FieldName("Insured");
        }
    }
}
