/*
 * Hosts a thread pool that sends FRZL messages and feeds it from a registered process. OnStart
 * reads the pool size and two expiration settings from holder parameters, then creates and starts
 * the pool. OnStop gives the pool 30 seconds to finish before forcing it down, then drops it. When
 * FRZL_Send_Process runs on a FRZL_MESSAGE_PACK, Prepare fetches the pack's messages with the
 * attribute set from GetPathsCollection and queues each one to the pool through Enqueue. The
 * static CurrentHolder points at the most recently constructed instance.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using IXRARIX.Server.Holders;
using IXRARIX.Entities;
using GEst.Expression;
using System;
using GEst.Common;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Diagnostics;
using RaldaVia.Common.Logging;

namespace IXRARIX.Server
{
    class FrzlMessagePackHolder: HolderBase
    {
        /// <summary>
        /// The initializer builds one instance when the type loads; because the constructor also
        /// assigns CurrentHolder, any instance created later replaces it.
        /// </summary>
        public static FrzlMessagePackHolder CurrentHolder = new FrzlMessagePackHolder();
        /// <summary>
        /// Set only between OnStart and OnStop.
        /// </summary>
        private FrzlMessageThreadPool _processor;

        /// <summary>
        /// Контейнер сообщений ФРЗЛ или страховых случаев
        /// </summary>
        public FrzlMessagePackHolder()
            : base()
        {
            Description = "";
            CurrentHolder = this;
        }
        protected override void OnStart(Dictionary<string, object> data)
        {
            // The second argument is the fallback value, giving 10 threads, a 1 minute access
            // expiration and a 30 second refresh-token expiration by default.
            int threadCnt = GetParameterValueInt("InitPoolSize", 10);
            int expirationMinutes = GetParameterValueInt("AccessExpirationMinutes", 1);
            int tokenExpirationSeconds = GetParameterValueInt("RefreshTokenExpirationSeconds", 30);
            _processor = new FrzlMessageThreadPool(threadCnt, expirationMinutes, tokenExpirationSeconds);
            // The pool is already running by the time base.OnStart is called.
            _processor.Start();
            base.OnStart(data);
        }

        protected override void OnStop()
        {
            // Base shutdown runs first; the pool then gets up to 30 seconds to finish through
            // TryStop, and Stop is called only if that returns false.
            base.OnStop();

            if (_processor != null && !_processor.TryStop(TimeSpan.FromSeconds(30)))
            {
                _processor.Stop();
            }
            // Clearing the field makes later Enqueue calls do nothing until the next OnStart.
            _processor = null;
        }
        #region IContainer Members
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> refList = base.GetReferences();
            // Declares a dependency on the IES CompanySettingsHolder component in addition to the
            // base references.
            refList.Add(new ComponentKey("IES", "CompanySettingsHolder"));
            return refList;
        }
        public override List<GEst.Common.ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processKeys = base.GetProcessKeys();
            // Binds FRZL_Send_Process to objects of type IES.FRZL_MESSAGE_PACK, which is the case
            // Prepare handles below.
            processKeys.Add(new ProcessKey("FRZL_Send_Process", "IES.FRZL_MESSAGE_PACK"));
            return processKeys;
        }
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "FRZL_Send_Process":
                    // Security checks are switched off for the fetch and the per-message calls;
                    // the finally block switches them back on even when fetching throws.
                    SecurityManager.BypassSecurity = true;
                    var p_id = Guid.Empty;
                    try
                    {
                        // Objects of any other type are ignored without a log entry.
                        if (process.Object is FRZL_MESSAGE_PACK p)
                        {
                            DateTime dtNow = LocalConfiguration.GetDateTime();

                            // Replaces the pack's fetch list so the single Fetch below loads the
                            // messages collection with every path from GetPathsCollection.
                            p.FetchAttributes = new PathsCollection();
                            p.FetchAttributes.GetCollection(FRZL_MESSAGE_PACK.sicFrzlMessages).Add(this.GetPathsCollection());
                            using (new ApartmentContext(true))
                            {
                                p.Fetch();
                                foreach (FRZL_MESSAGE fm in p.FrzlMessages)
                                {
                                    // Each message is passed through GetTheSame with the same path
                                    // set, and the result is what gets queued.
                                    this.Enqueue(fm.GetTheSame(this.GetPathsCollection()));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged under the FRZL category and swallowed, so the caller
                        // sees no failure; messages queued before the error stay queued.
                        TraceWrapper.WriteLine(string.Format("Ошибка отправки пакета {0}: {1}", p_id, ex.ToString()), "FRZL", LogLevel.Error);
                    }
                    finally
                    {
                        SecurityManager.BypassSecurity = false;
                    }
                    break;

                default:
                    // Any other process name is handled by the base holder.
                    base.Prepare(process, processOutput);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Builds the attribute list loaded for each message: two fields of the message itself,
        /// then paths that cast the message to IES.FRZL_MESSAGE_ZP and follow its SchetZap link to
        /// the person and document fields of SCHET_ZAP, to IDDOC of its VPOLIS type, and to
        /// DATE_Z_2 of its accomplished cases.
        /// </summary>
        private PathsCollection GetPathsCollection()
        {
            PathsCollection paths = new PathsCollection();
            paths.Add(new Path(FRZL_MESSAGE.sichFrzlMaskBit));
            paths.Add(new Path(FRZL_MESSAGE.sichMessageType));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaFAM));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaIM));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaOT));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaDR));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaSPOLIS));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaNPOLIS));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaSNILS));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaENP));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.sipVPOLIS,
                F008_OMS_TYPE.siaIDDOC));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaFAM_P));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaIM_P));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaOT_P));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaDR_P));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.sipDOCTYPE));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaDOCSER));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaDOCNUM));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.siaNOVOR));
            paths.Add(new Path(
                new StepAs("IES.FRZL_MESSAGE_ZP"),
                FRZL_MESSAGE_ZP.sipSchetZap,
                SCHET_ZAP.silSchetSluchAccomplished,
                SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
            return paths;
        }

        /// <summary>
        /// Добавяет сообщение во внутреннюю очередь для последующей работы с ним
        /// </summary>
        /// <param name="fm">Сообщение</param>
        private void Enqueue(FRZL_MESSAGE fm)
        {
            // The null-conditional call means that before OnStart or after OnStop the message is
            // discarded without error.
            this._processor?.Enqueue(fm, 0);
        }
    }
}
