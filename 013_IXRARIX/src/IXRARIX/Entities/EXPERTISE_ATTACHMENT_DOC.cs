/*
 * Holds a document attached to an expertise complaint: a Guid identifier, text content, a name, a
 * date, a Type choice and a reference back to its EXPERTISE_COMPLAINT. The owning complaint lists
 * these documents in its ExpertiseAttachmentDocs child list. Scalar properties return the field
 * objects from Fields, and the reference property casts the field's Value. Creation and lookup go
 * through the two GetInstance overloads, which forward the entity name to an Apartment or to
 * BaseObject.
 */
using System;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common;
using GEst.Expression;
using System.Runtime.Serialization;

namespace IXRARIX.Entities
{
	[Serializable]
	public class EXPERTISE_ATTACHMENT_DOC : IESDataObject
	{
	#region Constants
		/// <summary>
		/// These keys index Fields in the properties below; each must match its field name exactly.
		/// </summary>
		public const string aExpertiseAttachmentDocID		= "ExpertiseAttachmentDocID";
		public const string aContentB64						= "ContentB64";
		public const string aName							= "Name";
		public const string aDate							= "Date";
		public const string chType							= "Type";
		public const string pExpertiseComplaint				= "ExpertiseComplaint";
		public const string ObjectDescription				= "Прикрепленные документы";
		public const string _Entity							= "IES.EXPERTISE_ATTACHMENT_DOC";

		// Поля объекта
		public readonly static StepString siaExpertiseAttachmentDocID	= new StepString(aExpertiseAttachmentDocID);
		public readonly static StepString siaContentB64					= new StepString(aContentB64);
		public readonly static StepString siaName						= new StepString(aName);
		public readonly static StepString siaDate						= new StepString(aDate);
		public readonly static StepString sichType						= new StepString(chType);
		public readonly static StepString sipExpertiseComplaint			= new StepString(pExpertiseComplaint);

		// Значения списков
		public static class _Type
		{
			/// <summary>
			/// Type choice values; 0 to 4 are the five declared here.
			/// </summary>
			public const int _0								= 0;
			public const int _1								= 1;
			public const int _2								= 2;
			public const int _3								= 3;
			public const int _4								= 4;

		}

	#endregion

	#region Constructors
		public EXPERTISE_ATTACHMENT_DOC(): base(_Entity)
		{
		}
		
		protected EXPERTISE_ATTACHMENT_DOC(string DataName): base(DataName)
		{
		}

		protected EXPERTISE_ATTACHMENT_DOC(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Hands SerializationInfo to the base constructor so that runtime deserialization can
		/// rebuild a [Serializable] instance.
		/// </summary>
		protected EXPERTISE_ATTACHMENT_DOC(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}
		/// <summary>
		/// Returns EXPERTISE_ATTACHMENT_DOC instead of the base type, which keeps the casts to this
		/// class valid for objects built this way.
		/// </summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			return new EXPERTISE_ATTACHMENT_DOC(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new EXPERTISE_ATTACHMENT_DOC(DataName);
		}
	#endregion

	#region Properties
		public GuidField ExpertiseAttachmentDocID	=>	(GuidField)this.Fields[aExpertiseAttachmentDocID];

		/// <summary>
		/// The content is kept in a StringField, so it is read and written as text through the
		/// field object.
		/// </summary>
		public StringField ContentB64			=>	(StringField)this.Fields[aContentB64];

		public StringField Name					=>	(StringField)this.Fields[aName];

		public DateTimeField Date				=>	(DateTimeField)this.Fields[aDate];

		public ChoiceField Type					=>	(ChoiceField)this.Fields[chType];
		public EXPERTISE_COMPLAINT ExpertiseComplaint
		{
			// A null Value gives null; a Value that is not an EXPERTISE_COMPLAINT throws
			// InvalidCastException.
			get	=>	(EXPERTISE_COMPLAINT)this.Fields[pExpertiseComplaint].Value;
			set	=>	this.Fields[pExpertiseComplaint].Value = value;
		}

	#endregion

	#region Methods

		/// <summary>
		/// With no arguments this overload runs with isNew = true; when an apartment is given, that
		/// apartment creates the object.
		/// </summary>
		public static EXPERTISE_ATTACHMENT_DOC GetInstance(bool isNew=true, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_ATTACHMENT_DOC)BaseObject.GetInstance(_Entity, isNew);
			}
			else
				return (EXPERTISE_ATTACHMENT_DOC)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// A Guid or any other key that is not a bool binds here, and so does a literal null.
		/// </summary>
		public static EXPERTISE_ATTACHMENT_DOC GetInstance(object primaryKey, Apartment apartment=null)
		{
			if (apartment == null)
			{
				return (EXPERTISE_ATTACHMENT_DOC)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
				return (EXPERTISE_ATTACHMENT_DOC)apartment.GetInstance(_Entity, primaryKey);
		}
	#endregion
	}
}
