using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Link between a saved filter and a role it is given to.
	/// </summary>
	[Serializable]
	public class HIDDEN_FILTER_ROLES : IESDataObject
	{
		public const string aHiddenFilterRolesID = "HiddenFilterRolesID";
		public const string pHiddenFilter = "HiddenFilter";
		public const string pRoles = "Roles";
		public const string ObjectDescription = "Роли фильтра";
		public const string _Entity = "IES.HIDDEN_FILTER_ROLES";

		public HIDDEN_FILTER_ROLES() : base(_Entity) { }
		protected HIDDEN_FILTER_ROLES(string DataName) : base(DataName) { }
		protected HIDDEN_FILTER_ROLES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected HIDDEN_FILTER_ROLES(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new HIDDEN_FILTER_ROLES(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new HIDDEN_FILTER_ROLES(DataName); }

		public GuidField HiddenFilterRolesID { get { return (GuidField)Fields[aHiddenFilterRolesID]; } }
		public HIDDEN_FILTER HiddenFilter
		{
			get { return (HIDDEN_FILTER)Fields[pHiddenFilter].Value; }
			set { Fields[pHiddenFilter].Value = value; }
		}
		public RaldaVia.Entities.ROLES Roles
		{
			get { return (RaldaVia.Entities.ROLES)Fields[pRoles].Value; }
			set { Fields[pRoles].Value = value; }
		}
	}
}
