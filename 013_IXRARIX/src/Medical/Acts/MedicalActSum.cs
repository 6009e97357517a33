/*
 * Binds the IXRARIX.MEDICAL_ACT_SUM data name to a serializable entity built on
 * Common.Data.PersistentObjectBase. Each getter fetches the entity's field collection through
 * Runtime2, picks one field by its literal name and casts it, so nothing is cached on the
 * instance. Only the MedicalAct link has a setter. The static Open and OpenByKey helpers call
 * session-less or session-bound Runtime2 methods, depending on whether a session is passed.
 */
using System;
using Medical.Acts;

#pragma warning disable 1591

namespace Medical.Acts
{
    // IXRARIX.MEDICAL_ACT_SUM
    [Serializable]
    public class MedicalActSum : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// These name constants let callers refer to fields by symbol. The getters below repeat the
        /// same names as string literals, so a rename must change both.
        /// </summary>
        public static readonly FieldNames.FieldName MedicalActSumIDField = new FieldNames.FieldName("MedicalActSumID");
        public static readonly FieldNames.FieldName ItemsCountField = new FieldNames.FieldName("ItemsCount");
        public static readonly FieldNames.FieldName ActSumField = new FieldNames.FieldName("ActSum");
        public static readonly FieldNames.FieldName MedicalActField = new FieldNames.FieldName("MedicalAct");

        /// <summary>
        /// Parameterless construction always targets IXRARIX.MEDICAL_ACT_SUM; subclasses use the
        /// protected overload to target another data name.
        /// </summary>
        public MedicalActSum() : base("IXRARIX.MEDICAL_ACT_SUM") {}
        protected MedicalActSum(string DataName) : base(DataName) {}
        protected MedicalActSum
        (
          Data2.ObjectDefinition od,
          Domain.Session apartment,
          object pkValue
        ) : base(od, apartment, pkValue) {}

        protected MedicalActSum(System.Runtime.Serialization.SerializationInfo info , System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        /// <summary>
        /// The runtime calls this factory hook to build this type from a definition; ap is handed
        /// on as the key value and s as the session.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromDefinition
        (
          Data2.ObjectDefinition f,
          Domain.Session s,
          object ap
        ) { return new MedicalActSum(f, s, ap); }

        /// <summary>
        /// The clone gets only this instance's data name, so a subclass bound to another name keeps
        /// that name. This method copies no field values.
        /// </summary>
        protected override EntityModels.EntityInstance CreateClone() {
            return new MedicalActSum(Runtime2.EntityHelper.GetDataName(this));
        }

        #region Members

        /// <summary>
    /// MedicalActSumID
    /// PK
    /// </summary>
    public Types.IdValue MedicalActSumID { get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalActSumID"); } }

        /// <summary>
    /// ItemsCount
    /// </summary>
    public CodeValues.CodeValue ItemsCount { get { return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ItemsCount"); } }

        /// <summary>
    /// ActSum
    /// </summary>
    public MoneyValues.MoneyValue ActSum { get { return (MoneyValues.MoneyValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ActSum"); } }

        /// <summary>
    /// MedicalAct
    /// </summary>
    public MedicalActs.MedicalAct MedicalAct {
        // The field holds a reference value, so ValueConverter turns it into the MedicalAct object
        // before the cast; a null result casts to null.
        get { return (MedicalActs.MedicalAct)Runtime2.ValueConverter.GetObjectValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalAct")); }
        set { Runtime2.ValueWriter.SetObjectValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalAct"), value); }
    }

        #endregion

        #region Статичные методы для словаря

        public static MedicalActSum Open
        (
          bool f = true,
          Domain.Session s = null
        )
        {
            // Without a session, EntityFactory opens the entity; with one, EntityLoader opens it
            // inside s. Both calls pass f on unchanged.
            if (s == null) return (MedicalActSum)Runtime2.EntityFactory.Open("IXRARIX.MEDICAL_ACT_SUM", f);
            return (MedicalActSum)Runtime2.EntityLoader.Open(s, "IXRARIX.MEDICAL_ACT_SUM", f);
        }

        public static MedicalActSum OpenByKey
        (
          object f,
          Domain.Session s = null
        )
        {
            // OpenByKey splits the same way as Open: EntityCreator looks up key f without a
            // session, and EntityFinder looks it up within s.
            if (s == null) return (MedicalActSum)Runtime2.EntityCreator.OpenByKey("IXRARIX.MEDICAL_ACT_SUM", f);
            return (MedicalActSum)Runtime2.EntityFinder.OpenByKey(s, "IXRARIX.MEDICAL_ACT_SUM", f);
        }

        #endregion
    }
}
