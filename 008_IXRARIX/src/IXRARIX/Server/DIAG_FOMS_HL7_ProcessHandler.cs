/*
 * Registers the CreateHL7Message and SendHL7Message process keys for the PROCESS_OBJECT_SCHET
 * entity. When either process is prepared with a PROCESS_OBJECT_SCHET object, Prepare throws
 * NotImplementedException; any other name or object type passes through Prepare with no effect.
 */
using System.Collections.Generic;
using GEst.Common;
using System;
using RaldaVia.Common;
using IXRARIX.Entities;
using GEst.Expression;

namespace IXRARIX.Server
{

    internal class DIAG_FOMS_HL7_ProcessHandler : BaseHandler
    {
        /// <summary>
        /// Extends the base handler's list rather than replacing it, so keys the base class
        /// registers are kept alongside these two.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("CreateHL7Message", PROCESS_OBJECT_SCHET._Entity));
            result.Add(new ProcessKey("SendHL7Message", PROCESS_OBJECT_SCHET._Entity));
            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Both checks match on name and object type and throw the same message, so the two
            // keys are registered but a matching process stops here.
            if (process.Name == "CreateHL7Message" && process.Object is PROCESS_OBJECT_SCHET)
            {
                throw new NotImplementedException("Блоки диаграммы процессов в бизнес диаграмме больше не действительны. ЦС не доступен!");
            }
            if (process.Name == "SendHL7Message" && process.Object is PROCESS_OBJECT_SCHET)
            {
                throw new NotImplementedException("Блоки диаграммы процессов в бизнес диаграмме больше не действительны. ЦС не доступен!");
            }
        }
    }


}
