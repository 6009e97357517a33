using System;
using BusinessDiagramModel.Core;
using RaldaVia.Common;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// A process object's run through the diagram: the DIAGRAMM_PROCESS that brought it (null once it waits in a
    /// buffer), its object, and how it ended.
    /// </summary>
    public class ProcessInfo : BaseProcessInfo
    {
        public Process Process { get; set; }

        public ProcessOutput ProcessOutput { get; set; }

        public ProcessObject ProcessObject { get; set; }

        public bool IsCompleted { get; set; }

        public Exception Exception { get; set; }

        /// <summary>The object waits in a buffer item: the process that brought it returns.</summary>
        public bool IsBuffered { get; set; }

        /// <summary>The object's state is being sent to the diagram server: messages about it wait.</summary>
        public bool IsUploading { get; set; }
    }
}
