/*
 * Exposes one row of IXRARIX.ATTACHMENT_BUFFER as typed properties that look up storage fields by
 * name on every access: name, birth date, address parts, organisation codes and dates, status and
 * error text. Creation, key lookup, cloning and serialization follow the same pattern as
 * AttachmentBufferMo, with only the entity name swapped. Only the three reference properties
 * (AttachmentBufferMo, Insured, AttachmentInfo) have setters; every plain value property is
 * read-only here. Static FieldName fields repeat each storage name for code that addresses fields
 * by name rather than through properties.
 */
namespace Attachments2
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
	using __n3bc8671d28339bdca1440b46;
	using b48ed280d5714673a5a2285833469aac;
	using d750f4b30bed4173934c2a4d543d0eb1;
	using AttachmentBufferMoModels;
	using Insured;
	using Insurance.Attachments;
	
	#pragma warning disable 1591

	/// <summary>
	/// One persisted attachment row of the IXRARIX.ATTACHMENT_BUFFER entity. Every property reads
	/// its value by storage field name at call time, so the field-name strings here must match the
	/// entity definition exactly, including their spelling.
	/// </summary>
	[Serializable]
	public class AttachmentBuffer : PersistentObjectBase
	{
		/// <summary>
		/// With no session, EntityFactory builds the row from the entity name and Force alone; with
		/// a session, EntityLoader builds it inside that session. Because of the double cast
		/// through object, a result of another type throws InvalidCastException, while a null
		/// result comes back as null.
		/// </summary>
		public static AttachmentBuffer Create(System.Boolean Force = true, Session apt = null)
		{
			if (apt == null)
			{
				return (AttachmentBuffer)(object)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.ATTACHMENT_BUFFER", Force);
			}
			else
			{
				return (AttachmentBuffer)(object)EntityLoader.a3d150697eda48e7a22563eaa05ab009(apt, "IXRARIX.ATTACHMENT_BUFFER", Force);
			}
		}
		/// <summary>
		/// Looks up an existing row by Key, through EntityCreator when there is no session and
		/// through EntityFinder when there is one. The entity name string here must match the one
		/// in Create and the default constructor, or the lookup targets a different entity.
		/// </summary>
		public static AttachmentBuffer CreateFromKey(Object Key, Session apt = null)
		{
			if (apt == null)
			{
				return (AttachmentBuffer)(object)EntityCreator.osz("IXRARIX.ATTACHMENT_BUFFER", Key);
			}
			else
			{
				return (AttachmentBuffer)(object)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(apt, "IXRARIX.ATTACHMENT_BUFFER", Key);
			}
		}
		/// <summary>
		/// Binds a new instance to the entity name; subclasses can bind another data name through
		/// the protected String constructor.
		/// </summary>
		public AttachmentBuffer() : base("IXRARIX.ATTACHMENT_BUFFER")
		{
		}
		protected AttachmentBuffer(String DataName) : base(DataName)
		{
		}
		/// <summary>
		/// CreateNew uses this to tie the instance to a definition, a session and a primary key
		/// value.
		/// </summary>
		protected AttachmentBuffer(ObjectDefinition od, Session apartment, Object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Lets serialization rebuild instances of this [Serializable] type through the base
		/// class's serialization constructor.
		/// </summary>
		protected AttachmentBuffer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// The base class calls this to materialise rows, so it has to construct AttachmentBuffer
		/// for the casts in Create and CreateFromKey to succeed.
		/// </summary>
		protected override EntityInstance CreateNew(ObjectDefinition f, Session s, Object ap)
		{
			return new AttachmentBuffer(f, s, ap);
		}
		/// <summary>
		/// Cloning goes through the String constructor, so the result of EntityHelper.osj becomes
		/// the clone's data name.
		/// </summary>
		protected override EntityInstance CloneInstance()
		{
			return new AttachmentBuffer(EntityHelper.osj(this));
		}
		
		#pragma warning disable 1591
		
		/// <summary>
		/// Each value getter fetches its field by a literal storage name and casts it to the
		/// wrapper type. The compiler never checks these strings; they only matter when the getter
		/// runs.
		/// </summary>
		public IdValue AttachmentBufferId
		{
			get
			{
				return (IdValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentBufferID");
			}
		}
	
		public TextValue AttachmentNumber
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttacmentID");
			}
		}
	
		public TextValue Family
		{
			get
			{
				// From here on the storage names are short codes (FAM, IM, OT, DR and so on) that
				// differ from the property names. Queries and FieldName lookups have to use the
				// code, not the property name.
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "FAM");
			}
		}
	
		public TextValue FirstName
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IM");
			}
		}
	
		public TextValue MiddleName
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "OT");
			}
		}
	
		public DateValue BirthDate
		{
			get
			{
				return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DR");
			}
		}
	
		public TextValue Sex
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SPOL");
			}
		}
	
		public TextValue Citizenship
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NPOL");
			}
		}
	
		public FlagValue Identified
		{
			get
			{
				return (FlagValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Iidentified");
			}
		}
	
		public TextValue Error
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "ERR");
			}
		}
	
		public TextValue MedicalOrganization
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LPU");
			}
		}
	
		public TextValue MedicalOrganizationType
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LPUTP");
			}
		}
	
		public DateValue MedicalOrganizationAddress
		{
			get
			{
				return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LPUDZ");
			}
		}
	
		public TextValue OkatoCode
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "OKATO");
			}
		}
	
		public TextValue RegionName
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RNNAME");
			}
		}
	
		public TextValue LocalityName
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NPNAME");
			}
		}
	
		public TextValue Street
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "UL");
			}
		}
	
		public TextValue House
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DOM");
			}
		}
	
		public TextValue Building
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KORP");
			}
		}
	
		public TextValue Apartment
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KV");
			}
		}
	
		public TextValue Category
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Q");
			}
		}
	
		public TextValue Workplace
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "W");
			}
		}
	
		/// <summary>
		/// LPUDT and LPUDX are read as two independent dates; nothing here relates one to the
		/// other.
		/// </summary>
		public DateValue MedicalOrganizationDate
		{
			get
			{
				return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LPUDT");
			}
		}
	
		public DateValue MedicalOrganizationEndDate
		{
			get
			{
				return (DateValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "LPUDX");
			}
		}
	
		public TextValue Status
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "STATUS");
			}
		}
	
		public TextValue StopReason
		{
			get
			{
				return (TextValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "RSTOP");
			}
		}
	
		/// <summary>
		/// This flag is separate from Identified: it reads the PIdentified field, not Iidentified,
		/// so the two flags are stored apart and can differ.
		/// </summary>
		public FlagValue PersonIdentified
		{
			get
			{
				return (FlagValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "PIdentified");
			}
		}
	
		/// <summary>
		/// This is a CodeValue read from its own field, distinct from the STATUS text returned by
		/// Status.
		/// </summary>
		public CodeValue AttachmentStatus
		{
			get
			{
				return (CodeValue)(object)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentStatus");
			}
		}
	
		/// <summary>
		/// The getter passes the field through ValueConverter.ovy before the cast, so a null result
		/// stays null. The setter hands the field object and the new value to ValueWriter.
		/// </summary>
		public AttachmentBufferMo AttachmentBufferMo
		{
			get
			{
				return (AttachmentBufferMo)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentBufferMo"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentBufferMo"), value);
			}
		}
	
		/// <summary>
		/// Insured and AttachmentInfo use the same read and write path as AttachmentBufferMo, each
		/// keyed by its own field name.
		/// </summary>
		public InsuredPerson Insured
		{
			get
			{
				return (InsuredPerson)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Insured"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Insured"), value);
			}
		}
	
		public AttachmentInfo AttachmentInfo
		{
			get
			{
				return (AttachmentInfo)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentInfo"));
			}
			set
			{
				ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "AttachmentInfo"), value);
			}
		}

		/// <summary>
		/// Each constant must stay equal to the string its getter uses. AttacmentIDAttribute and
		/// IidentifiedAttribute keep exactly the letters used by the AttachmentNumber and
		/// Identified getters, so editing one side alone makes them address different fields.
		/// </summary>
		public static readonly FieldName AttachmentBufferIDAttribute = new FieldName("AttachmentBufferID");
		
		public static readonly FieldName AttacmentIDAttribute = new FieldName("AttacmentID");
		
		public static readonly FieldName FAMAttribute = new FieldName("FAM");
		
		public static readonly FieldName IMAttribute = new FieldName("IM");
		
		public static readonly FieldName OTAttribute = new FieldName("OT");
		
		public static readonly FieldName DRAttribute = new FieldName("DR");
		
		public static readonly FieldName SPOLAttribute = new FieldName("SPOL");
		
		public static readonly FieldName NPOLAttribute = new FieldName("NPOL");
		
		public static readonly FieldName IidentifiedAttribute = new FieldName("Iidentified");
		
		public static readonly FieldName ERRAttribute = new FieldName("ERR");
		
		public static readonly FieldName LPUAttribute = new FieldName("LPU");
		
		public static readonly FieldName LPUTPAttribute = new FieldName("LPUTP");
		
		public static readonly FieldName LPUDZAttribute = new FieldName("LPUDZ");
		
		public static readonly FieldName OKATOAttribute = new FieldName("OKATO");
		
		public static readonly FieldName RNNAMEAttribute = new FieldName("RNNAME");
		
		public static readonly FieldName NPNAMEAttribute = new FieldName("NPNAME");
		
		public static readonly FieldName ULAttribute = new FieldName("UL");
		
		public static readonly FieldName DOMAttribute = new FieldName("DOM");
		
		public static readonly FieldName KORPAttribute = new FieldName("KORP");
		
		public static readonly FieldName KVAttribute = new FieldName("KV");
		
		public static readonly FieldName QAttribute = new FieldName("Q");
		
		public static readonly FieldName WAttribute = new FieldName("W");
		
		public static readonly FieldName LPUDTAttribute = new FieldName("LPUDT");
		
		public static readonly FieldName LPUDXAttribute = new FieldName("LPUDX");
		
		public static readonly FieldName STATUSAttribute = new FieldName("STATUS");
		
		public static readonly FieldName RSTOPAttribute = new FieldName("RSTOP");
		
		public static readonly FieldName PIdentifiedAttribute = new FieldName("PIdentified");
		
		public static readonly FieldName AttachmentStatusAttribute = new FieldName("AttachmentStatus");
		
		public static readonly FieldName AttachmentBufferMoAttribute = new FieldName("AttachmentBufferMo");
		
		public static readonly FieldName InsuredAttribute = new FieldName("Insured");
		
		public static readonly FieldName AttachmentInfoAttribute = new FieldName("AttachmentInfo");
		#pragma warning restore 1591
	}
	#pragma warning restore 1591
}
