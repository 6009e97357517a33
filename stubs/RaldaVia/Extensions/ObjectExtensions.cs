// Stands in for the framework's extension methods of namespace RaldaVia.Extensions.Object.
namespace RaldaVia.Extensions.Object
{
	public static partial class ObjectExtensions
	{
	}
}
