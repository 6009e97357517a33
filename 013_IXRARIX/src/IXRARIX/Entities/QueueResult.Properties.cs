using System.Collections.Generic;
using GEst.Common;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    public partial class QueueResult
    {
        public bool Success { get; set; }

        /// <summary>
        /// Result files by name.
        /// </summary>
        public Dictionary<string, SingleResult> Files { get; set; }

        /// <summary>
        /// Object the load created or changed.
        /// </summary>
        public STORE_ENGINE_BASE obj { get; set; }

        public string ZipName { get; set; }

        public string PartOfPath { get; set; }

        public object Tag { get; set; }

        public KernelId LoadHistoryID { get; set; }

        public int ArchiveUploadType { get; set; }
    }
}
