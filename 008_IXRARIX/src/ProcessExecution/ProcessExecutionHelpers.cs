/*
 * Builds a process from the input, attaches the overwrite, temp-table and isolation-level values
 * through the host, then passes it on with the session id.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using RaldaVia.Common;

namespace ProcessExecution {
    public static class ProcessExecutionHelpers {

        internal static async Task RunProcessAsync(ProcessInput input, Guid sessionId, bool overwrite, IsolationLevel isolationLevel, ProcessHost host, bool tempTableMode) {
            Process process = new Process("BaseObjectFetchProcessName", input);
            host.aha.imp(process, "OverWriteParamName", overwrite);
            host.aha.imp(process, "TempTableMode", tempTableMode);
            host.aha.imp(process, "IsolationLevel", isolationLevel);
            // The three values are attached first, so they are already on the process when this
            // call receives it.
            await host.csy.pqa(process, sessionId);
        }
    }
}
