/*
 * Defines five persistent entity classes. Each is bound through its base constructor to one data
 * name of the form IXRARIX.X, and reads its fields by string key through the inherited indexer I.
 * Callers get instances from static New and Load methods, which both call GetObjectByPK, either
 * with an explicit Session or through the overload that takes none. CreateWithRecord builds the
 * concrete subclass from a definition, session and key, and CopyInstance builds a fresh instance
 * with the same data name. Each static constructor sets FieldName keys to the same strings the
 * accessors index with, so a column rename must change both places.
 */
using System;

namespace Licensing2
{
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using Types;
    using TextTypes;
    using DateTypes;
    using HealthInsurer.Registry;

    #region SMO_LICENSE
    [Serializable]
    public partial class SmoLicense : PersistentObjectBase
    {
        /// <summary>
        /// The public constructor fixes the data name to IXRARIX.SMO_LICENSE, which both factories
        /// also pass, so all three literals must stay equal.
        /// </summary>
        public SmoLicense() : base("IXRARIX.SMO_LICENSE") { }
        /// <summary>
        /// Passes a caller-chosen data name through; CopyInstance uses it so a copy keeps the data
        /// name of its source.
        /// </summary>
        protected SmoLicense(string DataName) : base(DataName) {}
        /// <summary>
        /// Binds the instance to a definition, a session and a primary key value; CreateWithRecord
        /// calls it with its three arguments in that order.
        /// </summary>
        protected SmoLicense(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Deserialization constructor that goes with the Serializable attribute; it only hands
        /// info and context to the base.
        /// </summary>
        protected SmoLicense(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        protected override EntityInstance CreateWithRecord(ObjectDefinition f, Session s, object ap) { return new SmoLicense(f, s, ap); }
        /// <summary>
        /// The new instance receives only DataName; no field values of this instance are passed to
        /// it.
        /// </summary>
        protected override EntityInstance CopyInstance() { return new SmoLicense(DataName); }
        
        /// <summary>
        /// Each accessor casts the indexer entry to its value type, and an entry of another type
        /// makes the cast throw InvalidCastException. The key literals here must match those in the
        /// static constructor.
        /// </summary>
        public IdValue SmoLicenseId { get { return (IdValue)I["SmoLicenseID"]; }}
        public TextValue DocumentNumber { get { return (TextValue)I["n_doc"]; }}
        public DateValue StartDate { get { return (DateValue)I["d_start"]; }}
        public DateValue EndDate { get { return (DateValue)I["date_e"]; }}
        /// <summary>
        /// Unlike the read-only value accessors, SmoFile reads and writes the entry's Value, so a
        /// null Value comes back as null and assigning null stores it.
        /// </summary>
        public SmoRecord SmoFile { get { return (SmoRecord)I["F002Smo"].Value; } set { I["F002Smo"].Value = value; } }
        
        /// <summary>
        /// With s null the session-less GetObjectByPK overload is chosen, otherwise the given
        /// session is used; New passes its Boolean f where Load passes a key object.
        /// </summary>
        public static SmoLicense NewSmoLicense(Boolean f = true, Session s = null) { if (s == null) return (SmoLicense)GetObjectByPK("IXRARIX.SMO_LICENSE", f); return (SmoLicense)GetObjectByPK(s, "IXRARIX.SMO_LICENSE", f); }
        /// <summary>
        /// f is the primary key value and may be any object; the result is cast to SmoLicense, so a
        /// mismatched object from GetObjectByPK throws InvalidCastException.
        /// </summary>
        public static SmoLicense LoadSmoLicense(Object f, Session s = null) { if (s == null) return (SmoLicense)GetObjectByPK("IXRARIX.SMO_LICENSE", f); return (SmoLicense)GetObjectByPK(s, "IXRARIX.SMO_LICENSE", f); }
        /// <summary>
        /// Runs once, before the type is first used, and gives the static keys the same field
        /// strings the accessors use.
        /// </summary>
        static SmoLicense()
        {
            SmoLicenseIdKey = new FieldNames.FieldName("SmoLicenseID");
            DocumentNumberKey = new FieldNames.FieldName("n_doc");
            StartDateKey = new FieldNames.FieldName("d_start");
            EndDateKey = new FieldNames.FieldName("date_e");
            SmoFileKey = new FieldNames.FieldName("F002Smo");
        }
    }
    #endregion
}

namespace SocialStatuses
{
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using TextTypes;

