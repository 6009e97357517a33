/*
 * Runs a wrapped process while holding a lock keyed by a Guid taken from the process parameters.
 * Two calls with the same Guid on the same handler instance therefore wait for each other instead
 * of running at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using RaldaVia.Exceptions;
using RaldaVia.Common;
using RaldaVia.Tools;

namespace ProcessLocker
{
    internal class LockerStarterProcess : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// An instance field, so locks are shared only among calls made on the same
        /// LockerStarterProcess object.
        /// </summary>
        private KeyedLockRegistry<Guid> LockHelper = new KeyedLockRegistry<Guid>();

        public override List<ProcessModel.ProcessDescriptor> GetLockerProcesses()
        {
            List<ProcessModel.ProcessDescriptor> lResults = base.GetLockerProcesses();
            lResults.Add(new ProcessModel.ProcessDescriptor("ProcessLockerStarterProcess", null));
            return lResults;
        }

        public override void ExecuteLocked(Process aProcess, ProcessOutput aProcessOutput)
        {
            // Timeout and message fall back to 15 seconds and a generic busy text when absent or
            // of another type; ProcessLockerGuid has no default, and the cast throws if it is
            // missing.
            var tProcessLockerTimeout = aProcess.Parameters["ProcessLockerTimeout"] as TimeSpan? ?? TimeSpan.FromSeconds(15);
            var tProcessLockerExceptionMessage = aProcess.Parameters["ProcessLockerExceptionMessage"] as string ?? "С данным объектом производится другая операция. Повторите попытку позже.";
            var tProcessLockerGuid = (Guid)aProcess.Parameters["ProcessLockerGuid"];
            var lSW = Stopwatch.StartNew();
            try
            {

                // If the lock is not taken within the timeout, the caller gets an informational
                // client error and the wrapped process does not run.
                if (!LockHelper.Lock(tProcessLockerGuid, tProcessLockerTimeout))
                    throw new ClientInformationException(tProcessLockerExceptionMessage, "Ошибка выполнения операции", ClientErrorKind.Information, null, null);

                var patientProcess = (Process)aProcess.Parameters[ProcessParameterNames.RobotParameter];
                // The wrapped process receives the running stopwatch as ProcessLockerStopwatch,
                // and its results are added to this output.
                patientProcess.Parameters.Add("ProcessLockerStopwatch", lSW);
                aProcessOutput.AddProcessResults(ProcessHelper.GetProcessResults(patientProcess));
            }
            finally
            {
                // Runs after success or failure, including when Lock returned false.
                LockHelper.UnLock(tProcessLockerGuid);
                lSW.Stop();
            }
        }
    }
}
