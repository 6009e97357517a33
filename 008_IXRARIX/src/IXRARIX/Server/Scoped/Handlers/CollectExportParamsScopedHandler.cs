/*
 * Handles CollectExportParamsProcess. It gathers the user query operands found in the
 * RequiredParams lexem list and stores them in the output under the Process passed as the process
 * object.
 */
using GEst;
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;

using IXRARIX.Entities;

using System;
using System.Collections.Generic;

using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.WebApi.Scoped.Handlers;

namespace IXRARIX.Server.Scoped.Handlers
{
    internal class CollectExportParamsScopedHandler : BaseHandler, IScopedHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "CollectExportParamsScopedHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            list.Add(new ProcessKey("CollectExportParamsProcess", (string)null));
            return list;
        }
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Object is Process ip)
            {
                // Nothing is stored when the object is not a Process, or when RequiredParams is
                // missing or not a LexemList; the base Prepare still runs in every case.
                if (process.GetParameterValue("RequiredParams") is LexemList requiredParams)
                {
                    var queryOperands = new List<UserQueryOperand>();
                    UserQueryOperand.CollectUserQueryOperands(requiredParams, queryOperands);

                    processOutput[ip] = queryOperands;
                }
            }
            base.Prepare(process, processOutput);
        }
    }
}
