/*
 * Wraps the "IES.IRP_ATTACHMENT_DOC" data object as a typed persistent object. It holds an id, a
 * name, a text field named ContentB64 and a reference to an InsuranceRecords.InsuredRightProtect
 * record. Instances come from the static Create and CreateFromKey methods, which choose a global
 * or a session-bound lookup, or from the two overrides the entity runtime calls. Accessors fetch
 * fields by string name on each call, using the same strings the static constructor turns into
 * FieldName objects.
 */
using System;
using System.Runtime.Serialization;

namespace IrpAttachments
{
    [Serializable()]
	public partial class IrpAttachmentDoc : Common.Data.PersistentObjectBase
	{
		public IrpAttachmentDoc(): base("IES.IRP_ATTACHMENT_DOC")
		{
		}
		
		protected IrpAttachmentDoc(string DataName): base(DataName)
		{
		}
		
		protected IrpAttachmentDoc(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		
		
		protected IrpAttachmentDoc(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new IrpAttachmentDoc(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateClone()
		{
			// The clone is built with this instance's data name, not the default that the public
			// constructor passes.
			return new IrpAttachmentDoc(Runtime2.EntityHelper.GetDataName(this));
		}
    
		public Types.IdValue IrpAttachmentDocId()
		{
			return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IrpAttachmentDocID");
		}
		public TextValues.TextValue ContentB64()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ContentB64");
		}
		public TextValues.TextValue Name()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
		}
		public InsuranceRecords.InsuredRightProtect GetInsuredRightProtect()
		{
			// ValueConverter.ToObject unwraps the reference before the cast, so a stored object of
			// another type raises InvalidCastException.
			return (InsuranceRecords.InsuredRightProtect)Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredRigthProtect"));
		}
		public void SetInsuredRightProtect(InsuranceRecords.InsuredRightProtect value)
		{
			// The value is written into the same "InsuredRigthProtect" field that the getter
			// reads.
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredRigthProtect"), value);
		}
		
		#region DataHandling
		
		public static IrpAttachmentDoc Create(bool findInDB = true, Domain.Session s = null)
		{
			// A null session sends the lookup to EntityFactory, and any other session sends it to
			// EntityLoader.
			return s == null ? (IrpAttachmentDoc)Runtime2.EntityFactory.GetEntity("IES.IRP_ATTACHMENT_DOC", findInDB)  : (IrpAttachmentDoc)Runtime2.EntityLoader.GetEntity(s, "IES.IRP_ATTACHMENT_DOC", findInDB);
		}


        public static IrpAttachmentDoc CreateFromKey(object pkKey, Domain.Session s = null)
		{
			// Key lookups route the same way, to EntityCreator or, with a session, to
			// EntityFinder.
			return s == null ? (IrpAttachmentDoc)Runtime2.EntityCreator.GetEntityByKey("IES.IRP_ATTACHMENT_DOC", pkKey)  : (IrpAttachmentDoc)Runtime2.EntityFinder.GetEntityByKey(s, "IES.IRP_ATTACHMENT_DOC", pkKey);
		}

		#endregion

		static IrpAttachmentDoc()
		{
			IrpAttachmentDocIdField = new FieldNames.FieldName("IrpAttachmentDocID");
			ContentB64Field = new FieldNames.FieldName("ContentB64");
			NameField = new FieldNames.FieldName("Name");
			InsuredRightProtectField = new FieldNames.FieldName("InsuredRigthProtect");
		}
	}
}
