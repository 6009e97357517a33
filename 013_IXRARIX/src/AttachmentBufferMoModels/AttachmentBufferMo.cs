/*
 * Wraps one row of the IXRARIX.ATTACHMENT_BUFFER_MO entity as a typed object whose properties read
 * and write storage fields by name on every access. Create and CreateFromKey take a session-free
 * path when no Session is passed and a session-bound path otherwise. The protected constructors
 * and overrides let the base class build new and cloned instances. Each AttachmentBuffer row
 * points at this type through its AttachmentBufferMo property.
 */
namespace AttachmentBufferMoModels
{
	using System;
	using Common.Data;
	using Data2;
	using Domain;
	using EntityModels;
	using FieldNames;
	using Runtime2;
	using Types;
	using __ne48c0643124cfecc19c98cff;
	using __nef40760483bc017dbaefce9e;
	using Insurance.AttachmentBuffers;
	using Medical.OrgRegistry;
	
	#pragma warning disable 1591

	/// <summary>
	/// Groups attachment rows by source file, medical organisation and reporting period in the
	/// IXRARIX.ATTACHMENT_BUFFER_MO entity.
	/// </summary>
	[Serializable]
	public class AttachmentBufferMo : PersistentObjectBase
	{
		/// <summary>
		/// Force is passed through unchanged. With a null session, EntityFactory builds the
		/// instance from the entity name alone; otherwise EntityLoader builds it inside the given
		/// session.
		/// </summary>
		public static AttachmentBufferMo Create(System.Boolean Force = true, Session apt = null)
		{
			if (apt == null)
			{
				return (AttachmentBufferMo)(object)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ATTACHMENT_BUFFER_MO", Force);
			}
			else
			{
				return (AttachmentBufferMo)(object)EntityLoader.a3d150697eda48e7a22563eaa05ab009(apt, "IXRARIX.ATTACHMENT_BUFFER_MO", Force);
			}
		}
		/// <summary>
		/// Key goes as given to EntityCreator when there is no session, or to EntityFinder together
		/// with the session. The double cast through object lets a null result pass as null, while
		/// a result of another type throws InvalidCastException.
		/// </summary>
		public static AttachmentBufferMo CreateFromKey(Object Key, Session apt = null)
		{
			if (apt == null)
			{
				return (AttachmentBufferMo)(object)EntityCreator.osz("IXRARIX.ATTACHMENT_BUFFER_MO", Key);
			}
			else
			{
				return (AttachmentBufferMo)(object)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(apt, "IXRARIX.ATTACHMENT_BUFFER_MO", Key);
			}
		}
		public AttachmentBufferMo() : base("IXRARIX.ATTACHMENT_BUFFER_MO")
		{
		}
		protected AttachmentBufferMo(String DataName) : base(DataName)
		{
		}
		protected AttachmentBufferMo(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue)
		{
		}
		protected AttachmentBufferMo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// The base class calls this to materialise rows, so it has to build this type for the
		/// casts in Create and CreateFromKey to hold.
		/// </summary>
		protected override EntityInstance CreateNew(ObjectDefinition f, Session s, Object ap)
		{
			return new AttachmentBufferMo(f, s, ap);
		}
		/// <summary>
		/// The clone goes through the single-argument String constructor, so the value from
		/// EntityHelper.osj becomes the new instance's data name.
		/// </summary>
		protected override EntityInstance CloneInstance()
		{
			return new AttachmentBufferMo(EntityHelper.osj(this));
		}
		
		#pragma warning disable 1591
		
		/// <summary>
		/// The identifier and the file name have no setters, so this class can't change them.
		/// </summary>
		public IdValue AttachmentBufferMoId
		{
			get
			{
				return (IdValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentBufferMoID");
			}
		}
	
		public TextValue InputFileName
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "InputFileName");
			}
		}
	
		/// <summary>
		/// Reference fields pass through ValueConverter.ovy before the cast and are written through
		/// ValueWriter, unlike the plain value getters above.
		/// </summary>
		public AttachmentBufferPeriod Period
		{
			get
			{
				return (AttachmentBufferPeriod)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentBufferPeriod"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentBufferPeriod"), value);
			}
		}
	
		public MedicalOrgForm MoCode
		{
			get
			{
				return (MedicalOrgForm)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mo"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Mo"), value);
			}
		}
	
		public EntityCollection Attachments
		{
			get
			{
				return (EntityCollection)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Attachments");
			}
		}

		/// <summary>
		/// Each FieldName repeats the string its property getter uses, so renaming a storage field
		/// means changing both places.
		/// </summary>
		public static readonly FieldName AttachmentBufferMoIDAttribute = new FieldName("AttachmentBufferMoID");
		
		public static readonly FieldName InputFileNameAttribute = new FieldName("InputFileName");
		
		public static readonly FieldName AttachmentBufferPeriodAttribute = new FieldName("AttachmentBufferPeriod");
		
		public static readonly FieldName MoAttribute = new FieldName("Mo");
		
		public static readonly FieldName AttachmentsAttribute = new FieldName("Attachments");
		#pragma warning restore 1591
	}
	#pragma warning restore 1591
}
