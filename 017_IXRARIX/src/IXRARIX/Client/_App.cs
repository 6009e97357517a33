using System;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Client.UserInterface;

namespace IXRARIX.Client
{
    /// <summary>
    /// The client's start: a ClientStarter with the schemas' client starters, and the main form.
    /// </summary>
    public static partial class _App
    {
        static ClientStarter starter;

        /// <summary>The client run as the program is interactive (Mono answers Environment.UserInteractive false):
        /// its errors are shown in a message box.</summary>
        static _App()
        {
            RaldaVia.Logging.RaldaViaLogManager.UserInteractive |= System.Reflection.Assembly.GetEntryAssembly() == typeof(_App).Assembly;
        }

        public static Form Start()
        {
            ClientStarter.LocalClientStarter.NewInstance = GetStarter;
            MainForm.CreateMain();
            starter = new ClientStarter(false);
            starter.AddClientModule(new ZENDATRA.Client.SchemaClientStarter(starter));
            starter.AddClientModule(new WELTELIN.Client.SchemaClientStarter(starter));
            starter.AddClientModule(new IXRARIX.Client.SchemaClientStarter(starter));
            starter.Start();
            return MainForm.Form;
        }

        public static ClientStarter GetStarter()
        {
            return starter;
        }

        public static void Stop()
        {
            if (starter != null)
                starter.Stop(false);
        }

        public static void CatchException(Exception ex)
        {
            RaldaVia.Logging.RaldaViaLogManager.LogException(ex);
        }
    }
}
