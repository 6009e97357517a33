// Stand-ins for the framework's client processes of a background run (RaldaVia.Processes): the monitor the client
// shows for a run (its Guid, the server's ID and a caption), the result to show under a caption once it is done (a
// process for the client to run, such as opening the report), and a packed failure to show.
using System;
using RaldaVia.Common;

namespace RaldaVia.Processes
{
    public static partial class AddClientMonitorProcess
    {
        public const string Name = nameof(AddClientMonitorProcess);

        public static Process Create(Guid processGuid, Guid serverId, string caption)
        {
            var process = new Process(Name) { SendOnServer = false };
            process.SetParameterValue("ProcessGuid", processGuid);
            process.SetParameterValue("ServerID", serverId);
            process.SetParameterValue("Caption", caption);
            return process;
        }
    }

    public static partial class AddClientResultProcess
    {
        public const string Name = nameof(AddClientResultProcess);

        public static Process Create(Process result, string caption, string group)
        {
            var process = new Process(Name, result) { SendOnServer = false };
            process.SetParameterValue("Caption", caption);
            process.SetParameterValue("Group", group);
            return process;
        }
    }

    public static partial class ShowProcessErrorOnClientProcess
    {
        public const string Name = nameof(ShowProcessErrorOnClientProcess);

        public static Process Create(PackedProcessException exception)
        {
            return new Process(Name, exception) { SendOnServer = false };
        }
    }
}
