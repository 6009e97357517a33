/*
 * Registers a SCHET file uploaded through the web for loading. ExecuteStage checks that the record
 * carries a file with a content ID and a name, and picks a load type from the record's concrete
 * type. It then downloads the file through the scan service client to get a link and builds a
 * PROCESS_IMPORT_OBJECT around it. Some requests supply a redirect URL and a web app name, run
 * under the Web API handler factory, and have a status-listener holder in scope. For those,
 * loading starts through ScanSchet, and Web turns the finished load into a form URL. In every
 * other case the import object is sent for work without a callback.
 */
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace WebCreateObject
{
	class WebCreateObjectHandler : ProcessCore.ProcessHandlerBase
	{
		/// <summary>
		/// Contexts resolved once in Initialize; webApiHolder supplies the scan service client and
		/// entitiesWebAliasHolder the alias lookup used by Web.
		/// </summary>
		private ProcessContext webApiHolder;
		private ProcessContext entitiesWebAliasHolder;

		public override void Initialize(ProcessContext context)
		{
			base.Initialize(context);
			webApiHolder = context.Module.GetProcessInfo(RaldaVia.WebApi.Holders.WebApiHolder.Key);
			entitiesWebAliasHolder = context.Module.GetProcessInfo(RaldaVia.WebApi.Holders.EntitiesWebAliasHolder.Key);
		}

		public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
		{
			List<ProcessModel.ProcessDescriptor> res = base.GetProcessDescriptors();
			res.Add(new ProcessModel.ProcessDescriptor("WebCreateObjectProcess", "IES.OMS_SCHET"));
			return res;
		}

		public override void ExecuteStage(ProcessEvent stage, Process process, ProcessOutput output)
		{
            string link = null;
            string webStatus = null;
            // Filled by FindHolder when a status-listener holder is found in the current Web API
            // scope.
            ProcessContext listenersContext = null;

            // Only the Execute stage of WebCreateObjectProcess does work; other stages and
            // non-SCHET objects pass through untouched.
            if (stage == ProcessEvent.Execute && process.GetTask() == "WebCreateObjectProcess")
            {
                var schet = process.Object as SCHET;
                if (schet != null)
                {
                    // Each missing piece is reported to the client as a message box before
                    // anything is downloaded or created.
                    if (schet.OMS_FILE == null)
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Не передан файл счёт-реестра", "Ошибка выполнения операции", ClientErrorKind.MessageBox, null, null);
                    }
                    if (schet.OMS_FILE.FileContentID == null)
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Не передан идентификатор контента файла", "Ошибка выполнения операции", ClientErrorKind.MessageBox, null, null);
                    }
                    if (schet.OMS_FILE.FileName.IsEmpty())
                    {
                        throw new RaldaVia.Exceptions.ClientInformationException("Не указано имя файла счёт-реестра", "Ошибка выполнения операции", ClientErrorKind.MessageBox, null, null);
                    }

                    // For example, a DISP_SCHET gives 28, a TEMP_SCHET gives 1, and COVID_SCHET,
                    // OMS_SCHET or any other type gives 0. Checks run in this order, so a type
                    // matching several of them takes the first.
                    int loadType;
                    if (schet is DISP_SCHET)
                        loadType = 28;
                    else if (schet is TEMP_SCHET)
                        loadType = 1;
                    else if (schet is COVID_SCHET || schet is OMS_SCHET)
                        loadType = 0;
                    else
                    {
                        loadType = 0;
                    }

                    // SchetDownload fills webStatus and link by reference, and link becomes the
                    // import object's file path below.
                    webApiHolder.Get<ScanServiceClient>().SchetDownload(schet.OMS_FILE, ref webStatus, ref link);

                    // Создаем загрузку
                    PROCESS_IMPORT_OBJECT import_obj = (PROCESS_IMPORT_OBJECT)UberObject.Create("IES.PROCESS_IMPORT_OBJECT", true);

                    import_obj.XMLHandler = 0;
                    import_obj.ObjectMetaData = 0;
                    import_obj.SchetType = loadType;

                    // Путь к файлу
                    import_obj.FileName = new UberFilePath(link);
                    import_obj.LoadHistory = AttachedFile.Create(schet.OMS_FILE.FileName);

                    // Without a non-empty redirect string, or when any nested condition fails,
                    // control falls through to IntegratedSendSchetForWork.
                    var handlerParam = process.Params["redirect"];
                    if (handlerParam is string str && !str.IsEmpty())
                    {
                        var _webAppNameParameter = process.Params["WebAppNameParameter"];
                        if (_webAppNameParameter is string webAppNameParameter && 
                            HandlerFactory.Current is RaldaVia.WebApi.ASP.Server.WebApiHandlerFactory)
                        {
                            var scope = WebApiScope.Current;
                            if (scope != null && scope.FindHolder(RaldaVia.WebApi.Scoped.Holders.ProcessStatusListenersHolder.Key, ref listenersContext))
                            {
                                // The second argument is true only when business diagrams are on
                                // in the first company settings entry and the load type is 3 or
                                // less. A DISP_SCHET, with type 28, therefore always gives false.
                                Process process1 = 
                                    ScanParamsBuilder
                                        .CreateNewSchetLoadProccess(
                                            import_obj, 
                                            CompanySettingsHolder.CurrentHolder.GetValues()[0].isBusinessDiagrams() 
                                            && import_obj.SchetType <= 3
                                        );
                                process1.SetStatus(true, true, true, 100, "Загрузка счета реестра...");
                                ScanService.ScanSchet(
                                    process1, 
                                    null,
                                    listenersContext.Get<RaldaVia.WebApi.Scoped.Holders.ProcessStatusListenersHolder>(),
                                    (Process loadProcess, ProcessOutput loadOutput) => 
                                    {
                                        Web(webAppNameParameter, str, loadProcess, loadOutput);
                                    }
                                );
                                // Returning here keeps the import object from also being sent
                                // through IntegratedSendSchetForWork.
                                return;
                            }
                        }
                    }

                    ScanService.IntegratedSendSchetForWork(import_obj, null);
                }
            }
		}

		/// <summary>
		/// Runs the finished load process, reads its result and adds a UrlParamConstant result
		/// pointing at form/{alias}/{id}, resolved relative to the redirect URI. Under standard Uri
		/// resolution, the redirect's last path segment is replaced unless it ends with a slash.
		/// For example, entity ID 5 with alias name X yields form/X/5 under the redirect's base.
		/// </summary>
		private void Web(string webAppNameParameter, string handlerParam, Process process, ProcessOutput output)
		{
			// Parsed before the load executes, so a redirect that is not an absolute URI throws
			// before any loading runs.
			Uri uri = new Uri(handlerParam);
			object res = process.Execute().GetResult(process);
			var aliasHolder = entitiesWebAliasHolder.Get<RaldaVia.WebApi.Holders.EntitiesWebAliasHolder>();
			// A QueueResult links to its entity on success, otherwise to its load history when one
			// is recorded; with neither, no URL is added.
			if (res is QueueResult qRes)
			{
				if (qRes.Success)
				{
					var entity = qRes.obj;
					if (entity != null)
					{
						var alias = WebApiServices.GetEntityAlias(aliasHolder, webAppNameParameter, entity.ID, 0);

						output.AddResult("UrlParamConstant", new Uri(uri, $"form/{alias.Name}/{entity.ID}"));
						return;
					}
				}
				if (qRes.LoadHistoryID != null)
				{
					var alias = WebApiServices.GetEntityAlias(aliasHolder, webAppNameParameter, qRes.LoadHistoryID.Value.Value, 0);

					output.AddResult("UrlParamConstant", new Uri(uri, $"form/{alias.Name}/{qRes.LoadHistoryID.Value.Value}"));
					return;
				}
            }
            else if (res is Evaluation.EntityItem loadHolder)
            {
                // A plain entity result links to that entity directly.
                var alias = WebApiServices.GetEntityAlias(aliasHolder, webAppNameParameter, loadHolder.ID, 0);

                output.AddResult("UrlParamConstant", new Uri(uri, $"form/{alias.Name}/{loadHolder.ID}"));
            }
        }
	}
}
