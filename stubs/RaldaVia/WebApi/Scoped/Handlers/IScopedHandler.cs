// Stands in for the framework's web API marker (RaldaVia.WebApi.Scoped.Handlers.IScopedHandler): a handler the web API's
// schema (a scoped schema starter) registers for the processes of its requests.
namespace RaldaVia.WebApi.Scoped.Handlers
{
	public partial interface IScopedHandler
	{
	}
}
