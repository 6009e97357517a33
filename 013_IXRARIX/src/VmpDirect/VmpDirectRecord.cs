/*
 * Maps one row of the "IXRARIX.VMP_DIRECT" data name onto typed accessors over the base class's
 * field store. Each getter fetches the field collection with EntityAccess.GetFields, picks one
 * field by its literal name and casts it. Plain values (text, code, date, flag, id) come back as
 * value objects with no setter here. Fields that refer to other entities are turned into entity
 * objects by ValueConverter.ToEntity and have setters that write through ValueWriter.SetValue.
 * Static Fetch and FetchByKey get instances with or without a session, and a static constructor
 * fills a table of FieldName objects once.
 */
using System;
using System.Runtime.Serialization;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using Medical.OrgRegistry;
using IxrarixDictionaries;
using Ixrarix.OmsTypes;
using Profiles;
using App.VmpTypes;
using VmpMethodModel;
using App.InsurancePolicy;
namespace VmpDirect
{
    /// <summary>
    /// Persistent record bound to the "IXRARIX.VMP_DIRECT" data name; every field is read and
    /// written through the base field store by its string name, so a renamed column needs its
    /// string changed both in the accessor and in the static FieldName table below.
    /// </summary>
    [Serializable]
    public class VmpDirectRecord : PersistentObjectBase
    {
        /// <summary>
        /// Binds a new record to the fixed data name; this is the constructor that ordinary callers
        /// use.
        /// </summary>
        public VmpDirectRecord() : base ("IXRARIX.VMP_DIRECT")
        {
            
        }
        
        /// <summary>
        /// Lets a subclass, or CreateCopy, bind to a data name other than the default, so a copy
        /// can keep the data name of the record it was made from.
        /// </summary>
        protected VmpDirectRecord(string DataName) : base (DataName)
        {
            
        }
        
        /// <summary>
        /// Builds a record already tied to a session and a primary key value; CreateInstance
        /// reaches the base class through this constructor.
        /// </summary>
        protected VmpDirectRecord(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        /// <summary>
        /// Deserialization constructor for the [Serializable] class; it passes the stored info
        /// straight to the base class, so restoring the state depends on the base class alone.
        /// </summary>
        protected VmpDirectRecord(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        
        }
        
        /// <summary>
        /// Factory hook that the base class calls to create instances from a definition, session
        /// and key. Because it always builds VmpDirectRecord, a subclass that does not override it
        /// gets base-type instances.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
        {
            return new VmpDirectRecord(f, s, ap);
        }
        
        /// <summary>
        /// Creates the copy with the data name read from this instance, not the fixed one, so a
        /// record bound through the protected name constructor is copied under its own name.
        /// </summary>
        protected override EntityInstance CreateCopy()
        {
            return new VmpDirectRecord(EntityHelper.GetDataName(this));
        }
        
        /// <summary>
        /// Id-typed field; the direct cast throws InvalidCastException if the store holds another
        /// value type under this name.
        /// </summary>
        public IdValue VmpDirectId()
        {
            return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "VmpDirectID");
        }
        
        /// <summary>
        /// Same pattern as every plain getter below: a string lookup plus a direct cast, so a
        /// misspelled name or a changed column type fails only at run time, when the getter is
        /// called.
        /// </summary>
        public CodeValue Zap()
        {
            return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ZAP");
        }
        
        public TextValue DirectId()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_ID");
        }
        
        public CodeValue DirectNum()
        {
            return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_NUM");
        }
        
        public CodeValue ProtocolNum()
        {
            return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PROTOCOL_NUM");
        }
        
        /// <summary>
        /// Returns the field's DateValue wrapper and not a raw date, so a caller has to deal with
        /// the wrapper itself.
        /// </summary>
        public DateValue ProtocolDate()
        {
            return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PROTOCOL_DATE");
        }
        
