/*
 * Runs the process named by Name, with the key given to its constructor, and returns the entry
 * keyed by that process object in the result, uncast.
 */
using System.Linq.Expressions;
using System.Transactions;
using RaldaVia.Common;

namespace WELTELIN.Processes
{
    public static class ServerConfigurationProcess
    {
        public const string Name = "ServerConfigurationProcess";
        public const string GetDateTime = "GetDateTime";

        public static object Run(string key)
        {
            Process process = new Process(Name, key);
            return process.Run()[process];
        }
    }
}
