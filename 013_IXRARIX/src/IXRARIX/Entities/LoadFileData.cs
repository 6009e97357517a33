using System;

namespace IXRARIX.Entities
{
	/// <summary>
	/// One loaded XML file of an import: its text, the stored procedure that takes it, the schema that
	/// maps it to tables and the file's name (kept in the process's JSON parameters, see
	/// PROCESS_OBJECT_SCHET.UnloadParameters.load_files).
	/// </summary>
	[Serializable]
	public class LoadFileData
	{
		public string _xml { get; set; }
		public string _procedureName { get; set; }
		public string _schemaName { get; set; }
		public string _filename { get; set; }

		public LoadFileData()
		{
		}

		public LoadFileData(string xml, string procedureName, string schemaName, string filename)
		{
			_xml = xml;
			_procedureName = procedureName;
			_schemaName = schemaName;
			_filename = filename;
		}
	}
}
