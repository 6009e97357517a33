/*
 * Listens for notifications from a fixed set of eight named processes and reuses the behavior of
 * ValidateDiagramProcessesNotifyHandler for them.
 */
using IXRARIX.Entities.Handlers;
using GEst.Common;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers
{
	class ValidateDiagramProcessesServerHandler : ValidateDiagramProcessesNotifyHandler
	{
		public override List<ProcessKey> GetNotifyKeys()
		{
			// A fresh list is built instead of starting from base.GetNotifyKeys(), so no keys the
			// base class adds are included.
			List<ProcessKey> processKeys = new List<ProcessKey>();
			processKeys.Add(new ProcessKey("DIAGRAMM_PROCESS", null));
			processKeys.Add(new ProcessKey("FLK_Process", null));
			processKeys.Add(new ProcessKey("ImportSchet_Process", null));
			processKeys.Add(new ProcessKey("CreateHL7Message", null));
			processKeys.Add(new ProcessKey("SendHL7Message", null));
			processKeys.Add(new ProcessKey("UpdateSchet_Process", null));
			processKeys.Add(new ProcessKey("CreateFrzlMessage", null));
			processKeys.Add(new ProcessKey("DiagramProcessQueueResult", null));
			return processKeys;
		}
	}
}
