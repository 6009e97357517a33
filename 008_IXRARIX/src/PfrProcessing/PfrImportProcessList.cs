/*
 * Extends the list from bag.lnb with fourteen PFR, ZAGS and FSS descriptors. ImportProcessPFR and
 * ImportProcessZAGS carry no entity name. Two descriptors are tied to IES.PFR_PACK, eight to
 * IES.FOMS_MESSAGE_TYPE_ZP, one to IES.ZAGS_PACK and one to IES.FSS_FILE.
 */
namespace PfrProcessing
{
	internal class PfrImportProcessList : ProcessCore.ProcessHandlerBase
	{
		public override System.Collections.Generic.List<
			ProcessModel.ProcessDescriptor> GetProcessList()
		{
			System.Collections.Generic.List<
					ProcessModel.ProcessDescriptor>
				processes =
			Services2.bag.lnb(this);
			processes.Add(new ProcessModel.ProcessDescriptor("ImportProcessPFR", (string)null));
			processes.Add(new ProcessModel.ProcessDescriptor("ImportProcessPFRAdditional",
			"IES.PFR_PACK"));
			processes.Add(new ProcessModel.ProcessDescriptor("ImportProcessPFRProcessing",
			"IES.PFR_PACK"));
			// The eight FOMS_MESSAGE_TYPE_ZP entries are forward processings for PFR, ZAGS and
			// ZAGSCancel, their three _UNDO counterparts, and two Cut variants.
			processes.Add(new ProcessModel.ProcessDescriptor(
			"ImportProcessPFR_ERZProcessing",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
			"ZAGS_ERZProcessing",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
			"ZAGSCancel_ERZProcessing",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
			"PFR_ERZProcessing_UNDO",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
			"ZAGS_ERZ_UNDO_Processing",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
			"ZAGSCancel_ERZ_UNDO_Processing",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
			"ZAGS_Cut_ERZProcessing",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
			"ZAGSCanselCut_ERZProcessing",
			"IES.FOMS_MESSAGE_TYPE_ZP"));
			processes.Add(new ProcessModel.ProcessDescriptor(
				"NameZAGS_DeadInfo_To_ERZ_Processing",
				"IES.ZAGS_PACK"));
			processes.Add(new ProcessModel.ProcessDescriptor("ImportProcessZAGS", (string)null));
			processes.Add(new ProcessModel.ProcessDescriptor("NameFss", "IES.FSS_FILE"));

			return processes;

		}

		public PfrImportProcessList()
		{
		}
	}
}
