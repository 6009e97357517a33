/*
 * Registers the batch-unload handler for REPORT_UNLOAD_GENERIC objects, which builds one generic
 * report per call from the chosen templates. It also defines ReportUnloadKey, the value-compared
 * key that groups per-item conditions by grouping-query rows.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Processes;


namespace IXRARIX.Server.Handlers.ReportUnload 
{
    internal class ReportUnloadGenericProcessHandler : ReportUnloadWithItemsProcessHandler<REPORT_UNLOAD_GENERIC>
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processKeys = base.GetProcessKeys();

            processKeys.Add(new ProcessKey("ReportUnloadProcess", "IES.REPORT_UNLOAD_GENERIC"));
            return processKeys;
        }

        protected override ReportResults ReportItemRun(Process process,
            Dictionary<string, ILexem> reportParameters, Hashtable conditions)
        {
            REPORT_UNLOAD_GENERIC reportUnload = (REPORT_UNLOAD_GENERIC)process.Object;

            Hashtable clientHashtable = conditions;

            IList<BaseObject> templates = getTemplates(process);

            // The as cast turns a result of any other type into null.
            return CreateGenericReportProcess.Run(reportUnload.GenericReportMain,
                templates, reportParameters, false, clientHashtable) as ReportResults;
        }

        /// <summary>
        /// Templates come from the ChosenTemplates parameter when it is set; otherwise every FILE
        /// among GenericReportMain's templates is used. Any other process object gives an empty
        /// list.
        /// </summary>
        private IList<BaseObject> getTemplates(Process process)
        {
            if (!(process.Object is REPORT_UNLOAD_GENERIC reportUnload))
            {
                return new List<BaseObject>();
            }
            IList<GENERIC_REPORT_TEMPLATE> chosenTemplates =
                (IList<GENERIC_REPORT_TEMPLATE>)process.GetParameterValue("ChosenTemplates");
            return chosenTemplates == null ? new List<BaseObject>(reportUnload.GenericReportMain.GenericReportTemplates.OfType<FILE>())
                : new List<BaseObject>(chosenTemplates);
        }

    }

    /// <summary>
    /// Compares keys by the values in Input, so arrays built separately from equal rows find the
    /// same dictionary entry.
    /// </summary>
    internal class ReportUnloadKey
    {
        public readonly object[] Input;

        public ReportUnloadKey(object[] input)
        {
            this.Input = input;
        }

        public override int GetHashCode()
        {
            // XOR ignores order and treats null as 0: {"A", 1} and {1, "A"} share a hash, but
            // Equals, which compares by position, keeps them apart.
            return Input.Aggregate(0, (a, c) => a ^ (c?.GetHashCode() ?? 0));
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ReportUnloadKey other)) return false;
            if (Input.Length != other.Input.Length)
            {
                return false;
            }

            for (int i = 0; i < Input.Length; i++)
            {
                // Static object.Equals handles null elements and otherwise calls the element's own
                // Equals.
                if (!Equals(Input[i], other.Input[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
