// Stand-in for the framework's ProcessResultInfo: a message (and caption) that a process's handler
// leaves in the output for the client to show when the process ends (it travels from the server to the client).
using System;

namespace RaldaVia.Common
{
    [Serializable]
    public partial class ProcessResultInfo
    {
        public const string OutputKey = "ProcessResultInfo";

        public ProcessResultInfo(string message, string caption = null)
        {
            Message = message;
            Caption = caption;
        }

        public string Message { get; private set; }
        public string Caption { get; private set; }

        public void DefineFor(ProcessOutput processOutput)
        {
            processOutput[OutputKey] = this;
        }
    }
}
