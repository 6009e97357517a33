using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common.Collections;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Печатная форма templateName по объекту (CREATE_DOCUMENT), показанная в окне отчёта (сразу на печать при force);
		/// documentId - ключ документа, по которому он строится.
		/// </summary>
		public static void Show(object reportObject, string templateName, bool force, bool isPrintable, object documentId)
		{
			GEst.Client.Utils.Show(reportObject, templateName, force, isPrintable);
		}

		/// <summary>Файлы печатной формы templateName по объектам (CREATE_DOCUMENT), без показа.</summary>
		public static List<ReportResult> GenerateReport(IEnumerable reportObjects, string templateName, bool needFetch)
		{
			var results = new List<ReportResult>();
			foreach (object reportObject in reportObjects)
				if (GEst.Client.Utils.CreateDocument(reportObject, templateName, needFetch) is ReportResults files)
					results.AddRange(files);
			return results;
		}
	}
}