        public TextValue Fam()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FAM");
        }
        
        public TextValue Im()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IM");
        }
        
        public TextValue Ot()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OT");
        }
        
        public DateValue Dr()
        {
            return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DR");
        }
        
        public TextValue PacientPhone1()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PACIENT_PHONE1");
        }
        
        public TextValue PacientPhone2()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "PACIENT_PHONE2");
        }
        
        public TextValue Npolis()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NPOLIS");
        }
        
        public TextValue Spolis()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SPOLIS");
        }
        
        public CodeValue DTerOkato()
        {
            return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "D_TER_OKATO");
        }
        
        public DateValue DirectPlanDate()
        {
            return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_PLAN_DATE");
        }
        
        public TextValue DirectDs1()
        {
            return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_DS1");
        }
        
        /// <summary>
        /// Flag-typed field, returned as a FlagValue wrapper like the other plain fields.
        /// </summary>
        public FlagValue Oblm()
        {
            return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OBLM");
        }
        
        /// <summary>
        /// Entity-valued getter: ValueConverter.ToEntity turns the stored field value into a
        /// MedicalOrgForm, and the cast fixes the type that callers see.
        /// </summary>
        public MedicalOrgForm SMoCode()
        {
            return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_MO_CODE"));
        }
        /// <summary>
        /// Writes the entity through ValueWriter.SetValue on the same named field that SMoCode
        /// reads, so the getter and the setter must keep the same string.
        /// </summary>
        public void SetSMoCode(MedicalOrgForm value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_MO_CODE"), value);
        }
        /// <summary>
        /// Reads field "W" as a Sex entity; the Value suffix sets the method name apart from the
        /// field name, while the stored name stays "W".
        /// </summary>
        public Sex WValue()
        {
            return (Sex)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "W"));
        }
        public void SetWValue(Sex value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "W"), value);
        }
        public OmsTypeEntity VPolis()
        {
            return (OmsTypeEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "VPOLIS"));
        }
        public void SetVPolis(OmsTypeEntity value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "VPOLIS"), value);
        }
        
        /// <summary>
        /// Second organisation reference, of the same MedicalOrgForm type as S_MO_CODE but kept in
        /// its own field "D_MO_CODE".
        /// </summary>
        public MedicalOrgForm DMoCode()
        {
            return (MedicalOrgForm)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "D_MO_CODE"));
        }
        public void SetDMoCode(MedicalOrgForm value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "D_MO_CODE"), value);
        }
        public Profile DirectVmpProfil()
        {
            return (Profile)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_VMP_PROFIL"));
        }
        public void SetDirectVmpProfil(Profile value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_VMP_PROFIL"), value);
        }
        public VmpType DirectVmpVid()
        {
            return (VmpType)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_VMP_VID"));
        }
        public void SetDirectVmpVid(VmpType value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_VMP_VID"), value);
        }
        public VmpMethod DirectVmpMetod()
        {
            return (VmpMethod)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_VMP_METOD"));
        }
        public void SetDirectVmpMetod(VmpMethod value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DIRECT_VMP_METOD"), value);
        }
        /// <summary>
        /// Unlike most fields here, this name is in mixed case, and it has to match the string in
        /// the static table exactly.
        /// </summary>
        public InsurancePolicyRecord InsuredPolicy()
        {
            return (InsurancePolicyRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy"));
        }
        public void SetInsuredPolicy(InsurancePolicyRecord value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuredPolicy"), value);
        }
        /// <summary>
        /// The return type is fully qualified because a method named VmpDirectMo would hide the
        /// simple type name inside this class.
        /// </summary>
        public Ixrarix.VmpDirect.VmpDirectMo VmpDirectMo()
        {
            return (Ixrarix.VmpDirect.VmpDirectMo)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "VmpDirectMo"));
        }
        public void SetVmpDirectMo(Ixrarix.VmpDirect.VmpDirectMo value)
        {
            ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "VmpDirectMo"), value);
        }
        /// <summary>
        /// Gets a new instance with the fixed data name; f is passed on unchanged to whichever
        /// creator is used.
        /// </summary>
        public static VmpDirectRecord Fetch(bool f = true, Session s = null)
        {
            // With no session, the record comes from EntityFactory.Create; with a session,
            // EntityLoader.Load binds it to that session.
            if(s == null)
            {
                return (VmpDirectRecord)EntityFactory.Create("IXRARIX.VMP_DIRECT", f);
            }
            else
            {
                return (VmpDirectRecord)EntityLoader.Load(s, "IXRARIX.VMP_DIRECT", f);
            }
        }
        
        /// <summary>
        /// Looks up one record by key value f; both branches use the fixed data name, so this does
        /// not reach records bound under another name.
        /// </summary>
        public static VmpDirectRecord FetchByKey(object f, Session s = null)
        {
            // With no session, EntityCreator.GetByKey is used; with a session,
            // EntityFinder.FindByKey searches within that session.
            if(s == null)
            {
                return (VmpDirectRecord)EntityCreator.GetByKey("IXRARIX.VMP_DIRECT", f);
            }
            else
            {
                return (VmpDirectRecord)EntityFinder.FindByKey(s, "IXRARIX.VMP_DIRECT", f);
            }
        }
        
        /// <summary>
        /// Public FieldName handles, one for each accessor field; they are readonly and are set
        /// only in the static constructor.
        /// </summary>
        public static readonly FieldName VmpDirectIdField;
        public static readonly FieldName ZapField;
        public static readonly FieldName DirectIdField;
        public static readonly FieldName DirectNumField;
        public static readonly FieldName ProtocolNumField;
        public static readonly FieldName ProtocolDateField;
        public static readonly FieldName FamField;
        public static readonly FieldName ImField;
        public static readonly FieldName OtField;
        public static readonly FieldName DrField;
        public static readonly FieldName PacientPhone1Field;
        public static readonly FieldName PacientPhone2Field;
        public static readonly FieldName NpolisField;
        public static readonly FieldName SpolisField;
        public static readonly FieldName DTerOkatoField;
        public static readonly FieldName DirectPlanDateField;
        public static readonly FieldName DirectDs1Field;
        public static readonly FieldName OblmField;
        public static readonly FieldName SMoCodeField;
        public static readonly FieldName WField;
        public static readonly FieldName VPolisField;
        public static readonly FieldName DMoCodeField;
        public static readonly FieldName DirectVmpProfilField;
        public static readonly FieldName DirectVmpVidField;
        public static readonly FieldName DirectVmpMetodField;
        public static readonly FieldName InsuredPolicyField;
        public static readonly FieldName VmpDirectMoField;
        
        /// <summary>
        /// Runs once, before the first use of the type's static members or instances, so the
        /// FieldName table is filled before any caller reads it.
        /// </summary>
        static VmpDirectRecord()
        {
            VmpDirectIdField = new FieldName("VmpDirectID");
            ZapField = new FieldName("ZAP");
            DirectIdField = new FieldName("DIRECT_ID");
            DirectNumField = new FieldName("DIRECT_NUM");
            ProtocolNumField = new FieldName("PROTOCOL_NUM");
            ProtocolDateField = new FieldName("PROTOCOL_DATE");
            FamField = new FieldName("FAM");
            ImField = new FieldName("IM");
            OtField = new FieldName("OT");
            DrField = new FieldName("DR");
            PacientPhone1Field = new FieldName("PACIENT_PHONE1");
            PacientPhone2Field = new FieldName("PACIENT_PHONE2");
            NpolisField = new FieldName("NPOLIS");
            SpolisField = new FieldName("SPOLIS");
            DTerOkatoField = new FieldName("D_TER_OKATO");
            DirectPlanDateField = new FieldName("DIRECT_PLAN_DATE");
            DirectDs1Field = new FieldName("DIRECT_DS1");
            OblmField = new FieldName("OBLM");
            SMoCodeField = new FieldName("S_MO_CODE");
            WField = new FieldName("W");
            VPolisField = new FieldName("VPOLIS");
            DMoCodeField = new FieldName("D_MO_CODE");
            DirectVmpProfilField = new FieldName("DIRECT_VMP_PROFIL");
            DirectVmpVidField = new FieldName("DIRECT_VMP_VID");
            DirectVmpMetodField = new FieldName("DIRECT_VMP_METOD");
            // These last two names keep the same mixed case as the strings that their accessors
            // look up.
            InsuredPolicyField = new FieldName("InsuredPolicy");
            VmpDirectMoField = new FieldName("VmpDirectMo");
        }
    }
}
