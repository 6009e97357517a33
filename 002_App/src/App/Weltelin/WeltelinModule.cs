using RaldaVia.Common;
using RaldaVia.SDProcessing;

namespace App.Weltelin
{
    public class WeltelinModule : ProcessSubsystem
    {
        public WeltelinModule(ModuleStarter starter) : base(starter)
        {
        }
        /// <summary>
        /// Code under which this module identifies itself to the server.
        /// </summary>
        public override string SystemCode => "WELTELIN";
        public override void InitManifestOperations() => Runtime.OperationManifest.AddOperationsFromType(GetType().Assembly);
        public override void RegisterServices()
        {
            // Registers the "WELTELIN.Server" assembly by name, so a renamed assembly must be updated
            // here.
            Runtime.ObjectFactory.RegisterAssembly("WELTELIN.Server");
            // The handler is bound by the name "LoadWELTELINProcessHandler" and tied to the
            // WeltelinProcessor type registration.
            Runtime.ProcessOperations.AddProcessHandler(GetType().Assembly, new HandlerDelegate(Runtime.HandlerTargets.GetTarget(this), "LoadWELTELINProcessHandler"), Runtime.RegistryDivider.RegisterType(typeof(WeltelinProcessor)));
        }
        public override void Shutdown()
        {
        }
        public override void Pause()
        {
        }
        public override void Resume()
        {
        }
    }
}
