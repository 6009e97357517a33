/*
 * Maps the IES.SIGNED_ACT_FILE entity onto a FileEntity subclass and adds a reference to a
 * SignedMessage and a Signers collection. The static Get and GetByKey helpers create or load
 * instances. They use the session-bound loader when a Session is passed and the session-free
 * factory otherwise. The framework calls CreateFromRecord and CreateEmpty to build instances from
 * records and blank copies. Each property resolves its value through the metadata that
 * EntityAccess.GetMetaData returns for this instance, keyed by the same field names the static
 * constructor registers.
 */
using System;
using Data2;
using Domain;
using EntityCollections;
using EntityModels;
using FieldNames;
using FileModels;
using Runtime2;
using SignedMessageModels;



namespace SignedActModels
{
    
    
	[System.Serializable()]
	public partial class SignedActFile : FileEntity
    {
		
		public  SignedActFile() : 
                base("IES.SIGNED_ACT_FILE")
        {
        }

		protected  SignedActFile(string DataName) : 
                base(DataName)
        {
        }

		protected SignedActFile(ObjectDefinition od, Session apartment, object pkValue) : 
			base(od, apartment, pkValue)
        {
 		}
		
		protected SignedActFile(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
			base(info, context)
        { }

        protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object ap)
        {
            return new SignedActFile(f, s, ap);
        }

        protected override EntityInstance CreateEmpty()
        {
            // Takes the data name that EntityHelper.GetRootDataName derives from this instance
            // instead of the fixed name the public constructor passes.
            return new SignedActFile(EntityHelper.GetRootDataName(this));
        }
		
		public SignedMessage SignedMessage
		{
			// SafeGetValue unwraps the referenced entity from the field accessor before the cast;
			// the setter writes through ValueWriter on the same accessor.
			get { return (SignedMessage)ValueConverter.SafeGetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SignedMessage")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SignedMessage"), value); }
		}

		public EntityCollection Signers
		{
			// Has no setter, so signers are changed through the returned collection object rather
			// than by replacing it.
			get { return (EntityCollection)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "Signers"); } 
		}
		
		/// <summary>
		/// f is forwarded unchanged to whichever creator runs; with s null the entity is created
		/// outside any session.
		/// </summary>
		public static SignedActFile Get(bool f = true, Session s = null)
		{
			if (s == null)
			{
                return (SignedActFile)EntityFactory.CreateEntity("IES.SIGNED_ACT_FILE", f);
            }
			else
			{
                return (SignedActFile)EntityLoader.CreateEntity(s, "IES.SIGNED_ACT_FILE", f);
            }
        }
		
		public static SignedActFile GetByKey(object f, Session s = null)
		{
			if (s == null)
			{
                return (SignedActFile)EntityCreator.LoadEntity("IES.SIGNED_ACT_FILE", f);
            }
			else
			{
                return (SignedActFile)EntityFinder.LoadEntity(s, "IES.SIGNED_ACT_FILE", f);
            }
        }

		/// <summary>
		/// Registers one FieldName per mapped property, using the same strings the getters pass to
		/// FieldAccessor.
		/// </summary>
		static SignedActFile()
		{
			SignedMessageField = new FieldName("SignedMessage");
			SignersField = new FieldName("Signers");
		}
    }
    

}
