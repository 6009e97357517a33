/*
 * Handles web creation of an invoice-registry (SCHET) object by turning its uploaded file into an
 * import process. Execute checks the attached file data, picks a control-case code from the
 * object's subclass and exchanges the file for a temporary token. It then builds a
 * PROCESS_IMPORT_OBJECT from that token. When the request carries a redirect target and a listener
 * host is available, the import runs through a post step with status listeners, and
 * custodianProcessRedirect turns its result into a form URL. Otherwise the import is only queued.
 * Initialize must run before Execute, because both the token request and the redirect callback
 * read the holders it resolves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;
using IXRARIX.Entities;
using IXRARIX.Entities.Helpers;
using RaldaVia.WebApi;
using RaldaVia.WebApi.Scoped;
using RaldaVia.WebApi.Holders;
using RaldaVia.WebApi.Scoped.Holders;
using Newtonsoft.Json;

namespace CreateSchetProcesses
{
    class CreateSchetProcess : ProcessBase
    {
        /// <summary>
        /// Resolves the scoped holders from the process's service provider after the base setup;
        /// the fields stay null until this runs.
        /// </summary>
        public override void Initialize(ProcessHolder holder)
        {
            base.Initialize(holder);
            webApiHolder = holder.ServiceProvider.GetScopedService(RaldaVia.WebApi.Holders.WebApiHolder.Key);
            entitiesWebAliasHolder = holder.ServiceProvider.GetScopedService(EntitiesWebAliasHolder.Key);
        }

        /// <summary>
        /// Supplies the WebApiConnection that the temporary-token request uses.
        /// </summary>
        private ProcessHolder webApiHolder;
        /// <summary>
        /// Supplies the web alias table that maps an object id to the form name used in redirect
        /// URLs.
        /// </summary>
        private ProcessHolder entitiesWebAliasHolder;

        public override List<IXRARIX.Entities.Messaging.WorkAction> GetProcesses()
        {
            List<IXRARIX.Entities.Messaging.WorkAction> actList = base.GetProcesses();
            // Adds the web-create action for the IES.OMS_SCHET entity type; Execute itself checks
            // only the action name.
            actList.Add(new IXRARIX.Entities.Messaging.WorkAction("WebCreateObjectProcess", "IES.OMS_SCHET"));
            return actList;
        }

        public override void Execute(ProcessEventKind action, Process p, ProcessOutput pout)
        {
            if (action == ProcessEventKind.Execute)
            {
                if (p.WorkActionName == "WebCreateObjectProcess")
                {
                    // A null object or one that is not a SCHET falls through, and nothing is
                    // created or queued.
                    SCHET obj = p.getObjectWoNull() as SCHET;
                    if (obj != null)
                    {
                        // The checks run in order: file data present, then a content row id, then
                        // a non-blank file name. The first one that fails throws an
                        // information-level ClientInformationException, so no token is requested
                        // and no import is built.
                        if (obj.getFilesData() == null)
                        {
                            throw new ClientInformationException("Не передан файл счёт-реестра", "Ошибка выполнения операции", ErrorKind.Information, null, null);
                        }
                        else
                        if (obj.getFilesData().GetRowID() == null)
                        {
                            throw new ClientInformationException("Не передан идентификатор контента файла", "Ошибка выполнения операции", ErrorKind.Information, null, null);
                        }
                        else
                        if (string.IsNullOrWhiteSpace(obj.getFilesData().GetReference().FILE_NAME_WP))
                        {
                            throw new ClientInformationException("Не указано имя файла счёт-реестра", "Ошибка выполнения операции", ErrorKind.Information, null, null);
                        }
                        // The first matching type wins: DISP_SCHET gives 28, TEMP_SCHET gives 1,
                        // and COVID_SCHET or OMS_SCHET gives 0. Any other subclass keeps the
                        // initial 0.
                        int raCode = 0;
                        if (obj is DISP_SCHET)
                            raCode = 28;
                        else if (obj is TEMP_SCHET)
                            raCode = 1;
                        else if (obj is COVID_SCHET || obj is OMS_SCHET)
                            raCode = 0;
                        string clientToken = null;
                        string ierror = null;
                        // The import job is built from a temporary token for the uploaded file,
                        // not from the file content; a failed request fills ierror, which is shown
                        // to the client instead of building a job without a token.
                        RaldaVia.Tools.SQLUtils.GetTempToken(webApiHolder.Get<WebApiConnection>(), obj.getFilesData(), ref ierror, ref clientToken);
                        if (!string.IsNullOrEmpty(ierror))
                        {
                            throw new ClientInformationException(ierror, "Ошибка выполнения операции", ErrorKind.Information, null, null);
                        }
                        var filesData = Processes.CreateProcess("IES.PROCESS_IMPORT_OBJECT", true);
                        PROCESS_IMPORT_OBJECT proc_import = (PROCESS_IMPORT_OBJECT)filesData;
                        // Both timeouts are set to zero before the work is built.
                        proc_import.TimeOutPostiveInSec.SetValue(0);
                        proc_import.TimeOutNegativeInSec.SetValue(0);
                        proc_import.RAControlCase.SetValue(raCode);
                        proc_import.BuildWork(new Base64FilesData(clientToken), false);
                        // Only the file-name part of FILE_NAME_WP becomes the description; for
                        // example, a stored path ending in "\in\a.xml" yields "a.xml".
                        proc_import.Description.SetValue(Path.GetFileName(obj.getFilesData().GetReference().FILE_NAME_WP));

                        // The synchronous path needs four things: a non-blank string "redirect", a
                        // string "WebAppNameParameter", a current ListenerHost and a
                        // status-listener holder. If any of them is missing, control falls through
                        // to Processes.Send below.
                        object v2 = p.GetParam("redirect");
                        if (v2 is string && !string.IsNullOrWhiteSpace((string)v2))
                        {
                            object v1 = p.GetParam("WebAppNameParameter");
                            if (v1 is string)
                            {
                                ListenerHost host = ListenerHost.Current;
                                if (host != null)
                                {
                                    ProcessListenerSource listenerSource = host.ListenerSource;
                                    ProcessHolder psh = listenerSource?.GetScopedService(ProcessStatusListenersHolder.Key);
                                    if (psh != null)
                                    {
                                        // isFull is true only when the first company-settings row
                                        // has IMPORT_MEE_ON_COMMIT set and the control case is at
                                        // most 3. With the flag set, codes 0 and 1 give true and
                                        // code 28 gives false. Indexing [0] requires at least one
                                        // settings row.
                                        bool isFull = CompanySettingsHolder.CurrentHolder.GetRows()[0].IMPORT_MEE_ON_COMMIT == true && proc_import.RAControlCase.GetValue() <= 3;
                                        Process proc = proc_import.SyncCasePostStep(isFull);
                                        proc.SetIndicationMode(true, true, true, 100, "Загрузка счета реестра...");
                                        // The callback captures both parameter values and receives
                                        // the finished process. The return that follows keeps the
                                        // import from also being queued.
                                        Processes.Execute(
                                            proc,
                                            null,
                                            psh.Get<ProcessStatusListenersHolder>(),
                                            (resultProc, resultOut) => custodianProcessRedirect((string)v1, (string)v2, resultProc, resultOut)
                                        );
                                        return;
                                    }
                                }
                            }
                        }

                        // This path has no redirect, so the caller receives no URL for the queued
                        // import.
                        Processes.Send(proc_import, null);
                    }
                }
            }
        }

        /// <summary>
        /// Writes UrlParamConstant into pout as a form URL resolved against redirectUrl. The new
        /// Uri call throws UriFormatException unless redirectUrl is absolute. If the base does not
        /// end in a slash, its last segment is replaced by "form/...".
        /// </summary>
        private void custodianProcessRedirect(string webAppNameParameter, string redirectUrl, Process proc, ProcessOutput pout)
        {
            Uri webAppUrl = new Uri(redirectUrl);
            object ob;
            ob = proc.getObject();
            var alias = entitiesWebAliasHolder.Get<EntitiesWebAliasHolder>();
            QueueResult res = ob as QueueResult;
            if (res != null)
            {
                // A successful queue result with an object links to that object's form. Otherwise
                // it links to the load-history record if one exists. If neither applies, no URL is
                // set.
                if (res.Success)
                {
                    var finalObj = res.obj;
                    if (finalObj != null)
                    {
                        var wa = EntitiesWebAlias.GetAlias(alias, webAppNameParameter, finalObj.GetRowID().ToString());
                        pout.SetValue("UrlParamConstant", new Uri(webAppUrl, $"form/{wa.Name}/{finalObj.GetRowID().ToString()}"));
                        return;
                    }
                }

                if (res.LoadHistoryID.HasValue)
                {
                    var wa = EntitiesWebAlias.GetAlias(alias, webAppNameParameter, res.LoadHistoryID.Value.ToStringID());
                    pout.SetValue("UrlParamConstant", new Uri(webAppUrl, $"form/{wa.Name}/{res.LoadHistoryID.Value.ToString()}"));
                }
                return;
            }

            // Results that are neither QueueResult nor ProcessResultObject leave pout unchanged.
            ProcessResultObject resultObj = ob as ProcessResultObject;
            if (resultObj == null)
                return;

            var t = EntitiesWebAlias.GetAlias(alias, webAppNameParameter, resultObj.GetRowID().ToString());
            pout.SetValue("UrlParamConstant", new Uri(webAppUrl, $"form/{t.Name}/{resultObj.GetRowID().ToString()}"));
        }
    }
}
