// Stand-in for the framework's log manager (RaldaVia.Logging.RaldaViaLogManager): writes an exception
// to the program's trace listeners and shows it to the user (an error a handler meant for him with its caption).
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RaldaVia.Logging
{
    public static partial class RaldaViaLogManager
    {
        public static void LogException(Exception ex)
        {
            Trace.WriteLine(ex.ToString(), "Error");
            Trace.Flush();
            MessageBox.Show(ex.Message, (ex as RaldaVia.Exceptions.ClientInformationException)?.Caption ?? "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
