/*
 * Base for web import handlers. It builds a PROCESS_IMPORT_OBJECT from an uploaded temp file and
 * runs the import in one of two ways. If a redirect, an app name, a ConnectedUser principal and a
 * status listener holder are all present, the import runs asynchronously, and ImportResultHandler
 * stores the URL of the resulting form in the output. Otherwise the import runs synchronously
 * through the default deployer. Initialize resolves the holders that the other methods read.
 */
using GEst.Common;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Processes;
using RaldaVia.Common;
using RaldaVia.Server.ProcessTaskExtensions;
using RaldaVia.WebApi.Holders;
using RaldaVia.WebApi.Scoped.Holders;
using System.IO;
using System.Threading;

namespace IXRARIX.Server.Handlers.Web;

internal abstract class WebImportCommon : BaseHandler
{
	/// <summary>
	/// The import record holder looks up the ImportRecord by process name, and the aliases holder
	/// supplies form aliases for redirect URLs.
	/// </summary>
	protected ComponentInfo
		_importRecordHolder, // acquired
		_aliasesHolder,
		_webApiHolder;

	public override void Initialize(ComponentInfo info)
	{
		base.Initialize(info);

		_importRecordHolder = info.Provider.GetComponentInfo(ImportRecordHolder.Key);
		_aliasesHolder = info.Provider.GetComponentInfo(EntitiesWebAliasHolder.Key);
		_webApiHolder = info.Provider.GetComponentInfo(WebApiHolder.Key);
	}

	/// <summary>
	/// Reads the whole temp file into memory. Only the file-name part of originalFileName is
	/// stored, so a path of dir/a.xml is saved as a.xml.
	/// </summary>
	protected virtual PROCESS_IMPORT_OBJECT CreatePioFromTempPath(string importProcessName, string tempFilePath, string originalFileName)
	{
		var pio = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance(PROCESS_IMPORT_OBJECT._Entity);
		pio.LoadFrom.Value = 0;
		pio.LoadType.Value = 0;
		pio.ImportRecord = _importRecordHolder.Get<ImportRecordHolder>().GetImportRecordByProcessName(importProcessName);
		pio.LoadFile(System.IO.File.ReadAllBytes(tempFilePath));
		pio.Filename.Value = Path.GetFileName(originalFileName);

		return pio;
	}

	/// <summary>
	/// A diagram is used only when the company setting is on and the import record names a diagram
	/// process.
	/// </summary>
	internal bool IsUsingDiagram(PROCESS_IMPORT_OBJECT pio)
	{
		return
			CompanySettingsProcess.GetBoolParamValue("IsUsingDiagram") &&
			!pio.ImportRecord.DiagramProcessName.IsNull;
	}

	/// <summary>
	/// Every condition must hold for the asynchronous path; if any fails, the import runs
	/// synchronously and no redirect URL is produced.
	/// </summary>
	protected virtual void RunImport(Process process, ProcessOutput processOutput, PROCESS_IMPORT_OBJECT pio)
	{
		if (process.GetParameter("redirect") is string redirect
			&& !string.IsNullOrEmpty(redirect)
			&& process.GetParameter("WebAppNameParameter") is string appName
			&& Thread.CurrentPrincipal is GEst.Authentication.ConnectedUser // to execute as a daemon
			&& GEst.Common.Starter.CurrentStarter is not null
			&& GEst.Common.Starter.CurrentStarter.TryGetComponentInfo(ProcessStatusListenersHolder.Key, out var Null))
		{
			var genImp = ImportDataProcess.Create(pio, IsUsingDiagram(pio));

			// The default caption is replaced by the import record's ProcessDescription when that
			// is not empty.
			var caption = "Загрузка счета реестра";

			if (!pio.ImportRecord.ProcessDescription.IsEmpty)
				caption = pio.ImportRecord.ProcessDescription.Value;

			process.SetIndicationMode(true, true, true, 100, caption + "...");

			// The callback captures appName and redirect so the result handler can build the form
			// URL.
			genImp.RunProcessAsync(progressReceiver: Null.Get<ProcessStatusListenersHolder>(),
				resultHolder: new ResultFunction((p, po) => ImportResultHandler(appName, redirect, p, po)));
		}
		else
		{
			ImportDataProcess.RunWithDefaultDeployer(pio);
		}
	}

	/// <summary>
	/// Runs the given process and reads its output entry keyed by that process. The form URL is
	/// resolved relative to redirect, so a base without a trailing slash loses its last path
	/// segment.
	/// </summary>
	private void ImportResultHandler(string appName, string redirect, Process process, ProcessOutput processOutput)
	{
		BaseObject? createdObject = null;
		var baseRedirect = new Uri(redirect);

		object generationResultObj = process.Run()[process];
		var aliasHodler = _aliasesHolder.Get<EntitiesWebAliasHolder>();

		switch (generationResultObj)
		{
		// колхозный QueueResult
		case QueueResult generationResult:
			// A successful result with a BaseObject links to that object. Otherwise the link uses
			// the load history's entity and object id.
			if (generationResult.Success
				&& (createdObject = generationResult.obj as BaseObject) is not null)
				processOutput["UrlParamConstant"] = new Uri(baseRedirect, $"form/{aliasHodler.GetDefaultAlias(appName, createdObject.DataName).Name}/{createdObject.PrimaryKey}");
			else
				// почему-то результат импорта может возвращаться без созданного объекта
				processOutput["UrlParamConstant"] = new Uri(baseRedirect, $"form/{aliasHodler.GetDefaultAlias(appName, generationResult.LoadHistoryID.Entity).Name}/{generationResult.LoadHistoryID.ObjectId}");
			break;

		// event с Guid id всех созданных объектов
		case BaseObject genericGenerationResult:
			// Any other result type leaves UrlParamConstant unset.
			processOutput["UrlParamConstant"] = new Uri(baseRedirect, $"form/{aliasHodler.GetDefaultAlias(appName, genericGenerationResult.DataName).Name}/{genericGenerationResult.PrimaryKey}");
			break;
		}
	}
}
