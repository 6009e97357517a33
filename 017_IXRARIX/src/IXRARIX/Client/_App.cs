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
