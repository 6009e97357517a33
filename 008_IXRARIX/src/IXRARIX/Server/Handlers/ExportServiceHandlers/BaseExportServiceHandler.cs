/*
 * Provides the shared Prepare and Execute flow for export handlers; subclasses supply only the
 * export itself and, optionally, the parameter definitions, validation, error handling and
 * finalization. Prepare looks for a "UQO_PARAM" dictionary on the process. If it is missing,
 * Prepare puts a parameter-collection process into the output in place of the export. If it is
 * present and passes Validate, Prepare asks for a transaction. Execute runs ExportExecute and
 * always finishes with ExecuteFinalize, which delivers any ReportResults through the handler
 * resolved in Initialize.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities.Processes;
using System;
using System.Collections;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
using RaldaVia.Processes;
using RaldaVia.Server;

namespace IXRARIX.Server.Handlers.ExportServiceHandlers
{
    internal abstract class BaseExportServiceHandler: BaseHandler
    {
        /// <summary>
        /// Set in Initialize; ExecuteFinalize dereferences it, so Initialize must run before any
        /// Execute that produces non-empty results.
        /// </summary>
        private ComponentInfo _unclaimedResultsHandlerInfo;
        /// <summary>Names of the period parameters of the mass unloads.</summary>
        protected const string DateBegin = nameof(DateBegin), DateEnd = nameof(DateEnd);

        #region Overrides
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _unclaimedResultsHandlerInfo = info.Provider.GetComponentInfo(UnclaimedResultsHandler.Key);
        }

        public sealed override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            try
            {
                // The `as` cast treats any non-dictionary value the same as a missing one, so such
                // a process also goes to parameter collection.
                var uqoTable = process.GetParameterValue("UQO_PARAM") as IDictionary;
                if (uqoTable == null)
                {
                    // The output slot for this process now holds the collection process, built
                    // from DefineExportProcess and DefineExportParams, so no transaction is
                    // requested on this pass.
                    processOutput[process] = IXRARIX.Entities.Processes.CollectExportParamsProcess.Create(DefineExportProcess(process), DefineExportParams());
                }
                else
                {
                    // With the default Validate, only an empty table turns on NeedTransaction; a
                    // non-empty one leaves the flag as it was.
                    if (Validate(uqoTable))
                    {
                        process.NeedTransaction = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Both default catch handlers always throw, so base.Prepare below runs only on
                // success or when an override swallows the exception.
                PrepareCatch(process, ex);
            }

            base.Prepare(process, processOutput);
        }

        public sealed override void Execute(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            try
            {
                ExportExecute(process, processOutput);
            }
            catch (Exception ex)
            {
                ExecuteCatch(process, ex);
            }
            finally
            {
                // Runs even when ExportExecute fails and ExecuteCatch rethrows; the exception then
                // propagates after finalization, and base.Execute is skipped.
                ExecuteFinalize(process, processOutput);
            }

            base.Execute(process, processOutput);
        }

        #endregion

        #region Virtual Methods

        protected virtual RaldaVia.Common.Process DefineExportProcess(RaldaVia.Common.Process process)
        {
            return new RaldaVia.Common.Process(process);
        }

        protected virtual LexemList DefineExportParams()
        {
            return new LexemList();
        }

        protected virtual bool Validate(IDictionary uqo_table)
        {
            return uqo_table.Count == 0;
        }

        protected virtual void PrepareCatch(RaldaVia.Common.Process process, Exception ex)
        {
            // Client-information and cancellation exceptions pass through unwrapped. Any other
            // exception is logged at Error level under the process name and rethrown wrapped, with
            // the message "Prepare_" plus the process name and the original as the inner
            // exception.
            if (ex is ClientInformationException || ex is System.OperationCanceledException)
            {
                throw ex;
            }
            else
            {
                TraceWrapper.WriteLine(ex.Message, process.Name, RaldaVia.Common.Logging.LogLevel.Error);
                throw new Exception("Prepare_" + process.Name, ex);
            }
        }

        protected virtual void ExecuteCatch(RaldaVia.Common.Process process, Exception ex)
        {
            // Same policy as PrepareCatch, but the wrapper message starts with "Execute_".
            if (ex is ClientInformationException || ex is System.OperationCanceledException)
            {
                throw ex;
            }
            else
            {
                TraceWrapper.WriteLine(ex.Message, process.Name, RaldaVia.Common.Logging.LogLevel.Error);
                throw new Exception("Execute_" + process.Name, ex);
            }
        }

        protected virtual void ExecuteFinalize(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // Only a ReportResults placed in the output by ExportExecute triggers finalization;
            // any other output value is left alone.
            var rr = processOutput[process] as ReportResults;
            if (rr != null)
            {
                // An empty result produces an informational message instead of opening an empty
                // report.
                if (rr.Count == 0)
                {
                    new ProcessResultInfo("Не обнаружены данные для заданной выгрузки").DefineFor(processOutput);
                }
                else
                {
                    var deliver = _unclaimedResultsHandlerInfo.Get<UnclaimedResultsHandler>();
                    // Non-empty results are wrapped in a report-opening process and handed to the
                    // unclaimed-results handler for delivery.
                    deliver.Deliver(ExtraUIReportOpenProcess.Create(rr, true), processOutput);
                }
            }
        }

        /// <summary>
        /// Implementations should store a ReportResults in processOutput[process] if they want
        /// ExecuteFinalize to report or deliver it.
        /// </summary>
        protected abstract void ExportExecute(RaldaVia.Common.Process process, ProcessOutput processOutput);
        #endregion
    }
}
