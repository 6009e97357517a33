/*
 * Maps one "IES.EXPERTISE_ATTACHMENT_DOC" record to typed properties, each read by string field
 * name through FieldAccessor on the instance that EntityAccess returns. The ID, content, name,
 * date and type code are read-only here. The ExpertiseComplaint reference is read through
 * ValueConverter and written through ValueWriter. The static Create and FindByKey choose a
 * session-less or a session-bound helper, depending on whether a Session is passed.
 */
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using TextValues;
using DateValues;
using EnumValues;
using Expertise.Complaints;

namespace Expertise.Attachments
{
    [System.Serializable]
	public class ExpertiseAttachmentDoc : PersistentObjectBase
	{
#region consts
		/// <summary>
		/// Each FieldName string must stay equal to the literal that the matching property passes
		/// to FieldAccessor.GetField. If only one side is renamed, the two address different
		/// fields.
		/// </summary>
		public static readonly FieldName ExpertiseAttachmentDocIDField = new FieldName("ExpertiseAttachmentDocID");
		public static readonly FieldName ContentB64Field = new FieldName("ContentB64");
		public static readonly FieldName NameField = new FieldName("Name");
		public static readonly FieldName DateField = new FieldName("Date");
		public static readonly FieldName TypeField = new FieldName("Type");
		public static readonly FieldName ExpertiseComplaintField = new FieldName("ExpertiseComplaint");
#endregion
#region .ctor
		public ExpertiseAttachmentDoc(): base("IES.EXPERTISE_ATTACHMENT_DOC") {}
		protected ExpertiseAttachmentDoc(string DataName): base(DataName){}
		protected ExpertiseAttachmentDoc(ObjectDefinition od, Session apartment, System.Object pkValue): base(od, apartment, pkValue) {}
		protected ExpertiseAttachmentDoc(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context){}
		  
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, System.Object ap){
			return new ExpertiseAttachmentDoc(f, s, ap);
		}
		protected override EntityInstance CopyEntity(){ 
			// The copy is built from this instance's data name, taken from
			// EntityHelper.GetDataName, rather than from the fixed string. An object made through
			// the protected string constructor therefore keeps its own data name.
			return new ExpertiseAttachmentDoc(EntityHelper.GetDataName(this)); }

#endregion
#region props
		public IdValue ExpertiseAttachmentDocID{ get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseAttachmentDocID"); }}
		public TextValue ContentB64{ get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ContentB64"); }}
		public TextValue Name{ get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "Name"); }}
		public DateValue Date{ get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "Date"); }}
		public CodeValue Type{ get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "Type"); }}
		/// <summary>
		/// The getter casts whatever ValueConverter yields: a null reference comes back as null,
		/// and any other type raises InvalidCastException.
		/// </summary>
		public ExpertiseComplaint ExpertiseComplaint{ get { return (ExpertiseComplaint)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaint"));}
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaint"), value); }}

		/// <summary>
		/// With no session, f goes to EntityFactory.Create; with one, it goes to
		/// EntityLoader.Create together with that session.
		/// </summary>
		public static ExpertiseAttachmentDoc Create(bool f = true, Session s = null){
			if(s==null)
			{ return (ExpertiseAttachmentDoc)EntityFactory.Create("IES.EXPERTISE_ATTACHMENT_DOC", f); }
			return (ExpertiseAttachmentDoc)EntityLoader.Create(s, "IES.EXPERTISE_ATTACHMENT_DOC", f); }

		public static ExpertiseAttachmentDoc FindByKey(System.Object f, Session s = null){
			if(s==null)
			{ return (ExpertiseAttachmentDoc)EntityCreator.FindByKey("IES.EXPERTISE_ATTACHMENT_DOC", f); }
			return (ExpertiseAttachmentDoc)EntityFinder.FindByKey(s, "IES.EXPERTISE_ATTACHMENT_DOC", f);}
#endregion
	}
}
