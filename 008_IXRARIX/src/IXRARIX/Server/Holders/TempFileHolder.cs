/*
 * Keeps temporary files by default in IESTempFolder under the system temp path.
 */
using System.IO;
using RaldaVia.Server.Holders;

namespace IXRARIX.Server.Holders
{
	internal class TempFileHolder : RaldaVia.Server.Holders.TempFileHolder
	{
		protected override string TempFolderDefaultPath => Path.Combine(Path.GetTempPath(), "IESTempFolder");
	}
}
