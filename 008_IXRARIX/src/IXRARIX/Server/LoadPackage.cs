/*
 * Base for a package of files handed in for loading, with its name, path, items, chosen main item
 * and a version whose rule each subclass defines; this constructor ignores its arguments, so
 * subclasses fill every property.
 */
using System.Collections.Generic;

namespace IXRARIX.Server
{
    public abstract class LoadPackage
    {
        public string Name { get; protected set; }
        public string Path { get; protected set; }
        protected string VersionMax { get; set; }

        public List<LoadPackageItem> LoadPackageItems { get; protected set; }
        public LoadPackageItem LoadPackageItemMain { get; protected set; }

        public abstract string Version { get; }

        public LoadPackage(string zipName, Dictionary<string, string> zipEntries)
        {
        }

        public abstract void CalcLoadPackageItemMain(string RegexPattern);
    }
}
