using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
	/// <summary>
	/// A new re-expertise selection ("NewSelection") made on the server from SMO acts (their IDs), into a
	/// re-expertise folder, as a new expertise or the new one given.
	/// </summary>
	public static class MedicalExpertiseFromSmoActsProcess
	{
		public const string Name = "NewSelection";
		public const string FolderParam = "MedicalExpertiseFolderParam";
		public const string ExpertiseParam = "MedicalExpertiseObjectParam";

		public static Process Create(List<Guid> smoActIDs, MEDICAL_EXPERTISE_FOLDER folder, MEDICAL_EXPERTISE expertise)
		{
			var process = new Process(Name, smoActIDs);
			if (folder != null)
				process.SetParameterValue(FolderParam, folder);
			if (expertise != null)
				process.SetParameterValue(ExpertiseParam, expertise);
			return process;
		}

		/// <summary>
		/// The same selection from main SMO acts ("NewSelectionMain"): the acts whose main act is one of these.
		/// </summary>
		public static Process CreateFromMainActs(List<Guid> mainSmoActIDs, MEDICAL_EXPERTISE_FOLDER folder, MEDICAL_EXPERTISE expertise)
		{
			var process = Create(mainSmoActIDs, folder, expertise);
			process.Name = MainName;
			return process;
		}

		public const string MainName = "NewSelectionMain";
	}
}
