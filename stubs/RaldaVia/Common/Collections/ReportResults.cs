// Stands in for the framework's report results (RaldaVia.Common.Collections.ReportResults): the files a
// report or an unload produced, each a file name and its bytes, handed back to the client or saved.
using System;
using System.Collections.Generic;

namespace RaldaVia.Common.Collections
{
	[Serializable]
	public partial class ReportResult
	{
		public ReportResult(string fileName, byte[] content)
		{
			FileName = fileName;
			Content = content;
		}

		public string FileName { get; set; }

		public byte[] Content { get; set; }
	}

	[Serializable]
	public partial class ReportResults : List<ReportResult>
	{
	}
}
