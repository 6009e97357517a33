/*
 * Turns a report name into a string: if the text, or its STARTupper form, is a key, the matching
 * REPORT_NAME's RPNF_REPORT is parsed as a constant, executed against the given scope, exported to
 * XML and stripped of Constants.QUOT characters. Otherwise the text is returned unchanged.
 */
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.Tools.ICollection;
using RaldaVia.Entities;
using RaldaVia.Tools;
using RaldaVia.Entities.Collections;

namespace App.Reports {
    public class ReportNameResolver : IntColKEY_ENTITYw<string, REPORT_NAME> {
        public ReportNameResolver() {
            setFieldList("");
            EntityName = "IES.REPORT_NAME";
            Self = this;
        }

        protected override EvaluationState CreateEvaluationState() {
            EvaluationState c = base.CreateEvaluationState();
            CUtil.BeginUpdate(c, REPORT_NAME.RPNF_REPORT);
            return c;
        }
        /// <summary>
        /// Keys are the AnsiToOem form of RPNF_CONST, so ResolveName matches text against that
        /// form.
        /// </summary>
        protected override string BuildLookupKey(REPORT_NAME entity) {
            return CStrEx.AnsiToOem(entity.RPNF_CONST);
        }
        public string ResolveName(string text, ExecutionScope context) {
            // The finally block calls Exit even if parsing or execution throws.
            CMonitor.Enter(this);
            try {
                // The key check also accepts the STARTupper form of text, and the item is then
                // fetched with whichever form matched.
                if (containsKey(text) || containsKey(CSD.STARTupper(text))) {
                    Lexem lexem = (Lexem)CSD.parseConstant(CStrEx.AnsiToOem(itemByKey(containsKey(text) ? text : CSD.STARTupper(text)).RPNF_REPORT));
                    var body = new EvaluationState();
                    CTask.execTask(lexem, body);
                    // The caller's scope is changed in place: it keeps these body settings and
                    // tracing stays off after the call.
                    context.bodySettings = body;
                    context.traceEnabled = false;
                    string res = CnvXml.exportToXml(CLexem.execute(lexem, context, null));
                    // Each quote character is removed in turn, so the result holds none of them.
                    foreach(char c in Constants.QUOT) {
                        string SS = c.ToString();
                        res = CStr.Replace(res, SS, "");
                    }
                    return res;
                } else {
                    return text;
                }
            } finally {
                CMonitor.Exit(this);
            }
        }
    }
}
