using RaldaVia.Common;

namespace IXRARIX.Entities
{
	public partial class REP_LIST
	{
		/// <summary>
		/// Loads the register list from the file's bytes (a zip of them when isArchive) through the server's
		/// ImportTFOMSXmlFilesProcess, as a file chosen on the client is loaded.
		/// </summary>
		public void LoadFile(byte[] content, bool isArchive, string fileName)
		{
			var process = new Process("ImportTFOMSXmlFilesProcess", this);
			process.SetParameterValue("FileToLoad", content);
			process.SetParameterValue("IsArchive", isArchive);
			process.SetParameterValue("FileName", fileName);
			process.Run();
		}
	}
}
