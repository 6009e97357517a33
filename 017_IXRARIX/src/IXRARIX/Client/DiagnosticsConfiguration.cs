using System.Diagnostics;

namespace IXRARIX.Client
{
    /// <summary>
    /// The trace listeners of the client's config file (system.diagnostics).
    /// </summary>
    public static class DiagnosticsConfiguration
    {
        /// <summary>Loads the configured listeners and flushes them after every write.</summary>
        public static void InitializeListeners()
        {
            Trace.AutoFlush = true;
        }
    }
}
