// Stand-in for the framework's entity RaldaVia.HOLDER (Холдер): a registered holder that UPDATED_HOLDERS points at; the project reads none of its attributes.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class HOLDER : RaldaViaDataObject
	{
		public const string ObjectDescription = "Холдер";
		public const string _Entity = "RaldaVia.HOLDER";

		public HOLDER() : base(_Entity) { }
		protected HOLDER(string DataName) : base(DataName) { }
		protected HOLDER(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected HOLDER(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new HOLDER(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new HOLDER(DataName); }
	}
}
