// Stand-in for the framework's entity RaldaVia.ROLES (Роль пользователя): only the attributes the project's code reads.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class ROLES : RaldaViaDataObject
	{
		public const string ObjectDescription = "Роль";
		public const string _Entity = "RaldaVia.ROLES";

		public ROLES() : base(_Entity) { }
		protected ROLES(string DataName) : base(DataName) { }
		protected ROLES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ROLES(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ROLES(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ROLES(DataName); }

		public const string aRoleID = "RoleID";
		public static readonly StepString siaRoleID = new StepString(aRoleID);
		public GuidField RoleID { get { return (GuidField)Fields[aRoleID]; } }
		public const string aRoleName = "RoleName";
		public static readonly StepString siaRoleName = new StepString(aRoleName);
		public StringField RoleName { get { return (StringField)Fields[aRoleName]; } }
	}
}
