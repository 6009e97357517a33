using System;
using System.Collections.Generic;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Доступ к файлам сервера (процессы FileAccessProcessGet, FileAccessProcessDownload, FileAccessProcessUpload):
	/// запрос папки (параметр Folder) и её содержимое, которое возвращает сервер.
	/// </summary>
	public static class FileAccessProcess
	{
		/// <summary>Папки сервера: журналы, файлы обмена, шаблоны, каталог программы, файловая система (Path).</summary>
		public enum DefualtFolders
		{
			Logs,
			FromRem,
			Shablons,
			AppRoot,
			GetFs,
		}

		public enum ItemImageType
		{
			Disk,
			SimpleFolder,
		}

		[Serializable]
		public class FolderRequest
		{
			public DefualtFolders Type { get; set; }
			/// <summary>Папка файловой системы для GetFs; пусто - список дисков.</summary>
			public string Path { get; set; }
		}

		[Serializable]
		public class RemFile
		{
			public string Name { get; }
			public string FullName { get; }
			public DateTime LastWriteTime { get; }

			public RemFile(string name, string fullName, DateTime lastWriteTime)
			{
				Name = name;
				FullName = fullName;
				LastWriteTime = lastWriteTime;
			}
		}

		[Serializable]
		public class RemFolder
		{
			public string Name { get; }
			public string FullName { get; }
			public ItemImageType ImageType { get; }

			public RemFolder(string name, string fullName, ItemImageType imageType)
			{
				Name = name;
				FullName = fullName;
				ImageType = imageType;
			}
		}

		[Serializable]
		public class FolderResponse
		{
			public List<RemFile> Files { get; } = new List<RemFile>();
			public List<RemFolder> Folders { get; } = new List<RemFolder>();
		}
	}
}
