/*
 * Turns web creation of a SCHET into a file import. It validates the attached file, chooses an
 * import path by the concrete account type, loads the content to a temporary path and hands it to
 * the inherited import helpers.
 */
using System.Collections.Generic;
using GEst.Common;
using GEst.Common.UI;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace IXRARIX.Server.Handlers.Web {
	internal class SchetInitializer:WebImportCommon {
		public override List<ProcessKey> GetNotifyKeys() {
			var result = base.GetNotifyKeys();
			result.Add(new ProcessKey("WebCreateObjectProcess", "IES.OMS_SCHET"));
			return result;
		}
		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) {
			if (stage != NotifyStage.BeforeProcess)return;
			SCHET schet = null;
			switch (process.Name) {
				case "WebCreateObjectProcess":
					if (process.Object is SCHET s)
						schet = s;
					else return;
					break;
				default: return;
			}
			// The checks run in order: file link, content id, then name; the first one that fails
			// throws a client error.
			if (schet.SchetFile == null) {
				throw new ClientInformationException("Не передан файл счёт-реестра");
			}
			if (schet.SchetFile.Content.IsNull) {
				throw new ClientInformationException("Не передан идентификатор контента файла");
			}
			if (string.IsNullOrEmpty(schet.SchetFile.Name.Value)) {
				throw new ClientInformationException("Не указано имя файла счёт-реестра");
			}
			var fileName = schet.SchetFile.Name.Value;
			string importPath;
			// Type dispatch: DISP_SCHET and TEMP_SCHET get their own imports, and any other type
			// uses OmsSchetImport.
			switch (schet) {
				case DISP_SCHET:
					importPath = "DispSchetImport";
					break;
				case TEMP_SCHET:
					importPath = "TempSchetImport";
					break;
				default:
					importPath = "OmsSchetImport";
					break;
			}
			// Only the temporary path is kept from LoadFileContent; the first out value is
			// discarded.
			_webApiHolder.Get<IXRARIX.Server.Holders.WebApiHolder>()
				.LoadFileContent(schet.SchetFile, out _, out var tempPath);
			// The original file name is passed along with the temporary path.
			var pio = CreatePioFromTempPath(importPath, tempPath, fileName);
			RunImport(process, processOutput, pio);
		}
	}
}
