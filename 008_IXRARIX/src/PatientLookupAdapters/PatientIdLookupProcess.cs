/*
 * Registers ITI_18 on top of the list from bag and, when executed, passes the patientExternalID
 * parameter to clr.pes in ExternalId mode. An error text for which xb.hle is false is thrown and
 * caught right here. Failures are therefore only logged at Error level under ITI_18, and no result
 * is written.
 */
namespace PatientLookupAdapters
{
	public class PatientIdLookupProcess : ProcessCore.ProcessHandlerBase
	{
		public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetProcessInfo()
		{
			System.Collections.Generic.List<ProcessModel.ProcessDescriptor>
				processes =
			Services2.bag.dbd37160d6564969b6bf375441aab4d2(this);
			processes.Add(new ProcessModel.ProcessDescriptor("ITI_18", (string)null));
			return processes;
		}

		public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			try
			{
				string
					patientExternalId =
					Services2.bai.d59113371c674690a4d8418a15b1a51a(process, "patientExternalID") as string;
				string
					error = "";
				string
					result =
				Services2.clr.pes(patientExternalId, bm.ParseMode.ExternalId, out error);
				if (!Services2.xb.hle(error))
				{
					throw new System.Exception(error);
				}
			Services2.bdn.lzo(output, process, result); }
			catch (System.Exception exception)
			{
			Services2.aaq.hyv(
			Services2.FileNameBuilder.hqx("ITI_18 Exception: ",
			Services2.ExceptionFormatter.hfp(exception)),
			"ITI_18",
			RaldaVia.Common.Logging.LogLevel.Error); }
		}
	}
}
