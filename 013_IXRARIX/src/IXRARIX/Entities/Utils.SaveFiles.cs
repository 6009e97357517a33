using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Writes a load's result files (QueueResult.Files, by name) into the folder: when none is given, the one the
		/// user chooses, first offered as the last one kept in appSettings under settingName; false when cancelled.
		/// </summary>
		public static bool SaveFilesOnDisk(QueueResult result, string folder = null, string reloadMethodName = null, string title = null)
		{
			if (folder == null)
			{
				using (var dialog = new FolderBrowserDialog { ShowNewFolderButton = true, Description = title ?? string.Empty })
				{
					string saved = reloadMethodName == null ? null : ConfigurationManager.AppSettings[reloadMethodName];
					if (!string.IsNullOrEmpty(saved))
						dialog.SelectedPath = saved;
					if (dialog.ShowDialog() != DialogResult.OK)
						return false;
					folder = dialog.SelectedPath;
				}
			}
			Directory.CreateDirectory(folder);
			foreach (var file in result.Files)
				File.WriteAllBytes(System.IO.Path.Combine(folder, System.IO.Path.GetFileName(file.Key)), file.Value.FileContent ?? new byte[0]);
			return true;
		}
	}
}
