// Stand-in for the framework's entity RaldaVia.BASE_USERS (Пользователь): only the attributes the project's code reads.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class BASE_USERS : RaldaViaDataObject
	{
		public const string ObjectDescription = "Пользователь";
		public const string _Entity = "RaldaVia.BASE_USERS";

		public BASE_USERS() : base(_Entity) { }
		protected BASE_USERS(string DataName) : base(DataName) { }
		protected BASE_USERS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected BASE_USERS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new BASE_USERS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new BASE_USERS(DataName); }

		public const string aUserID = "UserID";
		public static readonly StepString siaUserID = new StepString("UserID");
		public GuidField UserID { get { return (GuidField)Fields[aUserID]; } }
		public const string aLogin = "Login";
		public static readonly StepString siaLogin = new StepString("Login");
		public StringField Login { get { return (StringField)Fields[aLogin]; } }

		public static BASE_USERS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (BASE_USERS)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static BASE_USERS GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (BASE_USERS)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
