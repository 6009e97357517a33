using System;
using Billing.SchetOut;
using Columns;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using InsuranceClaimsExport;
using Parameters;
using References;
using Rules;
using Runtime2;
using TextValues;
using Validation;
using ValidationResults;

namespace MeterAccountRecords
{
    /// <summary>
    /// Patient entry of an invoice, bound to IXRARIX.MTR_SCHET_ZAP; it also appears as a dependency
    /// during archiving.
    /// </summary>
    [Serializable]
    public class MeterAccountRecord : InvoiceRecord
    {
        public static readonly FieldName EnpField;

        public MeterAccountRecord() : base("IXRARIX.MTR_SCHET_ZAP") { }
        protected MeterAccountRecord(string DataName) : base(DataName) { }
        protected MeterAccountRecord(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected MeterAccountRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        protected override EntityInstance CreateRecord(ObjectDefinition od, Session apartment, object pkValue)
        {
            return new MeterAccountRecord(od, apartment, pkValue);
        }
        protected override EntityInstance CreateCopy()
        {
            return new MeterAccountRecord(EntityHelper.GetDataName(this));
        }
        /// <summary>
        /// Read-only here: the ENP value is exposed only for reading and has no setter.
        /// </summary>
        public TextValue Enp
        {
            get => (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ENP");
        }
        /// <summary>
        /// With no session the first row comes from EntityFactory.ScanFirst; with a session it
        /// comes through EntityLoader.GetRow. ToCache is passed through in both cases.
        /// </summary>
        public static MeterAccountRecord Create2(bool ToCache = true, Session s = null)
        {
            if (s == null)
                return (MeterAccountRecord)EntityFactory.ScanFirst("IXRARIX.MTR_SCHET_ZAP", ToCache);
            return (MeterAccountRecord)EntityLoader.GetRow(s, "IXRARIX.MTR_SCHET_ZAP", ToCache);
        }
        public static MeterAccountRecord FindByKey(object pkValue, Session s = null)
        {
            if (s == null)
                return (MeterAccountRecord)EntityCreator.FoundRow("IXRARIX.MTR_SCHET_ZAP", pkValue);
            return (MeterAccountRecord)EntityFinder.FindRow(s, "IXRARIX.MTR_SCHET_ZAP", pkValue);
        }
        /// <summary>
        /// Runs the normal validation first; only archive contexts add an extra check on top of its
        /// result.
        /// </summary>
        public override ValidationResult GetValidationErrors(ValidationContext context)
        {
            ValidationResult result = ValidationHelper.Validate(this, context);
            // When archiving, the result also gets a column set tying this entry's invoice key to
            // IXRARIX.MTR_SCHET_OUT by its record key, so the entry is checked against its export
            // rows. Any other context returns the plain validation result unchanged.
            if (context is ArchiveRule)
                PropertyAdder.Add(result, new ColumnSet(new ParameterValue[] { InvoiceRecord.InvoiceKey, new EntityNameRef("IXRARIX.MTR_SCHET_OUT"), MtrSchetOut.RecordKey }));
            return result;
        }
        /// <summary>
        /// Sets EnpField to the same "ENP" column name that the Enp getter reads.
        /// </summary>
        static MeterAccountRecord()
        {
            EnpField = new FieldName("ENP");
        }
    }
}
