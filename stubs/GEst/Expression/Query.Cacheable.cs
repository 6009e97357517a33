// Stands in for the framework's query cache flag and object operand in an apartment (GEst.Expression):
// the shared store is read directly, so a cacheable query runs as any other; the operand is the object's key.
using GEst.Common;

namespace GEst.Expression
{
	public partial class Query
	{
		public bool Cacheable { get; set; }
	}

	public partial class BaseObjectOperand
	{
		public BaseObjectOperand(BaseObject bo, Apartment apartment) : this(bo)
		{
		}
	}
}
