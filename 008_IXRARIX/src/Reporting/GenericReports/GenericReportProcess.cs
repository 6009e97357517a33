/*
 * Handles only the process named GenerateGenericReportFromVCRS and ignores every other name. It
 * loads a GENERIC_REPORT by the alias passed in, adds a Params element built from the supplied
 * hashtable, and sends the report XML to the central message service over WCF. The reply is parsed
 * back into a GENERIC_REPORT, wrapped as a new ViewGenericReportFromVCRS process and copied into
 * the output.
 */
using System.Collections;
using System.ServiceModel;
using RaldaVia.Common;
using RaldaVia.Communication;

using FOMS.Entities;

namespace Reporting.GenericReports
{
    internal sealed class GenericReportProcess : ProcessHandlerBase
    {
        override public void Execute(RaldaVia.Common.Process a_oProcess, RaldaVia.Common.ProcessOutput a_oOutput)
        {
            if (StringUtil.EqualsEx(a_oProcess.getName(), "GenerateGenericReportFromVCRS"))
            {
                string alias = (string)a_oProcess.getParametrExValue("RaldaVia.GENERIC_REPORT_MAIN");
                Hashtable hash = (Hashtable)a_oProcess.getParametrExValue("Params");
                
                GENERIC_REPORT generic_report = GENERIC_REPORT.load(alias, GENERIC_REPORT.Mode.Default);

                GENERIC_REPORTParams report_params = generic_report.createParams("Params");

                foreach (DictionaryEntry v_d in hash)
                {
                    // Each hashtable entry adds one Param element whose Key is the entry key. For
                    // example, a hashtable with three entries yields three Param children.
                    report_params.createParam("Param").setValue("Key", (string)v_d.Key);
                }

                // The endpoint is taken from the "RaldaVia.MsgService" client section in the
                // application configuration.
                ChannelFactory<IMsgService> cf = new ChannelFactory<IMsgService>("RaldaVia.MsgService");

                GENERIC_REPORT result;
                // Close is reached only after the reply has been parsed. A failure in the service
                // call or in fromXml therefore goes to Abort, which tears the factory down without
                // the graceful close that a faulted channel would reject, and the bare throw keeps
                // the original exception.
                try
                {
                    result = GENERIC_REPORT.fromXml(cf.CreateChannel().process_central_server(new MsgRequest()
                    {
                        Name = "process_central_server",
                        XML = generic_report.getXml(GENERIC_REPORT.Mode.Default)
                    }).Data, GENERIC_REPORT.Mode.Default);
                    cf.Close();
                }
                catch
                {
                    cf.Abort();
                    throw;
                }

                RaldaVia.Common.Process process = new RaldaVia.Common.Process("ViewGenericReportFromVCRS", result.getXml(GENERIC_REPORT.Mode.Default));

                a_oOutput.cloneValueExternal(a_oProcess, process);
            }
        }
    }
}
