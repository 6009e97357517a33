/*
 * Answers a SmevInfoServicesCost request in its prepare step. The raw content is deserialized into
 * InputData and passed, with the file name as the person name, to SMEV3Process. The returned
 * string goes back as a UTF-8 report under the incoming file name.
 */
using GEst.Common;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.SmevData;
using System;
using System.Collections.Generic;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class SmevInfoServicesCostProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys() {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("SmevInfoServicesCost", "IES.PROCESS_IMPORT_OBJECT"));
            return result;
        }


        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

            string PersonName = pio.Filename.Value;
            InputData inputData = SmevDataDeserializer.Deserialize<InputData>(pio.GetContent(false));
            
            string output = (string)IXRARIX.Processes.SMEV3Process.Run(inputData, PersonName);

            QueueResult result = new QueueResult(lh.KernelId);
            result.Files.Add(pio.Filename.Value, new SingleResult(Encoding.UTF8.GetBytes(output), SingleResult.SRType.Report));

            processOutput[process] = result;
            // The answer is already in processOutput, so returning false ends the handling here.
            return false;
        }
    }
}
