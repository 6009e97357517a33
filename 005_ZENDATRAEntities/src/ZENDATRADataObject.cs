using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;

using RaldaVia.Entities;

namespace ZENDATRA.Entities
{
	/// <summary>
	/// Базовый класс для всех объектов, создаваемых в пакете
	/// </summary>
	public class ZENDATRADataObject : RaldaViaDataObject
	{
		#region Конструкторы со стандартной сигнатурой
		/// <summary>
		/// Common base for the package; it adds nothing and only passes each constructor form on to
		/// RaldaViaDataObject.
		/// </summary>
		protected ZENDATRADataObject(string DataName) 
			: base(DataName)
		{}

		protected ZENDATRADataObject(IObjectDescription od, Apartment apartment, object pkValue) 
			: base(od, apartment, pkValue)
		{}

		protected ZENDATRADataObject(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{}
		#endregion
	}
}
