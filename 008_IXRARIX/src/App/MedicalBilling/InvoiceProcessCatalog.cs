/*
 * Lists the processes this catalog offers, with each descriptor pairing a process name with an
 * identifier string.
 */
namespace App.MedicalBilling
{

	internal class InvoiceProcessCatalog : ProcessCatalogBase
	{

		public override System.Collections.Generic.List<ProcessDescriptor> GetProcessDescriptors()
		{
			// Returns a new list on each call; names and identifiers repeat, so one identifier can
			// map to several processes.
			return new System.Collections.Generic.List<ProcessDescriptor>() { new ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"), new ProcessDescriptor("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"), new ProcessDescriptor("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"), new ProcessDescriptor("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"), new ProcessDescriptor("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"), new ProcessDescriptor("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP") };
		}
	}
}
