// Stands in for the framework's monitoring-service tasks (RaldaVia.Tools.ExportRequest, ExportAttachment,
// CopyDataQuery, DispatchContext): a handler queues a task whose attachment the service saves to disk; here
// SaveData does the service's work at once, writing the attachment into the given folder under its Comment.
using System.IO;

namespace RaldaVia.Tools
{
	/// <summary>A task for the monitoring service: what to do (Action) and the file it is about.</summary>
	public partial class ExportRequest
	{
		public string Action;
		public ExportAttachment AdditionalInfo;
	}

	/// <summary>A file given to a task: its content and its name (Comment).</summary>
	public partial class ExportAttachment
	{
		public string Comment;
		public byte[] Content;
	}

	/// <summary>Who queues a task (the calling server's context).</summary>
	public partial class DispatchContext
	{
	}

	public static partial class CopyDataQuery
	{
		/// <summary>
		/// Queues the task under the key taskId for the folder; the task's attachment is saved there under its
		/// Comment (the key when it has none); overwrite: replace a file of that name.
		/// </summary>
		public static void SaveData(DispatchContext context, string folder, string taskId, ExportRequest task, string kind, bool overwrite, int priority)
		{
			var attachment = task.AdditionalInfo;
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, attachment.Comment ?? taskId);
			if (overwrite || !File.Exists(path))
				File.WriteAllBytes(path, attachment.Content);
		}
	}
}
