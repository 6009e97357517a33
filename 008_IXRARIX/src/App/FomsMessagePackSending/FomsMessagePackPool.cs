/*
 * Keeps one worker thread per FOMS message pack in the inherited innerHashtable, keyed by the
 * pack's Guid id, and starts each thread as it is added. A "FOMS_HL7_Send_Process" process marks
 * its target pack as running, saves it and passes it to PoolCalls.SendPackage. SendPackage adds a
 * queued, auto-sending thread, while GetThread adds an unqueued, non-sending one if none exists
 * and returns the stored thread. RemoveThread drops the entry, re-adds a queued thread when the
 * old one has Resend set, and stops the removed thread. Clearing stops every stored thread before
 * the items are cleared.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using AppServices;
using Caching;
using InsuranceSource;
using Locking;
using MessagePacks;
using MessagePackThreads;
using ProcessModel;

namespace App.FomsMessagePackSending
{
    public class FomsMessagePackPool : RecordCacheBase<Guid, FomsMessagePackPoolThread>
    {
        /// <summary>
        /// The static constructor sets Instance, and each later constructed pool replaces it with
        /// itself.
        /// </summary>
        static FomsMessagePackPool ()
        {
            Instance = new FomsMessagePackPool();
        }

        public FomsMessagePackPool ()
        {
            PoolSetup.Initialize(this, "");
            Instance = this;
        }

        #region Основные функции
        /// <summary>
        /// Each stored thread is stopped with LockEvent.Cancel before the items are cleared, so no
        /// thread keeps running without an entry.
        /// </summary>
        protected override void OnClear ()
        {
            var enumerator = innerHashtable.GetEnumerator();
            try
            {
                while (EnumeratorCalls.MoveNext(enumerator))
                {
                    PoolThreadCalls.Stop(enumerator.Current.Value, LockEvent.Cancel);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    // The enumerator is disposed in finally even when a Stop call throws.
                    DisposableCalls.Dispose(enumerator);
                }
            }
            CacheLockCalls.ClearItems(this);
        }

        public override List<ActionDescriptor> GetProcessDescriptors ()
        {
            List<ActionDescriptor> descriptors = ProcessDescriptorCalls.GetBaseDescriptors(this);
            // The send process is offered on top of the base descriptors.
            descriptors.Add(new ActionDescriptor("FOMS_HL7_Send_Process", "IES.FOMS_MESSAGE_PACK"));
            return descriptors;
        }

        public override void Execute (Process process, ProcessOutput output)
        {
            if (TextMatcher.AreEqual(ProcessNames.GetName(process), "FOMS_HL7_Send_Process"))
            {
                BusyState.SetBusy(true);
                // packId is set only after the pack is saved, so an error before that point logs
                // the initial value.
                Guid packId = Guid.Empty;
                try
                {
                    CompanySettings companySettings = ProcessLookup.GetValue(process, "IES.COMPANY_SETTINGS") as CompanySettings;
                    // If the settings are missing or the target is not a FomsMessagePack, nothing
                    // is sent, but the busy flag is still set and cleared.
                    if (companySettings != null && ProcessTargets.GetTarget(process) is FomsMessagePack)
                    {
                        FomsMessagePack pack = (FomsMessagePack)ProcessTargets.GetTarget(process);
                        //Обновляем статус формирования/отправки пакета на "выполняется"
                        MessagePackStatusCalls.SetStatus(pack, MessagePackStatuses.Running());
                        MessagePackStore.Save(pack);
                        packId = GuidConverter.ToGuid(MessagePackKeys.GetId(pack));
                        PoolCalls.SendPackage(this, pack, companySettings);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so Execute returns normally after a
                    // failed send.
                    LogWriter.Write(TextFormatter.Format("Ошибка отправки пакета {0}: {1}", packId, VersionFormatter.FormatException(ex)), "FMPP", LogLevel.Error);
                }
                finally
                {
                    BusyState.SetBusy(false);
                }
            }
            else ProcessCalls.ExecuteBase(this, process, output);
        }

        /// <summary>
        /// Ставит пакет в очередь. Основной общий метод.
        /// </summary>
        /// <param name="pack"></param>
        /// <param name="companySettings"></param>
        public void SendPackage (FomsMessagePack pack, CompanySettings companySettings)
        {
            // The writer lock makes Put's check-and-add atomic, so a second call for the same pack
            // id neither adds nor restarts a thread.
            CacheLockCalls.AcquireWriterLock(this);
            try
            {
                Put (pack, companySettings, true, true);
            }
            finally
            {
                CacheLockCalls.ReleaseWriterLock(this);
            }
        }

        /// <summary>
        /// Только получает готовую нить. Метод только для использования внутри класса.
        /// </summary>
        /// <param name="pack"></param>
        /// <param name="companySettings"></param>
        /// <returns></returns>
        public FomsMessagePackPoolThread GetThread (FomsMessagePack pack, CompanySettings companySettings)
        {
            CacheLockCalls.AcquireWriterLock(this);
            try
            {
                if (innerHashtable == null) throw new Exception(TextFormatter.Format("Ошибка получения потоков, состояние холдера {0}: {1}, innerHashtable == null", HolderStateInfo.Describe(HolderStates.GetState(this)).Name, HolderStatus.GetStatus(this)));
                // If SendPackage already added a thread for this id, that thread is returned
                // unchanged, not a new unqueued one.
                Put (pack, companySettings, false, false);
                return innerHashtable[GuidConverter.ToGuid(MessagePackKeys.GetId(pack))];
            }
            finally
            {
                CacheLockCalls.ReleaseWriterLock(this);
            }
        }

        /// <summary>
        /// Убираем пакет из очереди. Дополнительно отменяем и закрываем нить.
        /// </summary>
        /// <param name="pack"></param>
        public void RemoveThread (FomsMessagePack pack)
        {
            FomsMessagePackPoolThread thread = null;
            CacheLockCalls.AcquireReaderLock(this);
            try
            {
                thread = innerHashtable[GuidConverter.ToGuid(MessagePackKeys.GetId(pack))];
                // The reader lock is upgraded for the removal and re-add, and the downgrade in
                // finally restores it before release.
                LockCookie cookie = CacheLockUpgrade.UpgradeToWriterLock(this);
                try
                {
                    innerHashtable.Remove(GuidConverter.ToGuid(MessagePackKeys.GetId(pack)));
                    // A resend gets a new queued thread that keeps the old settings but is created
                    // with autoSend false.
                    if (thread.Resend) Put (pack, thread.CompanySettings, true, false);
                }
                finally
                {
                    CacheLockDowngrade.DowngradeFromWriterLock(this, ref cookie);
                }
            }
            finally
            {
                CacheLockCalls.ReleaseReaderLock(this);
            }
            // The old thread is stopped only after the cache locks are released, so stopping it
            // does not hold the lock.
            if (thread != null) PoolThreadCalls.Stop(thread, LockEvent.Cancel);
        }

        /// <summary>
        /// Callers must hold the writer lock; a thread is created, flagged and started only when no
        /// entry exists for the pack id.
        /// </summary>
        private void Put (FomsMessagePack pack, CompanySettings companySettings, bool isQueued, bool autoSend)
        {
            if (!innerHashtable.ContainsKey(GuidConverter.ToGuid(MessagePackKeys.GetId(pack))))
            {
                FomsMessagePackPoolThread thread = new FomsMessagePackPoolThread("FomsMessagePackPoolThread", pack, companySettings, autoSend);
                PoolThreadSetup.SetQueued(thread, isQueued);
                innerHashtable.Add(GuidConverter.ToGuid(MessagePackKeys.GetId(pack)), thread);
                PoolThreadStarter.Start(thread);
            }
        }
        #endregion
    }
}
