/*
 * Wraps a row of the IXRARIX.USERS table as a typed record whose Worker and Branch columns hold
 * references to other records. Each accessor looks its column up by name through FieldAccessor on
 * the record's EntityAccess view. Reads pass the result through ValueConverter.ovy and cast it,
 * while writes go through ValueWriter. Create and Find take a session-bound path when a Session is
 * given and a default path otherwise.
 */
using System;
using System.Runtime.Serialization;
using Data2;
using Domain;
using Runtime2;
using Staff;
using Branches;
using __nb12fd655495b5560ce12fe82;
using FieldNames;
using EntityModels;

namespace Accounts
{
    [Serializable]
    public partial class User : RecordBase
    {
        /// <summary>
        /// Binds this record to the IXRARIX.USERS table. Unlike the other records it derives from
        /// RecordBase.
        /// </summary>
        public User(): base("IXRARIX.USERS") {}

        protected User(string DataName): base(DataName){}

        protected User(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}

        protected User(SerializationInfo info, StreamingContext context): base(info, context){}

        /// <summary>
        /// Lets the base class build a concrete User for a given definition, session and key
        /// instead of a bare base instance.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
        {
            return new Accounts.User(f, s, ap);
        }

        protected override EntityInstance CreateClone()
        {
            return new Accounts.User(EntityHelper.osj(this));
        }





        public Worker GetWorker()
        {
            // The cast to Worker throws InvalidCastException if the converted value is some other
            // type, and a null result passes through as null.
            return (Worker) ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Worker"));
        }



        public void SetWorker(Worker value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Worker"), value);
        }



        public Branch GetBranch()
        {
            return (Branch) ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Branch"));
        }



        public void SetBranch(Branch value)
        {
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Branch"), value);
        }


        public static User Create(bool f = true, Session s = null)
        {
            // Without a session the record comes from EntityFactory, and with one it comes from
            // EntityLoader tied to that session; f is passed on unchanged in both cases.
            return s == null ? (User) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.USERS",f) : (User) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s,"IXRARIX.USERS",f);
        }

        public static User Find(object f, Session s = null)
        {
            return s == null ? (User) EntityCreator.osz("IXRARIX.USERS",f) : (User) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s,"IXRARIX.USERS",f);
        }
        static User()
        {
            ckx = new FieldName("Worker");
            dde7050e86a640d787730f60cbebc494 = new FieldName("Branch");
        }
    }
}
