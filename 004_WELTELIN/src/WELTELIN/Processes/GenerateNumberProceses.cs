/*
 * Runs the process named by Name with an entity ID and a number name as parameters, then returns
 * the entry keyed by the process object in the result of Run, as an int.
 */
using System.Linq.Expressions;
using System.Transactions;
using RaldaVia.Common;

namespace WELTELIN.Processes
{
    public static class GenerateNumberProceses
    {
        public const string Name = "GenerateNumberProcess";
        public const string pEntityID = "EntityID";
        public const string pNumberName = "NumberName";

        public static int Run(int entityID, string numberName)
        {
            Process process = new Process(Name);
            process.SetParameterValue(pEntityID, entityID);
            process.SetParameterValue(pNumberName, numberName);
            // The cast unboxes, so an entry that is not a boxed int throws instead of converting.
            return (int)process.Run()[process];
        }
    }
}
