// Stand-in for the framework's report engine on the server (CREATE_DOCUMENT, and CREATE_DOCUMENT_SERVER that server
// code sends, e.g. Utils.GetReport), a component of the server's
// starter under ("RaldaVia", "CreateDocumentHandler"). The engine and its templates are not rebuilt: the
// template named by "Template" gives one text document, named after it, listing the context object's fields.
using System.Collections.Generic;
using System.Text;
using GEst.Common;
using GEst.Common.Fields;
using RaldaVia.Common;
using RaldaVia.Common.Collections;

namespace RaldaVia.Server.Reports
{
    public partial class CreateDocumentHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(CreateDocumentHandler));

        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey> { new ProcessKey("CREATE_DOCUMENT", null), new ProcessKey("CREATE_DOCUMENT_SERVER", null) };
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            string template = (string)process.GetParameterValue("Template");
            var text = new StringBuilder(template).AppendLine();
            var data = process.Object as BaseObject;
            if (data == null)
                text.AppendLine(System.Convert.ToString(process.Object));
            else
                foreach (ObjectField field in data.Fields)
                    text.AppendLine(field.Name + ": " + field);
            processOutput[process] = new ReportResults { new ReportResult(template + ".txt", Encoding.UTF8.GetBytes(text.ToString())) };
        }
    }
}
