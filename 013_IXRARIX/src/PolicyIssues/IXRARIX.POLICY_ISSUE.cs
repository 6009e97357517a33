/*
 * Exposes the IXRARIX.POLICY_ISSUE entity, which holds an identifier and an issue date and refers
 * to an insured policy record and a worker. Every property reads its field by passing
 * Runtime2.EntityAccess.phc(this) and a field name to Runtime2.FieldAccessor. PolicyIssueId and
 * IssueDate are read-only, while InsuredPolicy and Worker have setters that write through
 * Runtime2.ValueWriter. Load and LoadByKey choose a runtime call by whether a session is supplied,
 * and CreateEntity and CloneEntity keep created and cloned instances typed as PolicyIssue.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.Serialization;

namespace PolicyIssues
{
    [Serializable]
    public partial class PolicyIssue : Common.Data.PersistentObjectBase
    {
        #region Constructors

        /// <summary>
        /// Binds the entity to "IXRARIX.POLICY_ISSUE". The same string is used in Load and
        /// LoadByKey.
        /// </summary>
        public PolicyIssue ()
            : base("IXRARIX.POLICY_ISSUE")
        {
        }

        /// <summary>
        /// Lets a subclass bind to another data name, since the public constructor always uses
        /// IXRARIX.POLICY_ISSUE.
        /// </summary>
        protected PolicyIssue(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Takes the object definition, session and primary key value, and CreateEntity passes
        /// these same three arguments.
        /// </summary>
        protected PolicyIssue(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base (od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor for this [Serializable] type. It only forwards to the base.
        /// </summary>
        protected PolicyIssue(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// Ensures entities the base builds from a definition, session and key are PolicyIssue
        /// instances.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PolicyIssue(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneEntity()
        {
            // The only one-argument constructor takes a data name, so the clone is built from the
            // string Runtime2.EntityHelper.osj returns for this instance.
            return new PolicyIssue(Runtime2.EntityHelper.osj(this));
        }

        #endregion


   public Types.IdValue PolicyIssueId
   {
   get
   {
   // The field string is "PolicyIssueID", with ID in capitals, and must match the static
   // constructor rather than the property name.
   return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PolicyIssueID");
   }
   }

    public b48ed280d5714673a5a2285833469aac.DateValue IssueDate
   {
   get
   {
   return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IssueDate");
   }
   }

    public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy
   {
   get
   {
   // Converts through Runtime2.ValueConverter.ovy and then casts. An object of another type makes
   // the cast throw InvalidCastException.
   return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"));
   }
   set
   {
   Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"), value);
   }
   }

    public Staff.Worker Worker
   {
   get
   {
   // Uses the same convert-then-cast pattern, with the field "Worker".
   return (Staff.Worker)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Worker"));
   }
   set
   {
   // Writes to the same field object the getter reads, so the "Worker" string must match in both
   // accessors.
   Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Worker"), value);
   }
   }

        /// <summary>
        /// Получи и инициализирай обект чрез асоциираният с него апартамент.
        /// Ако няма инициализиран такъв, се създава подразбиращ се.
        /// </summary>
        /// <param name="f">Указва дали обекта да се зареди от базата данни.</param>
        /// <param name="s">Апартамент, изполван за извличане на обекта от базата данни. Ако е null, на обекта се присвоява подразбиращия се инстанциран апартамент.</param>
        public static PolicyIssue Load(bool f = true, Domain.Session s = null)
        {
            // A null session uses the call taking only the data name and flag, and otherwise the
            // session is passed too. In either branch, a result of another entity type makes the
            // cast throw.
            if (s == null)
            {
                return (PolicyIssue)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.POLICY_ISSUE", f);
            }
            else
            {
                return (PolicyIssue)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.POLICY_ISSUE", f);
            }
        }

        /// <summary>
        /// Създава нов обект със стойност по назначение.
        /// </summary>
        /// <param name="f">Първична стойност.</param>
        /// <param name="s">Апартамент.</param>
        public static PolicyIssue LoadByKey(object f, Domain.Session s = null)
        {
            if (s == null)
            {
                // With no session, only the data name and key are passed. With one, a different
                // runtime call also receives the session.
                return (PolicyIssue)Runtime2.EntityCreator.osz("IXRARIX.POLICY_ISSUE", f);
            }
            else
            {
                return (PolicyIssue)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.POLICY_ISSUE", f);
            }
        }



        static PolicyIssue()
        {
            // Registers four field names, each the exact string its property's getter passes.
            eye = new FieldNames.FieldName("PolicyIssueID");
            ed8c3dad254b4196912753b16ba4f527 = new FieldNames.FieldName("IssueDate");
            eyf = new FieldNames.FieldName("InsuredPolicy");
            ead4c10664c449de9738e005888c5d36 = new FieldNames.FieldName("Worker");
        }
    }
}
