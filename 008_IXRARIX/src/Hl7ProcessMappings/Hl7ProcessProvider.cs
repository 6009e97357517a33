/*
 * Extends the inherited list of process mappings with a fixed set of HL7 process names, each
 * paired with a package-type string or null. Its single override starts from the base result and
 * appends to it, so base mappings come first.
 */
using IES.Expressions.Entities;
using IES.Expressions.Entities.Extending;
using IES.Integration.dll.Implementations.Foms.DataModel;
using IES.Integration.dll.Implementations.Foms.Soap;
using RestSharp;
using System.Collections.Generic;
using RaldaVia;
using RaldaVia.Capabilities.Data;
using RaldaVia.Capabilities.Data.Reader;
using RaldaVia.Entities;
using RaldaVia.Entities.Data;
using RaldaVia.Tools.Data;
using DShedulerElementType = IES.Expressions.Entities.DShedulerElementType;

namespace Hl7ProcessMappings
{
    sealed class Hl7ProcessProvider : Hl7ProcessProviderBase
    {
        /// <summary>
        /// Добавляет типы пакетов.
        /// </summary>
        public override System.Collections.Generic.List<ProcessMapping> GetProcessMappings()
        {
            // The base list is extended in place, so entries added here follow whatever the base
            // provider returns.
            List<ProcessMapping> initTypes = base.GetProcessMappings();
            initTypes.Add(new ProcessMapping("FOMS_HL7_Process", (string)null));
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZP1_Process", (string)null));
            // A process name may repeat: ZP1 gets a null entry and one tied to a package type, and
            // the list keeps both.
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZP1_Process", "IES.POLICY_PACK"));
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZP2_Process", (string)null));
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZP4_Process", (string)null));
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZP6_Process", (string)null));
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZP9_Process", (string)null));
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZPR_Process", (string)null));
            initTypes.Add(new ProcessMapping("FOMS_HL7_ZWI_Process", "IES.PFR_PACK"));
            // The A08 process is added three times, twice with package types and once with null.
            initTypes.Add(new ProcessMapping("FOMS_HL7_A08_Process", "IES.FOMS_MESSAGE_TYPE_ZP"));
            initTypes.Add(new ProcessMapping("FOMS_HL7_A08_Process", "IES.ZAGS_PACK"));
            initTypes.Add(new ProcessMapping("FOMS_HL7_A08_Process", (string)null));
            initTypes.Add(new ProcessMapping("FOMS_HL7_A03_Process", "IES.ZAGS_PACK"));
            return initTypes;
        }
    }
}
