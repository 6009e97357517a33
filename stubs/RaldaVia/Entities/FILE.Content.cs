// Stands in for the framework's entity RaldaVia.FILE, the members IES calls: the file's bytes set and read
// (Content), with the folder it is kept in when one is given.
namespace RaldaVia.Entities
{
	public partial class FILE
	{
		public void SetContent(byte[] content, string folder = null)
		{
			Content.Value = content;
			if (folder != null)
				Folder.Value = folder;
		}

		public byte[] GetContent()
		{
			return Content.Value;
		}
	}
}
