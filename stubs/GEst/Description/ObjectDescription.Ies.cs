// Stand-in for the framework's entity metadata (GEst.Description), members the IES entities (013)
// call: an entity's typical object (its prototype) and a list of descriptions with all derived ones.
using System.Collections.Generic;
using System.Linq;
using GEst.Common;

namespace GEst.Description
{
	public partial interface IObjectDescription
	{
		/// <summary>The entity's prototype object (made by its class, not kept in any apartment).</summary>
		BaseObject TypicalObject();
	}

	public static partial class ObjectDescriptionExtensions
	{
		/// <summary>The descriptions and, after each, every description derived from it.</summary>
		public static List<IObjectDescription> AsTree(this IEnumerable<IObjectDescription> descriptions)
		{
			var result = new List<IObjectDescription>();
			foreach (IObjectDescription od in descriptions)
			{
				result.Add(od);
				result.AddRange(ObjectDescriptionHelper.CurrentSet.DerivedDescriptions[od].AsTree());
			}
			return result;
		}
	}
}

namespace GEst.EntityDescription
{
	public partial class ObjectDescription
	{
		public BaseObject TypicalObject()
		{
			return Apartment.Prototype(Name);
		}
	}
}
