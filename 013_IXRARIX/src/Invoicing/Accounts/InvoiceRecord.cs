/*
 * Typed access to a stored invoice patient record. Each scalar property fetches this record's
 * field set, finds a field by its stored name and casts it to a value type. The two relation
 * properties instead convert the field to an entity and write back through ValueWriter.
 * LoadOrCreate and LoadFromKey choose a session-less or a session-bound lookup, depending on
 * whether a session is passed. The static FieldName members repeat the stored names for use
 * outside the properties.
 */
using __n3bc8671d28339bdca1440b46;
using __ne48c0643124cfecc19c98cff;
using b1c603af8c644ee58514013cfeecb0ef;
using b48ed280d5714673a5a2285833469aac;
using Runtime2;
using System;

namespace Invoicing.Accounts
{
    /// <summary>
    /// Patient record on an invoice, stored under "IXRARIX.OMS_SCHET_ZAP", extending the shared
    /// invoice record type with insurer, policy and attachment fields.
    /// </summary>
    [Serializable]
    public class InvoiceRecord : InsuranceClaimsExport.InvoiceRecord
    {
        
        #region Конструкторы
        /// <summary>
        /// The public constructor fixes the data name to "IXRARIX.OMS_SCHET_ZAP", the same string
        /// LoadOrCreate and LoadFromKey pass, so records made here and records loaded there share
        /// one definition.
        /// </summary>
        public InvoiceRecord() : base("IXRARIX.OMS_SCHET_ZAP") { }

        
        /// <summary>
        /// Lets a subclass supply its own data name instead of the fixed one; CreateCopy relies on
        /// it to keep the data name of the instance being copied.
        /// </summary>
        protected InvoiceRecord(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Binds a new instance to an object definition, a session and a primary key value;
        /// CreateRecord returns instances built this way.
        /// </summary>
        protected InvoiceRecord(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Overriding the factory hook means instances created through it for a definition, session
        /// and key are of this class rather than the base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new InvoiceRecord(f, s, ap); }

        /// <summary>
        /// The copy receives only this instance's data name through the protected string
        /// constructor; no field values are passed in this call.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy() { return new InvoiceRecord(EntityHelper.GetDataName(this)); }

        /// <summary>
        /// Deserialization constructor for the [Serializable] pattern; the body is empty, so all
        /// restoring is left to the base constructor.
        /// </summary>
        protected InvoiceRecord(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion
		
        #region Адресация атрибутов
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue PatientId
        {
            // Every scalar getter has this shape: field set, lookup by stored name, cast. No
            // setter is declared, so callers work with the returned value object itself.
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ID_PAC"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue InsurerOgrn
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO_OGRN"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue InsurerCode
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO_OK"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue InsurerName
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO_NAM"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public FlagValue IsNew
        {
            // PR_NOV is cast to FlagValue, unlike the neighbouring text fields; a field of another
            // non-null type would make the cast throw InvalidCastException.
            get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PR_NOV"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public DateValue AttachDate
        {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "AttachDate"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue PolicyNumber2
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ENP"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public CodeValue InvoiceNumber
        {
            // INV is read as a CodeValue rather than text, as is MSE below.
            get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "INV"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public TextValue Phone
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "TEL"); }
        }
        
        /// <summary>
        /// Штатный атрибут
        /// </summary>
        public CodeValue SanctionCode
        {
            get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MSE"); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public Medical.OrgRegistry.MedicalOrgForm Attachment
        {
            // The getter passes the AttachmentMo field through ValueConverter.ToEntity and casts
            // the result to MedicalOrgForm; the setter writes the entity into that same field, so
            // both accessors must use one stored name.
            get { return (Medical.OrgRegistry.MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "AttachmentMo")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "AttachmentMo"), value); }
        }
        
        /// <summary>
        /// Штатное отношение
        /// </summary>
        public Billing.SchetOutZap OutpatientInvoice
        {
            // Same getter and setter pattern as Attachment, bound to MtrSchetOutZap and typed as
            // Billing.SchetOutZap.
            get { return (Billing.SchetOutZap)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetOutZap")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MtrSchetOutZap"), value); }
        }
        #endregion

        #region Методы для работы с сущностью
		/// <summary>
        /// Штатное получение
        /// </summary>
        public static InvoiceRecord LoadOrCreate(bool f = true, Domain.Session s = null)
        {
            // With no session, the lookup goes through EntityFactory by data name alone,
            // forwarding f unchanged; a non-null result of another type would fail the cast.
            if(s == null) return (InvoiceRecord)EntityFactory.LoadOrCreate("IXRARIX.OMS_SCHET_ZAP", f);
            // With a session, the same lookup runs through EntityLoader inside that session.
            return (InvoiceRecord)EntityLoader.LoadOrCreate(s, "IXRARIX.OMS_SCHET_ZAP", f);
        }
		
        /// <summary>
        /// Штатное получение
        /// </summary>
        public static InvoiceRecord LoadFromKey(object f, Domain.Session s = null)
        {
            // Mirrors LoadOrCreate: a null session selects EntityCreator, otherwise EntityFinder
            // is used with the given session; the key f is passed as is.
            if(s == null) return (InvoiceRecord)EntityCreator.LoadFromKey("IXRARIX.OMS_SCHET_ZAP", f);
            return (InvoiceRecord)EntityFinder.LoadFromKey(s, "IXRARIX.OMS_SCHET_ZAP", f);
        }
        #endregion  

        /// <summary>
        /// These handles carry the same stored names as the getters above, so renaming a stored
        /// field means changing both places; for example PolicyNumberField and PolicyNumber2 both
        /// name "ENP".
        /// </summary>
        public static readonly FieldNames.FieldName PatientIdField = new FieldNames.FieldName("ID_PAC");
        public static readonly FieldNames.FieldName InsurerOgrnField = new FieldNames.FieldName("SMO_OGRN");
        public static readonly FieldNames.FieldName InsurerCodeField = new FieldNames.FieldName("SMO_OK");
        public static readonly FieldNames.FieldName InsurerNameField = new FieldNames.FieldName("SMO_NAM");
        public static readonly FieldNames.FieldName IsNewField = new FieldNames.FieldName("PR_NOV");
        public static readonly FieldNames.FieldName AttachDateField = new FieldNames.FieldName("AttachDate");
        public static readonly FieldNames.FieldName PolicyNumberField = new FieldNames.FieldName("ENP");
        public static readonly FieldNames.FieldName InvoiceNumberField = new FieldNames.FieldName("INV");
        public static readonly FieldNames.FieldName PhoneField = new FieldNames.FieldName("TEL");
        public static readonly FieldNames.FieldName SanctionCodeField = new FieldNames.FieldName("MSE");
        public static readonly FieldNames.FieldName AttachmentField = new FieldNames.FieldName("AttachmentMo");
        public static readonly FieldNames.FieldName OutpatientInvoiceField = new FieldNames.FieldName("MtrSchetOutZap");
    }
	
}
