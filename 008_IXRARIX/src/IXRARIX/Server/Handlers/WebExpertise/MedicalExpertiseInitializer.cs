/*
 * Prepares medical expertises created or initialized through the web. On creation, it queues child
 * processes that fill the expertise from the SMO act ids passed as request parameters. On init, it
 * sets the reexpertise flag from the type of the chosen folder, looked up through a folder holder.
 * The holder's component info is resolved in Initialize, so Initialize must run before Notify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.Processes;
using Newtonsoft.Json.Linq;
using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server.Handlers.WebExpertise {
	internal class MedicalExpertiseInitializer:BaseHandler {
		public static ComponentKey Key = new ComponentKey("IES", "MedicalExpertiseInitializer");
		/// <summary>
		/// Filled in Initialize; the holder instance itself is fetched from it on each init.
		/// </summary>
		private ComponentInfo _medicalExpertiseFolderHolder;
		public override void Initialize(ComponentInfo info) {
			base.Initialize(info);
			_medicalExpertiseFolderHolder = info.Provider.GetComponentInfo(MedicalExpertiseFolderHolder.Key);
		}
		/// <summary>
		/// Для загрузки экспертизы. Если загружается экспертиза для актов СМО, то это обычная
		/// экспертиза МО. Если для главных актов СМО - то акты, для которых все зависимые (в один акт и пакет)
		/// </summary>
		public override List<ProcessKey> GetNotifyKeys() {
			var result = base.GetNotifyKeys();
			result.Add(new ProcessKey("WebCreateObjectProcess", "IES.MEDICAL_EXPERTISE"));
			result.Add(new ProcessKey("WebInitObjectProcess", "IES.MEDICAL_EXPERTISE"));
			return result;
		}
		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) {
			if (stage != NotifyStage.BeforeProcess)return;
			if (!(process.Object is MEDICAL_EXPERTISE medicalExpertise))return;
			switch (process.Name) {
				case "WebCreateObjectProcess":
					// SmoActIds and MainSmoActIds are handled independently, so both may queue a
					// process. A parameter that is not a JArray, or that yields no valid ids, adds
					// nothing.
					if (process.GetParameter("SmoActIds") is JArray jSmoActIds) {
						var ids = parseToIds(jSmoActIds);
						if (ids is { Count: > 0 })
							process.Add(MedicalExpertiseFromSmoActsProcess.Create(ids, medicalExpertise.MedicalExpertiseFolder, medicalExpertise));
					}
					if (process.GetParameter("MainSmoActIds") is JArray jMainSmoActIds) {
						var mainActIds = parseToIds(jMainSmoActIds);
						if (mainActIds is { Count: > 0 })
							process.Add(MedicalExpertiseFromSmoActsProcess.CreateFromMainActs(mainActIds, medicalExpertise.MedicalExpertiseFolder, medicalExpertise));
					}
					break;
				case "WebInitObjectProcess":
					// Without a folder the reexpertise flag is left as it is.
					if (medicalExpertise.MedicalExpertiseFolder != null) {
						var medicalExpertiseFolderHolder = _medicalExpertiseFolderHolder.Get<MedicalExpertiseFolderHolder>();
						// A folder the holder does not know leaves the expertise unchanged.
						var medicalExpertiseFolder = medicalExpertiseFolderHolder[medicalExpertise.MedicalExpertiseFolder.MedExpFolderId.Value]
							?.GetTheSame<MEDICAL_EXPERTISE_FOLDER>(new PathsCollection(MEDICAL_EXPERTISE_FOLDER.sichFolderType));
						// Example: folder type 0 gives false; any non-zero type, such as 1, gives
						// true.
						if (medicalExpertiseFolder != null)
							medicalExpertise.IsReexpertise.Value = medicalExpertiseFolder.FolderType.Value != 0;
					}
					break;
			}
			
		}

		/// <summary>
		/// Keeps only JValue entries whose string parses as a Guid and skips the rest silently; for
		/// example, ["abc", a valid Guid] yields one id.
		/// </summary>
		private static List<Guid> parseToIds(JArray smoActIdsJson) {
			var smoActIds = new List<Guid>();
			foreach (var sId in smoActIdsJson.OfType<JValue>().Select(v => v.Value<string>()))
				if (Guid.TryParse(sId, out var id))
					smoActIds.Add(id);
			return smoActIds;
		}
	}
}
