/*
 * Builds the list of consumer descriptions for HL7 processing by adding entries to the ones the
 * base registry returns. Each entry pairs a process name with either null or an "IES." string.
 */
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SchedulerService;
using RaldaVia.Server.Expressions;
using RaldaVia.Server.Library.WellKnown;
using RaldaVia.Tools;

namespace Hl7Processing
{
    internal sealed class Hl7ProcessRegistry : ProcessRegistryBase
    {
        public override List<ConsumerDescription> GetProcessEntries()
        {
            // The additions go onto the list the base class returns, so its inherited entries stay
            // in the result.
            var list = base.GetProcessEntries();
			
            list.Add(new ConsumerDescription("FOMS_HL7_Process", null));
			
            list.Add(new ConsumerDescription("FOMS_HL7_ZP1_Process", null));
            // A process name can appear in more than one entry when the second argument differs,
            // here null and a pack value.
            list.Add(new ConsumerDescription("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            list.Add(new ConsumerDescription("FOMS_HL7_ZP2_Process", null));
            list.Add(new ConsumerDescription("FOMS_HL7_ZP4_Process", null));
            list.Add(new ConsumerDescription("FOMS_HL7_ZP6_Process", null));
            list.Add(new ConsumerDescription("FOMS_HL7_ZP9_Process", null));
            list.Add(new ConsumerDescription("FOMS_HL7_ZPR_Process", null));
            list.Add(new ConsumerDescription("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));

            // A08 is added three times with different second arguments.
            list.Add(new ConsumerDescription("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            list.Add(new ConsumerDescription("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            list.Add(new ConsumerDescription("FOMS_HL7_A08_Process", null));
            list.Add(new ConsumerDescription("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));

            // The result holds the base entries followed by these thirteen additions.
            return list;
        }

    }
}
