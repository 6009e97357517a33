// Stand-in for the framework's RaldaVia.Common.ProcessException: an error of a running process, with the process.
using System;
using System.Runtime.Serialization;

namespace RaldaVia.Common
{
	[Serializable]
	public partial class ProcessException : Exception
	{
		public ProcessException(Process process, string message, Exception innerException) : base(message, innerException)
		{
			Process = process;
		}

		protected ProcessException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>The process that failed (not kept when the error is sent on).</summary>
		[field: NonSerialized]
		public Process Process { get; protected set; }
	}
}
