// Stands in for the framework's path helper (RaldaVia.Tools.PathTools): a path from the settings made
// absolute against the program's folder.
using System;
using System.IO;

namespace RaldaVia.Tools
{
    public static partial class PathTools
    {
        public static string MakeGlobalPath(string path)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
        }
    }
}
