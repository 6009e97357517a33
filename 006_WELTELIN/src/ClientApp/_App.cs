/*
 * Starts and stops the client. Start registers GetStarter as the factory ClientStarter uses for
 * its local instance, creates the main form, builds a starter with two client modules, starts it,
 * and returns the main form for the caller to run. Stop and CatchException act on that same
 * starter and on the log.
 */
using System;
using System.Windows.Forms;
using RaldaVia.Common;
using RaldaVia.Common.OperationContextEntities;
using RaldaVia.Client;
using RaldaVia.Client.Operations;
using RaldaVia.Client.UserInterface;
using RaldaVia.Client.UserInterface.ControlsWorkspace;
using RaldaVia.Client.UserInterface.DockingWindowsWorkspace;
using GEst.UI.Common;
using RaldaVia.Logging;

namespace ClientApp
{
    public static partial class _App
    {
        #region Form Utils
        public static Form Start()
        {
            // The factory is registered before starter is assigned, so a call to it before the
            // next lines run returns null.
            ClientStarter.LocalClientStarter.NewInstance = GetStarter;
            MainForm.CreateMain();
            starter = new ClientStarter(false);
            starter.AddClientModule(new SchemaClientStarter(starter));
            starter.AddClientModule(new WeltelinClient.WeltelinClientModule(starter));
            starter.Start();
            return MainForm.Form;
        }

        public static ClientStarter GetStarter()
        {
            return starter;
        }

        public static void Stop()
        {
            // Stop does nothing if Start has not yet assigned starter.
            if (starter != null)
            {
                starter.Stop(false);
            }
        }

        public static void CatchException(Exception ex)
        {
            RaldaVia.Logging.RaldaViaLogManager.LogException(ex);
        }
        #endregion
    }
}
