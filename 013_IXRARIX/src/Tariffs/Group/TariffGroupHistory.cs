/*
 * Represents one record of the IXRARIX.TARIFF_GROUP_HISTORY data set as a persistent entity whose
 * values live in the base object's field collection. Properties locate fields by string name
 * through EntityAccess.GetFields and FieldAccessor.GetField. The identifier, name, priority,
 * condition texts and entity path are read-only direct casts. The TariffAgreement link, the
 * Entities collection, ChangeType and Changeset are converted on read and written back through
 * ValueWriter. Open and OpenWith use session-bound loading or lookup when a Session is passed and
 * session-free calls otherwise, and CreateRecord and CreateCopy let the base build further
 * instances of this type.
 */
namespace Tariffs.Group
{
    #region Usings

    using System;
    using System.Runtime.Serialization;
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Runtime2;
    using Types;
    using TextValues;
    using CodeValues;
    using ChangeTracking;
    using Changesets;
    using EntityCollections;
    using Tariff.Agreement;

    #endregion

    #region Classes

    [Serializable()]
    public class TariffGroupHistory : PersistentObjectBase
    {
        #region FieldNames
        public static readonly FieldName TariffGroupIdField;
        public static readonly FieldName NameField;
        public static readonly FieldName PriorityField;
        public static readonly FieldName ConditionField;
        public static readonly FieldName BaseConditionField;
        /// <summary>
        /// Its key is "EntPath", not the property name, and the EntityPath getter reads that same
        /// literal, so the two strings must stay equal.
        /// </summary>
        public static readonly FieldName EntityPathField;
        public static readonly FieldName HistoryIdField;
        public static readonly FieldName TariffAgreementField;
        /// <summary>
        /// Like the other FieldName objects, this is set in the static constructor and is not read
        /// by the property getters, which pass string literals instead.
        /// </summary>
        public static readonly FieldName EntitiesField;
        public static readonly FieldName ChangeTypeField;
        public static readonly FieldName ChangesetField;
        #endregion

        #region Constructors
        public TariffGroupHistory() : base("IXRARIX.TARIFF_GROUP_HISTORY")
        { }

        /// <summary>
        /// Lets a subclass or CreateCopy choose the data name instead of the fixed one.
        /// </summary>
        protected TariffGroupHistory(String DataName) : base(DataName)
        { }

        protected TariffGroupHistory(ObjectDefinition od, Session s, Object pkValue)
            : base(od, s, pkValue)
        { }

        protected TariffGroupHistory(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Runs once before the type is first used, so these keys are set before any static member
        /// reads them.
        /// </summary>
        static TariffGroupHistory()
        {
            TariffGroupIdField = new FieldName("TariffGroupID");
            NameField = new FieldName("Name");
            PriorityField = new FieldName("Priority");
            ConditionField = new FieldName("Condition");
            BaseConditionField = new FieldName("BaseCondition");
            EntityPathField = new FieldName("EntPath");
            HistoryIdField = new FieldName("HistoryID");
            TariffAgreementField = new FieldName("TariffAgreement");
            EntitiesField = new FieldName("Entities");
            ChangeTypeField = new FieldName("ChangeType");
            ChangesetField = new FieldName("Changeset");
        }
        #endregion

        protected override EntityInstance CreateRecord(ObjectDefinition a, Session s, Object ap)
        {
            return new TariffGroupHistory(a, s, ap);
        }

        /// <summary>
        /// Builds the copy from this object's data name, which carries over a name given through
        /// the protected string constructor. The copy's type is always TariffGroupHistory.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new TariffGroupHistory(EntityHelper.GetDataName(this));
        }

        #region Properties
        #region TariffGroupId
        public IdValue TariffGroupId
        {
            get
            {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffGroupID");
            }
        }
        #endregion
        #region Name
        public TextValue Name
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Name");
            }
        }
        #endregion
        #region Priority
        public CodeValue Priority
        {
            get
            {
                // Reads through a direct cast with no conversion, so the stored field must already
                // be a CodeValue.
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Priority");
            }
        }
        #endregion
        #region Condition
        public TextValue Condition
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Condition");
            }
        }
        #endregion
        #region BaseCondition
        public TextValue BaseCondition
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "BaseCondition");
            }
        }
        #endregion
        #region EntityPath
        public TextValue EntityPath
        {
            get
            {
                // This literal must stay in step with the key of EntityPathField.
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EntPath");
            }
        }
        #endregion
        #region HistoryId
        public CodeValue HistoryId
        {
            get
            {
                return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "HistoryID");
            }
        }
        #endregion
        #region TariffAgreement
        public TariffAgreement TariffAgreement
        {
            // The getter runs the field through ValueConverter.Convert before casting. The setter
            // gives the value to ValueWriter.SetValue for the same field object rather than
            // replacing that object.
            get { return (TariffAgreement)ValueConverter.Convert(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffAgreement")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffAgreement"), value); } }
        #endregion
        #region Entities
        public EntityCollection Entities
        {
            // Uses the same convert-and-write path as TariffAgreement, applied to the Entities
            // collection field.
            get { return (EntityCollection)ValueConverter.Convert(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Entities"), value); } }
        #endregion
        #region ChangeType
        public ChangeType ChangeType
        {
            get { return (ChangeType)ValueConverter.Convert(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeType")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "ChangeType"), value); } }
        #endregion
        #region Changeset
        public ChangesetValue Changeset
        {
            get { return (ChangesetValue)ValueConverter.Convert(FieldAccessor.GetField(EntityAccess.GetFields(this), "Changeset")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Changeset"), value); } }
        #endregion
        #endregion

        #region StaticMethods
        #region Open
        public static TariffGroupHistory Open(Boolean f = true, Session s = null)
        {
            // Without a session, EntityFactory.Open takes the data name and f; with a session,
            // EntityLoader.Open also receives it. The cast requires the result to be a
            // TariffGroupHistory.
            if (s == null)
                return (TariffGroupHistory)EntityFactory.Open("IXRARIX.TARIFF_GROUP_HISTORY", f);
            else
                return (TariffGroupHistory)EntityLoader.Open(s, "IXRARIX.TARIFF_GROUP_HISTORY", f);
        }
        #endregion
        #region OpenWith
        public static TariffGroupHistory OpenWith(Object f, Session s = null)
        {
            // This follows the same split as Open: EntityCreator.OpenWith with no session and
            // EntityFinder.Find with one, with f forwarded unchanged.
            if (s == null)
                return (TariffGroupHistory)EntityCreator.OpenWith("IXRARIX.TARIFF_GROUP_HISTORY", f);
            else
                return (TariffGroupHistory)EntityFinder.Find(s, "IXRARIX.TARIFF_GROUP_HISTORY", f);
        }
        #endregion
        #endregion
    }

    #endregion
}
