// Stands in for the framework's starter of the web API scope (RaldaVia.WebApi.Scoped.ScopedStarter): the
// schema starters of the web API register their scoped components in it, beside the server's own starter.
using GEst.Common;

namespace RaldaVia.WebApi.Scoped
{
    public partial class ScopedStarter : Starter
    {
        public ScopedStarter(Starter parent) : base(true)
        {
            Parent = parent;
            CurrentStarter = parent;
        }

        /// <summary>The server's starter.</summary>
        public Starter Parent { get; private set; }

        public void AddSchemaStarter(SchemaStarter schema)
        {
            AddSchema(schema);
        }
    }
}
