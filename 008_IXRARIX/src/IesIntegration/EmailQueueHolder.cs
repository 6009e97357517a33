/*
 * Runs e-mail file import threads, one per queue record, keyed by KeyProvider.Key of the record's
 * ID. Execute sends the "IQPEmailStart" and "IQPEmailStop" integration-queue tasks to
 * StartEmailQueue and StopEmailQueue, and records success, or failure with the error text, in
 * output. Starting replaces any thread already under the same key. Stopping leaves the entry in
 * the map, so ResumeQueues starts it again along with the rest.
 */
using System;
using RaldaVia.Common;
using IXRARIX.Entities;
using System.Collections.Generic;

namespace IesIntegration
{
    public class EmailQueueHolder : SettingsRuntime.SettingsMap<Guid, object>
    {
        /// <summary>
        /// Set by the constructor, so the holder constructed last is the one reachable here.
        /// </summary>
        public static EmailQueueHolder Instance;

        public EmailQueueHolder()
        {
            Name = "Холдер загрузки файлов через E-mail";
            Instance = this;
        }

        #region INTEGRATION-QUEUE BLOCK
        public override List<ProcessModel.ProcessDescriptor> GetProcessDefinitions()
        {
            List<ProcessModel.ProcessDescriptor> result = base.GetProcessDefinitions();

            result.Add(new ProcessModel.ProcessDescriptor("IQPEmailStart" , "IES.INTEGRATION_QUEUE"));
            result.Add(new ProcessModel.ProcessDescriptor("IQPEmailStop"  , "IES.INTEGRATION_QUEUE"));

            return result;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            try
            {
                // Task codes other than the two below do nothing but still report true.
                string queueProcessorDefCode = In<string>.Do(process.Task.GetQueueProcessorDefCode());

                if (queueProcessorDefCode == "IQPEmailStart")
                {
                    // A processed object of another type makes this cast throw, and the catch then
                    // reports false.
                    EMAIL_QUEUE eq = (EMAIL_QUEUE)process.Task.GetProcessedObject();
                    
                    this.StartEmailQueue(eq);
                }
                else if (queueProcessorDefCode == "IQPEmailStop")
                {
                    INTEGRATION_QUEUE iq = (INTEGRATION_QUEUE)process.Task.GetProcessedObject();

                    // Looks up the thread under the key of the INTEGRATION_QUEUE record's ID.
                    this.StopEmailQueue(KeyProvider.Key(iq.GetID()));
                }

                output.Put(process, true);
            }	
            catch (Exception e)
            {
                // On failure, false goes under the process and the exception text goes under
                // "error".
                output.Put(process, false);
                output.Put("error", LogEx.BuildTextValue(e));
            }
        }

        /// <summary>
        /// Обработка события старта загрузки файлов через E-mail.
        /// </summary>
        /// <param name="eq">Запись в очереди событий.</param>
        public void StartEmailQueue(EMAIL_QUEUE eq)
        {
            PLockObject();
            try
            {
                // When the map is not set up, the call does nothing.
                if (innerHashtable != null)
                {
                    object obj;
                    
                    // An existing thread for the same record is stopped and dropped first, so the
                    // Add below cannot hit a duplicate key and one key never holds two threads.
                    if (innerHashtable.TryGetValue(KeyProvider.Key(eq.GetID()), out obj))
                    {
                        HolderInternalQueue.Stop((FOMSEmailImportThread)obj);
                        innerHashtable.Remove(KeyProvider.Key(eq.GetID()));
                    }

                    FOMSEmailImportThread filet = new FOMSEmailImportThread(eq);
                    innerHashtable.Add(KeyProvider.Key(eq.GetID()), filet);
                    HolderInternalQueue.Start(filet);
                }
            }
            finally
            {
                PUnlockObject();
            }
        }

        /// <summary>
        /// Обработка события остановки загрузки файлов через E-mail.
        /// </summary>
        /// <param name="eqid">ID записи в очереди событий.</param>
        public void StopEmailQueue(Guid eqid)
        {
            PLockObject();
            try
            {
                if (innerHashtable != null)
                {
                    object obj;

                    // An unknown ID is ignored. A known entry is stopped but not removed from the
                    // map.
                    if (innerHashtable.TryGetValue(eqid, out obj))
                    {
                        HolderInternalQueue.Stop((FOMSEmailImportThread)obj);
                    }
                }
            }
            finally
            {
                PUnlockObject();
            }
        }       
        #endregion

        #region THREAD BLOCK
        protected override void ResumeQueues(Dictionary<string, object> oldParamdictionary)
        {
            base.ResumeQueues(oldParamdictionary);

            //Запуск всех потоков
            foreach (FOMSEmailImportThread filet in innerHashtable.Values)
            {
                HolderInternalQueue.Start(filet);
            }
        }

        protected override void StopQueues()
        {
            //Остановление всех потоков
            foreach (FOMSEmailImportThread filet in innerHashtable.Values)
            {
                // Threads are stopped but kept in the map, so ResumeQueues can start them again.
                HolderInternalQueue.Stop(filet);
            }

            PUnlockObject();
        }
        #endregion
    }
}
