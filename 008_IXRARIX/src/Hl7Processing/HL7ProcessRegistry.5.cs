/*
 * Builds the list of process bindings this provider hands to the server for HL7 message handling.
 * It starts from the shared base bindings, then appends message-specific procedures, some paired
 * with a second string argument and others with null.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server;

namespace Hl7Processing
{
    internal sealed class HL7ProcessRegistry : ProcessProviderBase
    {
        public override List<ProcessBinding> GetProcessBindings()
        {
            // The builder gets this provider and returns the list that everything below is
            // appended to, so the base bindings come first.
            List<ProcessBinding> _procs = Hl7Support.ProcessBuilder.BuildBaseBindings(this);

            // процедуры обработки сообщений:
            _procs.Add(new ProcessBinding("FOMS_HL7_Process", null));
            _procs.Add(new ProcessBinding("FOMS_HL7_ZP1_Process", null));
            // The same procedure name is listed again with a second argument, and the list keeps
            // both entries.
            _procs.Add(new ProcessBinding("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            _procs.Add(new ProcessBinding("FOMS_HL7_ZP2_Process", null));
            _procs.Add(new ProcessBinding("FOMS_HL7_ZP4_Process", null));
            _procs.Add(new ProcessBinding("FOMS_HL7_ZP6_Process", null));
            _procs.Add(new ProcessBinding("FOMS_HL7_ZP9_Process", null));
            _procs.Add(new ProcessBinding("FOMS_HL7_ZPR_Process", null));
            _procs.Add(new ProcessBinding("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            _procs.Add(new ProcessBinding("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            _procs.Add(new ProcessBinding("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            // A08 is added three times: twice with different second arguments and once with null.
            _procs.Add(new ProcessBinding("FOMS_HL7_A08_Process", null));
            _procs.Add(new ProcessBinding("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));

            return _procs;
        }
    }
}
