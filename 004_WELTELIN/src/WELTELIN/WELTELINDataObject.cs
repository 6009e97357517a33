using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;

using RaldaVia.Entities;

namespace WELTELIN.Entities
{
	/// <summary>
	/// Базовый класс для всех объектов, создаваемых в пакете WELTELIN
	/// </summary>
	public class WELTELINDataObject : RaldaViaDataObject
	{
		protected WELTELINDataObject(string DataName)
			: base(DataName)
		{}

		protected WELTELINDataObject(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{}

		protected WELTELINDataObject(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
	}
}
