/*
 * Maps entities stored under "IES.SCHET_USL_MED_DEV" to a typed class. Fetch and FetchByKey either
 * create or find instances through the entity framework, depending on whether a session is
 * supplied. The property accessors read fields by name from the instance's field set. Only
 * SchetUsl, an entity reference, has a setter.
 */
using System;
using Runtime2;


// ReSharper disable once CheckNamespace
namespace Claims.MedDevices
{
    [Serializable]
    public class CaseMedDeviceRecord : Common.Data.PersistentObjectBase
    {
        public CaseMedDeviceRecord()
            : base("IES.SCHET_USL_MED_DEV")
        { }

        protected CaseMedDeviceRecord(string DataName)
            : base(DataName)
        { }

        protected CaseMedDeviceRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }

        protected CaseMedDeviceRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// The framework receives a CaseMedDeviceRecord from this hook, built from a definition, a
        /// session and a primary-key value.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
        {
            return new CaseMedDeviceRecord(od, apartment, pkValue);
        }

        /// <summary>
        /// The copy gets only this instance's data name, which is passed to the protected
        /// constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new CaseMedDeviceRecord(EntityHelper.GetDataName(this));
        }

        #region Columns accessors

        /// <summary>
        /// These four properties have no setter; each returns the value object found under its key,
        /// cast directly to the declared type.
        /// </summary>
        public Types.IdValue SchetUslMedDevId { get { return (Types.IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUslMedDevID"); } }
        public DateValue DateMed { get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_MED"); } }
        public TextValue CodeMedDev { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CODE_MEDDEV"); } }
        public TextValue NumberSer { get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NUMBER_SER"); } }
        /// <summary>
        /// The raw field is converted with ValueConverter.ToEntity before the cast to
        /// Billing3.AccountServiceItem. Assignment goes through ValueWriter.SetValue on the same
        /// field.
        /// </summary>
        public Billing3.AccountServiceItem SchetUsl { get { return (Billing3.AccountServiceItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUsl")); } set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetUsl"), value); } }

        #endregion

        #region Static Singleton Methods

        /// <summary>
        /// Without a session the instance is created; with one the record is loaded in that
        /// session.
        /// </summary>
        public static CaseMedDeviceRecord Fetch(bool f = true, Domain.Session s = null)
        {
            // A null session selects EntityFactory.Create, and any other session selects
            // EntityLoader.Load; f reaches either call as given.
            if (s == null)
                return (CaseMedDeviceRecord)EntityFactory.Create("IES.SCHET_USL_MED_DEV", f);
            else
                return (CaseMedDeviceRecord)EntityLoader.Load(s, "IES.SCHET_USL_MED_DEV", f);
        }

        /// <summary>
        /// Without a session the lookup uses EntityCreator.Find; with one it uses EntityFinder.Find
        /// in that session.
        /// </summary>
        public static CaseMedDeviceRecord FetchByKey(object f, Domain.Session s = null)
        {
            if (s == null)
                return (CaseMedDeviceRecord)EntityCreator.Find("IES.SCHET_USL_MED_DEV", f);
            else
                return (CaseMedDeviceRecord)EntityFinder.Find(s, "IES.SCHET_USL_MED_DEV", f);
        }
        #endregion

        #region Columns names

        /// <summary>
        /// Each string must match its accessor's literal exactly, including case such as
        /// "SchetUslMedDevID".
        /// </summary>
        public static readonly FieldNames.FieldName SchetUslMedDevIdColumn = new FieldNames.FieldName("SchetUslMedDevID");
        public static readonly FieldNames.FieldName DateMedColumn = new FieldNames.FieldName("DATE_MED");
        public static readonly FieldNames.FieldName CodeMedDevColumn = new FieldNames.FieldName("CODE_MEDDEV");
        public static readonly FieldNames.FieldName NumberSerColumn = new FieldNames.FieldName("NUMBER_SER");
        public static readonly FieldNames.FieldName SchetUslColumn = new FieldNames.FieldName("SchetUsl");
        #endregion

    }
}
