using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// A policy pack's request to the FOMS register sent again by hand (ManagePolicyPacks.3: A08 with the chosen
    /// flags mask, ZP1): the process SendRequestByHand of the pack with RequestType and Mask, sent to the server.
    /// </summary>
    static class PolicyPackTasks
    {
        public enum RequestType
        {
            A08,
            ZP1
        }

        public static void SendRequestByHand(POLICY_PACK pack, RequestType type, int mask = 0)
        {
            var process = new Process("SendRequestByHand", pack);
            process.SetParameterValue("RequestType", type.ToString());
            process.SetParameterValue("Mask", mask);
            process.Run();
        }
    }
}
