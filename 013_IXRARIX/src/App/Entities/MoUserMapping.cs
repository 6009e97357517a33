using System;
using System.Linq;
using Domain;
using EntityModels;
using Data2;
using Runtime2;
 






namespace App.Entities ////MO_USER_MAPPING
{

    [Serializable]
    public partial class MoUserMapping : Common.Data.PersistentObjectBase
    {

        /// <summary>
        /// Binds new instances to the persisted name IXRARIX.MO_USER_MAPPING; this string must
        /// match the name used by the static getters below.
        /// </summary>
        public MoUserMapping() : base("IXRARIX.MO_USER_MAPPING") { } 
        protected MoUserMapping(String DataName) : base(DataName) { }
        /// <summary>
        /// Used by CreateInstance to build an instance tied to a session and a primary key value.
        /// </summary>
        protected MoUserMapping(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected MoUserMapping(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Hands the base class a new instance of this concrete type so loaded entities come back
        /// as MoUserMapping and not the base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new MoUserMapping(f,s,ap); }
        /// <summary>
        /// Copies must stay MoUserMapping, so the copy goes through the protected DataName
        /// constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CopyEntity() { return new MoUserMapping(EntityHelper.osj(this)); }

        /// <summary>
        /// Primary Key MoUserMappingID.
        /// </summary>
        public Types.IdValue MoUserMappingId
        {
            // Read only: there is no setter, so the key cannot be changed through this property.
            get { return (Types.IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MoUserMappingID"); }
        }

        /// <summary>
        /// Property of Users.
        /// </summary>
        public Accounts.User Users
        {
            // The field name must match the one registered in the static constructor, or the
            // lookup reads a different field.
            get { return (Accounts.User)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Users")); }
            set { ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Users"), value); }
        }

        /// <summary>
        /// Property of Mo.
        /// </summary>
        public Medical.OrgRegistry.MedicalOrgForm Mo
        {
            get { return (Medical.OrgRegistry.MedicalOrgForm)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mo")); }
            set { ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mo"), value); }
        }

        /// <summary>
        /// Get the instance of MoUserMapping, from the given session if there is one.
        /// </summary>
        public static MoUserMapping GetMoUserMapping(bool f = true, Domain.Session s = null)
        {  return s == null ? (MoUserMapping)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.MO_USER_MAPPING", f) : (MoUserMapping)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.MO_USER_MAPPING", f); }
        /// <summary>
        /// Get an instance of MoUserMapping using a key and an optional session.
        /// </summary>
        public static MoUserMapping GetMoUserMappingByKey(object f, Domain.Session s = null)
        {  return (MoUserMapping) (s == null ? EntityCreator.osz("IXRARIX.MO_USER_MAPPING", f) : EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.MO_USER_MAPPING", f)); }

        /// <summary>
        /// Registers the field names once per type; the strings must match those used by the
        /// property accessors.
        /// </summary>
        static MoUserMapping()
        {
            moUserMappingIdProperty = new FieldNames.FieldName("MoUserMappingID"); 

            usersProperty = new FieldNames.FieldName("Users");
            moProperty = new FieldNames.FieldName("Mo");
        }
    }

}
