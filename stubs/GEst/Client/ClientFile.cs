// Stand-in for the framework's client file opener (GEst.Client.ClientFile): a file's bytes written into
// the user's temporary folder under its name and opened with the program the system has for it.
using System.IO;

namespace GEst.Client
{
    public static partial class ClientFile
    {
        /// <summary>The path the file was written to (and opened from).</summary>
        public static string OpenFileSimple(string fileName, byte[] content, object owner, bool wait, object onClose, object tag)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, Path.GetFileName(fileName));
            File.WriteAllBytes(path, content ?? new byte[0]);
            try
            {
                var opened = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(path) { UseShellExecute = true });
                if (wait && opened != null)
                    opened.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // no program for the file's kind here: the file stays in the temporary folder
            }
            return path;
        }
    }
}
