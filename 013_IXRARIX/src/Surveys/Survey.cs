/*
 * Represents a row of IXRARIX.SURVEY with an id, a creation date and a link to a User. The id and
 * date are cast straight from the field object. The Users link is converted on read and written
 * through ValueWriter, the same pattern User follows for its Worker and Branch links. Create and
 * Find switch on whether a Session is supplied, and a protected hook override adds a step after
 * the common ata.oly call.
 */
using System;
using System.Runtime.Serialization;
using Data2;
using Domain;
using Runtime2;
using Types;
using b48ed280d5714673a5a2285833469aac;
using Common.Data;
using FieldNames;
using Accounts;
using EntityModels;

namespace Surveys
{
    [Serializable]
    public partial class Survey : PersistentObjectBase
    {
        /// <summary>
        /// Binds this record to the IXRARIX.SURVEY table; Create and Find repeat the same string.
        /// </summary>
        public Survey(): base("IXRARIX.SURVEY") {}

        protected Survey(string DataName): base(DataName){}

        protected Survey(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}

        protected Survey(SerializationInfo info, StreamingContext context): base(info, context){}

        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
        {
            return new Survey(f, s, ap);
        }

        protected override EntityInstance CreateClone()
        {
            return new Survey(EntityHelper.osj(this));
        }





        public IdValue GetSurveyID()
        {
            return (IdValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"SurveyID");
        }



        public DateValue GetDateCreate()
        {
            // The cast is direct, so a field object of another type throws InvalidCastException
            // rather than being converted.
            return (DateValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"DateCreate");
        }



        /// <summary>
        /// The stored Users value is converted to a User, so it holds a reference to a
        /// IXRARIX.USERS record rather than a plain key.
        /// </summary>
        public User GetUsers()
        {
            return (User) ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Users"));
        }



        public void SetUsers(User value)
        {
            // Uses the same "Users" field lookup as GetUsers, so both must change together if the
            // column is renamed.
            ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"Users"), value);
        }


        public static Survey Create(bool f = true, Session s = null)
        {
            return s == null ? (Survey) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.SURVEY",f) : (Survey) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s,"IXRARIX.SURVEY",f);
        }

        public static Survey Find(object f, Session s = null)
        {
            return s == null ? (Survey) EntityCreator.osz("IXRARIX.SURVEY",f) : (Survey) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s,"IXRARIX.SURVEY",f);
        }

        protected override void __n90167459dd3d89d122973377()
        {
            ata.oly(this);
            // Unlike the hook in Worker, the second step passes this record along with the result
            // of ato.onh() to ban.pki.
            ban.pki(this, ato.onh());
        }
        static Survey()
        {
            // Creates one FieldName per column string used by the accessors, once, before Survey
            // is first used.
            cf8cb7c040a345bc9ae426fcf2a05a42 = new FieldName("SurveyID");
            ckt = new FieldName("DateCreate");
            d587dfd2e9d24b11900b88b4747b60aa = new FieldName("Users");
        }
    }
}
