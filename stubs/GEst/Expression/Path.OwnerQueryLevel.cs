// Stands in for the framework's path (GEst.Expression.Path), its owner query level: in a subquery, how many
// queries out the object the path starts from is (0: the subquery's own object, 1: the enclosing query's).
namespace GEst.Expression
{
	public partial class Path
	{
		public int OwnerQueryLevel { get; set; }
	}
}
