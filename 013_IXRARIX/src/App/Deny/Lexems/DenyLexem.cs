/*
 * Wraps one stored record of the data set "IXRARIX.F014_DENY_LEXEM" as a typed persistent object.
 * Each accessor reads a value from the object's field set by its stored name and casts it to the
 * value type it declares. The static helpers obtain instances by data name, going through
 * EntityLoader or EntityFinder when a session is passed and through EntityFactory or EntityCreator
 * otherwise. ParentEntity resolves an ItemKind from the owner name once and caches it in a private
 * field.
 */
#pragma warning disable CS0108
namespace App.Deny.Lexems {
    using Domain;
    using Common.Data;
    using Types;
    using Values.Text;
    using Values.Codes;
    using Runtime2;
    using Data2;
    using EntityModels;
    using Values.Items;
    using FieldName = FieldNames.FieldName;
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// The protected constructor that takes SerializationInfo and StreamingContext lets
    /// serialization rebuild the object through the base class.
    /// </summary>
    [Serializable]
    public class DenyLexem : PersistentObjectBase {
        public DenyLexem() : base("IXRARIX.F014_DENY_LEXEM") {
        }

        protected DenyLexem(string DataName) : base(DataName) {
        }

        protected DenyLexem(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) {
        }

        protected DenyLexem(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        /// <summary>
        /// Returns a DenyLexem, not a base instance, so objects built through this hook keep this
        /// type and its accessors.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap) {
            return new DenyLexem(f, s, ap);
        }

        /// <summary>
        /// The copy gets only the same data name as this object, and no field values are copied
        /// here.
        /// </summary>
        protected override EntityInstance CloneCopy() {
            return new DenyLexem(EntityHelper.GetDataName(this));
        }

        private static readonly FieldName DenyLexemIdField = new FieldName("DenyLexemID");
        /// <summary>
        /// The cast throws InvalidCastException if the stored value has another type.
        /// </summary>
        public IdValue DenyLexemId() {
            return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "DenyLexemID");
        }

        private static readonly FieldName NameField = new FieldName("Name");
        public TextValue Name() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Name");
        }

        private static readonly FieldName ConditionField = new FieldName("Condition");
        public TextValue Condition() {
            return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Condition");
        }

        private static readonly FieldName PriorityField = new FieldName("Priority");
        public CodeValue Priority() {
            return (CodeValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "Priority");
        }

        private static readonly FieldName LexemTypeField = new FieldName("LexemType");
        /// <summary>
        /// Fully qualified so that Values.Enums.CodeValue is used here, while Priority uses the
        /// imported Values.Codes.CodeValue.
        /// </summary>
        public Values.Enums.CodeValue LexemType() {
            return (Values.Enums.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFieldSet(this), "LexemType");
        }

        /// <summary>
        /// Without a session, the object comes from EntityFactory; with one, it comes from
        /// EntityLoader bound to s. f is passed on unchanged in both cases.
        /// </summary>
        public static DenyLexem FindLexem(bool f = true, Session s = null) {
            if (s == null) {
                return (DenyLexem)EntityFactory.Create("IXRARIX.F014_DENY_LEXEM", f);
            }
            return (DenyLexem)EntityLoader.Create(s, "IXRARIX.F014_DENY_LEXEM", f);
        }

        /// <summary>
        /// f is the key value handed to the lookup, and s chooses between EntityCreator and the
        /// session-bound EntityFinder.
        /// </summary>
        public static DenyLexem FindLexemByKey(object f, Session s = null) {
            if (s == null) {
                return (DenyLexem)EntityCreator.Find("IXRARIX.F014_DENY_LEXEM", f);
            }
            return (DenyLexem)EntityFinder.Find(s, "IXRARIX.F014_DENY_LEXEM", f);
        }

        /// <summary>
        /// Stays null until ParentEntity first finds a kind.
        /// </summary>
        private ItemKind parentEntity;
        public ItemKind ParentEntity() {
            if (parentEntity != null) {
                return parentEntity;
            }
            // If the registry returns null, nothing is cached and the lookup runs again on the
            // next call. A result that is not an ItemKind makes the cast throw.
            parentEntity = (ItemKind)KindRegistry.Get(StringFormatter.Format(OwnerAccess.GetOwnerName(this)));
            return parentEntity;
        }
    }
}
