// Stands in for the framework's web API host (RaldaVia.WebApi.Holders.WebApiHolder): a file uploaded with a web form,
// its content written to a temporary file for the server's loaders.
using System.IO;
using RaldaVia.Entities;

namespace RaldaVia.WebApi.Holders
{
	public partial class WebApiHolder
	{
		public void LoadFileContent(FILE file, out byte[] content, out string tempPath)
		{
			content = file.GetContent();
			tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Path.GetExtension(file.Name.Value));
			File.WriteAllBytes(tempPath, content ?? new byte[0]);
		}
	}
}
