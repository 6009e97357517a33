// Stand-in for the framework's client settings (RaldaVia.Client.UserInterface.Settings): the client's
// temp folder, the parameters holder's key, and font reference files (gdi32, Windows only).
using System.IO;
using System.Runtime.InteropServices;
using RaldaVia.Common;

namespace RaldaVia.Client.UserInterface.Settings
{
    public static partial class SettingsHolder
    {
        /// <summary>The client's temp folder (made when missing).</summary>
        public static string GetTempDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RaldaVia.Client")).FullName;
        }
    }

    /// <summary>The client's parameters holder, a component under Key.</summary>
    public partial class ParametersHolder
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", "ParametersHolder");
    }

    public static partial class FontReference
    {
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        static extern bool CreateScalableFontResource(uint hidden, string fontRes, string fontFile, string currentPath);

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        static extern int AddFontResource(string fileName);

        /// <summary>Writes the font reference (.fot) file for a TrueType file.</summary>
        public static void CreateFontReferenceFile(uint hidden, string fotFile, string ttfFile, string path)
        {
            CreateScalableFontResource(hidden, fotFile, ttfFile, path);
        }

        /// <summary>Adds the font of a reference file to the system's fonts.</summary>
        public static void LockReferenceFile(string fotFile)
        {
            AddFontResource(fotFile);
        }
    }
}
