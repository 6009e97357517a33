// Stand-in for the framework's log manager (RaldaVia.Logging.RaldaViaLogManager): writes an exception
// to the program's trace listeners and shows it to the user.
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
            MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
