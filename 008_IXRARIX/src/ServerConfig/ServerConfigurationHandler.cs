/*
 * Extends the global configuration handler so that it also answers a request for the plan section
 * period type.
 */
using PlanningHolders;

namespace ServerConfig
{
    internal class ServerConfigurationHandler : IXRARIX.Server.Global.GlobalConfigurationProcessHandler
    {
        public override void Execute(RaldaVia.Common.Process InProcess, RaldaVia.Common.ProcessOutput InOutput)
        {
            // The base handler runs first for every process.
            base.Execute(InProcess, InOutput);

            // The period type is only returned when the parameter string is exactly
            // "GetPlanSectionPeriodType".
            if ((InProcess.ProcessType == "ServerConfigurationProcess") && ((InProcess.ProcessParameter as string) == "GetPlanSectionPeriodType"))
            {
                PlanSectionHolder holder = Solution.Holders.GetHolder(PlanSectionHolder.holderName).As<PlanSectionHolder>();
                ProcessUnloadHelper.SetContentProcessOutput(InOutput, InProcess, holder.PlanSectionPeriodType);
            }
        }
    }
}
