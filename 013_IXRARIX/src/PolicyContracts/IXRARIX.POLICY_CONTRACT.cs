/*
 * Exposes the IXRARIX.POLICY_CONTRACT entity as typed properties, each reading its field by
 * passing Runtime2.EntityAccess.phc(this) and a field name string to Runtime2.FieldAccessor. The
 * identifier, number, three dates and UID are read-only here. Contractor and MainContract are
 * entity references with setters, and MainContract is itself typed PolicyContract, so one contract
 * can refer to another. InsuredPolicies returns the field registered as "InsuredPolicys" as an
 * EntityCollection. Load and LoadByKey pick one of two runtime calls depending on whether a
 * session is given, and CreateEntity and CloneEntity keep instances typed as PolicyContract.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.Serialization;

namespace PolicyContracts
{
    [Serializable]
    public partial class PolicyContract : Common.Data.PersistentObjectBase
    {
        #region Constructors

        /// <summary>
        /// Binds the entity to the data name "IXRARIX.POLICY_CONTRACT". Load and LoadByKey pass the
        /// same string, so renaming it in one place and not the others breaks the casts there.
        /// </summary>
        public PolicyContract ()
            : base("IXRARIX.POLICY_CONTRACT")
        {
        }

        /// <summary>
        /// Lets a subclass bind to another data name, since the public constructor always passes
        /// IXRARIX.POLICY_CONTRACT.
        /// </summary>
        protected PolicyContract(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Takes the object definition, session and primary key value, and CreateEntity forwards
        /// exactly these three arguments here.
        /// </summary>
        protected PolicyContract(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base (od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor for this [Serializable] type. It only forwards to the base.
        /// </summary>
        protected PolicyContract(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// Makes entities the base creates from a definition, session and key come back as
        /// PolicyContract, not the base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PolicyContract(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneEntity()
        {
            // The only one-argument constructor takes a data name, so the clone is constructed
            // from the string Runtime2.EntityHelper.osj yields for this instance.
            return new PolicyContract(Runtime2.EntityHelper.osj(this));
        }

        #endregion


   public Types.IdValue PolicyContractId
   {
   get
   {
   // The field string is "PolicyContractID" with ID in capitals, while the property is
   // PolicyContractId. Lookups use the string, which must match the one in the static constructor.
   return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PolicyContractID");
   }
   }

    public __ne48c0643124cfecc19c98cff.TextValue Number
   {
   get
   {
   return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Number");
   }
   }

    public b48ed280d5714673a5a2285833469aac.DateValue DateBegin
   {
   get
   {
   // Date fields are cast straight to DateValue, with no conversion step, in the same way as
   // DateEnd and ContractDate.
   return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateBegin");
   }
   }

    public b48ed280d5714673a5a2285833469aac.DateValue DateEnd
   {
   get
   {
   return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateEnd");
   }
   }

    public b48ed280d5714673a5a2285833469aac.DateValue ContractDate
   {
   get
   {
   return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ContractDate");
   }
   }

    public b1c603af8c644ee58514013cfeecb0ef.CodeValue Uid
   {
   get
   {
   // The field is looked up as "UID", in capitals, and the result is cast directly to CodeValue.
   return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "UID");
   }
   }

    public Ixrarix.Contractors.Contractor Contractor
   {
   get
   {
   // Passes the field through Runtime2.ValueConverter.ovy before casting. If the converted object
   // is not a Contractor, the cast throws InvalidCastException.
   return (Ixrarix.Contractors.Contractor)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Contractor"));
   }
   set
   {
   Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Contractor"), value);
   }
   }

    public PolicyContract MainContract
   {
   get
   {
   // Refers to the same entity type, so the getter yields another PolicyContract after conversion.
   // This is how one contract links to a main contract.
   return (PolicyContract)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MainContract"));
   }
   set
   {
   // Writes through Runtime2.ValueWriter to the field object the getter reads, keyed by the same
   // "MainContract" string.
   Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MainContract"), value);
   }
   }

    public __nef40760483bc017dbaefce9e.EntityCollection InsuredPolicies
   {
   get
   {
   // The field name is "InsuredPolicys", not the property name. It matches the name registered in
   // the static constructor, so both must change together.
   return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicys");
   }
   }

        /// <summary>
        /// Получи и инициализирай обект чрез асоциираният с него апартамент.
        /// Ако няма инициализиран такъв, се създава подразбиращ се.
        /// </summary>
        /// <param name="f">Указва дали обекта да се зареди от базата данни.</param>
        /// <param name="s">Апартамент, изполван за извличане на обекта от базата данни. Ако е null, на обекта се присвоява подразбиращия се инстанциран апартамент.</param>
        public static PolicyContract Load(bool f = true, Domain.Session s = null)
        {
            // A null session takes the call needing only the data name and flag, and a given
            // session is passed in as well. Either way, a result of another type makes the cast
            // throw.
            if (s == null)
            {
                return (PolicyContract)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.POLICY_CONTRACT", f);
            }
            else
            {
                return (PolicyContract)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.POLICY_CONTRACT", f);
            }
        }

        /// <summary>
        /// Създава нов обект със стойност по назначение.
        /// </summary>
        /// <param name="f">Първична стойност.</param>
        /// <param name="s">Апартамент.</param>
        public static PolicyContract LoadByKey(object f, Domain.Session s = null)
        {
            if (s == null)
            {
                // Without a session, only the data name and key reach the runtime. With one, a
                // different call also receives the session.
                return (PolicyContract)Runtime2.EntityCreator.osz("IXRARIX.POLICY_CONTRACT", f);
            }
            else
            {
                return (PolicyContract)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.POLICY_CONTRACT", f);
            }
        }



        static PolicyContract()
        {
            // Registers nine field names, one per property. Each uses the exact string its getter
            // passes, including "PolicyContractID", "UID" and "InsuredPolicys".
            exu = new FieldNames.FieldName("PolicyContractID");
            f23788fcf1204c78accc1ea4be5f1a46 = new FieldNames.FieldName("Number");
            exv = new FieldNames.FieldName("DateBegin");
            f018a81e217f4e77872e123ef739ef85 = new FieldNames.FieldName("DateEnd");
            a553d3da041a4eacb0285b137b0626f4 = new FieldNames.FieldName("ContractDate");
            c4a109b820344cacbfe8c5f039e39eff = new FieldNames.FieldName("UID");
            ff3e3f0fafd24debae0e8bcb5e722e34 = new FieldNames.FieldName("Contractor");
            b344c8f2f9fd48e99ac0a13c20e6ae2c = new FieldNames.FieldName("MainContract");
            d65458b6d10b4399986c7b7fbfeaba4d = new FieldNames.FieldName("InsuredPolicys");
        }
    }
}
