using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// A filled medical description written to several request items on the server (process
    /// SetMultipleMedicalDescriptionProcess on IES.MEDICAL_DESCRIPTION, parameters RequestItems and CurrentExpert).
    /// </summary>
    public static class SetMultipleMedicalDescriptionProcess
    {
        public const string Name = "SetMultipleMedicalDescriptionProcess";

        public static ProcessOutput Run(MEDICAL_DESCRIPTION description, KernelId[] requestItems, F042_TREKMP currentExpert)
        {
            Process process = new Process(Name, description);
            process.SetParameterValue("RequestItems", requestItems);
            process.SetParameterValue("CurrentExpert", currentExpert);
            return process.Run();
        }
    }
}
