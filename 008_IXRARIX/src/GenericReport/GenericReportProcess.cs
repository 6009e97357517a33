/*
 * Handles a "GenerateGenericReportFromVCRS" request by building a new process document from the
 * request's report key and parameter table. It sends that document to the central server through a
 * WCF channel and answers with a "ViewGenericReportFromVCRS" process carrying the returned object.
 * Other process types get no response.
 */
using System;
using System.Collections;
using System.ServiceModel;
using RaldaVia.Common;
using RaldaVia.Communication;
using RaldaVia.Crypto;
using IXRARIX.Entities;

namespace GenericReport
{
  internal sealed class GenericReportProcess : ProcessHolder2Software
  {  
    // Выполнение процесса
    public override void ExecuteProcess(Process process, ProcessOutput processOutput)
    {
      // Если нужно запустить процесс формирования отчета
      if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetProcessType(process), "GenerateGenericReportFromVCRS"))
      {
        string key = (string)AppServices.ProcessLookup.GetParameterValue(process, "RaldaVia.GENERIC_REPORT_MAIN");
        Hashtable htParams = (Hashtable)AppServices.ProcessLookup.GetParameterValue(process, "Params");
        ProcessDocument reportProcess = IESHelper.CreateProcess(key, ProcessDocument.DefaultCode.EncodingCode);        
        ProcessParameter aParams = ProcessTools.AddParameter(reportProcess, "Params");
        // Adds one "Param" child under "Params" for each hashtable entry, holding only the entry's
        // key as "Key". An empty table gives an empty "Params" node.
        foreach (DictionaryEntry di in htParams)
        {
          ReportTools.AddParam(ProcessTools.AddParameter(aParams, "Param"), "Key", (String)di.Key);
        }
        // The endpoint is taken from the "RaldaVia.MsgService" client configuration entry.
        ChannelFactory<IMsgService> myChannelFactory = new ChannelFactory<IMsgService>("RaldaVia.MsgService");
        try
        {
        // The request is serialized with the document's encoding code, and the reply's Data is
        // rebuilt into an object by VCRSManager.GetObject with the same code. That object is
        // serialized again as the body of the reply process.
        Process resultProcess =
          new Process(
            "ViewGenericReportFromVCRS",
            StringBASE64.Serialize(
              VCRSManager.GetObject(
                myChannelFactory.CreateChannel().CentralServer(
                new MsgRequest() { Name = "process_central_server", XML = StringBASE64.Serialize(reportProcess, ProcessDocument.DefaultCode.EncodingCode) }).Data, ProcessDocument.DefaultCode.EncodingCode),
              ProcessDocument.DefaultCode.EncodingCode
            )
          );
        AppServices.ResponseWriter.Send(processOutput, process, resultProcess);
        }
        finally
        {
          // Closing the factory also closes the channel it created.
          try { myChannelFactory.Close(); }
          catch { myChannelFactory.Abort(); }
        }
      }
    }
  }
}
