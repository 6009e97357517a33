/*
 * Builds the list of process bindings this provider exposes. It takes the bindings that
 * RouteRegistry creates for this instance, then appends fixed ProcessCode entries. Each entry
 * pairs an HL7 process member's name with either null or an IES code string.
 */
using System.Collections.Generic;
using NHapi.Model.V25.Message;
using NHapi.Model.V25.Group;
using NHapi.Model.V25.Segment;
using NHapi.Base;
using NHapi.Base.Parser;
using NHapi.Base.Model;
using NHapi.Base.Util;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.WebApi;
using RaldaVia.SDProcessing;
using RaldaVia.Common.Objects;

using JobParam = System.Collections.Generic.List<RaldaVia.Entities.LogicFunction_ParamIn>;
using IXRARIX.Server;

namespace Hl7Routing
{
    internal sealed class Hl7HandlerCatalog : AttachmentProcessProviderBase
    {
        public override List<ProcessCode> GetProcessBindings()
        {
            // Starts from the registry-generated list and adds to it in place, so the appended
            // entries follow whatever the registry returned.
            var codes = RouteRegistry.CreateProcessBindings(this);
            codes.Add(new ProcessCode(nameof(FOMS_HL7_Process), null));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZP1_Process), null));
            // One member name may appear in several entries, as ZP1 does here with null and with
            // IES.POLICY_PACK; A08 below gets three entries.
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZP1_Process), "IES.POLICY_PACK"));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZP2_Process), null));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZP4_Process), null));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZP6_Process), null));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZP9_Process), null));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZPR_Process), null));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_ZWI_Process), "IES.PFR_PACK"));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_A08_Process), "IES.FOMS_MESSAGE_TYPE_ZP"));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_A08_Process), "IES.ZAGS_PACK"));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_A08_Process), null));
            codes.Add(new ProcessCode(nameof(FOMS_HL7_A03_Process), "IES.ZAGS_PACK"));
            return codes;
        }
    }
}
