/*
 * Client-side handler for diagram-process validation notifications; its only notify key is
 * OpenDiagramEditor, built with a null second argument.
 */
using GEst.Common;
using IXRARIX.Entities.Handlers;
using System.Collections.Generic;

namespace IXRARIX.Client.Handlers
{
    class ValidateDiagramProcessesClientHandler : ValidateDiagramProcessesNotifyHandler
    {
        public override List<ProcessKey> GetNotifyKeys()
        {
            var keys = new List<ProcessKey>();
            keys.Add(new ProcessKey("OpenDiagramEditor", null));
            return keys;
        }
    }
}