    #region SOCIAL_STATUS
    [Serializable]
    public partial class SocialStatus : PersistentObjectBase
    {
        /// <summary>
        /// Same layout as SmoLicense, bound to IXRARIX.SOCIAL_STATUS with only an identifier and a
        /// name.
        /// </summary>
        public SocialStatus() : base("IXRARIX.SOCIAL_STATUS") { }
        protected SocialStatus(string DataName) : base(DataName) {}
        protected SocialStatus(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected SocialStatus(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        protected override EntityInstance CreateWithRecord(ObjectDefinition f, Session s, object ap) { return new SocialStatus(f, s, ap); }
        protected override EntityInstance CopyInstance() { return new SocialStatus(DataName); }
        
        /// <summary>
        /// The identifier here is a CodeTypes.CodeValue, not the IdValue used by the licence and
        /// period tables.
        /// </summary>
        public CodeTypes.CodeValue SocialStatusId { get { return (CodeTypes.CodeValue)I["SocialStatusID"]; }}
        public TextValue StatusName { get { return (TextValue)I["StatusName"]; }}
        
        public static SocialStatus NewSocialStatus(Boolean f = true, Session s = null) { if (s == null) return (SocialStatus)GetObjectByPK("IXRARIX.SOCIAL_STATUS", f); return (SocialStatus)GetObjectByPK(s, "IXRARIX.SOCIAL_STATUS", f); }
        /// <summary>
        /// For example, LoadSocialStatus(5) with no session becomes
        /// GetObjectByPK("IXRARIX.SOCIAL_STATUS", 5), and the result is cast to SocialStatus.
        /// </summary>
        public static SocialStatus LoadSocialStatus(Object f, Session s = null) { if (s == null) return (SocialStatus)GetObjectByPK("IXRARIX.SOCIAL_STATUS", f); return (SocialStatus)GetObjectByPK(s, "IXRARIX.SOCIAL_STATUS", f); }
        static SocialStatus()
        {
            // These two literals must stay equal to the indexer keys in the accessors above.
            SocialStatusIdKey = new FieldNames.FieldName("SocialStatusID");
            StatusNameKey = new FieldNames.FieldName("StatusName");
        }
    }
    #endregion
}

namespace TempPolicyPeriods
{
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using Types;
    using DateTypes;

    #region TEMP_POLICY_PERIOD
    [Serializable]
    public partial class TempPolicyPeriod : PersistentObjectBase
    {
        /// <summary>
        /// Bound to IXRARIX.TEMP_POLICY_PERIOD; the same literal appears again in both factories
        /// below.
        /// </summary>
        public TempPolicyPeriod() : base("IXRARIX.TEMP_POLICY_PERIOD") { }
        protected TempPolicyPeriod(string DataName) : base(DataName) {}
        protected TempPolicyPeriod(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected TempPolicyPeriod(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        protected override EntityInstance CreateWithRecord(ObjectDefinition f, Session s, object ap) { return new TempPolicyPeriod(f, s, ap); }
        protected override EntityInstance CopyInstance() { return new TempPolicyPeriod(DataName); }
        
        /// <summary>
        /// Only value accessors exist here, so the class has no reference field set through Value.
        /// </summary>
        public IdValue TempPolicyPeriodId { get { return (IdValue)I["TempPolicyPeriodID"]; }}
        /// <summary>
        /// BeginDate and EndDate read DateBegin and DateEnd; SmoLicense maps its own EndDate to
        /// date_e.
        /// </summary>
        public DateValue BeginDate { get { return (DateValue)I["DateBegin"]; }}
        public DateValue EndDate { get { return (DateValue)I["DateEnd"]; }}
        
        /// <summary>
        /// The session rule is the same as in the other classes: null selects the session-less
        /// overload.
        /// </summary>
        public static TempPolicyPeriod NewTempPolicyPeriod(Boolean f = true, Session s = null) { if (s == null) return (TempPolicyPeriod)GetObjectByPK("IXRARIX.TEMP_POLICY_PERIOD", f); return (TempPolicyPeriod)GetObjectByPK(s, "IXRARIX.TEMP_POLICY_PERIOD", f); }
        public static TempPolicyPeriod LoadTempPolicyPeriod(Object f, Session s = null) { if (s == null) return (TempPolicyPeriod)GetObjectByPK("IXRARIX.TEMP_POLICY_PERIOD", f); return (TempPolicyPeriod)GetObjectByPK(s, "IXRARIX.TEMP_POLICY_PERIOD", f); }
        static TempPolicyPeriod()
        {
            TempPolicyPeriodIdKey = new FieldNames.FieldName("TempPolicyPeriodID");
            BeginDateKey = new FieldNames.FieldName("DateBegin");
            EndDateKey = new FieldNames.FieldName("DateEnd");
        }
    }
    #endregion
}

namespace UslNplTypes
{
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using TextTypes;

