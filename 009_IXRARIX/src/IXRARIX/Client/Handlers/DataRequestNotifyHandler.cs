/*
 * Defines a PeriodicProcessTracker subclass whose only addition is a static ProcessKey that
 * identifies it.
 */
using System.Security.Cryptography.X509Certificates;
using IXRARIX.Client;
using System.Windows.Forms;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using IXRARIX.Entities;

namespace IXRARIX.Client.Handlers
{
    internal class DataRequestNotifyHandler : PeriodicProcessTracker
    {
        /// <summary>
        /// The key pairs UserID 1 with DataRequestNotify.ID as its command ID.
        /// </summary>
        public static ProcessKey Key = new ProcessKey { UserID = 1, CommandID = GNSD.Entities.DataRequestNotify.ID };
    }
}
