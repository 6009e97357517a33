/*
 * Passes an attachment-loading context to the post handler of PSExchSvcClient.s, then deletes the
 * first incoming file's ATTACHMENT path. Before that, the context gets the thread's transaction
 * and isolation level and is wrapped in a TempFileHandle.
 */
using System.Xml.Serialization;
using RaldaVia.Entities;
using RaldaVia.Tools;
using RaldaVia.Reporting;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Crypto;
using System.Diagnostics;
using BusinessDiagramModel;
using FOMS_commons.Process.WindowService;
using ExcelDataReader;
using ProcessOutput = RaldaVia.Common.ProcessOutput;
using Process = RaldaVia.Common.Process;

namespace App.Attachments
{
    internal sealed class
        AttachmentJobList : AttachmentJobBase

    {
        public override void RunAttachmentsLoad(Process process, ProcessOutput output)
        {
            // Only these two process names with a LoadAttachmentsContext in "cs" are handled; any
            // other call does nothing.
            if ((process.Name.LcEquals("LoadAttachmentsFilesProcess") || process.Name.LcEquals("LoadRespCsAttachmentsFilesProcess")) &&
                process.GetVarValue("cs") is LoadAttachmentsContext cs)
            {

                output.SRecordSet = null;
                var t = ThreadVars.transaction;
                cs.ExecTransaction = t;
                cs.ExecTransactionIsolationLevel = t.TransactionIsolationLevels();
                TempFileReference csFile = null;
                if (cs is AttachmentFileSource)
                {
                    csFile = new TempFileHandle((AttachmentFileSource)cs);
                }
                // A context that is not an AttachmentFileSource leaves csFile null, so nothing is
                // handed off or deleted.
                if (csFile != null)
                {
                    try
                    {
                        PSExchSvcClient.s.ProcessPostHandler(csFile);
                    }
                    finally
                    {
                        // This runs even when the handler throws, so the file is removed either
                        // way.
                        process.ProgressBarService.SetProgressMessage(90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                        if (Utl.FileExists(cs.PS_IncomingMessage_files[0].ATTACHMENT))
                        {
                            Utl.FileDelete(cs.PS_IncomingMessage_files[0].ATTACHMENT);
                        }
                    }
                }
            }
        }
    }
}
