// Stands in for the framework's numbering (GEst.Processes.GenerateNumberHandler, process "GenerateNumberProcess"): the next
// number of a named sequence of an entity (parameters EntityID and NumberName), from 1; the server keeps the sequences
// while it runs (the framework keeps them in its database). A module's own numbering (WELTELIN's builder, for the
// entities no other schema describes) answers the processes it takes instead.
using System;
using System.Collections.Generic;
using GEst.Common;
using RaldaVia.Common;

namespace GEst.Processes
{
    public partial class GenerateNumberHandler : BaseHandler
    {
        public const string Name = "GenerateNumberProcess";

        private readonly Dictionary<Tuple<object, string>, int> numbers = new Dictionary<Tuple<object, string>, int>();

        public override List<ProcessKey> GetProcessKeys()
        {
            var keys = base.GetProcessKeys();
            keys.Add(new ProcessKey(Name, null));
            return keys;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // a module that numbers its own entities (its builder takes the process) answers instead
            if (RaldaVia.Server.BL.ProcessBuilder.FindBuilders(process).Count > 0)
                return;
            var key = Tuple.Create(process.GetParameterValue("EntityID"), Convert.ToString(process.GetParameterValue("NumberName")));
            int number;
            lock (numbers)
            {
                numbers.TryGetValue(key, out number);
                numbers[key] = ++number;
            }
            processOutput[process] = number;
        }
    }
}
