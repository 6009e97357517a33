/*
 * Keeps one queue manager per folder queue, keyed by the entity's The_КЬЮМН value, and drives the
 * managers through the IQPFolderStart, IQPFolderStop and IQPFolderInfo processes. LoadFromDatabase
 * registers a manager for each active folder queue but does not start it. StartFolderQueue
 * replaces a manager and starts the new one under the writer lock. StopFolderQueue stops a manager
 * but keeps it registered, GetFileFlags returns a copy of a manager's badItems counts, and
 * StopAllQueues stops every registered manager before the base shutdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ds;
using IXRARIX;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Tools;
using RaldaVia.WebApi;
using GEst.Expression;
using RaldaVia.Common.Logging;

namespace App.FolderQueues
{
	public sealed partial class FolderQueueHolder : CompanySettingsSource<Guid, object>
    {
		/// <summary>
		/// selfReference is pointed at this instance, and LoadFromDatabase registers queues through
		/// it.
		/// </summary>
		public FolderQueueHolder()
		{
			this.recoverRefresh("");
            selfReference = this;
            innerHashtable = new Dictionary<Guid, Object>();
		}

		/// <summary>
		/// Only swaps in an empty map; running managers are stopped by StopAllQueues, not here.
		/// </summary>
		protected override void ResetState()
		{
			base.ResetState();
			innerHashtable = new Dictionary<Guid, Object>();
		}

		public void StartFolderQueue(FOLDER_QUEUE queueEntity)
		{
			this.acquireWriterLock();
			try
			{
				object obj;
				// An existing manager is stopped and removed first because newProcess uses
				// Dictionary.Add, which throws when the key is already present.
				if (innerHashtable.TryGetValue(queueEntity.The_КЬЮМН, out obj))
				{
					((KeyDblQueueMgr)obj).stop();
					this.innerHashtable.Remove(queueEntity.The_КЬЮМН);
				}
				this.newProcess(queueEntity).start();
				VCLog.log(string.Concat(new string[]
				{
					"Очередь ",
					queueEntity.name,
					" запущена"
				}), "Очередь робота папки", LogLevel.Info);
				return;
			}
			catch (Exception ex)
            {
				// Failures are not rethrown: the queue state is set to 0 and the error is
				// delegated and logged, so ExecuteProcess still reports true for IQPFolderStart.
				IntegrationQueueState.setState(queueEntity.id, 0);
				IESController.delegateErrorFolderQueue(queueEntity);
				VCLog.error(ex.Message);
				return;
			}
			finally
			{
				this.releaseWriterLock();
			}
		}

		public void StopFolderQueue(FOLDER_QUEUE queueEntity)
		{
			this.acquireWriterLock();
			try
			{
				object obj;
				// The manager stays in the map after stopping, so GetFileFlags still answers for
				// it and the next start replaces it.
				if (innerHashtable.TryGetValue(queueEntity.The_КЬЮМН, out obj))
				{
					((KeyDblQueueMgr)obj).stop();
				}
				VCLog.log(string.Concat(new string[]
				{
					"Очередь ",
					queueEntity.name,
					" остановлена"
				}), "Очередь робота папки", LogLevel.Info);
			}
			finally
			{
				this.releaseWriterLock();
			}
		}

		public override IList<HolderName> GetHolderNames()
		{
			IList<HolderName> list = base.GetHolderNames();
			list.Add(new HolderName("IES", "CompanySettingsHolder"));
			list.Add(new HolderName("IES", "SchetQueueHolder"));
			return list;
		}

		public Dictionary<string, int> GetFileFlags(Guid folderId)
		{
			object obj;
			// Returns a new dictionary copied from badItems, or null when no manager is registered
			// for folderId; no lock is taken here.
			if (this.innerHashtable.TryGetValue(folderId, out obj))
			{
				return ((KeyDblQueueMgr)obj).badItems.ToDictionary((KeyValuePair<string, int> a) => a.Key, (KeyValuePair<string, int> a) => a.Value);
			}
			return null;
		}

		protected override void LoadFromDatabase(Dictionary<string, object> parameters)
		{
			base.LoadFromDatabase(parameters);
			EntityQuery query = new EntityQuery("IES.FOLDER_QUEUE");
			query.columns.Add(new all());
			query.columns.Add(new Path(new PathSegment[] { INTEGRATION_QUEUE.sicQueueResponses, new all() }));
			query.columns.Add(new Path(new PathSegment[] { INTEGRATION_QUEUE.sipEntityType, ENTITIES.siaEntName }));
			// Only queues with state 1 are loaded, and each gets a registered manager that is not
			// started here.
			query.condition = new EqualsCondition(INTEGRATION_QUEUE.sichState, new ConstantValue(1));
			foreach (EntityProxy item in query.execute())
			{
				FOLDER_QUEUE folderQueue = (FOLDER_QUEUE)(object)item;
				selfReference.newProcess(folderQueue);
			}
		}

		protected override void StopAllQueues()
		{
			foreach (object obj in innerHashtable.Values)
			{
				((KeyDblQueueMgr)obj).stop();
			}
			base.StopAllQueues();
		}

		public override List<ProcessDescriptor> GetProcessDefinitions()
		{
			List<ProcessDescriptor> list = base.GetProcessDefinitions();
			list.Add(new ProcessDescriptor("IQPFolderStart", "IES.INTEGRATION_QUEUE"));
			list.Add(new ProcessDescriptor("IQPFolderStop", "IES.INTEGRATION_QUEUE"));
			list.Add(new ProcessDescriptor("IQPFolderInfo", "IES.INTEGRATION_QUEUE"));
			return list;
		}

		/// <summary>
		/// Adds the manager under The_КЬЮМН; a second manager for the same key makes Add throw, so
		/// StartFolderQueue removes the old one first.
		/// </summary>
		private KeyDblQueueMgr newProcess(FOLDER_QUEUE queueEntity)
		{
			KeyDblQueueMgr result = new KeyDblQueueMgr(queueEntity);
			innerHashtable.Add(queueEntity.The_КЬЮМН, result);
			return result;
		}


		public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput output)
		{
			try
			{
				string processName = process.processName;
				if (processName == "IQPFolderStart")
				{
					this.StartFolderQueue((FOLDER_QUEUE)process.from);
				}
				else if (processName == "IQPFolderStop")
				{
					this.StopFolderQueue((FOLDER_QUEUE)process.from);
				}
				else if (processName == "IQPFolderInfo")
				{
					// This branch takes its key from an INTEGRATION_QUEUE cast, while the other
					// two branches cast to FOLDER_QUEUE.
					output.addParam("BadFiles", this.GetFileFlags(((INTEGRATION_QUEUE)process.from).The_КЬЮМН));
				}
				// Any process name, including an unrecognised one, ends with a true result unless
				// an exception escaped.
				output.addParam(process, true);
			}
			catch (Exception ex)
			{
				output.addParam(process, false);
				output.addParam("error", ex.getFullInfo());
			}
		}
	}
}
