/*
 * Handles the CreateFrzlMessage process for PROCESS_OBJECT_SCHET objects. It builds one criteria
 * over IES.SCHET_ZAP records of the object's Schet, runs a one-row probe query with it, and only
 * when a row exists passes that criteria, plus the MessageType and BitKeyList process parameters,
 * to FRZL_Process_PersonData.Run. The LoopIteration parameter decides the second condition, so the
 * caller controls which records match on each pass.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using IXRARIX.Entities;

namespace IXRARIX.Server
{

    internal class DIAG_FrzlProcessHandler : BaseHandler
    {
        /// <summary>
        /// Appends to the base keys so keys from BaseHandler are kept.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey("CreateFrzlMessage", PROCESS_OBJECT_SCHET._Entity));
            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "CreateFrzlMessage" && process.Object is PROCESS_OBJECT_SCHET obj)
            {
                object loopIteration = process.GetParameterValue("LoopIteration");
                Criteria cr = new Criteria();
                cr.Add(new Criterion(new Path(
                    new Step[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }),
                    new ConstOperand(obj.Schet.SchetID.Value)));

                // A lexem passed in LoopIteration is used as the second condition; anything else,
                // including null, falls back to matching only SCHET_ZAP records that have no child
                // IES.FRZL_MESSAGE_ZP (Not = true inverts the exists test).
                if (loopIteration is GEst.Expression.ILexem)
                    cr.Add((GEst.Expression.ILexem)loopIteration);
                else
                    cr.Add(new CriterionChildExists(
                        childEntityName: @"IES.FRZL_MESSAGE_ZP",
                        iaChildAttribute: new Path(SCHET_ZAP.sicFrzlMessageZps))
                    {
                        Not = true
                    });

                GEst.Expression.Query query = new GEst.Expression.Query("IES.SCHET_ZAP", cr);
                query.IsolationLevel = IXRARIX.Server.ProcessDiagram.ComponentsDiagram.IsolationLevel;
                // Top = 1 turns the query into an existence check: only Count is used, never the
                // returned row.
                query.Top = 1;

                var querySchetZap = query.Run();
                object bitKeyListParam = process.GetParameterValue("BitKeyList");
                object messageTypeParam = process.GetParameterValue("MessageType");
                // Run receives the criteria, not the probed row, and nothing runs when no record
                // matches.
                if (querySchetZap.Count > 0) Processes.FRZL_Process_PersonData.Run(cr, messageTypeParam, bitKeyListParam);
            }
        }
    }
}
