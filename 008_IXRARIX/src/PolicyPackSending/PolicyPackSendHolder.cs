/*
 * Runs one PolicyPackSender per online company setting, keyed by company id, and lets callers
 * restart a sender or read and replace its current policy pack. Senders are created and started in
 * RestoreState and signalled to stop in StopThreads.
 */
using FOMS.Common;
using FOMS.Entities;
using IXRARIX.Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.DBProcessing;
using RaldaVia.DBProcessing.Services;
using RaldaVia.Kernel;
using RaldaVia.Kernel.Structures;
using RaldaVia.KernelX.Constants;
using RaldaVia.KernelX.Services;
using RaldaVia.KernelX.Structures;
using FilterModel;
using PolicyPacks;
using QueryModel;
using ValueModel;

namespace PolicyPackSending
	{
	internal partial class PolicyPackSendHolder : HolderBase
		{
		public PolicyPackSendHolder()
			{
			this.sendThreads = new Dictionary<Guid, PolicyPackSender>();
			this.SetCustomAlias("PolicyPackSendHolder");
			// Stores this instance in currentHolder when the holder is constructed.
			currentHolder = this;
			}

		public override IList<HandlerKey> GetHandlerTypes()
			{
			IList<HandlerKey> processNames = base.GetHandlerTypes();
			processNames.Add(ProcessFunctions.CompanySettingsHolder);
			processNames.Add(new HandlerKey("IES", "RabbitMQHolder"));
			processNames.Add(new HandlerKey("IES", "RabbitWatcherHolder"));
			return processNames;
			}

		protected override void RestoreState(Dictionary<string, object> parameters)
			{
			base.RestoreState(parameters);
			// Loads only online company settings, with just the wait time and company columns.
			// Dictionary.Add throws ArgumentException if two settings share a company id.
			EntityQuery filterKernelX = new EntityQuery("IES.COMPANY_SETTINGS", new FilterCondition(COMPANY_SETTINGS.siaIsOnline, new ConstantValue(true)));
			filterKernelX.AddColumns(new AttributeList());
			filterKernelX.Columns.Add(COMPANY_SETTINGS.siaWaitTime);
			filterKernelX.Columns.Add(COMPANY_SETTINGS.sipCompany);
			foreach (COMPANY_SETTINGS companySetting in filterKernelX.GetEnumerable())
				{
				PolicyPackSender thread = new PolicyPackSender("PolicyPackSendHolderThread", companySetting);
				this.sendThreads.Add(companySetting.sipCompany.ToGuid(), thread);
				thread.Start();
				}
			}

		protected override void StopThreads()
			{
			foreach (KeyValuePair<Guid, PolicyPackSender> thread in this.sendThreads)
				{
				// Signals each sender with HolderBase.RequestStop and then marks the holder
				// stopped. Entries stay in sendThreads.
				thread.Value.Stop(HolderBase.RequestStop);
				}
			((IHolder)this).SetStopped();
			}

		public void RestartThread(Guid siaId)
			{
			// Does nothing for an unknown company id. Otherwise it stops the old sender and starts
			// a new one built from the setting that CompanySettingsHolder.CurrentHolder returns
			// for that id's string form.
			if (this.sendThreads.ContainsKey(siaId))
				{
				this.sendThreads[siaId].Stop();
				this.sendThreads[siaId] = new PolicyPackSender("PolicyPackSendHolderThread", CompanySettingsHolder.CurrentHolder.GetValue(siaId.ToString()));
				this.sendThreads[siaId].Start();
				}
			}

		public POLICY_PACK GetPolicyPack(Guid siaId)
			{
			if (this.sendThreads.ContainsKey(siaId))
				{
				// Returns the sender's current pack, or null when no sender exists for the id.
				return this.sendThreads[siaId].CurrentPolicyPack;
				}
			return null;
			}

		public void SetPolicyPack(Guid siaId, POLICY_PACK policyPack)
			{
			if (this.sendThreads.ContainsKey(siaId))
				{
				// Ignores a company id that has no sender.
				this.sendThreads[siaId].SetPolicyPack(policyPack);
				}
			}
		}
	}
