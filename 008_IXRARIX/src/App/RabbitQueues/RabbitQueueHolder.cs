/*
 * Tracks, for each active RabbitMQ queue entity, a map from consumer name to an int flag, and
 * starts or stops that queue's consumers through RabbitMqHolder. StartQueue registers an empty map
 * if needed and then starts consumers. StopQueue stops the per-slot consumers and the queue-level
 * one but keeps the map. TryLockEntry lets a consumer claim a name whose flag is absent or 2 by
 * setting the flag to 0, and the IQPRabbit processes read, toggle or clear these flags. Map access
 * runs under the inherited reader lock, which is upgraded to the writer lock only while a map is
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXRARIX;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Tools;
using RaldaVia.WebApi;
using GEst.Expression;


namespace App.RabbitQueues
{
	public partial class RabbitQueueHolder : CompanySettingsSource<RABBIT_QUEUE, Dictionary<string, int>>
	{
		public RabbitQueueHolder()
		{
			this.recoverRefresh("");
			selfReference = this;
			this.innerHashtable = new Dictionary<RABBIT_QUEUE, Dictionary<string, int>>();
		}

		public override List<ProcessDescriptor> GetProcessDefinitions()
		{
			List<ProcessDescriptor> list = base.GetProcessDefinitions();
			list.Add(new ProcessDescriptor("IQPRabbitStartH", "IES.INTEGRATION_QUEUE"));
			list.Add(new ProcessDescriptor("IQPRabbitStopH", "IES.INTEGRATION_QUEUE"));
			list.Add(new ProcessDescriptor("IQPRabbitGetListH", "IES.INTEGRATION_QUEUE"));
			list.Add(new ProcessDescriptor("IQPRabbitChangeIsDFelFlagH", "IES.INTEGRATION_QUEUE"));
			list.Add(new ProcessDescriptor("IQPRabbitWatcherPurge", "IES.INTEGRATION_QUEUE"));
			return list;
		}

		public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput output)
		{
			try
			{
				string processName = process.processName;
				// Names other than the five handled ones return at once without writing anything
				// to output.
				if (!(processName == "IQPRabbitStartH") && !(processName == "IQPRabbitStopH") && !(processName == "IQPRabbitGetListH") && !(processName == "IQPRabbitChangeIsDFelFlagH") && !(processName == "IQPRabbitWatcherPurge"))
				{
					return;
				}
				if (processName == "IQPRabbitStartH")
				{
					RABBIT_QUEUE rabbit_QUEUE = (RABBIT_QUEUE)process.from;
					this.StartQueue(rabbit_QUEUE);
					output.addParam(process, true);
					return;
				}
				if (processName == "IQPRabbitStopH")
				{
					RABBIT_QUEUE rabbit_QUEUE2 = (RABBIT_QUEUE)process.from;
					this.StopQueue(rabbit_QUEUE2);
					output.addParam(process, true);
					return;
				}
				if (processName == "IQPRabbitGetListH")
				{
					RABBIT_QUEUE rabbit_QUEUE3 = (RABBIT_QUEUE)process.from;
					Dictionary<string, int> dictionary = null;
					// The live flag map is returned, or null together with an error when the queue
					// is not registered.
					if (!this.innerHashtable.TryGetValue(rabbit_QUEUE3, out dictionary))
					{
						output.addParam("error", "Не найдено этой очереди среди запущенных");
					}
					output.addParam(process, dictionary);
					return;
				}
				if (processName == "IQPRabbitChangeIsDFelFlagH")
				{
					RABBIT_QUEUE rabbit_QUEUE4 = (RABBIT_QUEUE)process.from;
					string name = (string)process.getParamValue("name");
					Dictionary<string, int> dictionary2 = null;
					// Toggles the named consumer's flag so that 0 becomes 2 and any other value
					// becomes 0; a name missing from the map throws KeyNotFoundException, which
					// the catch turns into a false result.
					if (!this.innerHashtable.TryGetValue(rabbit_QUEUE4, out dictionary2))
					{
						output.addParam("error", "Не найдено этой очереди среди запущенных");
					}
					else if (dictionary2[name] == 0)
					{
						// A flag of 2 lets TryLockEntry claim the name again.
						dictionary2[name] = 2;
					}
					else
					{
						dictionary2[name] = 0;
					}
					output.addParam(process, dictionary2);
					return;
				}
				else
				{
					if (!(processName == "IQPRabbitWatcherPurge"))
					{
						return;
					}
					RABBIT_QUEUE rabbit_QUEUE5 = (RABBIT_QUEUE)process.from;
					Dictionary<string, int> dictionary3 = null;
					if (!this.innerHashtable.TryGetValue(rabbit_QUEUE5, out dictionary3))
					{
						output.addParam("error", "Не найдено этой очереди среди запущенных");
					}
					else
					{
						// Clearing removes every flag, so TryLockEntry can claim any consumer name
						// again; this branch writes no success result.
						dictionary3.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				output.addParam(process, false);
				output.addParam("error", ex.getFullInfo());
			}
		}

		public void StartQueue(RABBIT_QUEUE queueEntity)
		{
			this.acquireReaderLock();
			try
			{
				Dictionary<string, int> dictionary;
				// The reader lock is upgraded only for the Add and then downgraded, so the reader
				// lock is still held when startConsumers runs.
				if (!this.innerHashtable.TryGetValue(queueEntity, out dictionary))
				{
					LockCookie cookie = this.upgradeToWriterLock();
					try
					{
						this.innerHashtable.Add(queueEntity, new Dictionary<string, int>());
					}
					finally
					{
						this.downgradeFromWriterLock(ref cookie);
					}
				}
				// Consumers are started on every call, whether or not the queue was already
				// registered.
				RabbitMqIntegration.RabbitMqHolder.selfReference.startConsumers(queueEntity, true);
			}
			finally
			{
				this.releaseReaderLock();
			}
		}

		private void StopQueue(RABBIT_QUEUE queueEntity)
		{
			this.acquireReaderLock();
			try
			{
				Dictionary<string, int> comsumersDictionary;
				// For countParallelQueries 3 and The_КЬЮМН X, consumers X_0, X_1 and X_2 are
				// stopped, each under a briefly upgraded writer lock.
				if (this.innerHashtable.TryGetValue(queueEntity, out comsumersDictionary))
				{
					int i = 0;
					while (i < queueEntity.countParallelQueries)
					{
						LockCookie cookie = this.upgradeToWriterLock();
						try
						{
							RabbitMqIntegration.RabbitMqHolder.selfReference.stopConsumer(string.Format("{0}_{1}", queueEntity.The_КЬЮМН, i));
						}
						finally
						{
							this.downgradeFromWriterLock(ref cookie);
						}
						i++;
					}
				}
				// The consumer named by The_КЬЮМН alone is stopped even when the queue has no map,
				// and the map itself is not removed here.
				RabbitMqIntegration.RabbitMqHolder.selfReference.stopConsumer(queueEntity.The_КЬЮМН.ToString());
			}
			finally
			{
				this.releaseReaderLock();
			}
		}

		protected override void LoadFromDatabase(Dictionary<string, object> parameters)
		{
			base.LoadFromDatabase(parameters);
			EntityQuery query = new EntityQuery("IES.RABBIT_QUEUE");
			query.columns.Add(new all());
			query.columns.Add(new Path(new PathSegment[] { INTEGRATION_QUEUE.sicQueueResponses, new all() }));
			query.columns.Add(new Path(new PathSegment[] { INTEGRATION_QUEUE.sipEntityType, ENTITIES.siaEntName }));
			// Only queues with state 1 that also have siaIsUsingHolder set to true are started at
			// load.
			ConditionGroup condition = new ConditionGroup(GroupOperator.And);
			condition.Add(new EqualsCondition(INTEGRATION_QUEUE.sichState, new ConstantValue(1)));
			condition.Add(new EqualsCondition(RABBIT_QUEUE.siaIsUsingHolder, new ConstantValue(true)));
			query.condition = condition;
			foreach (EntityProxy item in query.execute())
			{
				RABBIT_QUEUE rABBIT_QUEUE = (RABBIT_QUEUE)(object)item;
				this.StartQueue(rABBIT_QUEUE);
			}
		}

		protected override void StopAllQueues()
		{
			// Enumerating Keys while calling StopQueue is possible because StopQueue itself adds
			// and removes no entries.
			foreach (RABBIT_QUEUE rabbit_QUEUE in this.innerHashtable.Keys)
			{
				this.StopQueue(rabbit_QUEUE);
			}
			base.StopAllQueues();
		}

		protected override void ResetState()
		{
			base.ResetState();
			// Replaces the map without stopping consumers; StopAllQueues does the stopping.
			this.innerHashtable = new Dictionary<RABBIT_QUEUE, Dictionary<string, int>>();
		}

		public override IList<HolderName> GetHolderNames()
		{
			IList<HolderName> list = base.GetHolderNames();
			list.Add(new HolderName("IES", "RabbitMQHolder"));
			return list;
		}

		/// <summary>
		/// Returns true and sets the flag to 0 when the name is absent or flagged 2; a flag of 0 or
		/// any other value, or an unregistered queue, gives false. For example, a fresh name
		/// succeeds once, then fails until its flag is toggled to 2 or the map is purged.
		/// </summary>
		public bool TryLockEntry(RABBIT_QUEUE queue, string consumerName)
		{
			this.acquireReaderLock();
			try
			{
				Dictionary<string, int> dictionary;
				if (this.innerHashtable.TryGetValue(queue, out dictionary))
				{
					int num;
					if (!dictionary.TryGetValue(consumerName, out num) || num == 2)
					{
						LockCookie cookie = this.upgradeToWriterLock();
						try
						{
							dictionary[consumerName] = 0;
						}
						finally
						{
							this.downgradeFromWriterLock(ref cookie);
						}
						return true;
					}
				}
			}
			finally
			{
				this.releaseReaderLock();
			}
			return false;
		}
	}
}
