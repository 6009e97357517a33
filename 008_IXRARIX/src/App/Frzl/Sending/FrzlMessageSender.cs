/*
 * Runs the "FRZL_Send_Process" process for IES.FRZL_MESSAGE_PACK objects by cloning each message
 * in the pack and queuing the clones into a message pool; other processes go to the base holder.
 * ApplyConfiguration creates and starts the pool before the base configuration runs.
 * ReleaseResources stops processing, waits for the pool to finish and then clears it. While the
 * pool field is null, messages handed to SendPackageStack are dropped without notice. The static
 * constructor and every instance constructor both assign the static Instance, so it refers to the
 * most recently created sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using IXRARIX.Entities;
using GEst.Expression;
using FrzlMessaging;

namespace App.Frzl.Sending
{
    /// <summary>
    /// Обработчик автоматической отправки пакетов FRZL_MESSAGE_PACK
    /// </summary>
    internal class FrzlMessageSender : HolderBase
    {
        public static FrzlMessageSender Instance;

        /// <summary>
        /// Shared by configuration, release and SendPackageStack; it is null before
        /// ApplyConfiguration and after ReleaseResources.
        /// </summary>
        private FrzlMessagePool startStackPool;

        static FrzlMessageSender()
        {
            Instance = new FrzlMessageSender();
        }

        public FrzlMessageSender()
        {
            Instance = this;
        }

        protected override void ApplyConfiguration(Dictionary<string, object> additionalParams)
        {
            // Falls back to 10 when the "InitPoolSize" parameter is absent.
            int poolSize = AdditionalParameters.Parameter("InitPoolSize", 10);
            startStackPool = new FrzlMessagePool(poolSize, null);
            startStackPool.Start();

            base.ApplyConfiguration(additionalParams);
        }

        protected override void ReleaseResources()
        {
            StopProcessing();
            const int maxWait = 30;
            // Waits up to 30 seconds; the pool is stopped only if WaitForCompletion returns false,
            // and in both cases the field is then cleared.
            if (startStackPool != null && !startStackPool.WaitForCompletion(TimeSpan.FromSeconds(maxWait)))
            {
                startStackPool.Stop();
            }
            startStackPool = null;
        }

        /// <summary>
        /// Контексты НСИ, необходимые для процессора
        /// </summary>
        public override IList<HandlerKey> GetSettingsHolders()
        {
            // Extends the base list, so the "IES" CompanySettingsHolder context is required on top
            // of whatever the base holder asks for.
            IList<HandlerKey> dictionaryProviders = base.GetSettingsHolders();
            // Дополнительные контексты НСИ, необходимые для работы объекта
            dictionaryProviders.Add(new HandlerKey("IES", "CompanySettingsHolder"));
            return dictionaryProviders;
        }

        /// <summary>
        /// Процессы, обработку которых обеспечивает данный объект
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
        {
            // The process ID must match the string checked in ExecuteProcess, otherwise the
            // registered process would fall through to the base handler.
            List<ProcessModel.ProcessDescriptor> processHandlers = base.GetProcessDescriptors();
            // Список обрабатываемых процессов
            processHandlers.Add(new ProcessModel.ProcessDescriptor("FRZL_Send_Process", "IES.FRZL_MESSAGE_PACK"));
            return processHandlers;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput output)
        {
            // Если это наш процесс запуска отправки пакета ФЕРЗЛ, то вызываем соответствующий метод
            if (process.ProcessSchema.ProcessID == "FRZL_Send_Process")
            {
                // The FRZL event schema stays active for the whole send; the finally block
                // restores the default schema even when an exception is thrown.
                Plugin.Instance.EventLog.SetSchema(Plugin.Instance.EventSchemaName);
                Guid frzlExportID = Guid.Empty;
                try
                {
                    // If ObjectID is not a FRZL_MESSAGE_PACK, the process ends without sending or
                    // logging anything.
                    if (process.ProcessSchema.ObjectID is FRZL_MESSAGE_PACK frzlMessagePack)
                    {
                        IESProcesses.SetMessageInfo(frzlMessagePack, new AttributeList());
                        // Загрузка сопутствующих сведений сообщения перед обработкой пакета сообщений
                        ModelUtils.LoadRelated(GeneralUtils.LoadSubValues(frzlMessagePack, FRZL_MESSAGE_PACK.sicFrzlMessages), FillScheZapRelatedObjectsCreator());

                        using (SendScope sendScope = new SendScope(true))
                        {
                            // Runs inside the SendScope and before the loop, so every clone is
                            // taken after the pack's first SCHET_ZAP records have been processed.
                            ModelUtils.PackFirstSchetZaps(frzlMessagePack);

                            foreach (FRZL_MESSAGE frzlMessage in frzlMessagePack.FrzlMessages)
                            {
                                // Builds a fresh path list for each clone, using the same
                                // SCHET_ZAP paths that were used for loading.
                                SendPackageStack(ResultModel.EntityCloner.Clone<FRZL_MESSAGE>(frzlMessage, FillScheZapRelatedObjectsCreator(), null));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged under "FRZL" at Error level and is not rethrown, so
                    // messages after the failing one are not queued and the caller sees no
                    // failure.
                    Plugin.Instance.EventLog.WriteEntry(string.Format("Ошибка отправки пакета {0}: {1}", frzlExportID, e.FullMessage()), "FRZL", LogLevel.Error);
                }
                finally
                {
                    Plugin.Instance.EventLog.SetDefaultSchema();
                }
            }
            else
            {
                // Any process ID other than "FRZL_Send_Process" goes to the base implementation.
                base.ExecuteProcess(process, output);
            }
        }

        /// <summary>
        /// Builds 17 paths, each starting at IES.FRZL_MESSAGE_ZP and going through its sipSchetZap
        /// reference to one SCHET_ZAP attribute; the policy-type path goes one step further,
        /// through sipVPOLIS to F008_OMS_TYPE.siaIDDOC.
        /// </summary>
        private AttributeList FillScheZapRelatedObjectsCreator()
        {
            // For example, SchetZapPath(SCHET_ZAP.siaFAM) gives the segments [IES.FRZL_MESSAGE_ZP
            // entity reference, sipSchetZap, siaFAM].
            Path SchetZapPath(params ExpressionCore.PathSegment[] attributes)
            {
                List<ExpressionCore.PathSegment> segments = new List<ExpressionCore.PathSegment>
                {
                    new EntityTypeLookup.EntityReference("IES.FRZL_MESSAGE_ZP"),
                    FRZL_MESSAGE_ZP.sipSchetZap
                };
                segments.AddRange(attributes);
                return new Path(segments.ToArray());
            }

            AttributeList relatedObjectsCreator = new AttributeList();
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaFAM));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaIM));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaOT));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaDR));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaSPOLIS));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaNPOLIS));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaSNILS));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaENP));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.sipVPOLIS, F008_OMS_TYPE.siaIDDOC));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaFAM_P));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaIM_P));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaOT_P));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaDR_P));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.sipDOCTYPE));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaDOCSER));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaDOCNUM));
            relatedObjectsCreator.AddPaths(SchetZapPath(SCHET_ZAP.siaNOVOR));
            return relatedObjectsCreator;
        }

        /// <summary>
        /// Добавляет пакет в стек-пул
        /// </summary>
        /// <param name="frzlMessage">Пакет ФЕРЗЛ, который необхоимо добавить</param>
        private void SendPackageStack(FRZL_MESSAGE frzlMessage)
        {
            // Passes 0 as the second argument; when the pool is null the message is silently
            // ignored.
            startStackPool?.Enqueue(frzlMessage, 0);
        }
    }
}
