/*
 * Maps one row of the IXRARIX.MTR_SCHET_USL table onto a typed object whose one added property
 * reads and writes the OmsSchetUsl foreign key as an InvoiceService. The framework builds
 * instances through CreateWithContext and copies through CreateCopy. Callers use Create6 and
 * FindByKey, which take a session-bound path when a Session is given and a session-less one when
 * it is null.
 */
using System;
using Billing3;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Invoicing.Services;
using Runtime2;

namespace MeterAccountUsages
{
    /// <summary>
    /// Entity bound to the IXRARIX.MTR_SCHET_USL table; the same table name is passed to every
    /// factory and lookup below, so all of them must be changed together.
    /// </summary>
    [Serializable]
    public class MeterAccountUsage : AccountServiceItem
    {
        /// <summary>
        /// Holds the field name "OmsSchetUsl". It is assigned in the static constructor, which runs
        /// before any static member of the type is first used, so it is set by the time anyone
        /// reads it.
        /// </summary>
        public static readonly FieldName OmsSchetUslField;

        public MeterAccountUsage() : base("IXRARIX.MTR_SCHET_USL") { }
        protected MeterAccountUsage(string DataName) : base(DataName) { }
        protected MeterAccountUsage(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected MeterAccountUsage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        protected override EntityInstance CreateWithContext(ObjectDefinition od, Session apartment, object pkValue)
        {
            return new MeterAccountUsage(od, apartment, pkValue);
        }
        protected override EntityInstance CreateCopy()
        {
            return new MeterAccountUsage(EntityHelper.GetDataName(this));
        }
        /// <summary>Услуга</summary>
        public InvoiceService OmsSchetUsl
        {
            // The getter casts the converted key target to InvoiceService, so a referenced object
            // of another type throws InvalidCastException. The setter writes through the same
            // "OmsSchetUsl" field.
            get => (InvoiceService)ValueConverter.ToForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetUsl"));
            set => ValueWriter.SetForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "OmsSchetUsl"), value);
        }
        /// <summary>
        /// The cast throws InvalidCastException if the returned object is not a MeterAccountUsage,
        /// while a null result passes through as null. ToCache is handed on unchanged to either
        /// path.
        /// </summary>
        public static MeterAccountUsage Create6(bool ToCache = true, Session s = null)
        {
            if (s == null)
                return (MeterAccountUsage)EntityFactory.ScanFirst("IXRARIX.MTR_SCHET_USL", ToCache);
            return (MeterAccountUsage)EntityLoader.GetRow(s, "IXRARIX.MTR_SCHET_USL", ToCache);
        }
        public static MeterAccountUsage FindByKey(object pkValue, Session s = null)
        {
            if (s == null)
                return (MeterAccountUsage)EntityCreator.FoundRow("IXRARIX.MTR_SCHET_USL", pkValue);
            return (MeterAccountUsage)EntityFinder.FindRow(s, "IXRARIX.MTR_SCHET_USL", pkValue);
        }
        static MeterAccountUsage()
        {
            OmsSchetUslField = new FieldName("OmsSchetUsl");
        }
    }
}
