/*
 * Typed access to a stored invoice service line built on AccountServiceItem. Scalar properties
 * look up a field by stored name in this record's field set and cast it to a text, money, date or
 * flag value. The three relations convert fields to entities and write them back through
 * ValueWriter. LoadOrCreate and LoadFromKey pick a session-less or a session-bound lookup
 * depending on whether a session is passed. The static FieldName members repeat every stored name
 * used by the properties.
 */
using __n3bc8671d28339bdca1440b46;
using __nc5b769568b2452f55dc268ed;
using __ne48c0643124cfecc19c98cff;
using b48ed280d5714673a5a2285833469aac;
using Billing3;
using MeterAccountUsages;
using Runtime2;
using UslNplTypes;
using System;

namespace Invoicing.Services
{
    /// <summary>
    /// Service line of an invoice, stored under the data name "IXRARIX.OMS_SCHET_USL"; every
    /// property reads or writes a named stored field of that record.
    /// </summary>
    [Serializable]
    public class InvoiceService : AccountServiceItem
    {
        
        #region Конструкторы
        /// <summary>
        /// The public constructor fixes the data name "IXRARIX.OMS_SCHET_USL", matching the string
        /// used by LoadOrCreate and LoadFromKey.
        /// </summary>
        public InvoiceService() : base("IXRARIX.OMS_SCHET_USL") { }

        
        /// <summary>
        /// Lets a subclass pass its own data name; CreateCopy uses it to keep the current
        /// instance's name.
        /// </summary>
        protected InvoiceService(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Binds a new instance to a definition, a session and a primary key value;
        /// CreateWithContext returns instances built this way.
        /// </summary>
        protected InvoiceService(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// The hook overridden here is CreateWithContext from AccountServiceItem, not CreateRecord
        /// as in the other records; it still makes created instances InvoiceService.
        /// </summary>
        protected override EntityModels.EntityInstance CreateWithContext(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new InvoiceService(f, s, ap); }

        /// <summary>
        /// The copy receives only this instance's data name; no field values are passed in this
        /// call.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() { return new InvoiceService(EntityHelper.GetDataName(this)); }

        /// <summary>
        /// Deserialization constructor for the [Serializable] pattern; the empty body leaves all
        /// restoring to the base.
        /// </summary>
        protected InvoiceService(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion
		
        #region Адресация атрибутов
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue LpuCode
        {
            // Read-only getter: field set, lookup by stored name, cast to TextValue, the shape
            // every scalar property here follows.
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LPU_1"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue Department
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PODR"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue DoctorCode
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "CODE_MD"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public MoneyValue OurPrice
        {
            // OurPrice and RealPrice both cast to MoneyValue; they are separate stored fields and
            // are not derived from each other here.
            get { return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OurPrice"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public MoneyValue RealPrice
        {
            get { return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "RealPrice"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public DateValue FixedTime
        {
            // TIME_FIX, TIME_IN and TIME_OUT are each read as DateValue from their own stored
            // field.
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TIME_FIX"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public DateValue TimeIn
        {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TIME_IN"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public DateValue TimeOut
        {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TIME_OUT"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public FlagValue QualityChecked
        {
            // P_OTK is cast to FlagValue; a field of another non-null type would make the cast
            // throw InvalidCastException.
            get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "P_OTK"); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public global::Services.Service Service
        {
            // The global:: prefix resolves Services from the root namespace; inside
            // Invoicing.Services a bare Services would resolve to that enclosing namespace
            // instead.
            get { return (global::Services.Service)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "T001Service")); }
            // The setter writes the given Service into the same T001Service field that the getter
            // reads.
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "T001Service"), value); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public UslNplType Npl
        {
            // Same relation pattern, bound to NPL and typed as UslNplType.
            get { return (UslNplType)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "NPL")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "NPL"), value); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public MeterAccountUsage Invoice
        {
            // Same relation pattern, bound to MtrSchetUsl and typed as MeterAccountUsage.
            get { return (MeterAccountUsage)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetUsl")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetUsl"), value); }
        }
        #endregion

        #region Методы для работы с сущностью
		/// <summary>
        /// Штатное получение
        /// </summary>
        public static InvoiceService LoadOrCreate(bool f = true, Domain.Session s = null)
        {
            // With no session, EntityFactory loads or creates by data name alone, forwarding f
            // unchanged; a non-null result of another type would fail the cast.
            if(s == null) return (InvoiceService)EntityFactory.LoadOrCreate("IXRARIX.OMS_SCHET_USL", f);
            // With a session, the same call runs through EntityLoader inside that session.
            return (InvoiceService)EntityLoader.LoadOrCreate(s, "IXRARIX.OMS_SCHET_USL", f);
        }
		
        /// <summary>
        /// Штатное получение
        /// </summary>
        public static InvoiceService LoadFromKey(object f, Domain.Session s = null)
        {
            // Mirrors LoadOrCreate: a null session selects EntityCreator, otherwise EntityFinder
            // is used with the given session; the key f is passed as is.
            if(s == null) return (InvoiceService)EntityCreator.LoadFromKey("IXRARIX.OMS_SCHET_USL", f);
            return (InvoiceService)EntityFinder.LoadFromKey(s, "IXRARIX.OMS_SCHET_USL", f);
        }
        #endregion  

        /// <summary>
        /// These handles repeat the stored names used by the properties above, so a renamed stored
        /// field has to be changed in both places to keep name-based access and property access in
        /// step.
        /// </summary>
        public static readonly FieldNames.FieldName LpuCodeField = new FieldNames.FieldName("LPU_1");
        public static readonly FieldNames.FieldName DepartmentField = new FieldNames.FieldName("PODR");
        public static readonly FieldNames.FieldName DoctorCodeField = new FieldNames.FieldName("CODE_MD");
        public static readonly FieldNames.FieldName OurPriceField = new FieldNames.FieldName("OurPrice");
        public static readonly FieldNames.FieldName RealPriceField = new FieldNames.FieldName("RealPrice");
        public static readonly FieldNames.FieldName FixedTimeField = new FieldNames.FieldName("TIME_FIX");
        public static readonly FieldNames.FieldName TimeInField = new FieldNames.FieldName("TIME_IN");
        public static readonly FieldNames.FieldName TimeOutField = new FieldNames.FieldName("TIME_OUT");
        public static readonly FieldNames.FieldName QualityCheckedField = new FieldNames.FieldName("P_OTK");
        public static readonly FieldNames.FieldName ServiceField = new FieldNames.FieldName("T001Service");
        public static readonly FieldNames.FieldName NplField = new FieldNames.FieldName("NPL");
        public static readonly FieldNames.FieldName InvoiceField = new FieldNames.FieldName("MtrSchetUsl");
    }
	
}
