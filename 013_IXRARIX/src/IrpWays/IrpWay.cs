/*
 * Wraps the "IES.IRP_WAY" data object as a typed persistent object with only a code and a name and
 * no id accessor. Create and CreateFromKey get instances either globally or within a given
 * session. The static constructor builds FieldName objects from the same two field strings.
 */
using System;
using System.Runtime.Serialization;

namespace IrpWays
{
    [Serializable()]
	public partial class IrpWay : Common.Data.PersistentObjectBase
	{
		public IrpWay(): base("IES.IRP_WAY")
		{
		}
		
		protected IrpWay(string DataName): base(DataName)
		{
		}
		
		protected IrpWay(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		
		
		protected IrpWay(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new IrpWay(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateClone()
		{
			// The clone carries this instance's data name, not the fixed default.
			return new IrpWay(Runtime2.EntityHelper.GetDataName(this));
		}
    
		/// <summary>
		/// The code is read as a CodeValue, not text, so the cast fails if the stored field has
		/// another type.
		/// </summary>
		public CodeValues.CodeValue Code()
		{
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Code");
		}
		public TextValues.TextValue Name()
		{
			return (TextValues.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name");
		}
		
		#region DataHandling
		
		public static IrpWay Create(bool findInDB = true, Domain.Session s = null)
		{
			// With no session EntityFactory supplies the object; otherwise EntityLoader does,
			// inside that session.
			return s == null ? (IrpWay)Runtime2.EntityFactory.GetEntity("IES.IRP_WAY", findInDB)  : (IrpWay)Runtime2.EntityLoader.GetEntity(s, "IES.IRP_WAY", findInDB);
		}


        public static IrpWay CreateFromKey(object pkKey, Domain.Session s = null)
		{
			// Primary-key lookup splits the same way, between EntityCreator and EntityFinder.
			return s == null ? (IrpWay)Runtime2.EntityCreator.GetEntityByKey("IES.IRP_WAY", pkKey)  : (IrpWay)Runtime2.EntityFinder.GetEntityByKey(s, "IES.IRP_WAY", pkKey);
		}

		#endregion

		static IrpWay()
		{
			CodeField = new FieldNames.FieldName("Code");
			NameField = new FieldNames.FieldName("Name");
		}
	}
}
