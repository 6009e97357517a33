/*
 * Wraps the persisted record type named "IES.CONTRACT" as a typed Contract object. Each property
 * reads or writes one field by name through FieldAccessor, with EntityAccess.phc(this) as the
 * per-instance target. Two static Load overloads pick a session-bound or a session-free helper
 * depending on whether a Session is given. CreateFromData and Clone let the base class obtain new
 * Contract instances, and the static constructor builds one FieldName for each of the seven
 * properties.
 */
namespace Contracts
{
    using Common.Data;
    using b48ed280d5714673a5a2285833469aac;
    using Types;
    using d750f4b30bed4173934c2a4d543d0eb1;
    using Runtime2;
    using EntityModels;
    using Organizations;
    using Ies.Contractors;
    using Data2;
    using FieldNames;
    using Domain;
    using __ne48c0643124cfecc19c98cff;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public partial class Contract : PersistentObjectBase
    {
        /// <summary>
        /// Public construction ties the instance to the "IES.CONTRACT" definition name, the same
        /// literal that every Load path below passes.
        /// </summary>
        public Contract() : 
                base("IES.CONTRACT")
        {
        }

        protected Contract(string DataName) : 
                base(DataName)
        {
        }

        protected Contract(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Keeps the serialization constructor signature so deserializing yields a Contract rather
        /// than the base type; it adds no state of its own.
        /// </summary>
        protected Contract(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }

        protected override EntityInstance CreateFromData(ObjectDefinition f, Session s, 
            object ap)
        {
            // Forwards the definition, session and key value unchanged to the protected
            // constructor, so objects built by the base class are Contracts.
            return new Contract(f, s, ap);
        }

        protected override EntityInstance Clone()
        {
            // Builds the copy through the single-string constructor with the result of
            // EntityHelper.osj(this); this method assigns no field values itself.
            return new Contract(EntityHelper.osj(this));
        }

        public IdValue ContractID
        {
            get
            {
                // Every getter looks up its field by string name and casts the result; an explicit
                // cast throws InvalidCastException on a value of another type, while null passes
                // through.
                return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ContractID")));
            }
        }

        public TextValue Number
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Number")));
            }
        }

        public DateValue IssueDate
        {
            get
            {
                return ((DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IssueDate")));
            }
        }

        public DateValue ValidThrough
        {
            get
            {
                return ((DateValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ValidThrough")));
            }
        }

        public CodeValue Type
        {
            get
            {
                return ((CodeValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Type")));
            }
        }

        public MedicalOrganization Lpu
        {
            get
            {
                // Reference properties such as Lpu and Contractor are settable, and their getters
                // pass the stored value through ValueConverter.ovy before casting.
                return ((MedicalOrganization)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Lpu"))));
            }

            set
            {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Lpu"), value);
            }
        }

        public Contractor Contractor
        {
            get
            {
                return ((Contractor)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Contractor"))));
            }

            set
            {
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Contractor"), value);
            }
        }

        public static Contract Load(bool f = true, Session s = null)
        {
            // Load() and Load(true) bind here, because the object overload has no default for f
            // and bool is an exact match; a null session selects EntityFactory, otherwise
            // EntityLoader receives the session.
            if ((s == null))
            {
                return ((Contract)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.CONTRACT", f)));
            }
            else
            {
                return ((Contract)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.CONTRACT", f)));
            }
        }

        public static Contract Load(object f, Session s = null)
        {
            // Any non-bool argument lands here: Load(42) boxes the int, and Load(null) also binds
            // here because null cannot convert to bool.
            if ((s == null))
            {
                return ((Contract)(EntityCreator.osz("IES.CONTRACT", f)));
            }
            else
            {
                return ((Contract)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.CONTRACT", f)));
            }
        }

        static Contract()
        {
            // The static constructor runs once, before first use of the type; these names repeat
            // the property literals, so renaming a field means editing both places.
            c76b4f66ea77443ea16a430ebcdda107 = new FieldName("ContractID");
            cca6c6e4bd444743bcf6f86249524297 = new FieldName("Number");
            e45ddce691764c0c876dca2c4b4c6920 = new FieldName("IssueDate");
            csj = new FieldName("ValidThrough");
            csk = new FieldName("Type");
            csl = new FieldName("Lpu");
            csm = new FieldName("Contractor");
        }
    }
}
