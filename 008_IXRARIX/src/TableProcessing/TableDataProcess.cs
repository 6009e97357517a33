/*
 * Serves ITI-43: when the process's baj.lnu value is a two-dimensional string array, it is passed
 * to cls.peu and the resulting text is written to the output. Any other value leaves result and
 * error empty, so an empty string is written. An error text is thrown, caught and only logged
 * under ITI_43.
 */
namespace TableProcessing
{
	public class TableDataProcess : ProcessCore.ProcessHandlerBase
	{
		public override System.Collections.Generic.List<ProcessModel.ProcessDescriptor> GetProcessInfo()
		{
			System.Collections.Generic.List<ProcessModel.ProcessDescriptor>
				processes =
			Services2.bag.dbd37160d6564969b6bf375441aab4d2(this);
			processes.Add(new ProcessModel.ProcessDescriptor("ITI-43", (string)null));
			return processes;
		}

		public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			try
			{
				string
					error = "";
				string
					result = "";
				if (Services2.baj.lnu(process) is string[,])
				{
					result =
				Services2.cls.peu(Services2.baj.lnu(process) as string[,], out error);
				}
				if (!Services2.xb.hle(error))
				{
					throw new System.Exception(error);
				}
			Services2.bdn.lzo(output, process, result); }
			catch (System.Exception exception)
			{
			Services2.aaq.hyv(
			Services2.FileNameBuilder.hqx("ITI_43 Exception: ",
			Services2.ExceptionFormatter.hfp(exception)),
			"ITI_43",
			RaldaVia.Common.Logging.LogLevel.Error); }
		}
	}
}
