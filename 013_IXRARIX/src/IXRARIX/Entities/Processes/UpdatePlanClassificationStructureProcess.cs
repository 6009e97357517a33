using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// Rebuild of the plan classification's structure after the plan sections changed (process
    /// UpdatePlanClassificationStructure).
    /// </summary>
    public static class UpdatePlanClassificationStructureProcess
    {
        public const string Name = "UpdatePlanClassificationStructure";

        public static Process Create()
        {
            return new Process(Name);
        }
    }
}
