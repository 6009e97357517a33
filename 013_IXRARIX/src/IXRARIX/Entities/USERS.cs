using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Пользователь схемы IES: the framework's user with the branch and the worker it acts for.
	/// </summary>
	[Serializable]
	public class USERS : BASE_USERS
	{
		#region Связи
		public const string pBranch = "Branch";
		public const string pWorker = "Worker";
		#endregion

		public new const string ObjectDescription = "Пользователь";
		public new const string _Entity = "IES.USERS";

		#region Constructors
		public USERS() : base(_Entity) { }
		protected USERS(string DataName) : base(DataName) { }
		protected USERS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected USERS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new USERS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new USERS(DataName); }
		#endregion

		public BRANCH Branch { get { return (BRANCH)Fields[pBranch].Value; } set { Fields[pBranch].Value = value; } }

		public WORKER Worker { get { return (WORKER)Fields[pWorker].Value; } set { Fields[pWorker].Value = value; } }

		public static readonly StepString sipBranch = new StepString(pBranch);
		public static readonly StepString sipWorker = new StepString(pWorker);

		public static new USERS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (USERS)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static new USERS GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (USERS)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
