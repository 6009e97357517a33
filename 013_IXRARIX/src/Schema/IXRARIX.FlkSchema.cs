/*
 * Represents one record under "IXRARIX.FLK_SCHEMA", exposing its id, name, description and
 * bulk-load flag as typed values read by field name, plus a read-write Item reference to a
 * FlkSchemaItem. Reading Item converts the stored field value to an entity through
 * ValueConverter.ToEntity and casts it; writing hands the entity to ValueWriter.SetValue on the
 * same field. Instances come from the two static Load overloads, which pick a session-less or a
 * session-bound path.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Runtime2;

namespace Schema
{
    /// <summary>
    /// Persistent entity bound to "IXRARIX.FLK_SCHEMA"; it links to a single FlkSchemaItem through
    /// the Item reference.
    /// </summary>
    [Serializable]
    public class FlkSchema2 : Common.Data.PersistentObjectBase
    {
        public FlkSchema2() : base("IXRARIX.FLK_SCHEMA") { }
        protected FlkSchema2(string DataName) : base(DataName) { }
        protected FlkSchema2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected FlkSchema2(SerializationInfo info, StreamingContext context) : base(info, context) { }
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new FlkSchema2(definition, session, pkValue); }
        protected override EntityModels.EntityInstance CreateCopy() { return new FlkSchema2(EntityHelper.GetDataName(this)); }
        /// <summary>
        /// The property FlkSchemaId reads the field spelled "FlkSchemaID"; the lookup uses this
        /// exact string, which FlkSchemaIdField also holds.
        /// </summary>
        public Types.IdValue FlkSchemaId { get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaID"); } }
        public TextValue Name { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name"); } }
        public TextValue Description { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Description"); } }
        public FlagValue IsBulkLoad { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsBulkLoad"); } }
        public SchemaItems.FlkSchemaItem Item
        {
            // The getter and setter both resolve the field "FlkSchemaItem", so a value written is
            // the one read back; ItemField names the same field.
            get { return (SchemaItems.FlkSchemaItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaItem")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "FlkSchemaItem"), value); }
        }
        public static FlkSchema2 Load(bool initialize = true, Domain.Session session = null) { if (session == null) return (FlkSchema2)EntityFactory.Create("IXRARIX.FLK_SCHEMA", initialize); else return (FlkSchema2)EntityLoader.Create(session, "IXRARIX.FLK_SCHEMA", initialize); }
        public static FlkSchema2 Load(object id, Domain.Session session = null) { if (session == null) return (FlkSchema2)EntityCreator.Load("IXRARIX.FLK_SCHEMA", id); else return (FlkSchema2)EntityFinder.Find(session, "IXRARIX.FLK_SCHEMA", id); }
        /// <summary>
        /// Besides the shared initializer, this override also calls EntityStateHelper.SetState with
        /// false on the entity's state, a step that the Initialize override in ActionScheduler does
        /// not take.
        /// </summary>
        protected override void Initialize() { EntityInitializer.Initialize(this); EntityStateHelper.SetState(EntityStateAccess.GetState(this), false); }
        //FIELDS
        public static readonly FieldNames.FieldName FlkSchemaIdField = new FieldNames.FieldName("FlkSchemaID");
        public static readonly FieldNames.FieldName NameField = new FieldNames.FieldName("Name");
        public static readonly FieldNames.FieldName DescriptionField = new FieldNames.FieldName("Description");
        public static readonly FieldNames.FieldName IsBulkLoadField = new FieldNames.FieldName("IsBulkLoad");
        public static readonly FieldNames.FieldName ItemField = new FieldNames.FieldName("FlkSchemaItem");
    }
}
