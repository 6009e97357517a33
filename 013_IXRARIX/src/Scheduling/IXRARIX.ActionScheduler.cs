/*
 * Maps one record of the data name "IXRARIX.ACTION_SCHEDULER" onto typed properties: each property
 * fetches the entity's field collection, looks up one field by its string name and casts it to the
 * expected value type. The static Load overloads give either a new instance or one found by id,
 * and they take a different factory path depending on whether a session is supplied. The protected
 * constructors and the CreateInstance and CreateCopy overrides let the base class build further
 * instances of this same type. The public FieldName constants repeat the accessor strings, so
 * renaming a field means changing both places.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using System.Text;
using Runtime2;

namespace Scheduling
{
    /// <summary>
    /// Persistent entity bound to the data name "IXRARIX.ACTION_SCHEDULER"; every accessor reads
    /// its value from the field collection by name, so the strings here must match that definition
    /// exactly.
    /// </summary>
    [Serializable]
    public class ActionScheduler : ScheduleBase
    {
        /// <summary>
        /// The parameterless constructor fixes the data name, while CreateCopy passes on whatever
        /// data name this instance carries, so a copy keeps the name of its source.
        /// </summary>
        public ActionScheduler() : base("IXRARIX.ACTION_SCHEDULER") { }
        protected ActionScheduler(string DataName) : base(DataName) { }
        protected ActionScheduler(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected ActionScheduler(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Returning this class rather than the base type means instances that the base machinery
        /// builds from a definition, session and key are still ActionScheduler.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new ActionScheduler(definition, session, pkValue); }
        protected override EntityModels.EntityInstance CreateCopy() { return new ActionScheduler(EntityHelper.GetDataName(this)); }
        /// <summary>
        /// The stored field is named "_File" while the property is File; the lookup string must
        /// match the definition, not the property name, and FileField holds the same string.
        /// </summary>
        public TextValue File { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "_File"); } }
        public TextValue FilePath { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FilePath"); } }
        public TextValue ScriptName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ScriptName"); } }
        public TextValue SqlTableName { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SqlTableName"); } }
        public FlagValue IsDelete { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsDelete"); } }
        public FlagValue Cycle { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Cycle"); } }
        public FlagValue IsBulk { get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsBulk"); } }
        public CodeValue Encoding { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Encoding"); } }
        public CodeValue SortType { get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SortType"); } }
        /// <summary>
        /// With no session, the new instance comes from EntityFactory; otherwise it comes from
        /// EntityLoader bound to that session. The initialize flag is passed to either path
        /// unchanged.
        /// </summary>
        public static ActionScheduler Load(bool initialize = true, Domain.Session session = null) { if (session == null) return (ActionScheduler)EntityFactory.Create("IXRARIX.ACTION_SCHEDULER", initialize); else return (ActionScheduler)EntityLoader.Create(session, "IXRARIX.ACTION_SCHEDULER", initialize); }
        /// <summary>
        /// The id overload splits the same way: EntityCreator.Load without a session,
        /// EntityFinder.Find within one. A result of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static ActionScheduler Load(object id, Domain.Session session = null) { if (session == null) return (ActionScheduler)EntityCreator.Load("IXRARIX.ACTION_SCHEDULER", id); else return (ActionScheduler)EntityFinder.Find(session, "IXRARIX.ACTION_SCHEDULER", id); }
        protected override void Initialize() { EntityInitializer.Initialize(this); }
        //FIELDS
        public static readonly FieldNames.FieldName FileField = new FieldNames.FieldName("_File");
        public static readonly FieldNames.FieldName FilePathField = new FieldNames.FieldName("FilePath");
        public static readonly FieldNames.FieldName ScriptNameField = new FieldNames.FieldName("ScriptName");
        public static readonly FieldNames.FieldName SqlTableNameField = new FieldNames.FieldName("SqlTableName");
        public static readonly FieldNames.FieldName IsDeleteField = new FieldNames.FieldName("IsDelete");
        public static readonly FieldNames.FieldName CycleField = new FieldNames.FieldName("Cycle");
        public static readonly FieldNames.FieldName IsBulkField = new FieldNames.FieldName("IsBulk");
        public static readonly FieldNames.FieldName EncodingField = new FieldNames.FieldName("Encoding");
        public static readonly FieldNames.FieldName SortTypeField = new FieldNames.FieldName("SortType");
    }
}
