// Stands in for the framework's web API host (RaldaVia.WebApi.Holders.WebApiHolder). The host itself (an
// ASP.NET Core server) is not rebuilt: at start the holder configures MVC's services and application parts
// (ConfigureMvc, real ASP.NET Core MVC types) and starts the web API scope with the schemas AddSchemaScope adds.
using System.Reflection;
using GEst.Common;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.DependencyInjection;
using RaldaVia.Common;
using RaldaVia.WebApi.Scoped;

namespace RaldaVia.WebApi.Holders
{
    public partial class WebApiHolder : HolderBase
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(WebApiHolder));

        /// <summary>MVC as configured at start (services and application parts).</summary>
        public IMvcBuilder Mvc { get; private set; }

        /// <summary>The web API scope's starter.</summary>
        public ScopedStarter Scope { get; private set; }

        protected virtual IMvcBuilder ConfigureMvc(IMvcBuilder mvcBuilder)
        {
            return mvcBuilder;
        }

        protected virtual void AddSchemaScope(ScopedStarter starter) { }

        protected override void OnStart()
        {
            base.OnStart();
            var partManager = new ApplicationPartManager();
            partManager.ApplicationParts.Add(new AssemblyPart(typeof(WebApiHolder).Assembly));
            Mvc = ConfigureMvc(new MvcBuilder(new ServiceCollection(), partManager));
            var server = Starter.CurrentStarter;
            Scope = new ScopedStarter(server);
            AddSchemaScope(Scope);
            Scope.StartSchemas();
            Starter.CurrentStarter = server;
        }

        private class MvcBuilder : IMvcBuilder
        {
            public MvcBuilder(IServiceCollection services, ApplicationPartManager partManager)
            {
                Services = services;
                PartManager = partManager;
            }

            public IServiceCollection Services { get; private set; }

            public ApplicationPartManager PartManager { get; private set; }
        }
    }
}
