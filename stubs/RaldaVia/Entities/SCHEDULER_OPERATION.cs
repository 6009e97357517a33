// Stand-in for the framework's entity RaldaVia.SCHEDULER_OPERATION (Операция планировщика): the base of the scheduled actions (ACTION_SCHEDULER); the project reads none of its own attributes.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class SCHEDULER_OPERATION : RaldaViaDataObject
	{
		public const string ObjectDescription = "Операция планировщика";
		public const string _Entity = "RaldaVia.SCHEDULER_OPERATION";

		public SCHEDULER_OPERATION() : base(_Entity) { }
		protected SCHEDULER_OPERATION(string DataName) : base(DataName) { }
		protected SCHEDULER_OPERATION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected SCHEDULER_OPERATION(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new SCHEDULER_OPERATION(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new SCHEDULER_OPERATION(DataName); }
	}
}
