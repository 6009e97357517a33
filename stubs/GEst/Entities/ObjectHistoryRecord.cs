// Stand-in for the framework's GEst.Entities.ObjectHistoryRecord: base of the objects that show one
// record of an entity's change history (the packages register it for their *_HISTORY entities).
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;

namespace GEst.Entities
{
	[Serializable]
	public abstract partial class ObjectHistoryRecord : BaseObject
	{
		protected ObjectHistoryRecord() { }
		protected ObjectHistoryRecord(string DataName) : base(DataName) { }
		protected ObjectHistoryRecord(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ObjectHistoryRecord(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
