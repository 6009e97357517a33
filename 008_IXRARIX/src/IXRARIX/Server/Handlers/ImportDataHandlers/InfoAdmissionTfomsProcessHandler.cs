/*
 * Handles the "InfoAdmissionTfoms" process entirely in ImportPrepare. It deserializes the uploaded
 * content into an InputDataFeedback and passes it, with the file name, to
 * SMEV3Process.RunFeedback. The returned text is UTF-8 encoded and returned as a file, under the
 * uploaded name, in a QueueResult. The method always returns false.
 */
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using IXRARIX.Processes;
using IXRARIX.SmevData;
using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class InfoAdmissionTfomsProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var keyList = base.GetProcessKeys();
            keyList.Add(new ProcessKey("InfoAdmissionTfoms", "IES.PROCESS_IMPORT_OBJECT"));
            return keyList;
        }
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            string fileName = pio.Filename.Value;
            var result = SmevDataDeserializer.Deserialize<InputDataFeedback>(pio.GetContent());
            // The cast assumes RunFeedback returns a string.
            var text = (string)SMEV3Process.RunFeedback(result, fileName);
            QueueResult res = new QueueResult(lh.KernelId);
            // The result file reuses the uploaded file's name as its key.
            res.Files.Add(pio.Filename.Value, new SingleResult(System.Text.Encoding.UTF8.GetBytes(text), SingleResult.SRType.FileByte));
            processOutput[process] = res;
            return false;
        }
    }
}
