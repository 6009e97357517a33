// Stands in for the framework's process RaldaVia.Processes.GetFileContentProcess: the bytes of a stored file
// (FILE.Content), fetched when the object does not hold them yet.
using GEst.Expression;
using RaldaVia.Entities;

namespace RaldaVia.Processes
{
	public static partial class GetFileContentProcess
	{
		public static byte[] Run(FILE file)
		{
			if (file.Content.IsNull && !file.IsNew)
			{
				file.FetchAttributes.Add(new Path(FILE.siaContent));
				file.Fetch();
			}
			return file.GetContent();
		}
	}
}
