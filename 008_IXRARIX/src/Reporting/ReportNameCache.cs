/*
 * Describes a report with identifier "IES.REPORT_NAME" that keys each REPORT_NAME entity by its
 * unpacked property string and turns parameter text into a value. EvaluateExpression pushes this
 * instance onto ReportInternalParameters for the whole evaluation and pops it in finally, even
 * when evaluation throws.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common.Reporting;
using IXRARIX.Entities;
using RaldaVia.Entities;
using static IXRARIX.Entities.Dictionary;
using RaldaVia.Reporting;
using RaldaVia.Tools.Packer;

namespace Reporting
{
    public class ReportNameCache : Report<string, IXRARIX.Entities.REPORT_NAME>
    {
        public ReportNameCache()
            : base()
        {
            ReportName = "";
            ReportIdentifier = "IES.REPORT_NAME";
            ReportInstance = this;
        }

        protected override RaldaVia.Reporting.ReportParameters BuildDescriptor()
        {
            RaldaVia.Reporting.ReportParameters reportParameters = base.BuildDescriptor();
            // Adds the report-name parameter on top of the base descriptor.
            reportParameters.SetParameter(ReportConstants.Parameters.ReportName);
            return reportParameters;
        }

        protected override string ToKey(IXRARIX.Entities.REPORT_NAME report)
        {
            return ReportZip.Unpack(Reflection.GetPropertyString(report));
        }

        public string EvaluateExpression(string inText, Dictionary.ReportTemplate template)
        {
            ReportInternalParameters.Push(this);
            try
            {
                // Text counts as a parameter either as given or after ExtractBraces, so a braced
                // form is also accepted.
                if (IsParameter(inText) || IsParameter(RaldaVia.Tools.Tag.ExtractBraces(inText)))
                {
                    GEst.Expression.Lexem value = (GEst.Expression.Lexem)ReportParameters.GetParameter(ReportZip.Unpack(((IReportTemplateSource<string, IXRARIX.Entities.REPORT_NAME>)this).GetTemplate(inText).Body));
                    ReportParameters reportPrm = new ReportParameters();
                    // The lexem's parameters go into a fresh ReportParameters and are set on the
                    // template before its initialization, so the evaluation below runs with them.
                    Lexem.SetParameters(value, reportPrm);
                    ReportBusiness.SetReportParameter(template, reportPrm);
                    ReportBusiness.ReportInitThroughSDProcessing(template, false);
                    string result = ReportValueFormatter.ToText(Lexem.Evaluate(value, template, null));
                    // Every value delimiter character is removed from the formatted result.
                    foreach (char nextSymbol in ParameterMapping.GetValueDelimiters())
                    {
                        string symbol = nextSymbol.ToString();
                        result = result.Replace(symbol, String.Empty);
                    }
                    return result;
                }
                else
                {
                    // Text that is not a parameter is returned unchanged.
                    return inText;
                }
            }
            finally
            {
                ReportInternalParameters.Pop(this);
            }
        }
    }
}
