// Stand-in for the framework's factory of entity objects (RaldaVia.Entities.EntityFactory, ObjectModelData): the
// object a reference copied from one object to another points at, the one kept in the target's object model.
using GEst.Common;

namespace RaldaVia.Entities
{
	public static partial class EntityFactory
	{
		/// <summary>The object of the source's entity and key kept in the model (the source's own apartment when none is given), else the source.</summary>
		public static T CreateOrCopy<T>(T source, ObjectModelData model) where T : BaseObject
		{
			return source == null ? null : (T)source.GetTheSameObject(model == null ? null : model.Apartment);
		}
	}

	/// <summary>An object model: the apartment its objects are kept in.</summary>
	public partial class ObjectModelData
	{
		public Apartment Apartment { get; set; }
	}
}
