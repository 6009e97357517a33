/*
 * Overrides the base handler's key query to return a fixed list of five process keys, each pairing
 * a process name with a second string.
 */
namespace IXRARIX.Server
{
    using GEst.Common;
    using System.Collections.Generic;

    internal partial class CreateMtrSchetOutProcessHandler : BaseHandler
    {
        internal const string CashLockerKey = "WAIT_FOR_CASHERING";

        /// <summary>
        /// Builds a new list on every call, so callers may change it without affecting later calls,
        /// and the keys come back in the order added.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = new List<ProcessKey>();

            keys.Add(new ProcessKey("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"));

            keys.Add(new ProcessKey("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"));

            keys.Add(new ProcessKey("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"));

            keys.Add(new ProcessKey("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"));

            keys.Add(new ProcessKey("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP"));

            return keys;
        }
    }
}
