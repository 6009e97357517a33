/*
 * Wraps the "IES.IRP_STATUS" data object as a typed persistent object with an id, a code and a
 * name, each read by string field name through the entity runtime. Static Create and CreateFromKey
 * get instances either globally or within a session. The static constructor builds FieldName
 * objects from the same three strings.
 */
using System;
using System.Runtime.Serialization;

namespace IrpStatuses
{
    [Serializable()]
	public partial class IrpStatus : Common.Data.PersistentObjectBase
	{
		public IrpStatus(): base("IES.IRP_STATUS")
		{
		}
		
		protected IrpStatus(string DataName): base(DataName)
		{
		}
		
		protected IrpStatus(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		
		
		protected IrpStatus(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new IrpStatus(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateClone()
		{
			return new IrpStatus(Runtime2.EntityHelper.GetDataName(this));
		}
    
		/// <summary>
		/// The status id is read as a CodeValue rather than the IdValue used by the attachment and
		/// origin-organization ids, so the cast expects that type.
		/// </summary>
		public CodeValues.CodeValue IrpStatusId()
		{
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IrpStatusID");
		}
		public TextValues.TextValue Code()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code");
		}
		public TextValues.TextValue Name()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
		}
		
		#region DataHandling
		
		public static IrpStatus Create(bool findInDB = true, Domain.Session s = null)
		{
			// A null session routes to EntityFactory, and any other session routes to
			// EntityLoader.
			return s == null ? (IrpStatus)Runtime2.EntityFactory.GetEntity("IES.IRP_STATUS", findInDB)  : (IrpStatus)Runtime2.EntityLoader.GetEntity(s, "IES.IRP_STATUS", findInDB);
		}


        public static IrpStatus CreateFromKey(object pkKey, Domain.Session s = null)
		{
			// Key lookups route the same way, to EntityCreator or, with the session, to
			// EntityFinder.
			return s == null ? (IrpStatus)Runtime2.EntityCreator.GetEntityByKey("IES.IRP_STATUS", pkKey)  : (IrpStatus)Runtime2.EntityFinder.GetEntityByKey(s, "IES.IRP_STATUS", pkKey);
		}

		#endregion

		static IrpStatus()
		{
			IrpStatusIdField = new FieldNames.FieldName("IrpStatusID");
			CodeField = new FieldNames.FieldName("Code");
			NameField = new FieldNames.FieldName("Name");
		}
	}
}
