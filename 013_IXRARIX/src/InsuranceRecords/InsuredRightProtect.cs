/*
 * Maps one persistent record of the data definition "IES.INSURED_RIGTH_PROTECT" onto a typed
 * class. Each accessor looks up an attribute by its string name and casts it; reference attributes
 * expose the linked object through ObjectValue, with a matching setter. The static Create and Find
 * methods load instances either through a given session or through the static Session methods.
 * SetDefaults seeds new records. An IsClosed field value and a grey display colour are both
 * derived from whether CloseDate is null. The static constructor builds FieldName objects for the
 * attributes, and BuildMetadata uses two of them as filter attributes.
 */
using System;
using Common.Data;
using EntityModels;
using Data2;
using Domain;
using Types;
using FlagValues;
using TextValues;
using DateValues;
using EntityCollections;
using Validation;
using ValidationResults;
using FieldContexts;
using FieldNames;
using Insured;
using Accounts;
using Subjects;
using IrpWays;
using IesPolicyModels;
using IrpOriginOrganizations;
using InsuredRightProtection;
using Treatments;
using IrpStatuses;
using App.ControlRegistration;

namespace InsuranceRecords
{
    [Serializable]
    public partial class InsuredRightProtect : PersistentObjectBase
    {
        /// <summary>
        /// Public constructor that ties a new instance to the "IES.INSURED_RIGTH_PROTECT"
        /// definition name.
        /// </summary>
        public InsuredRightProtect()
            : base("IES.INSURED_RIGTH_PROTECT")
        {

        }

