/*
 * A module registered under the name WELTELIN. Initialize creates the entity factory for the
 * module context. Start runs the WELTELIN.Server command and then registers a process handler for
 * WeltelinImportTask. Stop, Suspend and Dispose do nothing.
 */
using RaldaVia.Server;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;

using WELTELIN.Entities;
using WeltelinImport;

namespace Modules
{
    public class WeltelinModule : ModuleBase
    {
        public WeltelinModule(ModuleStarter starter) : base(starter)
        {
        }

        public override string ModuleName
        {
            get
            {
                return "WELTELIN";
            }
        }

        public override void Initialize()
        {
            WELTELIN.Entities.WELTELINEntityFactory.CreateFactory(this.Context);
        }

        public override void Start()
        {
            Command.Execute("WELTELIN.Server");
            DelegateProvider.Add(this.Context, new ProcessHandler(this.Starter, "LoadWELTELINProcessHandler"), typeof(WeltelinImportTask));
        }

        public override void Stop()
        {
        }

        public override void Suspend()
        {
        }

        public override void Dispose()
        {
        }
    }
}
