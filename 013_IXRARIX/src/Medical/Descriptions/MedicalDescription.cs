/*
 * Binds the IXRARIX.MEDICAL_DESCRIPTION data name to a serializable entity on
 * Common.Data.PersistentObjectBase that carries an id, fifteen text fields and a link to a
 * MedicalRequestItem. The text fields form Descr, Argument and Recommend groups for Information,
 * Diagnosis, Healing and Continuity, plus Conclusion, ConclusionRecommend and MainErrors. Every
 * getter reads the field collection through Runtime2 and casts the picked field, and only
 * MedicalRequestItem has a setter. Open and OpenByKey choose session-less or session-bound
 * Runtime2 calls, depending on whether a session is passed.
 */
using System;
using Medical.Descriptions;

#pragma warning disable 1591

namespace Medical.Descriptions
{
    // IXRARIX.MEDICAL_DESCRIPTION
    [Serializable]
    public class MedicalDescription : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// There are seventeen name constants, one per property below. The getters repeat these
        /// names as string literals, so a rename must change both the constant and the literal.
        /// </summary>
        public static readonly FieldNames.FieldName MedicalDescriptionIDField = new FieldNames.FieldName("MedicalDescriptionID");
        public static readonly FieldNames.FieldName InformationDescrField = new FieldNames.FieldName("InformationDescr");
        public static readonly FieldNames.FieldName InformationArgumentField = new FieldNames.FieldName("InformationArgument");
        public static readonly FieldNames.FieldName DiagnosisDescrField = new FieldNames.FieldName("DiagnosisDescr");
        public static readonly FieldNames.FieldName DiagnosisArgumentField = new FieldNames.FieldName("DiagnosisArgument");
        public static readonly FieldNames.FieldName HealingDescrField = new FieldNames.FieldName("HealingDescr");
        public static readonly FieldNames.FieldName HealingArgumentField = new FieldNames.FieldName("HealingArgument");
        public static readonly FieldNames.FieldName ContinuityDescrField = new FieldNames.FieldName("ContinuityDescr");
        public static readonly FieldNames.FieldName ContinuityArgumentField = new FieldNames.FieldName("ContinuityArgument");
        public static readonly FieldNames.FieldName ConclusionField = new FieldNames.FieldName("Conclusion");
        public static readonly FieldNames.FieldName MainErrorsField = new FieldNames.FieldName("MainErrors");
        public static readonly FieldNames.FieldName InformationRecommendField = new FieldNames.FieldName("InformationRecommend");
        public static readonly FieldNames.FieldName DiagnosisRecommendField = new FieldNames.FieldName("DiagnosisRecommend");
        public static readonly FieldNames.FieldName HealingRecommendField = new FieldNames.FieldName("HealingRecommend");
        public static readonly FieldNames.FieldName ContinuityRecommendField = new FieldNames.FieldName("ContinuityRecommend");
        public static readonly FieldNames.FieldName ConclusionRecommendField = new FieldNames.FieldName("ConclusionRecommend");
        public static readonly FieldNames.FieldName MedicalRequestItemField = new FieldNames.FieldName("MedicalRequestItem");

        /// <summary>
        /// The public constructor always binds to IXRARIX.MEDICAL_DESCRIPTION; a subclass that
        /// needs another data name goes through the protected constructor.
        /// </summary>
        public MedicalDescription() : base("IXRARIX.MEDICAL_DESCRIPTION") {}
        protected MedicalDescription(string DataName) : base(DataName) {}
        protected MedicalDescription
        (
          Data2.ObjectDefinition od,
          Domain.Session apartment,
          object pkValue
        ) : base(od, apartment, pkValue) {}

