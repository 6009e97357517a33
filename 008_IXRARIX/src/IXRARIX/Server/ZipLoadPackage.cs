/*
 * Builds a load package from zip entries, turning each entry name and path into a LoadPackageItem
 * and tracking the highest item version. A load scheme then picks the main item by pattern, which
 * switches the package version to that item's version.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace IXRARIX.Server
{
    internal class ZipLoadPackage : LoadPackage
    {
        public override string Version
        {
            get
            {
                if (LoadPackageItemMain != null)
                {
                    return LoadPackageItemMain.Version;
                }

                return VersionMax;
            }
        }

        public ZipLoadPackage(string zipName, Dictionary<string, string> zipEntries) : base(zipName, zipEntries)
        {
            Name = zipName.ToUpper();

            LoadPackageItems = new List<LoadPackageItem>();

            foreach (var zipEntry in zipEntries)
            {
                LoadPackageItem item = new LoadPackageItem(zipEntry.Key.ToUpper().Trim(), zipEntry.Value);

                LoadPackageItems.Add(item);

                // Versions compare as culture-aware strings, not numbers: "2.0" beats "1.0", but
                // "9.0" also beats "10.0".
                if (string.IsNullOrEmpty(VersionMax) || string.Compare(VersionMax, item.Version) < 0)
                {
                    VersionMax = item.Version;
                }
            }
        }

        public override void CalcLoadPackageItemMain(string RegexPattern)
        {
            foreach (var item in LoadPackageItems)
            {
                // The first item whose upper-cased name matches becomes the main item and the
                // search stops.
                if (Regex.IsMatch(item.Name, RegexPattern))
                {
                    LoadPackageItemMain = item;
                    break;
                }
            }
        }

        public void ResetLoadPackageItemMain()
        {
            LoadPackageItemMain = null;
        }
    }
}
