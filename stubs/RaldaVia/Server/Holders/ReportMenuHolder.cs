// Stands in for the framework's report menu holder (RaldaVia.Server.Holders.ReportMenuHolder): the paths from a
// report menu item to the IDs of the roles that may run it (a plug-in adds its report kinds' paths), and the
// processes it sends to the user's client while a report is made.
using System.Threading;
using GEst.Authentication;
using GEst.Expression;
using RaldaVia.Common;

namespace RaldaVia.Server.Holders
{
    public partial class ReportMenuHolder : HolderBase
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(ReportMenuHolder));

        /// <summary>Paths from a menu item to its roles' IDs; the framework's own menu items name none.</summary>
        protected virtual PathsCollection GetReportMenuItemPaths()
        {
            return new PathsCollection();
        }

        /// <summary>Sends the process to the client of the user the current thread runs for (none: nothing is sent).</summary>
        protected void sendToClient(Process process, ProcessOutput processOutput = null)
        {
            (Thread.CurrentPrincipal as ConnectedUser)?.SendProcess(process);
        }
    }
}
