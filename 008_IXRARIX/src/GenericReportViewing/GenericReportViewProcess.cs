/*
 * Runs only for the "GenerateGenericReportFromVCRS" process. It parses the main report string into
 * a document, adds one Param element per entry of the Params hashtable, and sends the document's
 * XML to the message service as a "process_central_server" request. The reply's Data is parsed as
 * XML and forwarded down the pipeline as a new "ViewGenericReportFromVCRS" process.
 */
using System.Collections;
using System.ServiceModel;
using BillingServices;
using ValidationCore;
using RaldaVia.Common;

namespace GenericReportViewing
{
    internal sealed class GenericReportViewProcess : ProcessBase
    {
        public override void Execute(Process Input, ProcessOutput Output)
        {
            if (StringUtil.AreEqual(ProcessInfo2.GetName(Input), "GenerateGenericReportFromVCRS"))
            {
                string generic_report_main = (string)ProcessParameters.Get(Input, "RaldaVia.GENERIC_REPORT_MAIN");
                Hashtable parametrs = (Hashtable)ProcessParameters.Get(Input, "Params");

                XmlDocumentModel reportRequest = XmlDocumentFactory.Parse(generic_report_main, XmlDocumentModel.SaveFormat.Default);
                // The Param children go under the node that DocumentNavigator.FindNode returns for
                // "Params". Each one carries only its entry's key, as a Key attribute. Hashtable
                // enumeration order is unspecified, so the order of the Param elements can differ
                // between runs.
                XmlNodeModel params_node = DocumentNavigator.FindNode(reportRequest, "Params");

                foreach (DictionaryEntry param in parametrs)
                {
                    NodeAttributes.Set(NodeBuilder.AppendChild(params_node, "Param"), "Key", (string)param.Key);
                }

                // The channel factory reads endpoint configuration named "RaldaVia.MsgService";
                // the factory, and with it the channel, is closed after the call, or aborted on failure.
                ChannelFactory<RaldaVia.Communication.IMsgService> wsMsgChannelFactory = new ChannelFactory<RaldaVia.Communication.IMsgService>("RaldaVia.MsgService");
                XmlDocumentModel reportResult;
                try
                {
                    // If the service call or the parsing of the reply throws, nothing is
                    // forwarded, because the catch rethrows after aborting the factory.
                    reportResult = XmlDocumentLoader.Load(
                        MsgServiceCalls.ProcessRequest(wsMsgChannelFactory.CreateChannel(),
                            new RaldaVia.Communication.MsgRequest()
                            {
                                Name = "process_central_server",
                                XML = XmlDocumentWriter.ToXml(reportRequest, XmlDocumentModel.SaveFormat.Default)
                            }).Data, XmlDocumentModel.SaveFormat.Default);
                    wsMsgChannelFactory.Close();
                }
                catch
                {
                    wsMsgChannelFactory.Abort();
                    throw;
                }

                Process files = new Process("ViewGenericReportFromVCRS", XmlDocumentWriter.ToXml(reportResult, XmlDocumentModel.SaveFormat.Default));

                PipelineOutput.Send(Output, Input, files);
            }
        }
    }
}