        /// <summary>
        /// This deserialization constructor hands the serialization data to the base class and
        /// restores nothing itself.
        /// </summary>
        protected MedicalDescription(System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        /// <summary>
        /// The runtime calls this factory hook to build this type from a definition; ap is passed
        /// on as the key value and s as the session.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromDefinition
        (
          Data2.ObjectDefinition f,
          Domain.Session s,
          object ap
        ) { return new MedicalDescription(f, s, ap); }

        /// <summary>
        /// The clone is created with this instance's data name only, so a subclass bound to another
        /// name keeps it. No field values are copied in this method.
        /// </summary>
        protected override EntityModels.EntityInstance CreateClone() {
            return new MedicalDescription(Runtime2.EntityHelper.GetDataName(this));
        }

        #region Members

        /// <summary>
    /// MedicalDescriptionID
    /// PK
    /// </summary>
    public Types.IdValue MedicalDescriptionID {
        // The key is exposed read-only. There is no setter, so it cannot be assigned through this
        // class.
        get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalDescriptionID"); }
    }

        /// <summary>
    /// InformationDescr
    /// </summary>
    public TextValues.TextValue InformationDescr {
        // Each text getter does the same lookup: it fetches the field collection, selects the
        // field by its literal name and casts it to TextValue. If the stored object has another
        // type, the cast throws InvalidCastException rather than returning null.
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InformationDescr"); }
    }

        /// <summary>
    /// InformationArgument
    /// </summary>
    public TextValues.TextValue InformationArgument {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InformationArgument"); }
    }

        /// <summary>
    /// DiagnosisDescr
    /// </summary>
    public TextValues.TextValue DiagnosisDescr {
        // Diagnosis, Healing and Continuity repeat the Descr and Argument pair used for
        // Information. A new pair needs two FieldName constants and two getters whose literals
        // match them.
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DiagnosisDescr"); }
    }

        /// <summary>
    /// DiagnosisArgument
    /// </summary>
    public TextValues.TextValue DiagnosisArgument {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DiagnosisArgument"); }
    }

        /// <summary>
    /// HealingDescr
    /// </summary>
    public TextValues.TextValue HealingDescr {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HealingDescr"); }
    }

        /// <summary>
    /// HealingArgument
    /// </summary>
    public TextValues.TextValue HealingArgument {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HealingArgument"); }
    }

        /// <summary>
    /// ContinuityDescr
    /// </summary>
    public TextValues.TextValue ContinuityDescr {
        // No value is cached between reads. Every access repeats the GetFields and GetField calls
        // on the current field collection.
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ContinuityDescr"); }
    }

        /// <summary>
    /// ContinuityArgument
    /// </summary>
    public TextValues.TextValue ContinuityArgument {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ContinuityArgument"); }
    }

        /// <summary>
    /// Conclusion
    /// </summary>
    public TextValues.TextValue Conclusion {
        // Conclusion and MainErrors stand outside the Descr and Argument pairs, but they are read
        // in the same way.
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Conclusion"); }
    }

        /// <summary>
    /// MainErrors
    /// </summary>
    public TextValues.TextValue MainErrors {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MainErrors"); }
    }

        /// <summary>
    /// InformationRecommend
    /// </summary>
    public TextValues.TextValue InformationRecommend {
        // The Recommend fields close each group: one for each of the four areas and one for
        // Conclusion. None of them has a setter in this class.
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InformationRecommend"); }
    }

        /// <summary>
    /// DiagnosisRecommend
    /// </summary>
    public TextValues.TextValue DiagnosisRecommend {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DiagnosisRecommend"); }
    }

        /// <summary>
    /// HealingRecommend
    /// </summary>
    public TextValues.TextValue HealingRecommend {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HealingRecommend"); }
    }

        /// <summary>
    /// ContinuityRecommend
    /// </summary>
    public TextValues.TextValue ContinuityRecommend {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ContinuityRecommend"); }
    }

        /// <summary>
    /// ConclusionRecommend
    /// </summary>
    public TextValues.TextValue ConclusionRecommend {
        get { return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ConclusionRecommend"); }
    }

        /// <summary>
    /// MedicalRequestItem
    /// </summary>
    public MedicalRequests2.MedicalRequestItem MedicalRequestItem {
        // The field holds a reference value, so ValueConverter turns it into a MedicalRequestItem
        // object before the cast; a null result casts to null.
        get { return (MedicalRequests2.MedicalRequestItem)Runtime2.ValueConverter.GetObjectValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalRequestItem")); }
        // The write goes through ValueWriter into the field object fetched from the collection,
        // not into any member of this class.
        set { Runtime2.ValueWriter.SetObjectValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalRequestItem"), value); }
    }

        #endregion

        #region Статичные методы для словаря

        public static MedicalDescription Open
        (
          bool f = true,
          Domain.Session s = null
        )
        {
            // Without a session, EntityFactory opens the entity; with one, EntityLoader opens it
            // inside s. Both calls pass f on unchanged.
            if (s == null) return (MedicalDescription)Runtime2.EntityFactory.Open("IXRARIX.MEDICAL_DESCRIPTION", f);
            return (MedicalDescription)Runtime2.EntityLoader.Open(s, "IXRARIX.MEDICAL_DESCRIPTION", f);
        }

        public static MedicalDescription OpenByKey
        (
          object f,
          Domain.Session s = null
        )
        {
            // OpenByKey splits the same way as Open: EntityCreator looks up key f without a
            // session, and EntityFinder looks it up within s. The explicit cast throws if the
            // result has another type.
            if (s == null) return (MedicalDescription)Runtime2.EntityCreator.OpenByKey("IXRARIX.MEDICAL_DESCRIPTION", f);
            return (MedicalDescription)Runtime2.EntityFinder.OpenByKey(s, "IXRARIX.MEDICAL_DESCRIPTION", f);
        }

        #endregion
    }
}
