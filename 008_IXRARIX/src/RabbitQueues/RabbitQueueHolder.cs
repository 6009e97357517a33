/*
 * Keeps, for each web service, a map from command name to an integer flag, and serves the server
 * processes that start, stop, list, toggle and clear those maps. StartQueue creates a service's
 * map, and TryActivateItem then admits each command through that map. A command is admitted when
 * it is absent or flagged 2, and admitting it sets it to 0. The toggle and purge processes change
 * those flags from outside. Reads take the reader lock and upgrade to the writer lock only to
 * change a map.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.Managers;
using RaldaVia.Log;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using System.ServiceModel;
using FOMS.Common.WebAPI.IES.Contracts.Items;
using RaldaVia.Common.MongoDB.REST;
using System.Threading;
using RaldaVia.Common.Messaging.RabbitMQ;
using FOMS.Common.IES.MongoDB;
using Integration;

namespace RabbitQueues
{
	/// <summary>
	/// Each value maps a command name to its flag, where 0 blocks TryActivateItem for that command
	/// and 2 lets it through again.
	/// </summary>
	public class RabbitQueueHolder : RecordCacheBase<IESWebService, Dictionary<string, int>>
	{
		public RabbitQueueHolder()
		{
			Logs.AddMessage(this, "Холдер премодерации очередей Rabbit");
			instance = this;
			innerHashtable = new Dictionary<IESWebService, Dictionary<string, int>>();
		}

		/// <summary>
		/// Adds five process names to those found from attributes, all under IES.INTEGRATION_QUEUE;
		/// ExecuteProcess handles exactly these five.
		/// </summary>
		public override List<ActionDescriptor> GetProcessDefinitions()
		{
			List<ActionDescriptor> result = this.GetProcessCollectionListFromAttributes();
			result.Add(new ActionDescriptor("IQPRabbitStartH", "IES.INTEGRATION_QUEUE"));
			result.Add(new ActionDescriptor("IQPRabbitStopH", "IES.INTEGRATION_QUEUE"));
			result.Add(new ActionDescriptor("IQPRabbitGetListH", "IES.INTEGRATION_QUEUE"));
			result.Add(new ActionDescriptor("IQPRabbitChangeIsDFelFlagH", "IES.INTEGRATION_QUEUE"));
			result.Add(new ActionDescriptor("IQPRabbitWatcherPurge", "IES.INTEGRATION_QUEUE"));
			return result;
		}

		public override void ExecuteProcess(Process process, ProcessOutput output)
		{
			try
			{
				// Dispatch is by process name; any other name falls through every branch and sends
				// no output.
				string procName = Server.Instance.GetProcessName(process);
				if (procName == "IQPRabbitStartH")
				{
					var proc = (IESWebService)Server.Instance.GetObject(process);
					// Starting only attaches this holder as a handler for the service; the map
					// itself is created in StartQueue.
					Server.Instance.AttachHandlerByName(this, proc);
					Server.Instance.SendOutput(output, process, true);
				}
				else if (procName == "IQPRabbitStopH")
				{
					var proc = (IESWebService)Server.Instance.GetObject(process);
					Server.Instance.DetachHandlerByName(this, proc);
					Server.Instance.SendOutput(output, process, true);
				}
				else if (procName == "IQPRabbitGetListH")
				{
					var proc = (IESWebService)Server.Instance.GetObject(process);
					Dictionary<string, int> val;
					// When the service has no map, the error text is sent and execution still goes
					// on to send val, which is then null.
					if (!this.innerHashtable.TryGetValue(proc, out val))
						Server.Instance.SendOutput(output, "error", "Не найдено этой очереди среди запущенных");
					Server.Instance.SendOutput(output, process, val);
				}
				else if (procName == "IQPRabbitChangeIsDFelFlagH")
				{
					var proc = (IESWebService)Server.Instance.GetObject(process);
					string queueName = (string)Server.Instance.GetAttribute(process, "name");
					Dictionary<string, int> val;
					if (!this.innerHashtable.TryGetValue(proc, out val))
						Server.Instance.SendOutput(output, "error", "Не найдено этой очереди среди запущенных");
					else
					{
						// Toggles the flag: 0 becomes 2 and any other value becomes 0, so 2 turns
						// into 0 and the command is refused until toggled again. A name not in the
						// map throws KeyNotFoundException, which the catch reports as false plus
						// the error text.
						if (val[queueName] == 0)
							val[queueName] = 2;
						else
							val[queueName] = 0;
					}
					Server.Instance.SendOutput(output, process, val);
				}
				else if (procName == "IQPRabbitWatcherPurge")
				{
					var proc = (IESWebService)Server.Instance.GetObject(process);
					Dictionary<string, int> val;
					if (!this.innerHashtable.TryGetValue(proc, out val))
						Server.Instance.SendOutput(output, "error", "Не найдено этой очереди среди запущенных");
					else
					{
						// Clearing drops every flag, so each command is admitted again on its next
						// TryActivateItem call; nothing is sent when this succeeds.
						val.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception in the branches above is reported as false followed by the
				// exception details under "error".
				Server.Instance.SendOutput(output, process, false);
				Server.Instance.SendOutput(output, "error", ExceptionManager.GetInfo(ex));
			}
		}

		/// <summary>
		/// The invoke message is sent with true whether the map was just created or already
		/// existed.
		/// </summary>
		public void StartQueue(IESWebService origin)
		{
			AcquireReaderLock();
			try
			{
				Dictionary<string, int> queueDict;
				if (!innerHashtable.TryGetValue(origin, out queueDict))
				{
					LockCookie cookie = UpgradeToWriterLock();
					try
					{
						innerHashtable.Add(origin, new Dictionary<string, int>());
					}
					finally
					{
						DowngradeFromWriterLock(ref cookie);
					}
				}
				RabbitMqHolder.instance.SendInvoqeMessage(origin, true);
			}
			finally
			{
				ReleaseReaderLock();
			}
		}

		/// <summary>
		/// For a known service, purges the numbered queues base_0 to base_(n-1), with n read from
		/// QueueCount on each pass, and then purges the base queue itself even when the service is
		/// unknown. For example, a QueueCount of 3 purges X_0, X_1 and X_2, then X.
		/// </summary>
		private void purgeQueue(IESWebService origin)
		{
			AcquireReaderLock();
			try
			{
				Dictionary<string, int> queueDict;
				if (innerHashtable.TryGetValue(origin, out queueDict))
				{
					for (int i = 0; i < Convert.ToInt32(origin.QueueCount); i++)
					{
						LockCookie cookie = UpgradeToWriterLock();
						try
						{
							RabbitMqHolder.instance.PurgeQueue(
								string.Format("{0}_{1}", FOMSMongoRabbitHelper.ConstructQueueName(origin.OwnerID), i));
						}
						finally
						{
							DowngradeFromWriterLock(ref cookie);
						}
					}
				}
				RabbitMqHolder.instance.PurgeQueue(
							FOMSMongoRabbitHelper.ConstructQueueName(origin.OwnerID).ToString());
			}
			finally
			{
				ReleaseReaderLock();
			}
		}

		protected override void InitializeSettings(Dictionary<string, object> properties)
		{
			base.InitializeSettings(properties);
			// Selects queue rows with State 1 whose joined service is enabled, together with all
			// columns of that service, and attaches this holder to each service returned.
			EntityQuery query = new EntityQuery("IES.RABBIT_QUEUE");
			query.Fields.Add(new AllColumns());
			query.Fields.Add(new ConditionGroup(new Condition[] { RabbitQueueFields.Service, new AllColumns() }));
			query.Fields.Add(new ConditionGroup(new Condition[] { RabbitQueueFields.ServiceId, QueryType.Inner }));
			ParameterCollection filter = new ParameterCollection(LogicalOperator.And);
			filter.Add(new FilterClause(RabbitQueueFields.State, new ConstantCondition(1)));
			filter.Add(new FilterClause(IESWebService.IsEnabledField, new ConstantCondition(true)));
			query.Filter = filter;

			foreach (IESWebService proc in query.Execute())
			{
				Server.Instance.AttachHandlerByName(this, proc);
			}
		}

		protected override void OnStop()
		{
			// Detaches every service that has a map, and only then releases the locks this holder
			// registered.
			foreach (var proc in innerHashtable.Keys)
			{
				Server.Instance.DetachHandlerByName(this, proc);
			}

			ReleaseAllRegisteredLocks();
		}

		protected override void ClearInnerHashtable()
		{
			base.ClearInnerHashtable();
			// After the base clear, the field gets a new empty dictionary, so later lookups find
			// no services until StartQueue runs again.
			this.innerHashtable = new Dictionary<IESWebService, Dictionary<string, int>>();
		}
		public override IList<ServicePortion> GetServicePortionList()
		{
			IList<ServicePortion> result = this.GetServicePortionListFromAttributes();
			// Adds the IES/RabbitMQHolder portion to those found from attributes.
			result.Add(new ServicePortion("IES", "RabbitMQHolder"));
			return result;
		}

		/// <summary>
		/// Returns true only when the service has a map and the command is absent or flagged 2, and
		/// it stores 0 for that command. For example, the first call for "x" returns true, a second
		/// call returns false, and after the flag is toggled to 2 the next call returns true again.
		/// An unknown service always gets false.
		/// </summary>
		public bool TryActivateItem(IESWebService origin, string command)
		{
			AcquireReaderLock();
			try
			{
				Dictionary<string, int> queueDict;
				if (innerHashtable.TryGetValue(origin, out queueDict))
				{
					int val;
					if (!queueDict.TryGetValue(command, out val) || val == 2)
					{
						LockCookie cookie = UpgradeToWriterLock();
						try
						{
							// Checks again under the writer lock, because another caller may have
							// stored 0 before the upgrade; without this check two callers could
							// both get true.
							if (queueDict.TryGetValue(command, out val) && val != 2)
								return false;
							queueDict[command] = 0;
						}
						finally
						{
							DowngradeFromWriterLock(ref cookie);
						}
						return true;
					}
				}
			}
			finally
			{
				ReleaseReaderLock();
			}

			return false;
		}
	}
}
