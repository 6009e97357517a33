// Stand-in for the framework's client file loader (GEst.Utils.LoadSelectedFile) and its folders (VCDirHelper,
// FileHelper): the files chosen in a dialog are copied into a folder under the program's home folder.
using System;
using System.IO;
using System.Windows.Forms;

namespace GEst.Client
{
    public static partial class Utils
    {
        /// <summary>Asks for a file (several when join) and copies it into homeDir\directory; false when none is chosen.</summary>
        public static bool LoadSelectedFile(string filter, string homeDir, string directory, bool join, bool differentSchema)
        {
            using (var dialog = new OpenFileDialog { Filter = filter, Multiselect = join })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                string folder = Path.Combine(homeDir, directory);
                Directory.CreateDirectory(folder);
                foreach (string file in dialog.FileNames)
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
                return true;
            }
        }
    }

    public static partial class VCDirHelper
    {
        /// <summary>The program's folder.</summary>
        public static readonly string HOME_DIR = AppDomain.CurrentDomain.BaseDirectory;
    }

    public static partial class FileHelper
    {
        /// <summary>The folder of the insured persons' files under the home folder.</summary>
        public const string INSURED_DIRECTORY = "Insured";
    }
}
