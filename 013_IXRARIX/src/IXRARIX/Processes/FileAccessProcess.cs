using System;
using System.Collections.Generic;

namespace IXRARIX.Processes
{
	/// <summary>
	/// The server's folders seen from the client: the processes FileAccessProcessGet (the files and
	/// folders of a folder: parameter Folder, a FolderRequest), FileAccessProcessDownload (a file's
	/// bytes: parameter FileName) and FileAccessProcessUpload (parameters FileName, Content).
	/// </summary>
	public static class FileAccessProcess
	{
		/// <summary>The folders a request names: the server's logs, the files received from the
		/// client side, the templates, the application folder, or any path of its file system.</summary>
		public enum DefualtFolders
		{
			Logs,
			FromRem,
			Shablons,
			AppRoot,
			GetFs
		}

		public enum ItemImageType
		{
			Disk,
			SimpleFolder
		}

		[Serializable]
		public class FolderRequest
		{
			public DefualtFolders Type { get; set; }

			/// <summary>The folder of GetFs (its drives when empty).</summary>
			public string Path { get; set; }
		}

		[Serializable]
		public class FolderResponse
		{
			public List<RemFile> Files { get; } = new List<RemFile>();

			public List<RemFolder> Folders { get; } = new List<RemFolder>();
		}

		[Serializable]
		public class RemFile
		{
			public RemFile(string name, string fullName, DateTime lastWriteTime)
			{
				Name = name;
				FullName = fullName;
				LastWriteTime = lastWriteTime;
			}

			public string Name { get; }
			public string FullName { get; }
			public DateTime LastWriteTime { get; }
		}

		[Serializable]
		public class RemFolder
		{
			public RemFolder(string name, string fullName, ItemImageType imageType)
			{
				Name = name;
				FullName = fullName;
				ImageType = imageType;
			}

			public string Name { get; }
			public string FullName { get; }
			public ItemImageType ImageType { get; }
		}
	}
}
