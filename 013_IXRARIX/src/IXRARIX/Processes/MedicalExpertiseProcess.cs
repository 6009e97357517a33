using System;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Processes of a medical expertise (MEDICAL_EXPERTISE) that its server handler runs.
	/// </summary>
	public static class MedicalExpertiseProcess
	{
		public const string SelectAllReestrs = "MedicalExpertiseSelectAllReestrs";

		/// <summary>
		/// Selects into the expertise the invoices of entity (SCHET or an heir) that the criterion
		/// finds, with their accomplished cases; a selection already running for the expertise is
		/// waited for up to lockTimeout, then refused with lockMessage.
		/// </summary>
		public static Process CreateSchetSelection(MEDICAL_EXPERTISE expertise, ILexem criterion, string entity, string lockMessage, TimeSpan lockTimeout)
		{
			var process = new Process(SelectAllReestrs, expertise);
			process.SetParameterValue("entity", entity);
			process.SetParameterValue("lexem", criterion);
			process.SetParameterValue("LockMessage", lockMessage);
			process.SetParameterValue("LockTimeout", lockTimeout);
			return process;
		}
	}
}
