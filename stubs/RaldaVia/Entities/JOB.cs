// Stand-in for the framework's entity RaldaVia.JOB (Задание): a scheduled job the jobs module lists and runs; the project reads none of its attributes.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class JOB : RaldaViaDataObject
	{
		public const string ObjectDescription = "Задание";
		public const string _Entity = "RaldaVia.JOB";

		public JOB() : base(_Entity) { }
		protected JOB(string DataName) : base(DataName) { }
		protected JOB(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected JOB(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new JOB(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new JOB(DataName); }
	}
}
