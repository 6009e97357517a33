/*
 * Represents one record of the IXRARIX.SOUL_TARIFF_HISTORY data set as a persistent entity. An
 * identifier, a money amount, a start date and a history code are read-only fields, and ChangeType
 * and Changeset are read-write. Each property fetches its field by string name from the base
 * object's field collection, and the read-write ones convert on read and write through
 * ValueWriter. Open and OpenWith make session-bound calls when a Session is passed and
 * session-free calls otherwise.
 */
namespace Tariffs.Soul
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
    using MoneyValues;
    using DateValues;
    using CodeValues;
    using ChangeTracking;
    using Changesets;

    #endregion

    #region Classes

    [Serializable()]
    public class SoulTariffHistory : PersistentObjectBase
    {
        #region FieldNames
        /// <summary>
        /// Set by the static constructor. The getters use matching string literals rather than
        /// these objects.
        /// </summary>
        public static readonly FieldName SoulTariffIdField;
        public static readonly FieldName TariffField;
        public static readonly FieldName DateBeginField;
        public static readonly FieldName HistoryIdField;
        public static readonly FieldName ChangeTypeField;
        public static readonly FieldName ChangesetField;
        #endregion

        #region Constructors
        public SoulTariffHistory() : base("IXRARIX.SOUL_TARIFF_HISTORY")
        { }

        /// <summary>
        /// Lets a subclass or CreateCopy pick the data name in place of the fixed one.
        /// </summary>
        protected SoulTariffHistory(String DataName) : base(DataName)
        { }

        protected SoulTariffHistory(ObjectDefinition od, Session s, Object pkValue)
            : base(od, s, pkValue)
        { }

        protected SoulTariffHistory(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        static SoulTariffHistory()
        {
            SoulTariffIdField = new FieldName("SoulTariffID");
            TariffField = new FieldName("Tariff");
            DateBeginField = new FieldName("DateBegin");
            HistoryIdField = new FieldName("HistoryID");
            ChangeTypeField = new FieldName("ChangeType");
            ChangesetField = new FieldName("Changeset");
        }
        #endregion

        /// <summary>
        /// Forwards the base's definition, session and key arguments unchanged to the protected
        /// constructor.
        /// </summary>
        protected override EntityInstance CreateRecord(ObjectDefinition a, Session s, Object ap)
        {
            return new SoulTariffHistory(a, s, ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy keeps this object's data name but is always of type SoulTariffHistory.
            return new SoulTariffHistory(EntityHelper.GetDataName(this));
        }

        #region Properties
        #region SoulTariffId
        public IdValue SoulTariffId
        {
            get
            {
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SoulTariffID");
            }
        }
        #endregion
        #region Tariff
        public MoneyValue Tariff
        {
            get
            {
                // Tariff is read straight from the field with a cast and no conversion, so the
                // field must hold a MoneyValue. The property has no setter.
                return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Tariff");
            }
        }
        #endregion
        #region DateBegin
        public DateValue DateBegin
        {
            get
            {
                return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DateBegin");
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
        #region ChangeType
        public ChangeType ChangeType
        {
            // Reads pass through ValueConverter.Convert, and writes go to ValueWriter.SetValue on
            // the existing field object.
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
        public static SoulTariffHistory Open(Boolean f = true, Session s = null)
        {
            // With no session, EntityFactory.Open receives the data name and f; with a session,
            // EntityLoader.Open is used. Either result is cast to SoulTariffHistory.
            if (s == null)
                return (SoulTariffHistory)EntityFactory.Open("IXRARIX.SOUL_TARIFF_HISTORY", f);
            else
                return (SoulTariffHistory)EntityLoader.Open(s, "IXRARIX.SOUL_TARIFF_HISTORY", f);
        }
        #endregion
        #region OpenWith
        public static SoulTariffHistory OpenWith(Object f, Session s = null)
        {
            // This follows the same split as Open: EntityCreator.OpenWith without a session and
            // EntityFinder.Find with one.
            if (s == null)
                return (SoulTariffHistory)EntityCreator.OpenWith("IXRARIX.SOUL_TARIFF_HISTORY", f);
            else
                return (SoulTariffHistory)EntityFinder.Find(s, "IXRARIX.SOUL_TARIFF_HISTORY", f);
        }
        #endregion
        #endregion
    }

    #endregion
}
