using System.Windows.Forms;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// The folder a client process writes its files to, kept on the head process under the name: the
		/// first process of a run asks for it (a cancelled choice keeps an empty path, so the rest of the run
		/// writes nothing). count: the processes of the run left, this one included; 0 when it runs alone.
		/// </summary>
		public static string GetPathParamFromProcess(Process process, string name, out int count)
		{
			Process head = process.GetHeadProcess();
			string path = head.GetParameterValue(name) as string;
			if (path == null)
			{
				using (var dialog = new FolderBrowserDialog { ShowNewFolderButton = true })
					path = dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
				head.SetParameterValue(name, path);
			}
			Process group = process.ParentProcess;
			count = group != null && group.Name == "GROUP" ? group.Processes.Count - group.Processes.IndexOf(process) : 0;
			return path;
		}
	}
}
