/*
 * Keeps one FomsMessagePackThread per message pack, in a map keyed by KeyProvider.Key of the pack
 * ID, and sends packs that arrive through the integration queue. Execute handles the
 * "FOMS_HL7_Send_Process" task: it sets the pack's FOMSAName and FOMSWName, then hands the pack to
 * FOMSManager.SendPacketToFOMS along with this holder, and passes every other task code to the
 * base map. EnqueuePack and GetPackThread register a thread only when the pack has none, and
 * RemovePack takes the entry out and stops its thread. When the removed thread has IsCompleted
 * set, RemovePack registers a new thread for the same pack at once. Pack threads reach the holder
 * through the static Instance, so a holder must be constructed before they dispatch.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using IXRARIX.Entities;
using System.Collections.Generic;
using System.Threading;
using FomsPackThreads;

namespace FomsHl7
{
    public class FomsMessagePackHolder : SettingsRuntime.SettingsMap<Guid, FomsMessagePackThread>
    {
        /// <summary>
        /// Set by the constructor, so the holder constructed last is the one reachable here; pack
        /// threads call RemovePack through it.
        /// </summary>
        public static FomsMessagePackHolder Instance;

        public FomsMessagePackHolder()
        {
            Name = "";
            Instance = this;
        }

        /// <summary>
        /// Остановка потоков обработки сообщения ЦС.
        /// </summary>
        protected override void StopAllThreads()
        {
            // Each registered thread is stopped with HolderBase.StopTimeout, and the map entries
            // themselves stay in place.
            foreach (var pair in innerHashtable)
            {
                HolderInternalQueue.Stop(pair.Value, HolderBase.StopTimeout);
            }

            PUnlockObject();
        }

        #region INTEGRATION-QUEUE BLOCK
        public override List<ProcessModel.ProcessDescriptor> GetProcessDefinitions()
        {
            List<ProcessModel.ProcessDescriptor> result = base.GetProcessDefinitions();

            result.Add(new ProcessModel.ProcessDescriptor("FOMS_HL7_Send_Process", "IES.FOMS_MESSAGE_PACK"));

            return result;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            // Only this task code is handled here; everything else goes to the base Execute below.
            if (In<string>.Do(process.Task.GetQueueProcessorDefCode()) == "FOMS_HL7_Send_Process")
            {
                // Turned off again in the finally block, so the flag is restored even when sending
                // throws.
                TuneDataJI.SetLogDBNull(true);

                Guid messagePackID = Guid.Empty;
                try
                {
                    COMPANY_SETTINGS companySettings = process.Param.Get("IES.COMPANY_SETTINGS") as COMPANY_SETTINGS;
                    // When the settings parameter is missing or the processed object is not a
                    // pack, the task does nothing and logs nothing.
                    if (companySettings != null && process.Task.GetProcessedObject() is FOMS_MESSAGE_PACK)
                    {
                        FOMS_MESSAGE_PACK messagePack = (FOMS_MESSAGE_PACK)process.Task.GetProcessedObject();
                        messagePack.SetFOMSAName(FOMSHelper.GetFOMSCode());
                        FOMSHelper.SetFOMSWName(messagePack);
                        // Read before sending so that the error log below can name the pack.
                        messagePackID = KeyProvider.Key(messagePack.GetID());

                        FOMSManager.SendPacketToFOMS(this, messagePack, companySettings);
                    }
                }
                catch (Exception e)
                {
                    // Send errors are logged and not rethrown, and this task writes nothing to
                    // output on either outcome.
                    Log.WriteErrorLog(String.Format("Ошибка отправки пакета {0}: {1}", messagePackID, LogEx.BuildTextValue(e)), "FMPP", LogLevel.Error);
                }
                finally
                {
                    TuneDataJI.SetLogDBNull(false);
                }
            }
            else
            {
                base.Execute(process, output);
            }
        }
        #endregion

        #region PUBLIC BLOCK
        /// <summary>
        /// Запихивает сообщения с тикетами второго прохода в поток холдера.
        /// </summary>
        /// <param name="fmp">Пакет сообщения ЦС с тикетами.</param>
        public void EnqueuePack(FOMS_MESSAGE_PACK fmp, COMPANY_SETTINGS cs)
        {
            PLockObject();
            try
            {
                // Registers the pack with the finish check on and isWithoutWaitTime true; if the
                // pack already has a thread, nothing changes and cs is ignored.
                AddConIn(fmp, cs, true, true);   
            }
            finally
            {
                PUnlockObject();
            }
        }

        /// <summary>
        /// Получает поток Con по ID пакета ЦС.
        /// </summary>
        /// <param name="fmp">Пакет сообщения ЦС с тикетами.</param>
        /// <param name="cs">Настройки компании.</param>
        /// <returns>Соответствующий запросу поток Con.</returns>
        public FomsMessagePackThread GetPackThread(FOMS_MESSAGE_PACK fmp, COMPANY_SETTINGS cs)
        {
            PLockObject();
            try
            {
                if (innerHashtable == null)
                {
                    // The message carries the holder's state code and status, so a call made while
                    // the map is not set up is reported with that context.
                    throw new Exception(String.Format("Ошибка получения потоков, состояние холдера {0}: {1}, innerHashtable == null", StateMachine.GetStatus(this.SafeGetStateMachine()).Code, this.SafeGetStateMachine().Status));
                }

                // Makes sure an entry exists (a new one has both flags off), so the lookup below
                // finds the pack; an existing thread is returned unchanged.
                AddConIn(fmp, cs, false, false);

                return innerHashtable[KeyProvider.Key(fmp.GetID())];
            }
            finally
            {
                PUnlockObject();
            }
        }

        /// <summary>
        /// Проводит окончательную обработку пакета с ответом от ЦС и останавливает поток для этого пакета.
        /// </summary>
        /// <param name="fmp">Пакет сообщения ЦС с тикетами.</param>
        public void RemovePack(FOMS_MESSAGE_PACK fmp)
        {
            FomsMessagePackThread fmppt = null;
            // Takes an upgradeable read lock: the lookup runs under it, and PLockCookie upgrades
            // to a write lock only for the removal and the re-registration.
            PLockObject(LockThreadMode.UpgradeableReaderLock);
            try
            {
                // The pack must already be registered. The thread is kept in a local so that it
                // can be stopped after both locks are released.
                fmppt = innerHashtable[KeyProvider.Key(fmp.GetID())];
                LockCookie lc = PLockCookie();
                try
                {
                    innerHashtable.Remove(KeyProvider.Key(fmp.GetID()));

                    // A thread whose reply files did not appear in time has IsCompleted set. It is
                    // replaced by a new thread for the same pack with the finish check on and
                    // isWithoutWaitTime false.
                    if (fmppt.IsCompleted)
                    {
                        AddConIn(fmp, fmppt.CompanySettings, true, false);
                    }
                }
                finally
                {
                    PUnlockCookie(ref lc);
                }
            }
            finally
            {
                PUnlockObject();
            }
            if (fmppt != null)
            {
                // Stopping runs outside the lock, so waiting up to StopTimeout does not block
                // other holder calls. RemovePack is also called from the pack's own thread.
                HolderInternalQueue.Stop(fmppt, HolderBase.StopTimeout);
            }
        }
        #endregion

        #region PRIVATE BLOCK
        private void AddConIn(FOMS_MESSAGE_PACK fmp, COMPANY_SETTINGS cs, bool isGoCheckFinish, bool isWithoutWaitTime)
        {
            // A duplicate pack ID is ignored, which keeps one thread per pack.
            if (!innerHashtable.ContainsKey(KeyProvider.Key(fmp.GetID())))
            {
                FomsMessagePackThread fmppt = new FomsMessagePackThread("FomsMessagePackPoolThread", fmp, cs, isWithoutWaitTime);
                HolderInternalQueue.GoCheckFinish(fmppt, isGoCheckFinish);
                // The entry is added before Start, so a thread that dispatches at once and calls
                // RemovePack finds itself in the map.
                innerHashtable.Add(KeyProvider.Key(fmp.GetID()), fmppt);
                HolderInternalQueue.Start(fmppt);
            }
        }
        #endregion
    }
}
