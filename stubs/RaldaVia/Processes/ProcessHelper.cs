// Stand-in for the framework's RaldaVia.Processes.ProcessHelper: the objects a command runs on, i.e.
// those of a list's selection (the GROUP process's children) or the process's own object.
using System.Collections.Generic;
using RaldaVia.Common;

namespace RaldaVia.Processes
{
    public static partial class ProcessHelper
    {
        /// <summary>The objects of type T (of the entity, when one is named) that the process runs on.</summary>
        public static List<T> GetObjects<T>(Process process, string entity) where T : class
        {
            var processes = process.ParentProcess != null && process.ParentProcess.Name == "GROUP" ? process.ParentProcess.Processes : new[] { process };
            var result = new List<T>();
            foreach (Process each in processes)
            {
                var bo = each.Object as T;
                if (bo != null && (entity == null || (each.Object as GEst.Common.BaseObject)?.DataName == entity))
                    result.Add(bo);
            }
            return result;
        }
    }
}
