// Stand-in for the framework's entity protocol (RaldaVia.Entities.Protocol.Communicator): a process is
// prepared for sending, then run on the application server; the answer is its result.
using System;
using RaldaVia.Common;

namespace RaldaVia.Entities.Protocol
{
    public static partial class Communicator
    {
        /// <summary>The process as it is sent (the Remoting channel serializes it).</summary>
        public static object Prepare(Process process)
        {
            return process;
        }

        /// <summary>Runs the prepared process on the server and answers its result; the server's first error is thrown (the
        /// client's answer taking, which shows errors, is not gone through).</summary>
        public static object Excute(object prepared, Process process)
        {
            ProcessOutput output = RaldaVia.Client.RemoteServer.Execute((Process)prepared);
            if (output.Errors.Count > 0)
                throw new InvalidOperationException(output.Errors[0]);
            return output[process];
        }
    }
}
