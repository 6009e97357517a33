// Stands in for the framework's extension methods of namespace RaldaVia.Extensions.Collection.
namespace RaldaVia.Extensions.Collection
{
	public static partial class CollectionExtensions
	{
	}
}
