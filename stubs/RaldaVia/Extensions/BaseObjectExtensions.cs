// Stands in for the framework's extension methods of namespace RaldaVia.Extensions.BaseObject.
namespace RaldaVia.Extensions.BaseObject
{
	public static partial class BaseObjectExtensions
	{
	}
}
