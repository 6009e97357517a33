/*
 * Represents one node under "IXRARIX.FLK_SCHEMA_ITEM". Its scalar settings, such as name, order
 * number, relation names, keys, an attribute flag and a condition code, are read by field name and
 * cast to typed values. Three read-write references link a node to its FlkSchemaType, its parent
 * node and its owning FlkSchema2; each uses ValueConverter.ToEntity on read and
 * ValueWriter.SetValue on write. Items exposes the field "FlkSchemaItems" as an EntityCollection,
 * through which child nodes are reached. Instances are obtained through the static Load overloads,
 * which switch between session-less and session-bound factories.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Runtime2;

namespace SchemaItems
{
    /// <summary>
    /// Persistent entity bound to "IXRARIX.FLK_SCHEMA_ITEM"; items form a tree through ParentItem
    /// and Items and point back to their owning schema.
    /// </summary>
    [Serializable]
    public class FlkSchemaItem : Common.Data.PersistentObjectBase
    {
        public FlkSchemaItem() : base("IXRARIX.FLK_SCHEMA_ITEM") { }
        protected FlkSchemaItem(string DataName) : base(DataName) { }
        protected FlkSchemaItem(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected FlkSchemaItem(SerializationInfo info, StreamingContext context) : base(info, context) { }
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new FlkSchemaItem(definition, session, pkValue); }
        protected override EntityModels.EntityInstance CreateCopy() { return new FlkSchemaItem(EntityHelper.GetDataName(this)); }
        public Types.IdValue ItemId { get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaItemID"); } }
        public TextValue Name { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); } }
        public CodeValue OrderNum { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OrderNum"); } }
        /// <summary>
        /// Several field names start in lowercase ("relationName", "sqlRelation", "keyRelation",
        /// "keyAttribute", "foreignKey") while the properties are Pascal case. The strings passed
        /// to the lookup keep that spelling, and the FieldName constants below repeat it exactly.
        /// </summary>
        public TextValue RelationName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "relationName"); } }
        public TextValue SqlRelation { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "sqlRelation"); } }
        public TextValue KeyRelation { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "keyRelation"); } }
        public TextValue KeyAttribute { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "keyAttribute"); } }
        public TextValue ForeignKey { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "foreignKey"); } }
        public FlagValue IsAttribute { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsAttribute"); } }
        public CodeValue Condition { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Condition"); } }
        public FlkSchema.FlkSchemaType SchemaType
        {
            // The cast is to FlkSchema.FlkSchemaType, not to a type in the Schema namespace; the
            // field read and written is "FlkSchemaType", the same string that SchemaTypeField
            // holds.
            get { return (FlkSchema.FlkSchemaType)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaType")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaType"), value); }
        }
        /// <summary>
        /// The parent link is stored in a field named "FlkSchemaItem", the same name FlkSchema2
        /// uses for its Item reference. Here it points to another FlkSchemaItem, which is how nodes
        /// nest into a tree.
        /// </summary>
        public FlkSchemaItem ParentItem
        {
            get { return (FlkSchemaItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaItem")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaItem"), value); }
        }
        public global::Schema.FlkSchema2 Schema
        {
            // The global:: prefix is needed because this property is itself called Schema, so an
            // unqualified Schema inside the class would resolve to the property rather than the
            // namespace.
            get { return (global::Schema.FlkSchema2)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchema")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchema"), value); }
        }
        /// <summary>
        /// There is no setter, so callers work with the collection object returned from the field
        /// instead of replacing it.
        /// </summary>
        public EntityCollection Items { get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaItems"); } }
        /// <summary>
        /// Unlike the other two entities, this class overrides no Initialize, so whatever the base
        /// class does when initializing applies unchanged.
        /// </summary>
        public static FlkSchemaItem Load(bool initialize = true, Domain.Session session = null) { if (session == null) return (FlkSchemaItem)EntityFactory.Create("IXRARIX.FLK_SCHEMA_ITEM", initialize); else return (FlkSchemaItem)EntityLoader.Create(session, "IXRARIX.FLK_SCHEMA_ITEM", initialize); }
        public static FlkSchemaItem Load(object id, Domain.Session session = null) { if (session == null) return (FlkSchemaItem)EntityCreator.Load("IXRARIX.FLK_SCHEMA_ITEM", id); else return (FlkSchemaItem)EntityFinder.Find(session, "IXRARIX.FLK_SCHEMA_ITEM", id); }
        //FIELDS
        public static readonly FieldNames.FieldName ItemIdField = new FieldNames.FieldName("FlkSchemaItemID");
        public static readonly FieldNames.FieldName NameField = new FieldNames.FieldName("Name");
        public static readonly FieldNames.FieldName OrderNumField = new FieldNames.FieldName("OrderNum");
        public static readonly FieldNames.FieldName RelationNameField = new FieldNames.FieldName("relationName");
        public static readonly FieldNames.FieldName SqlRelationField = new FieldNames.FieldName("sqlRelation");
        public static readonly FieldNames.FieldName KeyRelationField = new FieldNames.FieldName("keyRelation");
        public static readonly FieldNames.FieldName KeyAttributeField = new FieldNames.FieldName("keyAttribute");
        public static readonly FieldNames.FieldName ForeignKeyField = new FieldNames.FieldName("foreignKey");
        public static readonly FieldNames.FieldName IsAttributeField = new FieldNames.FieldName("IsAttribute");
        public static readonly FieldNames.FieldName ConditionField = new FieldNames.FieldName("Condition");
        public static readonly FieldNames.FieldName SchemaTypeField = new FieldNames.FieldName("FlkSchemaType");
        public static readonly FieldNames.FieldName ParentItemField = new FieldNames.FieldName("FlkSchemaItem");
        public static readonly FieldNames.FieldName SchemaField = new FieldNames.FieldName("FlkSchema");
        public static readonly FieldNames.FieldName ItemsField = new FieldNames.FieldName("FlkSchemaItems");
    }
}
