// Stand-in for the framework's log manager (RaldaVia.Logging.RaldaViaLogManager): writes an exception
// to the program's trace listeners and shows it to the user (an error a handler meant for him with its caption).
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RaldaVia.Logging
{
    public static partial class RaldaViaLogManager
    {
        /// <summary>Errors are shown in a message box; the client sets it, as Mono answers Environment.UserInteractive false.</summary>
        public static bool UserInteractive { get; set; } = Environment.UserInteractive;

        public static void LogException(Exception ex)
        {
            Trace.WriteLine(ex.ToString(), "Error");
            Trace.Flush();
            if (UserInteractive)
                MessageBox.Show(ex.Message, (ex as RaldaVia.Exceptions.ClientInformationException)?.Caption ?? "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
