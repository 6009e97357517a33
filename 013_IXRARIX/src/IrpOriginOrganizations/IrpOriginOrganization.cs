/*
 * Wraps the "IES.IRP_ORIGIN_ORGANIZATION" data object as a typed persistent object with an id, a
 * code and a name. All three are read by string field name through the entity runtime. Create and
 * CreateFromKey use a global lookup when no session is given and a session-bound one otherwise.
 * The static constructor builds FieldName objects that match the three accessor strings.
 */
using System;
using System.Runtime.Serialization;

namespace IrpOriginOrganizations
{
    [Serializable()]
	public partial class IrpOriginOrganization : Common.Data.PersistentObjectBase
	{
		public IrpOriginOrganization(): base("IES.IRP_ORIGIN_ORGANIZATION")
		{
		}
		
		protected IrpOriginOrganization(string DataName): base(DataName)
		{
		}
		
		protected IrpOriginOrganization(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		
		
		protected IrpOriginOrganization(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new IrpOriginOrganization(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateClone()
		{
			// The copy keeps this instance's data name instead of the fixed one used by the public
			// constructor.
			return new IrpOriginOrganization(Runtime2.EntityHelper.GetDataName(this));
		}
    
		public Types.IdValue IrpOriginOrganizationId()
		{
			return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "IrpOriginOrganizationID");
		}
		/// <summary>
		/// Code is read here as text, while IrpWay reads its Code as a CodeValue.
		/// </summary>
		public TextValues.TextValue Code()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code");
		}
		public TextValues.TextValue Name()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
		}
		
		#region DataHandling
		
		public static IrpOriginOrganization Create(bool findInDB = true, Domain.Session s = null)
		{
			// Without a session EntityFactory supplies the instance, and with one EntityLoader
			// does; each receives findInDB as passed.
			return s == null ? (IrpOriginOrganization)Runtime2.EntityFactory.GetEntity("IES.IRP_ORIGIN_ORGANIZATION", findInDB)  : (IrpOriginOrganization)Runtime2.EntityLoader.GetEntity(s, "IES.IRP_ORIGIN_ORGANIZATION", findInDB);
		}


        public static IrpOriginOrganization CreateFromKey(object pkKey, Domain.Session s = null)
		{
			// Lookup by primary key splits the same way: EntityCreator without a session and
			// EntityFinder with one.
			return s == null ? (IrpOriginOrganization)Runtime2.EntityCreator.GetEntityByKey("IES.IRP_ORIGIN_ORGANIZATION", pkKey)  : (IrpOriginOrganization)Runtime2.EntityFinder.GetEntityByKey(s, "IES.IRP_ORIGIN_ORGANIZATION", pkKey);
		}

		#endregion

		static IrpOriginOrganization()
		{
			IrpOriginOrganizationIdField = new FieldNames.FieldName("IrpOriginOrganizationID");
			CodeField = new FieldNames.FieldName("Code");
			NameField = new FieldNames.FieldName("Name");
		}
	}
}
