// Stands in for the framework's object helpers (RaldaVia.Extensions.BaseObject): the namespace the handlers import;
// its extension methods are added here as the files that call them come into the build.
namespace RaldaVia.Extensions.BaseObject
{
	public static partial class BaseObjectExtensions
	{
	}
}
