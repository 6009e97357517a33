// Stand-in for the framework's entity RaldaVia.USERS_GROUP (группа пользователей): only the attributes the project's code reads.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class USERS_GROUP : RaldaViaDataObject
	{
		public const string ObjectDescription = "Группа пользователей";
		public const string _Entity = "RaldaVia.USERS_GROUP";

		public USERS_GROUP() : base(_Entity) { }
		protected USERS_GROUP(string DataName) : base(DataName) { }
		protected USERS_GROUP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected USERS_GROUP(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new USERS_GROUP(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new USERS_GROUP(DataName); }

		public const string aUsersGroupID = "UsersGroupID";
		public static readonly StepString siaUsersGroupID = new StepString(aUsersGroupID);
		public GuidField UsersGroupID { get { return (GuidField)Fields[aUsersGroupID]; } }
		/// <summary>The group's filter (a serialized lexem) that its lists apply.</summary>
		public const string aFilter = "Filter";
		public static readonly StepString siaFilter = new StepString(aFilter);
		public StringField Filter { get { return (StringField)Fields[aFilter]; } }
	}
}
