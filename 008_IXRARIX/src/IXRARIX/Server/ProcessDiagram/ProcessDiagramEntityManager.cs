using System;
using System.Linq;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Names the types of the diagram items' parameters for the diagram scheme (BusinessDiagramConverter):
    /// a type is written by its full name and found again among the loaded assemblies.
    /// </summary>
    public static class ProcessDiagramEntityManager
    {
        public static Type Type(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return System.Type.GetType(name)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        }

        public static string Type(Type type)
        {
            return type?.FullName;
        }
    }
}
