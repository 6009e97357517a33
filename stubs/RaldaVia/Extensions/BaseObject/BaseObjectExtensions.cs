// Stands in for the framework's object helpers (RaldaVia.Extensions.BaseObject): extension methods on
// entity objects that the program's handlers call.
namespace RaldaVia.Extensions.BaseObject
{
	public static partial class BaseObjectExtensions
	{
	}
}
