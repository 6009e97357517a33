// Stands in for the framework's object operand (GEst.Expression.BaseObjectOperand): the object of an entity
// by its primary key, taken from an apartment (the shared store when none is given).
using GEst.Common;

namespace GEst.Expression
{
	public partial class BaseObjectOperand
	{
		public BaseObjectOperand(string entity, object primaryKey, Apartment apartment) : this(entity, primaryKey)
		{
		}
	}
}
