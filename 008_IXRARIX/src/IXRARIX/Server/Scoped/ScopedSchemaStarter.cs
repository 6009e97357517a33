/*
 * Registers the web API scoped handlers with the starter and replaces the default ReportMenuHolder
 * with the project's web API version; the other lifecycle steps do nothing.
 */
using GEst.Common;

using IXRARIX.Server.Scoped.Handlers;

using RaldaVia.Common;

using RaldaVia.WebApi.Scoped.Holders;

namespace IXRARIX.Server.Scoped
{
    public class ScopedSchemaStarter : SchemaStarter
    {
        public ScopedSchemaStarter(Starter starter) : base(starter) { }

        public override string Name => "WebApi";

        public override void BeforeStart() { }
        public override void Start()
        {
            // Each handler is registered under the static Key that its class exposes.
            starter.AddComponent(CollectExportParamsScopedHandler.Key, typeof(CollectExportParamsScopedHandler));
            starter.AddComponent(WriteMedicalDescriptionScopedHandler.Key, typeof(WriteMedicalDescriptionScopedHandler));
            starter.AddComponent(RaVictimInitializer.Key, typeof(RaVictimInitializer));

            starter.OverrideComponent(ReportMenuHolder.Key, typeof(Holders.WebApiHolders.ReportMenuHolder)) ;
        }
        public override void AfterStart() { }

        public override void BeforeStop() { }
        public override void Stop() { }
    }
}
