/*
 * Holds REPORT_NAME elements under a fixed database name, with a data filter narrowed by a
 * current-user filter, and resolves report names that contain expressions. For such a name, its
 * expression text is tokenized, given page-context and row parameters, and evaluated to a number.
 * That number becomes a hex string with listed characters stripped.
 */
using System;
using IXRARIX.Entities;
using FOMS_commons.util;
using FOMS_commons.Expression;
using FOMS_commons;
using RaldaVia.Common.log;
using Persistence;

namespace ReportNaming
{
    public class ReportNameCache : Repository<String, REPORT_NAME>
    {
        public ReportNameCache()
            : base("")
        {
            this.DBName = "IES.REPORT_NAME";
            this.thisReference = this;
        }

        protected override ExpressionState getDataFilterDefintition()
        {
            ExpressionState filter = base.getDataFilterDefintition();
            // Adds the current-user filter on top of whatever the base filter already holds.
            filter.add(DataFilters.Filters.CURRENTUSER);
            return filter;
        }
        #region IRepository implementation

        protected override string keyToKodString(REPORT_NAME element)
        {
            return tool.strConvert.IESIDkey2long(element.ID);
        }
        public string getReportNameByNameExpession(string val, ResolveContext rowData)
        {
            ServerLogger.instance.beginMetod(this);
            try
            {
                // The raw value is tried first, then its XML-parsed form; the same order picks
                // whose expression text is tokenized.
                if (isExpession(val) || isExpession(tool.util.XmlParserString(val)))
                {
                    GEst.Expression.Lexem lex = (GEst.Expression.Lexem)parser.tokenize(tool.strConvert.hablah16UTF16(ParamRegular.Replace(((IEntityLookup<string, REPORT_NAME>)this).getExpessionTextOfElement(isExpession(val) ? val : tool.util.XmlParserString(val)), "$1")));
                    ExpressionState filter = new ExpressionState();
                    expressionutil.addPageContextParameters(lex, filter);
                    DataHelperClasses.addRowdataParameters(rowData, filter);
                    Client.PerformContext.commitContextParams(rowData, false);
                    string s = tool.strConvert.long2HexAnsiString(expressionutil.executeLongResult(lex, rowData, null));
                    // Every character of NameToRep is removed from the result, one at a time.
                    foreach (char c in davClient.NameToRep.ToCharArray())
                    {
                        string o = c.ToString();
                        s = tool.util.replace(s, o, String.Empty);
                    }
                    return s;
                }
                else
                {
                    // Names without an expression come back unchanged.
                    return val;
                }
            }
            finally
            {
                // Runs even when evaluation throws, so each begin has its matching end.
                ServerLogger.instance.endMetod(this);
            }
        }
        #endregion
    }
}
