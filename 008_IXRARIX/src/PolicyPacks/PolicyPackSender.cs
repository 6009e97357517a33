/*
 * Runs on a pool thread and hands policy packs out one at a time. TryGetTimeout sets the cycle
 * length from the company's SMTP settings XML and asks the background worker to process this task
 * now. Under the write lock of packLock, Send either dispatches the held pack or selects the first
 * unfinished one into the field. The PolicyPack property reads and writes the same field under
 * that lock.
 */
using System;
using System.Threading;
using RaldaVia.Entities;
using RaldaVia.Common;
using IXRARIX.Entities;
using RaldaVia.SDProcessing;
using GEst.Entities;
using GEst.Expression;
using RaldaVia.Server;
using RaldaVia.Common.Logging;
using QueryModel;
using FilterModel;
using ValueModel;

namespace PolicyPacks
{
	/// <summary>
    /// Холдер для отправки пакета полисов
	/// </summary>
	public class PolicyPackSender: PoolThreadBase
	{

        private POLICY_PACK policyPack;
        /// <summary>
        /// Send reads the field directly rather than through this property because it already holds
        /// the write lock. A ReaderWriterLockSlim with the default recursion policy throws when a
        /// thread holding the write lock asks for the read lock.
        /// </summary>
        public POLICY_PACK PolicyPack
        {
            get
            {
                packLock.EnterReadLock();
                try
                {
                    return policyPack;
                }
                finally
				{
					packLock.ExitReadLock();
				}
			}
            set
            {
                packLock.EnterWriteLock();
                try
                {
                    policyPack = value;
                }
                finally
				{
					packLock.ExitWriteLock();
				}
			}
		}
		#region constants

		public PolicyPackSender(string threadName, COMPANY_SETTINGS cs)
			: base(threadName)
        {
            packLock = new ReaderWriterLockSlim();
			companySettings = cs;
        }

		#endregion

		#region overrides
		/// <summary>
		/// Always returns true: a failure from the worker call is logged and swallowed. The sleep
		/// time is set before that call, so it holds either way.
		/// </summary>
		protected override bool TryGetTimeout(out TimeSpan sleepTime)
		{
            sleepTime = TimeSpan.FromSeconds(SpfUtility.GetPolicyPackDispatcherCycleTimeSec(XmlUtility.GetDataFromXmlString(companySettings.xmlSEND_SMTP)));
			try
			{
                SmEntry.SuperBackground_Tasks_Worker.ProcessHolderTask_Now(this);
				return true;
			}
			catch (Exception ex)
			{
				Log.Error("PolicyPackSendHolder", ExceptionUtility.GetExceptionFullInnerMessages(ex), LogLevel.ERROR);
			}
			return true;
		}
		#endregion

        const int TRY_DELAY = 30;

        const string ParentClassInfoName = "IES.POLICY_PACK";
        static TimeSpan defaultTimeout;
        ReaderWriterLockSlim packLock;

		COMPANY_SETTINGS companySettings;

        /// <summary>
        /// With a pack held, the pack is written out and deleted; with none, the first unfinished
        /// pack is selected for a later call. On both early-return paths, the field is replaced by
        /// a newly created POLICY_PACK.
        /// </summary>
        public void Send()
        {
            SessionHandle contextValues = new SessionHandle();
            try
            {
                packLock.EnterWriteLock();

                try
                {
					if (policyPack != null)
					{
                        CmdServer.AsynchMetaObjectManager.SetMetaObjectIsFinished(policyPack, true);
                        string FN = IESUtility.GetPolicyPackFilename(policyPack);
                        // The content is saved to a file only when the check returns something
                        // other than 1. The pack is marked finished and deleted either way.
                        if (XmlUtility.IsXmlExchangeMessage(policyPack.xmlDATA) != 1)
                        {
                            SmEntry.Files.SaveFile(CmdServer.CurrentServerModuleHandler.MainSchema, FN, (byte[])policyPack.xmlDATA, CompanySettingsHolder.CurrentHolder.GetxmlSEND_SMTPValue(companySettings.ID));
                        }

						CmdServer.AsynchMetaObjectManager.SetMetaObjectIsFinished(policyPack, true);
                        SmEntry.Data_Modify.DeleteMetaDataInformation(policyPack);
						policyPack = (POLICY_PACK)SmEntry.OM.CreateNew(ParentClassInfoName);
						return;
					}
					//берем первый не отправленный пакет
					EntityQuery condition = new EntityQuery(ParentClassInfoName,
                        new FilterCondition(POLICY_PACK.siaIsFinished, new ConstantValue(false)));

                    SmEntry.Select.AddSortColumn(condition, POLICY_PACK.siaFILENAME, false);
                    SmEntry.Select.AddCondition(SmEntry.Select.GetConditionForColumn(condition, POLICY_PACK.siaIsFinished
                        ), POLICY_PACK.sipPRZCOD);
                    SmEntry.Select.AddCondition(SmEntry.Select.GetConditionForColumn(condition, POLICY_PACK.siaIsFinished
                        ), POLICY_PACK.sipSMOCOD);


                    // Only one row is fetched, so each call takes at most one pack.
                    condition.LimitResultTo = 1;
                    QueryResult result = SmEntry.Objects_Retrieval.Select(condition);
					if (result == null || result.objectsCount <= 0)
					{
						policyPack = (POLICY_PACK)SmEntry.OM.CreateNew(ParentClassInfoName);
						return;
					}
                    policyPack = (POLICY_PACK)result.GetMDSObject(0);

                }
                finally
                {
                    packLock.ExitWriteLock();
                }
            }
            finally
            {
				// The session handle is disposed whatever happens inside.
				if (contextValues != null)
					contextValues.Dispose();
			}
        }

		static PolicyPackSender()
		{
			defaultTimeout = TimeSpan.FromSeconds(TRY_DELAY);
		}
	}
}
