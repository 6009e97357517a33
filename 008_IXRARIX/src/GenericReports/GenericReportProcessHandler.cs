/*
 * When the process is named GenerateGenericReportFromVCRS, the handler loads the report text
 * parameter as a pack and adds one Param child for each entry in the Params hashtable. It then
 * sends the serialized pack as a process_central_server request over a channel. It answers with a
 * ViewGenericReportFromVCRS process that carries the serialized response pack. Any other process
 * name leaves the output untouched.
 */
using System.Collections;

using IXRARIX.Entities;
using IXRARIX.Server;
using NHapi.Base.Parser;
using NHapi.Base.Model;
using NHapi.Model.V25.Segment;
using NHapi.Model.V25.Message;
using NHapi.Model.V25.Group;
using RaldaVia.Common;

namespace GenericReports
{
    sealed class GenericReportProcessHandler : ProcessCore.ProcessHandlerBase
    {
        public override void Execute(Process _process, ProcessOutput _po)
        {
            if (Services2.StringOps.AreEqual(Services2.ProcessInfo.GetName(_process), "GenerateGenericReportFromVCRS"))
            {
                string reportText = (string)Services2.ProcessParameters.Get(_process, "RaldaVia.GENERIC_REPORT_MAIN");
                Hashtable parameters = (Hashtable)Services2.ProcessParameters.Get(_process, "Params");
                PackType reportPack = Services2.PackLoader.Load(reportText, PackType.PackEncoding.None);
                PackElement paramsElement = Services2.PackElementFinder.Find(reportPack, "Params");

                // Each entry adds a new Param element under Params, whose Key attribute is the
                // entry's key cast to string; a key that is not a string throws
                // InvalidCastException.
                foreach(DictionaryEntry parameter in parameters)
                {
                    Services2.PackAttributeSetter.Set(Services2.PackElementOps.AddChild(paramsElement, "Param"), "Key", (string)parameter.Key);
                }

                // The endpoint is taken from the client configuration named RaldaVia.MsgService. A
                // new factory is made on every call and closed once the answer is received.
                System.ServiceModel.ChannelFactory<RaldaVia.Communication.IMsgService> _channelFactory = new System.ServiceModel.ChannelFactory<RaldaVia.Communication.IMsgService>("RaldaVia.MsgService");
                PackType responsePack;
                try
                {
                    // Close runs only after the reply's Data has been parsed back into a pack.
                    responsePack = Services2.PackParser.Parse(Services2.MsgServiceCaller.ProcessZip(_channelFactory.CreateChannel(), new RaldaVia.Communication.MsgRequest() { Name = "process_central_server", XML = Services2.PackSerializer.Serialize(reportPack, PackType.PackEncoding.None) }).Data, PackType.PackEncoding.None);
                    _channelFactory.Close();
                }
                catch
                {
                    // On any failure the factory is aborted rather than closed and the exception
                    // is rethrown, so no result is set for the process.
                    _channelFactory.Abort();
                    throw;
                }
                RaldaVia.Common.Process _process_R = new Process("ViewGenericReportFromVCRS", Services2.PackSerializer.Serialize(responsePack, PackType.PackEncoding.None));
                Services2.ProcessResponder.SetResult(_po, _process, _process_R);
            }
        }
    }
}
