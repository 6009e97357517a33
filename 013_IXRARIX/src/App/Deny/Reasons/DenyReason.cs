/*
 * Wraps one stored record of the data set "IXRARIX.F014_DENY_REASON" as a typed persistent object.
 * Each accessor reads a value by its stored field name from the object's field set and casts it to
 * code, text, date, money, enum code or entity collection types. The static helpers obtain
 * instances by data name, using the session-bound EntityLoader or EntityFinder when a session is
 * given and EntityFactory or EntityCreator otherwise. Initialize first applies the entity defaults
 * and then sets the key field to 0.
 */
#pragma warning disable CS0108
namespace App.Deny.Reasons {
    using Domain;
    using Common.Data;
    using Values.Codes;
    using Values.Text;
    using Values.Dates;
    using Values.Money;
    using Values.Collections;
    using Runtime2;
    using Data2;
    using EntityModels;
    using FieldName = FieldNames.FieldName;
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializable, with a protected constructor taking SerializationInfo and StreamingContext
    /// that hands deserialization to the base class.
    /// </summary>
    [Serializable]
    public class DenyReason : PersistentObjectBase {
        public DenyReason() : base("IXRARIX.F014_DENY_REASON") {
        }

        protected DenyReason(string DataName) : base(DataName) {
        }

        protected DenyReason(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }

        protected DenyReason(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        /// <summary>
        /// Builds a DenyReason, so objects made through this hook expose the accessors below.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap) {
            return new DenyReason(f, s, ap);
        }

        /// <summary>
        /// The new object shares only the data name, and field values are not carried over here.
        /// </summary>
        protected override EntityInstance CloneCopy() {
            return new DenyReason(EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// The property names differ from the stored field names, as with ClassifierCode reading
        /// "Kod". Any change must edit the string literal inside the accessor, because the
        /// accessors pass literals and not these FieldName objects.
        /// </summary>
        private static readonly FieldName ClassifierCodeField = new FieldName("Kod");
        /// <summary>
        /// The cast throws InvalidCastException if the stored value is not a
        /// Values.Codes.CodeValue.
        /// </summary>
        public CodeValue ClassifierCode() {
            return (CodeValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Kod");
        }

        private static readonly FieldName ClassifierIdField = new FieldName("IDVID");
        public CodeValue ClassifierId() {
            return (CodeValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "IDVID");
        }

        private static readonly FieldName TitleField = new FieldName("Naim");
        public TextValue Title() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Naim");
        }

        private static readonly FieldName BasisField = new FieldName("Osn");
        public TextValue Basis() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Osn");
        }

        private static readonly FieldName CommentField = new FieldName("Komment");
        public TextValue Comment() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Komment");
        }

        private static readonly FieldName PgCodeField = new FieldName("KodPG");
        public TextValue PgCode() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "KodPG");
        }

        private static readonly FieldName StartDateField = new FieldName("DATEBEG");
        /// <summary>
        /// StartDate and EndDate read two separate date fields, and nothing here checks how they
        /// relate to each other.
        /// </summary>
        public DateValue StartDate() {
            return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "DATEBEG");
        }

        private static readonly FieldName EndDateField = new FieldName("DATEEND");
        public DateValue EndDate() {
            return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "DATEEND");
        }

        private static readonly FieldName GroupNameField = new FieldName("GroupName");
        public TextValue GroupName() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "GroupName");
        }

        private static readonly FieldName ChargeSizeField = new FieldName("ChargeSize");
        /// <summary>
        /// Returned as MoneyValue, like the "K_NO" and "K_SH" fields further down.
        /// </summary>
        public MoneyValue ChargeSize() {
            return (MoneyValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "ChargeSize");
        }

        private static readonly FieldName MekCodeField = new FieldName("MEKCode");
        public TextValue MekCode() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "MEKCode");
        }

        private static readonly FieldName MeeCodeField = new FieldName("MEECode");
        public TextValue MeeCode() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "MEECode");
        }

        private static readonly FieldName EkmpCodeField = new FieldName("EKMPCode");
        public TextValue EkmpCode() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "EKMPCode");
        }

        private static readonly FieldName CodeField = new FieldName("Code");
        public TextValue Code() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Code");
        }

        private static readonly FieldName DenyReasonIdField = new FieldName("F014DenyReasonID");
        public CodeValue DenyReasonId() {
            return (CodeValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "F014DenyReasonID");
        }

        private static readonly FieldName KindNoField = new FieldName("K_NO");
        /// <summary>
        /// Reads "K_NO" and casts it to MoneyValue.
        /// </summary>
        public MoneyValue KindNo() {
            return (MoneyValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "K_NO");
        }

        private static readonly FieldName KindShField = new FieldName("K_SH");
        public MoneyValue KindSh() {
            return (MoneyValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "K_SH");
        }

        private static readonly FieldName DenyTypeField = new FieldName("DenyType");
        /// <summary>
        /// DenyType and DenyForm use Values.Enums.CodeValue, which differs from the
        /// Values.Codes.CodeValue used by ClassifierCode and DenyReasonId.
        /// </summary>
        public Values.Enums.CodeValue DenyType() {
            return (Values.Enums.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "DenyType");
        }

        private static readonly FieldName DenyFormField = new FieldName("DenyForm");
        public Values.Enums.CodeValue DenyForm() {
            return (Values.Enums.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "DenyForm");
        }

        private static readonly FieldName DenyTypesField = new FieldName("DenyTypes");
        /// <summary>
        /// This is the only accessor that returns an EntityCollection instead of a single value.
        /// </summary>
        public EntityCollection DenyTypes() {
            return (EntityCollection)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "DenyTypes");
        }

        /// <summary>
        /// Without a session, EntityFactory supplies the object; with one, EntityLoader bound to s
        /// supplies it. f is passed through unchanged.
        /// </summary>
        public static DenyReason FindReason(bool f = true, Session s = null) {
            if (s == null) {
                return (DenyReason)EntityFactory.Create("IXRARIX.F014_DENY_REASON", f);
            }
            return (DenyReason)EntityLoader.Create(s, "IXRARIX.F014_DENY_REASON", f);
        }

        /// <summary>
        /// f is the key value. s chooses between EntityCreator and the session-bound EntityFinder.
        /// </summary>
        public static DenyReason FindReasonByKey(object f, Session s = null) {
            if (s == null) {
                return (DenyReason)EntityCreator.Find("IXRARIX.F014_DENY_REASON", f);
            }
            return (DenyReason)EntityFinder.Find(s, "IXRARIX.F014_DENY_REASON", f);
        }

        /// <summary>
        /// Order matters here: defaults are applied first, so a default for the key field is then
        /// replaced by 0.
        /// </summary>
        protected override void Initialize() {
            EntityDefaults.Apply(this);
            // Writes 0 into whatever field KeyAccess reports as this object's key.
            ValueWriter.Write(KeyAccess.GetKeyField(this), 0);
        }
    }
}
