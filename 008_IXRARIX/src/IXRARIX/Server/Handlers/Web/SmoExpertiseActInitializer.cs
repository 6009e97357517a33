/*
 * Turns web creation of an SMO expertise act into a file import. It validates the attached file,
 * loads it to a temporary path and runs the fixed SmoExpertiseAct import through the inherited
 * helpers.
 */
using System.Collections.Generic;
using GEst.Common;
using GEst.Common.UI;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.WebApi.Holders;

namespace IXRARIX.Server.Handlers.Web {
	internal class SmoExpertiseActInitializer:WebImportCommon {
		public override List<ProcessKey> GetNotifyKeys() {
			var result = base.GetNotifyKeys();
			result.Add(new ProcessKey("WebCreateObjectProcess", "IES.SMO_EXPERTISE_ACT"));
			return result;
		}

		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) {
			if (stage != NotifyStage.BeforeProcess)return;
			SMO_EXPERTISE_ACT ea = null;
			switch (process.Name) {
				case "WebCreateObjectProcess":
					if (process.Object is SMO_EXPERTISE_ACT e)
						ea = e;
					else return;
					break;
				default: return;
			}
			// The three checks fail fast in order: file link, content id, file name.
			if (ea.SmoExpertiseActFile == null) throw new ClientInformationException("Не передан файл акта экспертизы");
			if (ea.SmoExpertiseActFile.Content.IsNull) throw new ClientInformationException("Не передан идентификатор контента файла");
			if (string.IsNullOrEmpty(ea.SmoExpertiseActFile.Name.Value)) throw new ClientInformationException("Не указано имя файла акта экспертизы");
			var importPath = "SmoExpertiseAct";
			// Resolves the WebApiHolder type imported from RaldaVia.WebApi.Holders and keeps only
			// the temporary path from the load.
			_webApiHolder.Get<WebApiHolder>()
				.LoadFileContent(ea.SmoExpertiseActFile, out _, out var tempPath);
			// Passes the act file's original name so the import sees it instead of the temporary
			// name.
			var pio = CreatePioFromTempPath(importPath, tempPath, ea.SmoExpertiseActFile.Name.Value);
			RunImport(process, processOutput, pio);
		}
	}
}
