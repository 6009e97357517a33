// Stands in for the framework's process locker (RaldaVia.Common.ProcessLockerStarterProcess and its server handler):
// a process that runs another one under a named lock, so only one such run goes at a time; a run that can't take the
// lock within the timeout is refused with the caller's message. The locked process's result is the locker's result.
using System;
using System.Collections.Generic;
using System.Threading;
using GEst.Common;
using RaldaVia.Exceptions;

namespace RaldaVia.Common
{
    public static partial class ProcessLockerStarterProcess
    {
        public const string Name = "ProcessLockerStarterProcess";
        public const string pProcess = "ProcessLockerProcess";
        public const string pLockerId = "ProcessLockerId";
        public const string pMessage = "ProcessLockerExceptionMessage";
        public const string pTimeout = "ProcessLockerTimeout";

        public static Process Create(Process process, object lockerId, string message, TimeSpan? timeout = null)
        {
            var locker = new Process(Name);
            locker.SetParameterValue(pProcess, process);
            locker.SetParameterValue(pLockerId, Convert.ToString(lockerId));
            locker.SetParameterValue(pMessage, message);
            locker.SetParameterValue(pTimeout, timeout ?? TimeSpan.FromSeconds(15));
            return locker;
        }
    }

    public partial class ProcessLockerHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(ProcessLockerHandler));

        private readonly Dictionary<string, SemaphoreSlim> locks = new Dictionary<string, SemaphoreSlim>();

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey(ProcessLockerStarterProcess.Name, null));
            return keys;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            var locked = (Process)process.GetParameterValue(ProcessLockerStarterProcess.pProcess);
            var id = (string)process.GetParameterValue(ProcessLockerStarterProcess.pLockerId);
            SemaphoreSlim gate;
            lock (locks)
            {
                if (!locks.TryGetValue(id, out gate))
                    locks.Add(id, gate = new SemaphoreSlim(1, 1));
            }
            if (!gate.Wait((TimeSpan)process.GetParameterValue(ProcessLockerStarterProcess.pTimeout)))
                throw new ClientInformationException((string)process.GetParameterValue(ProcessLockerStarterProcess.pMessage), "Ошибка выполнения операции");
            try
            {
                processOutput.SetResult(process, locked.Run()[locked]);
            }
            finally
            {
                gate.Release();
            }
        }
    }
}
