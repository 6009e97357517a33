/*
 * Maps the IXRARIX.SP_REPLACE table to a read-only record with three columns: an id and two
 * stored-procedure name texts. Each getter looks its column up by name through FieldAccessor on
 * the EntityAccess view of this record. It then casts the raw field object straight to IdValue or
 * TextValue, with no converter step. Instances come from Create and Find, which route through a
 * session when one is given.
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
using EntityModels;

namespace Procedures2
{
    [Serializable]
    public partial class SpReplace : PersistentObjectBase
    {
        /// <summary>
        /// Binds this record to the IXRARIX.SP_REPLACE table; the same string is passed to Create
        /// and Find below, so all three must change together.
        /// </summary>
        public SpReplace(): base("IXRARIX.SP_REPLACE") {}

        protected SpReplace(string DataName): base(DataName){}

        protected SpReplace(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}

        protected SpReplace(SerializationInfo info, StreamingContext context): base(info, context){}

        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
        {
            return new SpReplace(f, s, ap);
        }

        protected override EntityInstance CreateClone()
        {
            return new SpReplace(EntityHelper.osj(this));
        }





        public IdValue GetSpReplaceID()
        {
            // Because the field object itself is cast, a column whose stored object is not an
            // IdValue makes this throw InvalidCastException.
            return (IdValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"SpReplaceID");
        }



        public TextValue GetOriginalSPName()
        {
            return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"OriginalSPName");
        }



        public TextValue GetCurrentSPName()
        {
            return (TextValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"CurrentSPName");
        }


        public static SpReplace Create(bool f = true, Session s = null)
        {
            return s == null ? (SpReplace) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.SP_REPLACE",f) : (SpReplace) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s,"IXRARIX.SP_REPLACE",f);
        }

        /// <summary>
        /// f is the key value and is typed object, so any key type compiles. With s null the lookup
        /// goes through EntityCreator, otherwise through EntityFinder on that session.
        /// </summary>
        public static SpReplace Find(object f, Session s = null)
        {
            return s == null ? (SpReplace) EntityCreator.osz("IXRARIX.SP_REPLACE",f) : (SpReplace) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s,"IXRARIX.SP_REPLACE",f);
        }
        static SpReplace()
        {
            // Builds one FieldName per column, named exactly as the strings the getters pass, once
            // before the type is first used.
            ckn = new FieldName("SpReplaceID");
            f3a275c15d624823a37df35de9d50fd1 = new FieldName("OriginalSPName");
            cko = new FieldName("CurrentSPName");
        }
    }
}
