/*
 * Maps the IES.SIGNED_MESSAGE entity. It exposes an identifier, creation and send dates, an issuer
 * name, a message type code, a link to a SchetAct and a SignedActFiles collection. Scalar
 * properties return the typed value objects (IdValue, DateValue, TextValue, CodeValue) that
 * FieldAccessor yields from the instance metadata. The SchetAct reference is unwrapped through
 * ValueConverter and written through ValueWriter. Get and GetByKey create or load instances and
 * take the session-bound path only when a Session is supplied. The framework uses CreateFromRecord
 * and CreateEmpty to build instances.
 */
using System;
using CodeTypes;
using Common.Data;
using Data2;
using DateTypes;
using Domain;
using EntityCollections;
using EntityModels;
using FieldNames;
using Runtime2;
using SchetActModels;
using TextTypes;
using Types;



namespace SignedMessageModels
{
    
    
	[System.Serializable()]
	public partial class SignedMessage : PersistentObjectBase
    {
		
		public  SignedMessage() : 
                base("IES.SIGNED_MESSAGE")
        {
        }

		protected  SignedMessage(string DataName) : 
                base(DataName)
        {
        }

		protected SignedMessage(ObjectDefinition od, Session apartment, object pkValue) : 
			base(od, apartment, pkValue)
        {
 		}
		
		protected SignedMessage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
			base(info, context)
        { }

        protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object ap)
        {
            return new SignedMessage(f, s, ap);
        }

        protected override EntityInstance CreateEmpty()
        {
            return new SignedMessage(EntityHelper.GetRootDataName(this));
        }
		
		public IdValue SignedMessageId
		{
			// Returns the IdValue object from FieldAccessor itself, not an unwrapped primitive,
			// and has no setter.
			get { return (IdValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SignedMessageID"); } 
		}

		public DateValue DateCreation
		{
			get { return (DateValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "DateCreation"); } 
		}

		public DateValue DateSend
		{
			get { return (DateValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "DateSend"); } 
		}

		public TextValue IssuerName
		{
			get { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "IssuerName"); } 
		}

		public CodeValue MessageType
		{
			// The metadata field is spelled "Messagetype" with a lower-case t; lookups go by this
			// exact string, which the static constructor repeats.
			get { return (CodeValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "Messagetype"); } 
		}

		public SchetAct SchetAct
		{
			// The getter unwraps the linked entity with SafeGetValue; the setter hands the new
			// SchetAct to ValueWriter on the same field accessor.
			get { return (SchetAct)ValueConverter.SafeGetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SchetAct")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SchetAct"), value); }
		}

		public EntityCollection SignedActFiles
		{
			// Read-only property; membership changes go through the returned collection object.
			get { return (EntityCollection)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SignedActFiles"); } 
		}
		
		public static SignedMessage Get(bool f = true, Session s = null)
		{
			if (s == null)
			{
                return (SignedMessage)EntityFactory.CreateEntity("IES.SIGNED_MESSAGE", f);
            }
			else
			{
                return (SignedMessage)EntityLoader.CreateEntity(s, "IES.SIGNED_MESSAGE", f);
            }
        }
		
		/// <summary>
		/// f is the key value; without a session EntityCreator loads it, otherwise EntityFinder
		/// loads it within s.
		/// </summary>
		public static SignedMessage GetByKey(object f, Session s = null)
		{
			if (s == null)
			{
                return (SignedMessage)EntityCreator.LoadEntity("IES.SIGNED_MESSAGE", f);
            }
			else
			{
                return (SignedMessage)EntityFinder.LoadEntity(s, "IES.SIGNED_MESSAGE", f);
            }
        }

		/// <summary>
		/// Creates one FieldName per property from the same metadata strings used by the getters,
		/// including "SignedMessageID" and "Messagetype".
		/// </summary>
		static SignedMessage()
		{
			SignedMessageIdField = new FieldName("SignedMessageID");
			DateCreationField = new FieldName("DateCreation");
			DateSendField = new FieldName("DateSend");
			IssuerNameField = new FieldName("IssuerName");
			MessageTypeField = new FieldName("Messagetype");
			SchetActField = new FieldName("SchetAct");
			SignedActFilesField = new FieldName("SignedActFiles");
		}
    }
    

}
