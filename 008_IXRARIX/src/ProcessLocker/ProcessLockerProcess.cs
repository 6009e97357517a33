/*
 * Runs a child process only after taking a lock keyed by a Guid, so that operations carrying the
 * same Guid go through one lock. Each instance builds its own lock manager in its constructor, and
 * ProcessLockerStarterProcess is registered alongside the base starters.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Exceptions;

namespace ProcessLocker
{
    internal partial class ProcessLockerProcess : global::ValidationCore.ProcessBase
    {
        public ProcessLockerProcess()
        {
            lockManager = new global::Locking.TimeoutLockManager<System.Guid>();
        }
        public override System.Collections.Generic.List<global::ActionDescriptor> GetStarterProcesses()
        {
            System.Collections.Generic.List<global::ActionDescriptor> Starters = base.GetStarterProcesses();
            Starters.Add(new global::ActionDescriptor("ProcessLockerStarterProcess", (string)null));
            return Starters;
        }
        public override void RunProcess(global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput processOutput)
        {
            // The timeout defaults to 15 seconds and the message to a fixed text when the process
            // parameters do not supply them. The Guid parameter has no default, and unboxing a
            // missing one throws.
            var timeout = global::BillingServices.ProcessParameterReader.Get(process, "ProcessLockerTimeout") as System.TimeSpan? ?? System.TimeSpan.FromSeconds(15);
            var exceptionMessage = global::BillingServices.ProcessParameterReader.Get(process, "ProcessLockerExceptionMessage") as string ?? "С данным объектом производится другая операция. Повторите попытку позже.";
            System.Guid locker = (System.Guid)global::BillingServices.ProcessParameterReader.Get(process, "ProcessLockerGuid");
            try
            {
                // Failing to get the lock within the timeout throws a client information exception
                // carrying the message.
                if (!lockManager.TryEnter(locker, timeout))
                {
                    throw new RaldaVia.Exceptions.ClientInformationException(exceptionMessage, "Ошибка выполнения операции", global::ErrorCode.Information, (System.Exception)null, (global::RaldaVia.Common.Process)null);
                }
                var child = (global::RaldaVia.Common.Process)global::BillingServices.ProcessArguments.GetArgument(process);
                global::BillingServices.ProcessOutputMerger.Merge(processOutput, global::BillingServices.ProcessCompleter.Run(child));
            }
            finally
            {
                // Exit runs in the finally block, so the lock is released when the child process
                // throws.
                lockManager.Exit(locker);
            }
        }
    }
}
