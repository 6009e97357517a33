using System.Linq;
using GEst.Common;
using RaldaVia.Common;
using RaldaVia.Common.Collections;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Файл fileName с содержимым content прикладывается к документу (DOCUMENT_ATTACHMENT); документ без даты
		/// датируется текущим днём.
		/// </summary>
		public static DOCUMENT_ATTACHMENT CreateDocument(DOCUMENT_MAIN document, string fileName, byte[] content)
		{
			if (document.DocumentDate.IsNull)
				document.DocumentDate.Value = LocalConfiguration.GetDateTime();
			DOCUMENT_ATTACHMENT attachment = (DOCUMENT_ATTACHMENT)document.DocumentAttachments.AddNewChild();
			attachment.Name.Value = fileName;
			attachment.SetContent(content);
			return attachment;
		}

		/// <summary>
		/// Печатная форма templateName по объекту, построенная на сервере (CREATE_DOCUMENT_SERVER): содержимое первого
		/// документа, null - если не построен ни один.
		/// </summary>
		public static byte[] GetReport(object reportObject, string templateName)
		{
			Process process = new Process("CREATE_DOCUMENT_SERVER", reportObject);
			process.SetParameterValue("Template", templateName);
			process.SetParameterValue("NEED_FETCH", true);
			ReportResults results = process.Run()[process] as ReportResults;
			return results?.FirstOrDefault()?.Content;
		}
	}
}
