/*
 * Wraps one stored record named "IXRARIX.SCHET_USL_ONK" and exposes its columns as typed
 * properties. Each property fetches the record's field set through EntityAccess.GetFields and
 * picks one field by its storage name. Entity-valued properties convert the raw field with
 * ValueConverter.ToEntity when read and hand the new value to ValueWriter.SetValue when written.
 * The id, patient reference, consultation and drug collection are read-only casts. NewRecord and
 * NewRecordFromKey pick a session-less or a session-bound path depending on whether a session is
 * passed, and the static constructor builds FieldName objects for the same ten storage names.
 */
using System;

namespace App.Claims
{
    /// <summary>
    /// Сведения об услуге при лечении онкологического заболевания
    /// </summary>
    [Serializable]
    public partial class ServiceBillingRecord : Common.Data.PersistentObjectBase
    {
        /// <summary>
        /// Binds the record to the storage name "IXRARIX.SCHET_USL_ONK", the same name NewRecord
        /// and NewRecordFromKey use; changing it here alone would split created and loaded records.
        /// </summary>
        public ServiceBillingRecord()
            : base("IXRARIX.SCHET_USL_ONK")
        {
        }
        /// <summary>
        /// Lets a derived type bind to a storage name other than "IXRARIX.SCHET_USL_ONK".
        /// </summary>
        protected ServiceBillingRecord(string DataName)
            : base(DataName)
        {
        }
        /// <summary>
        /// Called by CreateInstance to build a record tied to an object definition, a session and a
        /// primary key value.
        /// </summary>
        protected ServiceBillingRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }
        /// <summary>
        /// Deserialization constructor; restoring the state is left entirely to the base class.
        /// </summary>
        protected ServiceBillingRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// Returns this concrete type, so instances that the base class produces through this hook
        /// can be cast to ServiceBillingRecord; the three arguments are passed on in the same
        /// order.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new ServiceBillingRecord(f, s, ap);
        }
        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy is built from the data that EntityHelper.CopyData takes out of this record.
            return new ServiceBillingRecord(Runtime2.EntityHelper.CopyData(this));
        }

        /// <summary>
        /// Идентификатор услуги
        /// </summary>
        public Types.IdValue ClaimServiceId
        {
            get
            {
                // Key column "SchetUslOnkID"; it has no setter, so the key cannot be changed
                // through this property.
                return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetUslOnkID");
            }
        }
        public References.CodeValue PatientRef
        {
            get
            {
                // Returns the raw field cast directly, without the ToEntity conversion that the
                // entity-valued properties below apply.
                return (References.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PPTR");
            }
        }
        /// <summary>
        /// Сведения о проведении консилиума
        /// </summary>
        public Classifiers.CodeValue Consultation
        {
            get
            {
                return (Classifiers.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PR_CONS");
            }
        }
        /// <summary>
        /// Тип услуги
        /// </summary>
        public TreatTypes.TreatType ServiceType
        {
            get
            {
                // Typical read path: get the field set, select "USL_TIP", then turn the stored
                // value into a TreatType entity before casting.
                return (TreatTypes.TreatType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "USL_TIP"));
            }
            set
            {
                // The write path passes the entity as it is; conversion happens only on the read
                // side, in the getter.
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "USL_TIP"), value);
            }
        }
        /// <summary>
        /// Тип хирургического лечения
        /// </summary>
        public SurgTreatments.SurgTreatment HormoneType
        {
            get
            {
                // Backed by the "HIR_TIP" column, and its setter writes the same column, so any
                // rename must keep both string literals in step.
                return (SurgTreatments.SurgTreatment)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HIR_TIP"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HIR_TIP"), value);
            }
        }
        /// <summary>
        /// Линия лекарственной терапии
        /// </summary>
        public DrugTherapyLines.DrugTherapyLine DrugKind
        {
            get
            {
                // Reads "LEK_TIP_L", the therapy-line classifier; the next property uses the
                // similar column "LEK_TIP_V", so swapping the literals would silently exchange the
                // two values.
                return (DrugTherapyLines.DrugTherapyLine)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LEK_TIP_L"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LEK_TIP_L"), value);
            }
        }
        /// <summary>
        /// Цикл лекарственной терапии
        /// </summary>
        public DrugTherapyCycles.DrugTherapyCycle DrugVersion
        {
            get
            {
                // Reads "LEK_TIP_V", the therapy-cycle classifier, which is separate from the line
                // stored in "LEK_TIP_L".
                return (DrugTherapyCycles.DrugTherapyCycle)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LEK_TIP_V"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LEK_TIP_V"), value);
            }
        }
        /// <summary>
        /// Тип лучевой терапии
        /// </summary>
        public RadiationTherapyTypes.RadiationTherapyType RadiationType
        {
            get
            {
                return (RadiationTherapyTypes.RadiationTherapyType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LUCH_TIP"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LUCH_TIP"), value);
            }
        }
        /// <summary>
        /// Сведения о случае оказания медицинской помощи при злокачественном новообразовании, входящие в SCHET
        /// </summary>
        public Reporting.Oncology.OncologyCase CaseRecord
        {
            get
            {
                // Link to the parent oncology case stored in "SchetSluchOnk"; assigning it through
                // the setter moves this service record under another case.
                return (Reporting.Oncology.OncologyCase)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluchOnk"));
            }
            set
            {
                Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluchOnk"), value);
            }
        }
        /// <summary>
        /// Сведения о введенном противоопухолевом лекарственном препарате, входящие в SCHET_USL_ONK
        /// </summary>
        public Collections.EntityCollection DrugPrescriptions
        {
            get
            {
                // Exposes the stored collection itself with no setter, so drug entries are added
                // or removed through the returned collection.
                return (Collections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetUslOnkLekPrs");
            }
        }

        /// <summary>
        /// Создание сущности класса ServiceBillingRecord
        /// </summary>
        public static ServiceBillingRecord NewRecord(bool f = true, Domain.Session s = null)
        {
            // With no session the record comes from EntityFactory; with a session it comes from
            // EntityLoader. Both paths use the same storage name and pass the flag f through.
            if (s == null)
                return (ServiceBillingRecord)Runtime2.EntityFactory.Create("IXRARIX.SCHET_USL_ONK", f);
            else
                return (ServiceBillingRecord)Runtime2.EntityLoader.Create(s, "IXRARIX.SCHET_USL_ONK", f);
        }
        public static ServiceBillingRecord NewRecordFromKey(object f, Domain.Session s = null)
        {
            // Looks up an existing record by the key value f, going through EntityCreator without
            // a session and through EntityFinder with one.
            if (s == null)
                return (ServiceBillingRecord)Runtime2.EntityCreator.Get("IXRARIX.SCHET_USL_ONK", f);
            else
                return (ServiceBillingRecord)Runtime2.EntityFinder.Get(s, "IXRARIX.SCHET_USL_ONK", f);
        }

        static ServiceBillingRecord()
        {
            // These names must match the string literals in the property getters exactly; for
            // example, ClaimServiceId reads "SchetUslOnkID", the same name used here.
            ClaimServiceIdField = new FieldNames.FieldName("SchetUslOnkID");
            PatientRefField = new FieldNames.FieldName("PPTR");
            ConsultationField = new FieldNames.FieldName("PR_CONS");
            ServiceTypeField = new FieldNames.FieldName("USL_TIP");
            HormoneTypeField = new FieldNames.FieldName("HIR_TIP");
            DrugKindField = new FieldNames.FieldName("LEK_TIP_L");
            DrugVersionField = new FieldNames.FieldName("LEK_TIP_V");
            RadiationTypeField = new FieldNames.FieldName("LUCH_TIP");
            CaseRecordField = new FieldNames.FieldName("SchetSluchOnk");
            DrugPrescriptionsField = new FieldNames.FieldName("SchetUslOnkLekPrs");
        }
    }
}
