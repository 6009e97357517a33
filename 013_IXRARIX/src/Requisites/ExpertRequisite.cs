/*
 * Persistent entity bound to the data name IES.EXPERT_REQUISITE that exposes banking and
 * registration text fields and one reference to an ExpertEntity, each read by its stored field
 * name. Static loaders create or find instances with or without a Session, taking the session-free
 * path when none is given. The protected constructors serve the factory override and
 * deserialization, and the static constructor prepares the field-name values once.
 */
namespace Requisites
{
    using System;
    using System.Runtime.Serialization;
    using Common.Data;
    using ExpertRecords;
    using Runtime2;
    using App.Specialties;
    using EntityModels;
    using Data2;
    using FieldContexts;
    using FieldNames;
    using Domain;
    using TextValues;
    using Types;

    [Serializable]
    public partial class ExpertRequisite : Common.Data.PersistentObjectBase
    {
        public ExpertRequisite() : base("IES.EXPERT_REQUISITE")
        {
        }

        protected ExpertRequisite(string DataName) : base(DataName)
        {
        }

        protected ExpertRequisite(Data2.ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected ExpertRequisite(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Session s, object ap)
        {
            // Factory hook: the definition, session and primary key value go straight to the
            // protected constructor.
            return new ExpertRequisite(f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            // The copy reuses this instance's data name, not the fixed constant.
            return new ExpertRequisite(Runtime2.EntityHelper.GetDataName(this));
        }

        public IdValue ExpertRequisiteId()
        {
            return (IdValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertRequisiteID");
        }

        public TextValue Inn()
        {
            // Accessors fetch the field by name on each call and cast it to the expected value
            // type, so a mismatched stored type makes the cast throw.
            return (TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "INN");
        }

        public TextValue Bank()
        {
            return (TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Bank");
        }

        public TextValue Bik()
        {
            return (TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "BIK");
        }

        public TextValue Kpp()
        {
            return (TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "KPP");
        }

        public TextValue InnBank()
        {
            return (TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "INNbank");
        }

        public TextValue Account()
        {
            // Account and AccountNumber read the stored fields Schet and SchetNumber; renaming the
            // methods does not rename those stored names, and the strings must stay as the data
            // defines them.
            return (TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Schet");
        }

        public TextValue AccountNumber()
        {
            return (TextValue) Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SchetNumber");
        }

        public ExpertEntity GetForm004Expert()
        {
            // The stored F004Expert reference is converted to an entity and cast to ExpertEntity.
            return (ExpertEntity) Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F004Expert"));
        }

        public void SetForm004Expert(ExpertEntity value)
        {
            // Writes to the same F004Expert field the getter reads.
            Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F004Expert"), value);
        }

        public static ExpertRequisite LoadRequisite(bool f = true, Session s = null)
        {
            // With no session the session-free factory creates the instance; otherwise it is
            // created within s, and f is forwarded to either call.
            if (s == null)
            {
                return (ExpertRequisite) Runtime2.EntityFactory.Create("IES.EXPERT_REQUISITE", f);
            }
            return (ExpertRequisite) Runtime2.EntityLoader.Create(s, "IES.EXPERT_REQUISITE", f);
        }

        public static ExpertRequisite LoadRequisiteFrom(object f, Session s = null)
        {
            // Looks up by the key f, without a session when s is null and inside s otherwise.
            if (s == null)
            {
                return (ExpertRequisite) Runtime2.EntityCreator.Find("IES.EXPERT_REQUISITE", f);
            }
            return (ExpertRequisite) Runtime2.EntityFinder.Find(s, "IES.EXPERT_REQUISITE", f);
        }

        static ExpertRequisite()
        {
            // Sets the static FieldName values once, before the type is first used; they mirror
            // the strings the accessors pass, including the INNbank, Schet and SchetNumber
            // spellings.
            ExpertRequisiteIdName = new FieldName("ExpertRequisiteID");
            InnName = new FieldName("INN");
            BankName = new FieldName("Bank");
            BikName = new FieldName("BIK");
            KppName = new FieldName("KPP");
            InnBankName = new FieldName("INNbank");
            AccountName = new FieldName("Schet");
            AccountNumberName = new FieldName("SchetNumber");
            Form004ExpertName = new FieldName("F004Expert");
        }
    }
}