    #region USL_NPL_TYPE
    [Serializable]
    public partial class UslNplType : PersistentObjectBase
    {
        /// <summary>
        /// Bound to IXRARIX.USL_NPL_TYPE and keyed by Code rather than by an ID column.
        /// </summary>
        public UslNplType() : base("IXRARIX.USL_NPL_TYPE") { }
        protected UslNplType(string DataName) : base(DataName) {}
        protected UslNplType(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected UslNplType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        protected override EntityInstance CreateWithRecord(ObjectDefinition f, Session s, object ap) { return new UslNplType(f, s, ap); }
        protected override EntityInstance CopyInstance() { return new UslNplType(DataName); }
        
        /// <summary>
        /// Code and Name use the same key strings that the static constructor assigns below.
        /// </summary>
        public CodeTypes.CodeValue Code { get { return (CodeTypes.CodeValue)I["Code"]; }}
        public TextValue Name { get { return (TextValue)I["Name"]; }}
        
        public static UslNplType NewUslNplType(Boolean f = true, Session s = null) { if (s == null) return (UslNplType)GetObjectByPK("IXRARIX.USL_NPL_TYPE", f); return (UslNplType)GetObjectByPK(s, "IXRARIX.USL_NPL_TYPE", f); }
        /// <summary>
        /// The key passed as f is given unchanged to GetObjectByPK.
        /// </summary>
        public static UslNplType LoadUslNplType(Object f, Session s = null) { if (s == null) return (UslNplType)GetObjectByPK("IXRARIX.USL_NPL_TYPE", f); return (UslNplType)GetObjectByPK(s, "IXRARIX.USL_NPL_TYPE", f); }
        static UslNplType()
        {
            CodeKey = new FieldNames.FieldName("Code");
            NameKey = new FieldNames.FieldName("Name");
        }
    }
    #endregion
}

namespace StandardTypes
{
    using Common.Data;
    using Data2;
    using Domain;
    using EntityModels;
    using Types;
    using TextTypes;
    using IxrarixMedicalTerms;

    #region STANDART_TYPE
    [Serializable]
    public partial class StandardType : PersistentObjectBase
    {
        /// <summary>
        /// The data name and field literals, including StandartTypeID and StantartClass, must be
        /// kept exactly as written here and in the static constructor.
        /// </summary>
        public StandardType() : base("IXRARIX.STANDART_TYPE") { }
        protected StandardType(string DataName) : base(DataName) {}
        protected StandardType(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected StandardType(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        protected override EntityInstance CreateWithRecord(ObjectDefinition f, Session s, object ap) { return new StandardType(f, s, ap); }
        protected override EntityInstance CopyInstance() { return new StandardType(DataName); }
        
        /// <summary>
        /// The property names differ from their field strings: StandardTypeId reads StandartTypeID
        /// and Description reads Descr.
        /// </summary>
        public IdValue StandardTypeId { get { return (IdValue)I["StandartTypeID"]; }}
        public TextValue Name { get { return (TextValue)I["Name"]; }}
        public TextValue Description { get { return (TextValue)I["Descr"]; }}
        /// <summary>
        /// The class value is cast to ClassCodes.CodeValue, which is a different code type from the
        /// CodeTypes.CodeValue used by SocialStatus and UslNplType.
        /// </summary>
        public ClassCodes.CodeValue StandardClass { get { return (ClassCodes.CodeValue)I["StantartClass"]; }}
        /// <summary>
        /// MedicalTerms goes through Value, cast to MedicalTerm, so assigning it replaces the
        /// stored object instead of changing a value wrapper.
        /// </summary>
        public MedicalTerm MedicalTerms { get { return (MedicalTerm)I["MedicalTerms"].Value; } set { I["MedicalTerms"].Value = value; } }
        
        public static StandardType NewStandardType(Boolean f = true, Session s = null) { if (s == null) return (StandardType)GetObjectByPK("IXRARIX.STANDART_TYPE", f); return (StandardType)GetObjectByPK(s, "IXRARIX.STANDART_TYPE", f); }
        /// <summary>
        /// As in every class here, a null session routes to the overload without a Session
        /// argument.
        /// </summary>
        public static StandardType LoadStandardType(Object f, Session s = null) { if (s == null) return (StandardType)GetObjectByPK("IXRARIX.STANDART_TYPE", f); return (StandardType)GetObjectByPK(s, "IXRARIX.STANDART_TYPE", f); }
        static StandardType()
        {
            // The keys repeat the accessor strings, so renaming a column means editing both
            // places.
            StandardTypeIdKey = new FieldNames.FieldName("StandartTypeID");
            NameKey = new FieldNames.FieldName("Name");
            DescriptionKey = new FieldNames.FieldName("Descr");
            StandardClassKey = new FieldNames.FieldName("StantartClass");
            MedicalTermsKey = new FieldNames.FieldName("MedicalTerms");
        }
    }
    #endregion
}
