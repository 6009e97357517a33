using System;
using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Opens ("OpenMedicalActProcess") or closes ("CloseMedicalActProcess") a medical act or a main act
	/// with its acts: the sanctions of its items are created or removed and the cases recalculated.
	/// </summary>
	public static class OpenOrCloseMedicalActProcess
	{
		public const string Name = "OpenOrCloseMedicalActProcess";

		/// <param name="confirmDate">the closing date; DateTime.MinValue for now</param>
		/// <param name="light">the light open/close (no recalculation of amounts)</param>
		/// <param name="fromMain">run for an act of a main act</param>
		/// <param name="deleteOutSchet">delete the outgoing invoice's cases that no act holds any more</param>
		public static Process Create(BaseObject act, string action, DateTime confirmDate, bool light, bool fromMain = false, bool deleteOutSchet = false)
		{
			var process = new Process(Name, act);
			process.SetParameterValue("Action", action);
			process.SetParameterValue("ConfirmDate", confirmDate);
			process.SetParameterValue("LightCloseOrOpenMedicalActFeature", light);
			process.SetParameterValue("FromMain", fromMain);
			process.SetParameterValue("DeleteOutSchet", deleteOutSchet);
			return process;
		}
	}
}
