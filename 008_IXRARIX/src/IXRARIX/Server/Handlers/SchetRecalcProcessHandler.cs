/*
 * Handles the "SchetRecalc" process by passing a Guid account id and an output process name to the
 * sp_SchetRecalc stored procedure, with calls for the same id bracketed by a shared static locker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GEst.Common;
using GEst.Threading;
using RaldaVia.Common;
using RaldaVia.SDProcessing;
using GEst.Processes;

namespace IXRARIX.Server.Handlers
{
    class 
        SchetRecalcProcessHandler: BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "SchetRecalcProcessHandler");
        /// <summary>
        /// Static, so every handler instance uses the same locker, keyed by account id.
        /// </summary>
        public static Locker<Guid> SchetBDLocker = new Locker<Guid>();

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> retVal = base.GetProcessKeys();
            retVal.Add(new ProcessKey("SchetRecalc", null));
            return retVal;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Processes with any other name pass through with nothing done.
            if (process.Name == "SchetRecalc")
            {
                if(process.Object is Guid)
                {
                    Guid schetID = (Guid)process.Object;
                    // A missing or null parameter throws before the locker is touched.
                    var outputProcessName = (string)process.GetParameterValue("OutputProcessName");
					if (outputProcessName == null)
					{
						throw new Exception("Необходимо передать наименование процесса");
					}

                    // Wait is paired with Set in the finally block, so a failing procedure call
                    // still reaches Set for this id.
                    SchetBDLocker.Wait(schetID);
                    try
                    {
                        Hashtable inParams = new Hashtable();
                        inParams.Add("SchetID", schetID);
                        inParams.Add("ProcessName", outputProcessName);
                        ExecStoredProcedureProcess.Run("sp_SchetRecalc", inParams);
                    }
                    finally
                    {
                        SchetBDLocker.Set(schetID);
                    }
                }
                else
                {
                    // Any non-Guid object, null included, lands here.
                    throw new Exception("Пересчет счета вызван с неправильными аргументами, ожидается Guid");
                }
            }            
        }
    }
}
