// The IES client's main window, which SchemaClientStarter registers under the host's main form key and
// CallCenterIntegrationClientModule asks to run processes; no file held it.
using RaldaVia.Common;

namespace IXRARIX.UserArm
{
    public class MainForm : RaldaVia.Client.UserInterface.MainForm
    {
        public MainForm()
        {
            Text = ApplicationName = "ИЭС";
        }

        /// <summary>Runs a process the window's user asked for (the call center's incoming call, a blank process).</summary>
        public static void RunProcessRequired(string processName, object data)
        {
            new Process(processName, data).Run();
        }
    }
}
