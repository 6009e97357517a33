/*
 * Binds the IXRARIX.MEDICAL_ACT_GROUPING data name to a serializable entity on
 * Common.Data.PersistentObjectBase with an id, a Name and a GroupingLexem, all read-only here.
 * Getters fetch the field collection through Runtime2 and cast the picked field. Open and
 * OpenByKey route to session-less or session-bound helpers, depending on whether a session is
 * given. ToString builds display text from the Runtime2 display resolver, with a default-text
 * fallback.
 */
using System;
using Medical.Grouping;

#pragma warning disable 1591

namespace Medical.Grouping
{
    // IXRARIX.MEDICAL_ACT_GROUPING
    [Serializable]
    public class MedicalActGrouping : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// These name constants match the literals used in the getters, so a rename must change
        /// both together.
        /// </summary>
        public static readonly FieldNames.FieldName MedicalActGroupingIDField = new FieldNames.FieldName("MedicalActGroupingID");
        public static readonly FieldNames.FieldName NameField = new FieldNames.FieldName("Name");
        public static readonly FieldNames.FieldName GroupingLexemField = new FieldNames.FieldName("GroupingLexem");

        /// <summary>
        /// The public constructor always binds to the IXRARIX.MEDICAL_ACT_GROUPING data name; the
        /// protected overload lets a subclass bind a different name.
        /// </summary>
        public MedicalActGrouping() : base("IXRARIX.MEDICAL_ACT_GROUPING") {}
        protected MedicalActGrouping(string DataName) : base(DataName) {}
        protected MedicalActGrouping
        (
          Data2.ObjectDefinition od,
          Domain.Session apartment,
          object pkValue
        ) : base(od, apartment, pkValue) {}

        protected MedicalActGrouping(System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        /// <summary>
        /// The runtime calls this factory hook to build this type; ap is passed on as the key value
        /// and s as the session.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromDefinition
        (
          Data2.ObjectDefinition f,
          Domain.Session s,
          object ap
        ) { return new MedicalActGrouping(f, s, ap); }

        /// <summary>
        /// Only the data name carries over to the clone; this method copies no fields.
        /// </summary>
        protected override EntityModels.EntityInstance CreateClone() {
            return new MedicalActGrouping(Runtime2.EntityHelper.GetDataName(this));
        }

        #region Members

        /// <summary>
    /// MedicalActGroupingID
    /// PK
    /// </summary>
    public Types.IdValue MedicalActGroupingID {
        get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalActGroupingID"); }
    }

        /// <summary>
    /// Name
    /// </summary>
    public TextValues.TextValue Name {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name"); }
    }

        /// <summary>
    /// GroupingLexem
    /// </summary>
    public TextValues.TextValue GroupingLexem {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "GroupingLexem"); }
    }

        #endregion


        #region Статичные методы для словаря

        public static MedicalActGrouping Open
        (
          bool f = true,
          Domain.Session s = null
        )
        {
            // Session-less calls go to EntityFactory, and session-bound ones go to EntityLoader
            // with s; f is passed on as is.
            if (s == null) return (MedicalActGrouping)Runtime2.EntityFactory.Open("IXRARIX.MEDICAL_ACT_GROUPING", f);
            return (MedicalActGrouping)Runtime2.EntityLoader.Open(s, "IXRARIX.MEDICAL_ACT_GROUPING", f);
        }

        public static MedicalActGrouping OpenByKey
        (
          object f,
          Domain.Session s = null
        )
        {
            // EntityCreator looks up key f without a session, and EntityFinder looks it up within
            // s.
            if (s == null) return (MedicalActGrouping)Runtime2.EntityCreator.OpenByKey("IXRARIX.MEDICAL_ACT_GROUPING", f);
            return (MedicalActGrouping)Runtime2.EntityFinder.OpenByKey(s, "IXRARIX.MEDICAL_ACT_GROUPING", f);
        }

        #endregion

        public override string ToString()
        {
            // The resolver is called twice, once for this null test and once for formatting. A
            // null display value falls back to GetDefaultText, and any non-null value is formatted
            // by StringFormatter.
            if (Runtime2.DisplayFieldResolver.GetDisplayValue(this) == null)
                return Runtime2.EntityHelper.GetDefaultText(this);
            return Runtime2.StringFormatter.Format(Runtime2.DisplayFieldResolver.GetDisplayValue(this));
        }
    }
}
