/*
 * Connects the WELTELIN module to the host: it passes the host to the base class, sets up services
 * on the plugin's registry, and registers an entity mapping, a command UI handler and a form
 * generator under their own types.
 */
using RaldaVia.Client;
using RaldaVia.Common;
using WELTELIN.Entities;

namespace WeltelinPlugins
{
    public class WeltelinCommandPlugin : PluginBase
    {
        public WeltelinCommandPlugin(PluginHost starter) : base(starter) { }
        public override string PluginName => "WELTELIN";

        public override void Initialize() 
        {
            ServiceSetup.Initialize(this.Registry);
        }

        public override void RegisterComponents() 
        {
            ServiceRegistry.Register(this.Registry, WeltelinEntityMapping.Instance, typeof(WeltelinEntityMapping));
            // Unlike the shared mapping and form generator instances, each call builds a new
            // handler bound to the host and named after its class.
            ServiceRegistry.Register(this.Registry, new WELTELIN.Client.WELTELINClientCommandUIHandler(this.Host, "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
            ServiceRegistry.Register(this.Registry, WeltelinFormGenerator.Instance, typeof(WeltelinFormGenerator));
        }

        /// <summary>
        /// This and the next two overrides are empty and do not call the base implementation.
        /// </summary>
        public override void OnLoad()
        {
        }

        public override void OnUnload()
        {
        }

        public override void OnShutdown()
        {
        }
    }
}
