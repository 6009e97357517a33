/*
 * Defines the WELTELIN module, which the host builds from a ModuleStarter. Initialize and
 * RegisterServices both pass the same value, d8a93ccdae394646b6b0518997fff9a3; the second time it
 * goes with the load-process handler binding. The start, stop and shutdown hooks do nothing.
 */
using a1f9061a180c437d93b444dc12048ab8;
using __na1cd245c5014b6680d3a1d3f;
using e3b75f6659424409a67de1e166a54f13;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Expressions;

namespace App.Weltelin
{
    public class WeltelinModule : ae520a63e59845e390a98a199092ad75.__n3829294f6f78efeec35d0aeb
    {
        /// <summary>
        /// The starter goes straight to the base constructor.
        /// </summary>
        public WeltelinModule(ModuleStarter starter) : base(starter) { }

        /// <summary>
        /// Provider code "WELTELIN" identifies this module to the host.
        /// </summary>
        public override string ProviderCode { get { return "WELTELIN"; } }

        public override void Initialize()
        {
            decfd60b5e06488d8f021c1b32d13079.be37aa8be1594344bfce432d5a797aab.bb7b0054a23246d59c501e821a1b79f9(d8a93ccdae394646b6b0518997fff9a3);
        }
        public override void RegisterServices()
        {
            // The literal "WELTELIN.Server" repeats the ProviderCode value by hand, so changing
            // the provider code does not change this name.
            cb2f1f2d7a6041b1872d80f05c37437c.aed67c75bf09413183e3b588a9b859fb.bfa3549ae82f4785a6bb2eb671acaa80("WELTELIN.Server");
            // Binds the handler by its class name string, so renaming LoadWELTELINProcessHandler needs
            // this string changed too.
            dca6e018df2648b2b7d2fcddb1e3853b.bef9b764116b41ed8939404c5334669b.add1949a16bb4f70ae057eaa6c73e1c0(d8a93ccdae394646b6b0518997fff9a3, new ServiceBinding(GetType(), "LoadWELTELINProcessHandler"), typeof(ProcessHandlerType));
        }
        /// <summary>
        /// These hooks are left empty, so start, stop and shutdown run no code specific to this
        /// module.
        /// </summary>
        public override void OnBeforeStart()
        {
        }
        public override void OnAfterStop()
        {
        }
        public override void OnShutdown()
        {
        }
    }
}
