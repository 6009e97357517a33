// Stand-in for the framework's client schema starter base (RaldaVia.Client.ClientSchemaStarterBase):
// a schema's client start registers its entity types, then its own types (client modules, handlers),
// commands, forms and reports.
using GEst.Client.Configuration;
using GEst.Common;

namespace RaldaVia.Client
{
    public abstract partial class ClientSchemaStarterBase : SchemaStarter
    {
        /// <summary>Where the schema registers its types, by key.</summary>
        protected readonly Starter entityTypes;

        protected ClientSchemaStarterBase(GESClientConfigurationSectionStarter starter)
            : base(starter)
        {
            entityTypes = starter;
        }

        public override void BeforeStart()
        {
            RegisterObjectTypesB();
        }

        public override void Start()
        {
            RegisterCustomTypes();
            RegisterCommands();
            RegisterForms();
            RegisterReports();
        }

        public abstract void RegisterObjectTypesB();

        public abstract void RegisterCustomTypes();

        public abstract void RegisterCommands();

        public abstract void RegisterForms();

        public abstract void RegisterReports();
    }
}
