namespace Billing.ProcessDefinitions
{
    /// <summary>
    /// Supplies a fixed catalogue of process registrations by overriding the base catalogue's
    /// process list.
    /// </summary>
    internal class MtrSchetProcessProvider : ProcessCatalogBase
    {
        /// <summary>
        /// Neither string is unique across the pairs: CreateMtrSchetOutProcess appears with two IES
        /// names, and IES.MTR_SCHET_OUT with three different processes.
        /// </summary>
        public override System.Collections.Generic.List<RaldaVia.Common.KeyType_Str> GetProcesses()
        {
            // A new list is built on every call, so a caller that edits the result does not change
            // what later calls return.
            return new System.Collections.Generic.List<RaldaVia.Common.KeyType_Str>()
            {
            new RaldaVia.Common.KeyType_Str("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU")
, 
            new RaldaVia.Common.KeyType_Str("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT")
, 
            new RaldaVia.Common.KeyType_Str("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT")
, 
            new RaldaVia.Common.KeyType_Str("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT")
, 
            new RaldaVia.Common.KeyType_Str("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT")
, 
            new RaldaVia.Common.KeyType_Str("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP")
            };
        }
    }
}