        /// <summary>
        /// Takes the data name as a parameter; CreateCopy below uses it to build a fresh instance
        /// under the same name.
        /// </summary>
        protected InsuredRightProtect(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by the CreateInstance override to build an instance from a definition, a session
        /// and a primary key value.
        /// </summary>
        protected InsuredRightProtect(ObjectDefinition od, Session apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor that pairs with the [Serializable] attribute; all restoring
        /// is passed to the base.
        /// </summary>
        protected InsuredRightProtect(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
        {
            // Returns the concrete type, so objects built through this hook can be cast to
            // InsuredRightProtect, as Create and Find do.
            return new InsuredRightProtect(f, s, ap);
        }

        protected override EntityInstance CreateCopy()
        {
            // Only DataName is passed on, so the new instance gets no attribute values from this
            // method.
            return new InsuredRightProtect(this.DataName);
        }

        //Properties
        public IdValue InsuredRightProtectId()
        {
            // Attributes are found by exact string, and this one is spelled
            // "InsuredRigthProtectID". Any rename must match the data definition and the matching
            // FieldName in the static constructor. A stored value of another type makes the cast
            // throw InvalidCastException.
            return (IdValue)this.GetAttribute("InsuredRigthProtectID");
        }

        public DateValue CreationDate()
        {
            return (DateValue)this.GetAttribute("CreationDate");
        }

        public DateValue CloseDate()
        {
            return (DateValue)this.GetAttribute("CloseDate");
        }

        public DateValue IntermediateDate()
        {
            return (DateValue)this.GetAttribute("IntermediateDate");
        }

        public FlagValue IsArchive()
        {
            return (FlagValue)this.GetAttribute("IsArchive");
        }

        public DateValue UserClosingDate()
        {
            return (DateValue)this.GetAttribute("UserClosingDate");
        }

        public TextValue FreeFio()
        {
            return (TextValue)this.GetAttribute("FreeFIO");
        }

        public TextValue FreeAddress()
        {
            return (TextValue)this.GetAttribute("FreeAddress");
        }

        public TextValue NumIrp()
        {
            return (TextValue)this.GetAttribute("NumIRP");
        }

        public DateValue Birthday()
        {
            return (DateValue)this.GetAttribute("Birthday");
        }

        public TextValue Spolis()
        {
            return (TextValue)this.GetAttribute("SPOLIS");
        }

        public TextValue Npolis()
        {
            return (TextValue)this.GetAttribute("NPOLIS");
        }

        public DateValue IntermediateDate2()
        {
            return (DateValue)this.GetAttribute("IntermediateDate2");
        }

        public DecimalValues.CodeValue Evaluation()
        {
            // Unlike the other coded attributes, which use IntegerValues.CodeValue, this one is
            // read as DecimalValues.CodeValue.
            return (DecimalValues.CodeValue)this.GetAttribute("Evaluation");
        }

        public IntegerValues.CodeValue Type()
        {
            return (IntegerValues.CodeValue)this.GetAttribute("Type");
        }

        public IntegerValues.CodeValue ExtType()
        {
            // The attribute name starts with a lowercase letter, as does the extTypeName field
            // built in the static constructor.
            return (IntegerValues.CodeValue)this.GetAttribute("extType");
        }

        public IntegerValues.CodeValue WorkStatus()
        {
            return (IntegerValues.CodeValue)this.GetAttribute("WorkStatus");
        }

        public IntegerValues.CodeValue ViewLine()
        {
            return (IntegerValues.CodeValue)this.GetAttribute("ViewLine");
        }

        public IntegerValues.CodeValue ReasonPatient()
        {
            return (IntegerValues.CodeValue)this.GetAttribute("ReasonPatient");
        }

        public InsuredPerson Insured()
        {
            // Reads the linked object from ObjectValue. When nothing is linked, a null ObjectValue
            // casts to null rather than throwing.
            return (InsuredPerson)this.GetAttribute("Insured").ObjectValue;
        }

        public void SetInsured(InsuredPerson value)
        {
            // Writes through the same attribute object the getter reads, so the getter returns
            // whatever is set here.
            this.GetAttribute("Insured").ObjectValue = value;
        }

        public User CreatorUser()
        {
            return (User)this.GetAttribute("CreatorUser").ObjectValue;
        }

        public void SetCreatorUser(User value)
        {
            this.GetAttribute("CreatorUser").ObjectValue = value;
        }

        public User ClosingUser()
        {
            return (User)this.GetAttribute("ClosingUser").ObjectValue;
        }

        public void SetClosingUser(User value)
        {
            this.GetAttribute("ClosingUser").ObjectValue = value;
        }

        public Subject F010Subject()
        {
            return (Subject)this.GetAttribute("F010Subject").ObjectValue;
        }

        public void SetF010Subject(Subject value)
        {
            this.GetAttribute("F010Subject").ObjectValue = value;
        }

        public IrpWay Way()
        {
            return (IrpWay)this.GetAttribute("Way").ObjectValue;
        }

        public void SetWay(IrpWay value)
        {
            this.GetAttribute("Way").ObjectValue = value;
        }

        public OuterPolicy OuterPolicy()
        {
            return (OuterPolicy)this.GetAttribute("OuterPolicy").ObjectValue;
        }

        public void SetOuterPolicy(OuterPolicy value)
        {
            this.GetAttribute("OuterPolicy").ObjectValue = value;
        }

        public IrpOriginOrganization IrpOriginOrganization()
        {
            return (IrpOriginOrganization)this.GetAttribute("IrpOriginOrganization").ObjectValue;
        }

        public void SetIrpOriginOrganization(IrpOriginOrganization value)
        {
            this.GetAttribute("IrpOriginOrganization").ObjectValue = value;
        }

        public InsuredRightProtectFile InsuredRightProtectFile()
        {
            // The attribute string keeps the "Rigth" spelling used in the definition, though the
            // method name differs.
            return (InsuredRightProtectFile)this.GetAttribute("InsuredRigthProtectFile").ObjectValue;
        }

        public void SetInsuredRightProtectFile(InsuredRightProtectFile value)
        {
            this.GetAttribute("InsuredRigthProtectFile").ObjectValue = value;
        }

        public User LastEditedUser()
        {
            return (User)this.GetAttribute("LastEditedUser").ObjectValue;
        }

        public void SetLastEditedUser(User value)
        {
            this.GetAttribute("LastEditedUser").ObjectValue = value;
        }

        public TreatmentType TreatmentType()
        {
            return (TreatmentType)this.GetAttribute("TreatmentType").ObjectValue;
        }

        public void SetTreatmentType(TreatmentType value)
        {
            this.GetAttribute("TreatmentType").ObjectValue = value;
        }

        public IrpStatus IrpStatus()
        {
            return (IrpStatus)this.GetAttribute("IrpStatus").ObjectValue;
        }

        public void SetIrpStatus(IrpStatus value)
        {
            this.GetAttribute("IrpStatus").ObjectValue = value;
        }

        public ControlRegistrationCard ControlRegistrationCard()
        {
            return (ControlRegistrationCard)this.GetAttribute("ControlRegistrationCard").ObjectValue;
        }

        public void SetControlRegistrationCard(ControlRegistrationCard value)
        {
            this.GetAttribute("ControlRegistrationCard").ObjectValue = value;
        }

        public EntityCollection IrpAttachmentDocs()
        {
            // Returns the attribute object itself as the collection, not its ObjectValue as the
            // reference accessors do.
            return (EntityCollection)this.GetAttribute("IrpAttachmentDocs");
        }

        //Static entity methods
        public static InsuredRightProtect Create(bool f = true, Session s = null)
        {
            // With no session given, the static Session.SGetByID is used; otherwise the supplied
            // session's GetByID is. Both get the definition name and the flag f unchanged. The
            // result is cast, so an object of another type throws.
            if (s == null)
            {
                return (InsuredRightProtect)Session.SGetByID("IES.INSURED_RIGTH_PROTECT", f);
            }
            else
            {
                return (InsuredRightProtect)s.GetByID("IES.INSURED_RIGTH_PROTECT", f);
            }
        }

        public static InsuredRightProtect Find(object f, Session s = null)
        {
            // Same routing as Create, but the lookup is by primary key f through SGetByPrimaryKey
            // or GetByPrimaryKey.
            if (s == null)
            {
                return (InsuredRightProtect)Session.SGetByPrimaryKey("IES.INSURED_RIGTH_PROTECT", f);
            }
            else
            {
                return (InsuredRightProtect)s.GetByPrimaryKey("IES.INSURED_RIGTH_PROTECT", f);
            }
        }

        protected override void SetDefaults()
        {
            // The base defaults run first, so the four assignments below overwrite any value the
            // base gives the same attributes.
            base.SetDefaults();
            // DateTime.Now.Date keeps only the local date. A record created at 14:35 gets that day
            // at 00:00.
            this.CreationDate().ObjectValue = DateTime.Now.Date;
            this.Npolis().ObjectValue = 0;
            this.Spolis().ObjectValue = 0;
            // New records start out not archived.
            this.IsArchive().ObjectValue = false;
        }

        public override ValidationResult BuildMetadata(ValidationContext f)
        {
            // Starts from the base result and adds IsArchive and UserClosingDate as filter
            // attributes. The static constructor has built their FieldName objects before any
            // instance method can run.
            ValidationResult s = base.BuildMetadata(f);
            s.AddFilterAttribute(isArchiveName);
            s.AddFilterAttribute(userClosingDateName);
            return s;
        }

        protected override void GetFieldValue(FieldContext f, FieldName s)
        {
            // "IsClosed" has no accessor here. Its value is computed from CloseDate each time it
            // is requested, and every other field name goes to the base.
            if (f.Field.Name == "IsClosed")
            {
                // For example, a record with no CloseDate yields 0, and any set CloseDate yields
                // 1. The returns stop the base from replacing the computed value.
                if (this.CloseDate().IsNull())
                {
                    f.ObjectValue = 0;
                    return;

                }
                f.ObjectValue = 1;
                return;

            }

            // Reached only for fields other than IsClosed.
            base.GetFieldValue(f, s);
        }

        public override string GetStyleProperty(string f, string s)
        {
            // For COLOR_TYPE the base is never asked. Closed records (CloseDate set) get
            // "DARKGRAY" and open ones get null.
            if (f == "COLOR_TYPE")
            {
                if (!this.CloseDate().IsNull())
                {
                    return "DARKGRAY";
                }
                return null;
            }
            // Every style property other than COLOR_TYPE comes from the base.
            return base.GetStyleProperty(f, s);
        }

        /// <summary>
        /// Runs once, before the type is first used. It builds one FieldName per attribute from the
        /// same strings the accessors use, plus IsClosed, whose value comes from GetFieldValue.
        /// </summary>
        static InsuredRightProtect()
        {
            insuredRightProtectIdName = new FieldName("InsuredRigthProtectID");
            creationDateName = new FieldName("CreationDate");
            closeDateName = new FieldName("CloseDate");
            intermediateDateName = new FieldName("IntermediateDate");
            isArchiveName = new FieldName("IsArchive");
            userClosingDateName = new FieldName("UserClosingDate");
            freeFioName = new FieldName("FreeFIO");
            freeAddressName = new FieldName("FreeAddress");
            numIrpName = new FieldName("NumIRP");
            birthdayName = new FieldName("Birthday");
            spolisName = new FieldName("SPOLIS");
            npolisName = new FieldName("NPOLIS");
            intermediateDate2Name = new FieldName("IntermediateDate2");
            evaluationName = new FieldName("Evaluation");
            typeName = new FieldName("Type");
            extTypeName = new FieldName("extType");
            workStatusName = new FieldName("WorkStatus");
            viewLineName = new FieldName("ViewLine");
            reasonPatientName = new FieldName("ReasonPatient");
            insuredName = new FieldName("Insured");
            creatorUserName = new FieldName("CreatorUser");
            closingUserName = new FieldName("ClosingUser");
            f010SubjectName = new FieldName("F010Subject");
            wayName = new FieldName("Way");
            outerPolicyName = new FieldName("OuterPolicy");
            irpOriginOrganizationName = new FieldName("IrpOriginOrganization");
            insuredRightProtectFileName = new FieldName("InsuredRigthProtectFile");
            lastEditedUserName = new FieldName("LastEditedUser");
            treatmentTypeName = new FieldName("TreatmentType");
            irpStatusName = new FieldName("IrpStatus");
            controlRegistrationCardName = new FieldName("ControlRegistrationCard");
            irpAttachmentDocsName = new FieldName("IrpAttachmentDocs");
            isClosedName = new FieldName("IsClosed");
        }
    }
}
