/*
 * Extends the inherited connection manager holder so that its list of references also contains the
 * components diagram key.
 */
using GEst.Common;
using System.Collections.Generic;
using GEst;
using RaldaVia.Common;
using System.Net.Sockets;
using RaldaVia.Server.Holders;
using RaldaVia.Server;
using RaldaVia.Tools;
using RaldaVia.SDProcessing.Utilities;
using RaldaVia.SDProcessing;
using System.ServiceModel;
using IXRARIX.Entities;
using RaldaVia.Exceptions;

namespace IXRARIX.Server.Holders
{
    internal class ConnectionManagerHolder : RaldaVia.Server.Holders.ConnectionManagerHolder
    {
        public override IList<ComponentKey> GetReferences()
        {
            var list = base.GetReferences();
            // The inherited list is added to, not replaced, so every reference the base holder
            // returns is kept.
            list.Add(IXRARIX.Server.ProcessDiagram.ComponentsDiagram.Key);
            return list;
        }
    }
}
