/*
 * Renames the report files produced by a CREATE_DOCUMENT process when it runs with the
 * ProcessAction.Выполнение action. The process argument supplies a DocumentInfo, either directly
 * or as the first element of an array. Each report result's file name is then rebuilt from the
 * Document template, its current name and that document. Base process handling runs afterwards for
 * every action and process name, whether or not any renaming happened.
 */
using WELTELIN.WebService.Contracts.NSI;
using FOMS.Interop.SMTP.v3_0.Messages;
using FOMS.Interop.SMTP.v3_0.Objects;
using FOMS.Interop.SMTP.v3_0.Responses;
using FOMS.Interop.SMTP.v3_0.WS;
using FOMS.Interop.V3.Document;
using FOMS.Interop.V3.Document.Mspi;
using FOMS.Interop.V3.Document.NewInsurePolicy;
using FOMS.Interop.V3.ExternalDocument;
using FOMS.Interop.V3.ExternalDocument.Request;
using FOMS.Interop.V3.ExternalDocument.Response;
using FOMS.Interop.V3.ExternalOrder;
using FOMS.Interop.V3.ExternalOrder.Request;
using IXRARIX.Common.Struct.Groups;
using IXRARIX.Entities.IPS;
using IES.Interop.V3.ServiceOrder.Response;
using IXRARIX.Server.Entities;
using IXRARIX.Server.Entities.IES.Person;
using IXRARIX.Server.Entities.IES.Spr;
using IXRARIX.Server.Entities.IES.State;
using IXRARIX.Server.Entities.NSI;
using IXRARIX.Server.Entities.NSI.DecisionTreeEntities;
using IXRARIX.Server.Entities.Person;
using IXRARIX.Server.Entities.Signature;
using IXRARIX.Server.Entities.Spr;
using RaldaVia.Smev.Entities.SmevAdapter;
using RaldaVia.Smev.Entities.SmevSMEV.Types.CitizenRequests;
using RaldaVia.Smev.Entities.SmevSMEV.Types.CitizenRequests.CommonTypes;
using RaldaVia.Smev.Entities.SmevSMEV.Types.CitizenRequests.NSI;
using RaldaVia.Smev.Entities.SmevSMEV.Types.RejectionMessages;
using RaldaVia.Smev.Entities.SmevSMEV.Types.RejectionMessages.RequestExecution;
using AgentTypes = RaldaVia.Smev.Entities.SmevAdapter.AgentTypes;


namespace ReportProcessing
{
    class CreateDocumentReportHandler : ProcessHandlerBase
    {        
        public override void HandleProcess(ProcessAction action, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {            
            // Any other action or process name skips renaming and goes straight to base handling.
            if ((action == ProcessAction.Выполнение) && (ProcessInfo.GetName(process) == "CREATE_DOCUMENT"))
            {
                DocumentInfo document = null;

                // A single DocumentInfo argument is used as is, while an array contributes only
                // its first element, so later documents in it never affect the names.
                if (ProcessInfo.GetArgument(process) is DocumentInfo)
                {                    
                    document = (DocumentInfo)ProcessInfo.GetArgument(process);
                }
                else
                {
                    if (ProcessInfo.GetArgument(process) is DocumentInfo[])
                    {
                        document = ((DocumentInfo[])ProcessInfo.GetArgument(process))[0];
                    }

                }

                // Any other argument type leaves document null, and the report names stay as they
                // were.
                if (document!=null)
                {
                    foreach (RaldaVia.Common.Collections.ReportResult reportResult in (RaldaVia.Common.Collections.ReportResults)ProcessInfo.GetReportResults(output, process))
                    {
                        // The result's existing name is passed into the builder, and the new name
                        // is written back onto the same result object.
                        reportResult.FileName = ReportFileNames.Build(FileNameTemplates.Document, reportResult.FileName, document);
                    }
                }           
            }
            // This call is reached on every path, after any renaming done above.
            ProcessHandlerCalls.HandleProcessBase(this, action, process, output);
        }
    }
}
