/*
 * Represents a row of IXRARIX.WORKER: an id, three name parts, a code, a redundancy flag and a
 * collection of related user records. Getters read columns by name through FieldAccessor on the
 * record's EntityAccess view and cast the field object directly. Only typed wrappers are exposed,
 * and no setters are offered. Create and Find choose a session-bound or default path by whether a
 * Session is passed, and a protected hook override runs two further calls on the record.
 */
using System;
using System.Runtime.Serialization;
using Data2;
using Domain;
using Runtime2;
using Types;
using Common.Data;
using FieldNames;
using __ne48c0643124cfecc19c98cff;
using __n3bc8671d28339bdca1440b46;
using __nef40760483bc017dbaefce9e;
using EntityModels;

namespace Staff
{
    [Serializable]
    public partial class Worker : PersistentObjectBase
    {
        /// <summary>
        /// Binds this record to the IXRARIX.WORKER table; Create and Find repeat the same string.
        /// </summary>
        public Worker(): base("IXRARIX.WORKER") {}

        protected Worker(string DataName): base(DataName){}

        protected Worker(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}

        protected Worker(SerializationInfo info, StreamingContext context): base(info, context){}

        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
        {
            return new Worker(f, s, ap);
        }

        protected override EntityInstance CreateClone()
        {
            return new Worker(EntityHelper.osj(this));
        }





        public IdValue GetWorkerID()
        {
            return (IdValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"WorkerID");
        }



        public TextValue GetFirstName()
        {
            return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"FirstName");
        }



        public TextValue GetLastName()
        {
            return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"LastName");
        }



        public TextValue GetPatronymic()
        {
            return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Patronymic");
        }



        public TextValue GetCode()
        {
            return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Code");
        }



        public FlagValue GetIsRedundant()
        {
            return (FlagValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"IsRedundant");
        }



        /// <summary>
        /// Reads the field named "Userss", the same name the static constructor registers. The
        /// method name and field name differ, so search for the field string when renaming the
        /// column.
        /// </summary>
        public EntityCollection GetUsers()
        {
            return (EntityCollection) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Userss");
        }


        public static Worker Create(bool f = true, Session s = null)
        {
            // f defaults to true and is passed through to whichever creator runs.
            return s == null ? (Worker) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.WORKER",f) : (Worker) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s,"IXRARIX.WORKER",f);
        }

        public static Worker Find(object f, Session s = null)
        {
            return s == null ? (Worker) EntityCreator.osz("IXRARIX.WORKER",f) : (Worker) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s,"IXRARIX.WORKER",f);
        }

        /// <summary>
        /// Both this override and the one in Survey start by passing the record to ata.oly. Here
        /// the second step hands a value derived from this record, together with false, to bao.
        /// </summary>
        protected override void __n90167459dd3d89d122973377()
        {
            ata.oly(this);
            bao.d4554a6bbed141cb91e71e322c8b1f0a(ce3b82985f8a448eabbcdaf007ea213d.pkk(this),false);
        }
        static Worker()
        {
            // Runs once before Worker is first used, creating a FieldName for each of the seven
            // column strings used above, including "Userss".
            cld = new FieldName("WorkerID");
            d5c8b1f8aa2248e2aaada641cc7f87f8 = new FieldName("FirstName");
            cle = new FieldName("LastName");
            clf = new FieldName("Patronymic");
            c22e2853c00d4eb5a52191031d959ef7 = new FieldName("Code");
            clg = new FieldName("IsRedundant");
            b4ae476f2e6c445d8873d34c078bde1d = new FieldName("Userss");
        }
    }
}
