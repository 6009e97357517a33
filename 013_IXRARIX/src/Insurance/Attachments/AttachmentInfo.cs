/*
 * Maps one stored record of "IXRARIX.ATTACHMENT_INFO" onto a persistent entity: plain fields such
 * as dates, codes and text are read through getters, and the insured person, the medical
 * organizations and the doctor are read and written as entity references. Every accessor resolves
 * this object's definition and finds its field by a string name on each call, so it holds no
 * cached state. The static lookups route through a session-bound loader or a default factory,
 * depending on whether a Session is passed. InitializeMappings prepares referenced fields and
 * fixed starting values, and the FieldName constants repeat the storage names that the accessors
 * use.
 */
namespace Insurance.Attachments
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using Common.Data;
    using Data2;
    using DateTypes;
    using Doctors2;
    using Domain;
    using EntityModels;
    using FieldNames;
    using Insured;
    using Medical.OrgRegistry;
    using Runtime2;
    using TextTypes;
    using Types;

    [Serializable]
    public class AttachmentInfo : PersistentObjectBase
    {
        /// <summary>
        /// A new object made with this constructor is bound to the fixed data name; the protected
        /// string constructor lets a subclass or CreateBlankInstance use a different name.
        /// </summary>
        public AttachmentInfo() : base("IXRARIX.ATTACHMENT_INFO")
        {
        }

        protected AttachmentInfo(string DataName) : base(DataName)
        {
        }

        protected AttachmentInfo(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Required by [Serializable], so that the base class can restore its stored state from
        /// info during deserialization.
        /// </summary>
        protected AttachmentInfo(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityInstance CreateInstance(ObjectDefinition __od, Session __apartment, object __pkValue)
        {
            // The framework calls this when it materializes a stored row, giving the definition,
            // the session and the primary key it already holds.
            return new AttachmentInfo(__od, __apartment, __pkValue);
        }

        protected override EntityInstance CreateBlankInstance()
        {
            // Uses the data name of this instance, so a blank copy of a subclass keeps the
            // subclass's name instead of the default.
            return new AttachmentInfo(EntityHelper.GetDataName(this));
        }

        [SpecialName]
        public IdValue AttachmentInfoId()
        {
            return (IdValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AttachmentInfoID");
        }

        [SpecialName]
        public NumberCodes.CodeValue Area()
        {
            return (NumberCodes.CodeValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Area");
        }

        [SpecialName]
        public TextValue Code()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Code");
        }

        [SpecialName]
        public DateValue AttachDate()
        {
            return (DateValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AttachDate");
        }

        [SpecialName]
        public DateValue RequestDate()
        {
            return (DateValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "RequestDate");
        }

        /// <summary>
        /// With no session the first record comes from EntityFactory; with a session it comes from
        /// EntityLoader using s, and check is forwarded unchanged.
        /// </summary>
        public static AttachmentInfo GetAttachmentInfo(bool check = true, Session s = null)
        {
            if (s == null)
            {
                return (AttachmentInfo) EntityFactory.GetFirst("IXRARIX.ATTACHMENT_INFO", check);
            }
            return (AttachmentInfo) EntityLoader.GetFirst(s, "IXRARIX.ATTACHMENT_INFO", check);
        }

        /// <summary>
        /// The key f goes unchanged to EntityCreator when s is null and to EntityFinder with s
        /// otherwise; the cast throws if the result is of another entity type.
        /// </summary>
        public static AttachmentInfo GetAttachmentInfoByKey(object f, Session s = null)
        {
            if (s == null)
            {
                return (AttachmentInfo) EntityCreator.GetInstance("IXRARIX.ATTACHMENT_INFO", f);
            }
            return (AttachmentInfo) EntityFinder.GetInstance(s, "IXRARIX.ATTACHMENT_INFO", f);
        }

        [SpecialName]
        public TextValue RequestNumber()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "RequestNumber");
        }

        [SpecialName]
        public DateValue DateCreated()
        {
            // The stored name is "DateCreate", not the method name, and DateCreatedField uses the
            // same string.
            return (DateValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "DateCreate");
        }

        [SpecialName]
        public TextValue MisAttachmentId()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "MisAttachmentID");
        }

        [SpecialName]
        public TextValue AreaId()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AreaID");
        }

        [SpecialName]
        public TextValue DoctorSnils()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "DoctorSnils");
        }

        [SpecialName]
        public TextValue WeltelinId()
        {
            return (TextValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "WeltelinID");
        }

        [SpecialName]
        public ListCodes.CodeValue AttachmentType()
        {
            // The storage name "AttacmentType" is spelled differently from the method and must
            // stay as it is here and in AttachmentTypeField, or the lookup will not find the
            // field.
            return (ListCodes.CodeValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "AttacmentType");
        }

        [SpecialName]
        public ListCodes.CodeValue MoType()
        {
            return (ListCodes.CodeValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "MoType");
        }

        [SpecialName]
        public ListCodes.CodeValue Cause()
        {
            return (ListCodes.CodeValue) FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Cause");
        }

        [SpecialName]
        public InsuredPerson Insured()
        {
            // The raw field value is turned into an entity through ValueConverter.ToReference
            // before the cast, unlike the plain getters, which cast the field object directly.
            return (InsuredPerson) ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Insured"));
        }

        [SpecialName]
        public void SetInsured(InsuredPerson value)
        {
            // Writes into the same "Insured" field that Insured() reads, so a later read through
            // the getter goes through this same field.
            ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Insured"), value);
        }

        [SpecialName]
        public MedicalOrgForm Mo()
        {
            return (MedicalOrgForm) ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Mo"));
        }

        [SpecialName]
        public void SetMo(MedicalOrgForm value)
        {
            ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "Mo"), value);
        }

        [SpecialName]
        public MedicalOrgForm DetachMo()
        {
            // "DetachMo" is a separate reference field from "Mo", though both hold a
            // MedicalOrgForm, so setting one leaves the other unchanged.
            return (MedicalOrgForm) ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "DetachMo"));
        }

        [SpecialName]
        public void SetDetachMo(MedicalOrgForm value)
        {
            ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "DetachMo"), value);
        }

        [SpecialName]
        public Doctor T002Doctor()
        {
            return (Doctor) ValueConverter.ToReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "T002Doctor"));
        }

        [SpecialName]
        public void SetT002Doctor(Doctor value)
        {
            ValueWriter.SetReference(FieldAccessor.GetField(EntityAccess.GetDefinition(this), "T002Doctor"), value);
        }

        /// <summary>
        /// Referenced fields are added before any system field is written. After that the object-id
        /// field gets its default initial state, and the period, history and end-date fields are
        /// set to fixed numbers.
        /// </summary>
        protected override void InitializeMappings()
        {
            ReferenceFieldBuilder.AddReferencedFields(this);
            ObjectIdFieldWriter.Apply(ObjectIdFieldLookup.GetField(this), ObjectIdFieldDefaults.GetInitialState());
            // The values 0, 2 and 0 written here are the starting values of these system fields
            // for every new AttachmentInfo.
            FieldValueWriter.SetValue(SystemFieldLookup.PeriodField(this), 0);
            FieldValueWriter.SetValue(SystemFieldLookup.IsHistoryField(this), 2);
            FieldValueWriter.SetValue(SystemFieldLookup.DateEndField(this), 0);
        }

        /// <summary>
        /// Each constant repeats the exact storage string of one accessor, so a name that is
        /// renamed in storage must be changed both here and in the matching getter or setter.
        /// </summary>
        public static readonly FieldName DoctorSnilsField = new FieldName("DoctorSnils");
        public static readonly FieldName AttachmentInfoIdField = new FieldName("AttachmentInfoID");
        public static readonly FieldName AreaIdField = new FieldName("AreaID");
        public static readonly FieldName AreaField = new FieldName("Area");
        public static readonly FieldName CauseField = new FieldName("Cause");
        public static readonly FieldName AttachmentTypeField = new FieldName("AttacmentType");
        public static readonly FieldName AttachDateField = new FieldName("AttachDate");
        public static readonly FieldName CodeField = new FieldName("Code");
        public static readonly FieldName DateCreatedField = new FieldName("DateCreate");
        public static readonly FieldName DetachMoField = new FieldName("DetachMo");
        public static readonly FieldName WeltelinIdField = new FieldName("WeltelinID");
        public static readonly FieldName InsuredField = new FieldName("Insured");
        public static readonly FieldName MoField = new FieldName("Mo");
        public static readonly FieldName MisAttachmentIdField = new FieldName("MisAttachmentID");
        public static readonly FieldName MoTypeField = new FieldName("MoType");
        public static readonly FieldName RequestDateField = new FieldName("RequestDate");
        public static readonly FieldName RequestNumberField = new FieldName("RequestNumber");
        public static readonly FieldName T002DoctorField = new FieldName("T002Doctor");
    }
}
