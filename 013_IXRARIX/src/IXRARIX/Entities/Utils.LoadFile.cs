using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Processes;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Loads the files the user chooses (filter, title: the dialog's) through the import record of the load
		/// mode (IMPORT_RECORD.LoadMode), each into a new PROCESS_IMPORT_OBJECT from the file system run by
		/// ImportDataProcess with the parameters, each result handed to the user; the results in the order of the
		/// files (none when cancelled).
		/// </summary>
		public static List<QueueResult> LoadSelectedFile(string filter, int dataType, int loadMode, bool join, bool differentSchema, IDictionary<string, object> parameters = null, string title = null)
		{
			var results = new List<QueueResult>();
			using (var dialog = new OpenFileDialog { Filter = filter, Multiselect = true, Title = title ?? string.Empty })
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return results;
				IMPORT_RECORD record = GetImportRecord(loadMode);
				foreach (string fileName in dialog.FileNames)
				{
					var pio = (PROCESS_IMPORT_OBJECT)BaseObject.GetInstance("IES.PROCESS_IMPORT_OBJECT", true);
					pio.LoadFrom.Value = (int)ImportDataProcess.LoadFrom.FileSystem;
					pio.LoadType.Value = 0;
					pio.ImportRecord = record;
					pio.LoadFile(File.ReadAllBytes(fileName));
					pio.Filename.Value = System.IO.Path.GetFileName(fileName);
					QueueResult result = ImportDataProcess.Run(pio, parameters);
					// handed to the user as the economist's reload hands it: the loaded object's form, else the answer's
					// files (the FLK protocol) saved in the folder the user chooses
					if (result != null && result.obj != null)
						GEst.Processes.UI.OpenFormProcess.Run(result.obj, false);
					else if (result != null && result.Files.Count > 0)
						SaveFilesOnDisk(result, null, null, title);
					results.Add(result);
				}
			}
			return results;
		}

		/// <summary>The import record of the load mode (IMPORT_RECORD.LoadMode), null when none has it.</summary>
		public static IMPORT_RECORD GetImportRecord(int loadMode)
		{
			return (IMPORT_RECORD)new Query("IES.IMPORT_RECORD") { Condition = new Criterion(IMPORT_RECORD.siaLoadMode, new ConstOperand(loadMode)) }.Run().FirstOrDefault();
		}
	}
}
