/*
 * Defines a serializable persistent entity bound to the data name "IXRARIX.ONCOLOGY_MONITOR" and
 * exposes its stored values as typed properties. Each property looks up its field by a string name
 * in Runtime2.EntityAccess.GetFields(this) on every access, so nothing is cached on the object.
 * Scalar properties are read-only and cast the field to an id, text, date or flag value type.
 * Reference properties convert through ValueConverter.ToEntity when read and write through
 * ValueWriter.SetEntity. Static FindOrCreate methods pick a session-less or session-bound Runtime2
 * path, and a static constructor builds FieldName objects for the same field names.
 */
namespace Oncology.Monitoring
{
    
    [global::System.Serializable()]
    public partial class OncologyMonitor : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Uses the same data name string as FindOrCreate and FindOrCreateByValue, so renaming the
        /// data definition means changing all three literals together.
        /// </summary>
        public OncologyMonitor() : 
                base("IXRARIX.ONCOLOGY_MONITOR")
        {
        }
        
        /// <summary>
        /// Lets a derived type, or CopyEntity, bind the instance to whatever data name it passes
        /// rather than the fixed one.
        /// </summary>
        protected OncologyMonitor(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Reached through CreateFromParts; the definition, session and primary key value are
        /// forwarded to the base unchanged and in this order.
        /// </summary>
        protected OncologyMonitor(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Restores an instance from serialization data by handing both arguments straight to the
        /// base constructor, which pairs with the Serializable attribute on the class.
        /// </summary>
        protected OncologyMonitor(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// The override makes instances built from parts by the base class come back as
        /// OncologyMonitor rather than a plain entity; parameter f is the definition, s the session
        /// and ap the key value.
        /// </summary>
        protected override EntityModels.EntityInstance CreateFromParts(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new OncologyMonitor(f, s, ap);
        }
        
        protected override EntityModels.EntityInstance CopyEntity() {
            // The copy is built from this instance's data name as read by
            // EntityHelper.GetDataName, so a non-default name carries over; only the name is
            // passed here and the result is always an OncologyMonitor.
            return new OncologyMonitor(Runtime2.EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        /// Read-only key field; like every property below, the lookup is by string, so the name
        /// must match the data definition exactly and the compiler cannot check it.
        /// </summary>
        public Types.IdValue OncologyMonitorID {
            get {
                return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OncologyMonitorID")));
            }
        }
        
        public TextTypes.TextValue LastName {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "LastName")));
            }
        }
        
        public TextTypes.TextValue FirstName {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FirstName")));
            }
        }
        
