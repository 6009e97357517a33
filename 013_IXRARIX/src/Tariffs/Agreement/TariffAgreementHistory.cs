/*
 * Represents one record of the IXRARIX.TARIFF_AGREEMENT_HISTORY data set as a persistent entity
 * whose values sit in the base object's field collection, not in C# fields. Every property finds
 * its field by string name through EntityAccess.GetFields and FieldAccessor.GetField. The
 * plain-typed properties are read-only casts, while TariffSection, ChangeType and Changeset are
 * converted on read and written back through ValueWriter. Instances come from Open and OpenWith,
 * which make session-bound calls when a Session is given and session-free calls otherwise, and
 * from the CreateRecord and CreateCopy overrides.
 */
namespace Tariffs.Agreement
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
    using DateValues;
    using CodeValues;
    using ChangeTracking;
    using Changesets;
    using TariffSections;

    #endregion

    #region Classes

    [Serializable()]
    public class TariffAgreementHistory : PersistentObjectBase
    {
        #region FieldNames
        /// <summary>
        /// These are built once in the static constructor. The getters pass their own string
        /// literals instead of these objects, so a renamed field must be changed in both places.
        /// </summary>
        public static readonly FieldName TariffAgreementIdField;
        public static readonly FieldName CodeField;
        public static readonly FieldName NameField;
        public static readonly FieldName DateBeginField;
        public static readonly FieldName HistoryIdField;
        public static readonly FieldName TariffSectionField;
        public static readonly FieldName ChangeTypeField;
        public static readonly FieldName ChangesetField;
        #endregion

        #region Constructors
        public TariffAgreementHistory() : base("IXRARIX.TARIFF_AGREEMENT_HISTORY")
        { }

        /// <summary>
        /// Lets a subclass or CreateCopy choose the data name instead of the fixed one.
        /// </summary>
        protected TariffAgreementHistory(String DataName) : base(DataName)
        { }

        /// <summary>
        /// Used by CreateRecord, which forwards its definition, session and key arguments here
        /// unchanged.
        /// </summary>
        protected TariffAgreementHistory(ObjectDefinition od, Session s, Object pkValue)
            : base(od, s, pkValue)
        { }

        protected TariffAgreementHistory(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        static TariffAgreementHistory()
        {
            TariffAgreementIdField = new FieldName("TariffAgreementID");
            CodeField = new FieldName("Code");
            NameField = new FieldName("Name");
            DateBeginField = new FieldName("DateBegin");
            HistoryIdField = new FieldName("HistoryID");
            TariffSectionField = new FieldName("TariffSection");
            ChangeTypeField = new FieldName("ChangeType");
            ChangesetField = new FieldName("Changeset");
        }
        #endregion

        protected override EntityInstance CreateRecord(ObjectDefinition a, Session s, Object ap)
        {
            return new TariffAgreementHistory(a, s, ap);
        }

        /// <summary>
        /// The copy is built from this object's data name, so it keeps a name given through the
        /// protected string constructor. Its type is always TariffAgreementHistory.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new TariffAgreementHistory(EntityHelper.GetDataName(this));
        }

        #region Properties
        #region TariffAgreementId
        public IdValue TariffAgreementId
        {
            get
            {
                // This is a direct cast with no conversion, so the stored field must already be an
                // IdValue. The same holds for the other read-only properties.
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffAgreementID");
            }
        }
        #endregion
        #region Code
        public TextValue Code
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Code");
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
        #region TariffSection
        public TariffSection TariffSection
        {
            // Unlike the read-only properties, reads go through ValueConverter.Convert. Writes
            // hand the value to ValueWriter.SetValue for the existing field object rather than
            // replacing that object.
            get { return (TariffSection)ValueConverter.Convert(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffSection")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "TariffSection"), value); } }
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
        public static TariffAgreementHistory Open(Boolean f = true, Session s = null)
        {
            // With no session, EntityFactory.Open receives the data name; with a session,
            // EntityLoader.Open is used instead. f is forwarded unchanged either way, and the cast
            // requires the result to be a TariffAgreementHistory.
            if (s == null)
                return (TariffAgreementHistory)EntityFactory.Open("IXRARIX.TARIFF_AGREEMENT_HISTORY", f);
            else
                return (TariffAgreementHistory)EntityLoader.Open(s, "IXRARIX.TARIFF_AGREEMENT_HISTORY", f);
        }
        #endregion
        #region OpenWith
        public static TariffAgreementHistory OpenWith(Object f, Session s = null)
        {
            // This follows the same split as Open: EntityCreator.OpenWith without a session and
            // EntityFinder.Find with one, with f passed through as is.
            if (s == null)
                return (TariffAgreementHistory)EntityCreator.OpenWith("IXRARIX.TARIFF_AGREEMENT_HISTORY", f);
            else
                return (TariffAgreementHistory)EntityFinder.Find(s, "IXRARIX.TARIFF_AGREEMENT_HISTORY", f);
        }
        #endregion
        #endregion
    }

    #endregion
}
