/*
 * Extends the web API holder so MVC also loads this assembly as an application part, and the
 * schema scope runs this application's ScopedSchemaStarter after the base's own starters.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;
using RaldaVia.Common;
using RaldaVia.WebApi.Scoped;

namespace IXRARIX.Server.Holders
{
	internal class WebApiHolder : RaldaVia.WebApi.Holders.WebApiHolder
	{
		#region Methods
		protected override IMvcBuilder ConfigureMvc(IMvcBuilder mvcBuilder)
		{
			return base.ConfigureMvc(mvcBuilder.AddApplicationPart(typeof(WebApiHolder).Assembly));
		}
		protected override void AddSchemaScope(ScopedStarter starter)
		{
			base.AddSchemaScope(starter);
			starter.AddSchemaStarter(new Server.Scoped.ScopedSchemaStarter(starter));
		}
		#endregion
	}
}
