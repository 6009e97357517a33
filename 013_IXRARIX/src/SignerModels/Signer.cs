/*
 * Maps the IES.SIGNER entity. It holds an identifier, serial number, full name, organization,
 * post, subject and a validity range, plus a reference to a signed file entity. Text and date
 * properties return the value objects FieldAccessor finds in this instance's metadata. SignedFile
 * is unwrapped through ValueConverter and written through ValueWriter. Several public names differ
 * from their metadata field names, so a maintainer must keep both spellings in step. Get and
 * GetByKey create or load signers, routing through the session-bound loader only when a Session is
 * given.
 */
using System;
using Common.Data;
using Data2;
using DateTypes;
using Domain;
using EntityModels;
using FieldNames;
using FileModels;
using Runtime2;
using TextTypes;
using Types;



namespace SignerModels
{
    
    
	[System.Serializable()]
	public partial class Signer : PersistentObjectBase
    {
		
		public  Signer() : 
                base("IES.SIGNER")
        {
        }

		protected  Signer(string DataName) : 
                base(DataName)
        {
        }

		protected Signer(ObjectDefinition od, Session apartment, object pkValue) : 
			base(od, apartment, pkValue)
        {
 		}
		
		protected Signer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
			base(info, context)
        { }

        protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object ap)
        {
            return new Signer(f, s, ap);
        }

        protected override EntityInstance CreateEmpty()
        {
            return new Signer(EntityHelper.GetRootDataName(this));
        }
		
		public IdValue SignerId
		{
			// Only a getter exists; the returned IdValue is the field's value object as
			// FieldAccessor yields it.
			get { return (IdValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SignerID"); } 
		}

		public TextValue SerialNumber
		{
			get { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SerialNumber"); } 
		}

		public TextValue FullName
		{
			// The public name FullName reads the metadata field "FIO"; renaming the string here or
			// in the static constructor alone breaks the lookup.
			get { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "FIO"); } 
		}

		public TextValue Organization
		{
			get { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "Organization"); } 
		}

		public TextValue Post
		{
			get { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "Post"); } 
		}

		public TextValue Subject
		{
			get { return (TextValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "Subject"); } 
		}

		public DateValue ValidFrom
		{
			// ValidFrom maps to the metadata field "DateB" and ValidTo to "DateE"; the static
			// constructor registers the same strings.
			get { return (DateValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "DateB"); } 
		}

		public DateValue ValidTo
		{
			get { return (DateValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "DateE"); } 
		}

		public FileEntity SignedFile
		{
			// Typed as the base FileEntity, so the property accepts any subclass such as
			// SignedActFile; callers that need the subclass must cast.
			get { return (FileEntity)ValueConverter.SafeGetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SignedFile")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SignedFile"), value); }
		}
		
		/// <summary>
		/// With s null the entity comes from EntityFactory; otherwise EntityLoader creates it in
		/// that session, and f is passed through unchanged.
		/// </summary>
		public static Signer Get(bool f = true, Session s = null)
		{
			if (s == null)
			{
                return (Signer)EntityFactory.CreateEntity("IES.SIGNER", f);
            }
			else
			{
                return (Signer)EntityLoader.CreateEntity(s, "IES.SIGNER", f);
            }
        }
		
		/// <summary>
		/// f is the key value handed to EntityCreator or, with a session, to EntityFinder.
		/// </summary>
		public static Signer GetByKey(object f, Session s = null)
		{
			if (s == null)
			{
                return (Signer)EntityCreator.LoadEntity("IES.SIGNER", f);
            }
			else
			{
                return (Signer)EntityFinder.LoadEntity(s, "IES.SIGNER", f);
            }
        }

		/// <summary>
		/// Pairs each property with its metadata field name, so FullName, ValidFrom and ValidTo
		/// register "FIO", "DateB" and "DateE".
		/// </summary>
		static Signer()
		{
			SignerIdField = new FieldName("SignerID");
			SerialNumberField = new FieldName("SerialNumber");
			FullNameField = new FieldName("FIO");
			OrganizationField = new FieldName("Organization");
			PostField = new FieldName("Post");
			SubjectField = new FieldName("Subject");
			ValidFromField = new FieldName("DateB");
			ValidToField = new FieldName("DateE");
			SignedFileField = new FieldName("SignedFile");
		}
    }
    

}
