// Stands in for the framework's namespace of expression operators (GEst.Expression.Operators): files
// import it and call none of its members.
namespace GEst.Expression.Operators
{
	public static partial class Operators
	{
	}
}