        public TextTypes.TextValue Patronymic {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Patronymic")));
            }
        }
        
        /// <summary>
        /// Date fields come back as DateTypes.DateValue, not System.DateTime; callers read the
        /// value through that wrapper.
        /// </summary>
        public DateTypes.DateValue Birthday {
            get {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Birthday")));
            }
        }
        
        public TextTypes.TextValue NPOLIS {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NPOLIS")));
            }
        }
        
        public DateTypes.DateValue SuspectDate {
            get {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SuspectDate")));
            }
        }
        
        public DateTypes.DateValue DateFirstOncology {
            get {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateFirstOncology")));
            }
        }
        
        public TextTypes.TextValue DS {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DS")));
            }
        }
        
        /// <summary>
        /// Flag field cast to FlagTypes.FlagValue; an invalid cast would throw InvalidCastException
        /// at access time, not at compile time.
        /// </summary>
        public FlagTypes.FlagValue IsKTorMRT {
            get {
                return ((FlagTypes.FlagValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IsKTorMRT")));
            }
        }
        
        public DateTypes.DateValue DateIn {
            get {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateIn")));
            }
        }
        
        public TextTypes.TextValue DIAG_RSLT {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DIAG_RSLT")));
            }
        }
        
        public DateTypes.DateValue DATE_1 {
            get {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATE_1")));
            }
        }
        
        public TextTypes.TextValue DS_SPEC {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DS_SPEC")));
            }
        }
        
        public DateTypes.DateValue DateDsOncology {
            get {
                return ((DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateDsOncology")));
            }
        }
        
        public TextTypes.TextValue PhoneNumber {
            get {
                return ((TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PhoneNumber")));
            }
        }
        
        /// <summary>
        /// Reference properties differ from the scalar ones: the getter passes the raw field
        /// through ValueConverter.ToEntity before the cast, and the setter writes through
        /// ValueWriter.SetEntity on the same field.
        /// </summary>
        public HealthInsurer.Registry.SmoRecord F002Smo {
            get {
                return ((HealthInsurer.Registry.SmoRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"), value);
            }
        }
        
        public Ixrarix.MedSpecs.MedSpec V021MedSpec {
            get {
                return ((Ixrarix.MedSpecs.MedSpec)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V021MedSpec"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V021MedSpec"), value);
            }
        }
        
        public IxrarixMedicalType.MedicalType MedicalType {
            get {
                return ((IxrarixMedicalType.MedicalType)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalType"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MedicalType"), value);
            }
        }
        
        public Insurance.Claims.AccountCase SchetSluch {
            get {
                return ((Insurance.Claims.AccountCase)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetSluch"), value);
            }
        }
        
        /// <summary>
        /// STAD and STAD_SPEC both hold Stadiums.StadiumRecord but read separate fields, so
        /// assigning one leaves the other untouched.
        /// </summary>
        public Stadiums.StadiumRecord STAD {
            get {
                return ((Stadiums.StadiumRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "STAD"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "STAD"), value);
            }
        }
        
        public Stadiums.StadiumRecord STAD_SPEC {
            get {
                return ((Stadiums.StadiumRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "STAD_SPEC"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "STAD_SPEC"), value);
            }
        }
        
        /// <summary>
        /// The four F003Mo properties share the MedicalOrgForm type and differ only in the field
        /// name they look up.
        /// </summary>
        public Medical.OrgRegistry.MedicalOrgForm F003MoSuspicious {
            get {
                return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoSuspicious"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoSuspicious"), value);
            }
        }
        
        public Medical.OrgRegistry.MedicalOrgForm F003MoFirstOncology {
            get {
                return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoFirstOncology"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoFirstOncology"), value);
            }
        }
        
        public Medical.OrgRegistry.MedicalOrgForm F003MoDS {
            get {
                return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoDS"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoDS"), value);
            }
        }
        
        public Medical.OrgRegistry.MedicalOrgForm F003MoSpec {
            get {
                return ((Medical.OrgRegistry.MedicalOrgForm)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoSpec"))));
            }
            set {
                Runtime2.ValueWriter.SetEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F003MoSpec"), value);
            }
        }
        
        /// <summary>
        /// Exposes the OncologySluchs field as an EntityCollection with no setter, so callers work
        /// with the returned collection instead of replacing it.
        /// </summary>
        public CollectionTypes.EntityCollection OncologySluchs {
            get {
                return ((CollectionTypes.EntityCollection)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "OncologySluchs")));
            }
        }
        
        /// <summary>
        /// With no session, creation goes through EntityFactory.Create; with one,
        /// EntityLoader.Create receives the session first. Flag f is forwarded untouched, so
        /// FindOrCreate() calls EntityFactory.Create("IXRARIX.ONCOLOGY_MONITOR", true). A null
        /// result casts to null, and an object of another type throws InvalidCastException.
        /// </summary>
        public static OncologyMonitor FindOrCreate(bool f = true, Domain.Session s = null) {
            if ((s == null)) {
                return ((OncologyMonitor)(Runtime2.EntityFactory.Create("IXRARIX.ONCOLOGY_MONITOR", f)));
            }
            else {
                return ((OncologyMonitor)(Runtime2.EntityLoader.Create(s, "IXRARIX.ONCOLOGY_MONITOR", f)));
            }
        }
        
        /// <summary>
        /// Same session split as FindOrCreate but through EntityCreator.Get or EntityFinder.Get,
        /// passing the value f through as given; the cast rules for null or mistyped results are
        /// the same.
        /// </summary>
        public static OncologyMonitor FindOrCreateByValue(object f, Domain.Session s = null) {
            if ((s == null)) {
                return ((OncologyMonitor)(Runtime2.EntityCreator.Get("IXRARIX.ONCOLOGY_MONITOR", f)));
            }
            else {
                return ((OncologyMonitor)(Runtime2.EntityFinder.Get(s, "IXRARIX.ONCOLOGY_MONITOR", f)));
            }
        }
        /// <summary>
        /// Runs once, before the type is first used, and assigns 27 FieldName keys whose strings
        /// match the 27 property lookups one for one. The properties use their own string literals
        /// rather than these keys, so renaming a field means updating both places.
        /// </summary>
        static OncologyMonitor()
        {
            OncologyMonitorIdKey = new FieldNames.FieldName("OncologyMonitorID");
            LastNameKey = new FieldNames.FieldName("LastName");
            FirstNameKey = new FieldNames.FieldName("FirstName");
            PatronymicKey = new FieldNames.FieldName("Patronymic");
            BirthdayKey = new FieldNames.FieldName("Birthday");
            NpolisKey = new FieldNames.FieldName("NPOLIS");
            SuspectDateKey = new FieldNames.FieldName("SuspectDate");
            DateFirstOncologyKey = new FieldNames.FieldName("DateFirstOncology");
            DsKey = new FieldNames.FieldName("DS");
            IsKtorMrtKey = new FieldNames.FieldName("IsKTorMRT");
            DateInKey = new FieldNames.FieldName("DateIn");
            DiagRsltKey = new FieldNames.FieldName("DIAG_RSLT");
            Date1Key = new FieldNames.FieldName("DATE_1");
            DsSpecKey = new FieldNames.FieldName("DS_SPEC");
            DateDsOncologyKey = new FieldNames.FieldName("DateDsOncology");
            PhoneNumberKey = new FieldNames.FieldName("PhoneNumber");
            F002SmoKey = new FieldNames.FieldName("F002Smo");
            V021MedSpecKey = new FieldNames.FieldName("V021MedSpec");
            MedicalTypeKey = new FieldNames.FieldName("MedicalType");
            SchetSluchKey = new FieldNames.FieldName("SchetSluch");
            StadKey = new FieldNames.FieldName("STAD");
            StadSpecKey = new FieldNames.FieldName("STAD_SPEC");
            F003MoSuspiciousKey = new FieldNames.FieldName("F003MoSuspicious");
            F003MoFirstOncologyKey = new FieldNames.FieldName("F003MoFirstOncology");
            F003MoDsKey = new FieldNames.FieldName("F003MoDS");
            F003MoSpecKey = new FieldNames.FieldName("F003MoSpec");
            OncologySluchsKey = new FieldNames.FieldName("OncologySluchs");
        }
    }
}
