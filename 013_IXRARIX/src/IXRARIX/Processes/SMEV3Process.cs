using IXRARIX.SmevData;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
    /// <summary>
    /// Processes of the SMEV3 requests that SMEV3ProcessHandler answers with the text its stored procedure builds:
    /// NameBill (the cost of the care given to an insured, the request as its object) and NameFeedback (the insured's appeals).
    /// </summary>
    public static class SMEV3Process
    {
        public const string NameBill = "NameBill";
        public const string NameFeedback = "NameFeedback";

        public static object Run(InputData inputData, string fileName)
        {
            var process = new Process(NameBill, inputData);
            process.SetParameterValue("NameBillParam", fileName);
            return process.Run()[process];
        }

        public static object RunFeedback(InputDataFeedback inputData, string fileName)
        {
            var process = new Process(NameFeedback, inputData);
            process.SetParameterValue("NameFeedbackParam", fileName);
            return process.Run()[process];
        }
    }
}
