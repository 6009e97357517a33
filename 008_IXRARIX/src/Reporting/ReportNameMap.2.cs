/*
 * Caches REPORT_NAME entities by string key and turns a key into display text. ResolveName, under
 * a lock, checks the key for an expression; if one is found it parses and runs it against the
 * caller's ReportContext, otherwise it returns the key unchanged.
 */
using System;
using GEst.Expression;
namespace Reporting
{
    public class ReportNameMap : EntityCollectionCache<string, IXRARIX.Entities.REPORT_NAME>
    {
        public ReportNameMap ()
        {
            CacheRegistry.CollectionCache(this, "");
            cacheSuffix = "IES.REPORT_NAME";
            instance = this;
        }
        protected override ReportDefinition CreateDefaultDefinition ()
        {
            ReportDefinition a = base.CreateDefaultDefinition();
            // Every default definition is narrowed by the document partition id.
            QueryBuilder.AddWhereClause(a, PartitionFilter.DOC_PARTITION_ID);
            return a;
        }
        protected override string FormatReportName (IXRARIX.Entities.REPORT_NAME a)
        {
            return ReportText.Normalize(ReportFields.GetName(a));
        }
        public string ResolveName(string a, ReportContext c)
        {
            // The lock is taken outside the try, so a failed lock attempt never reaches the unlock
            // in finally.
            ReportLock.IesLocker(this);
            try
            { if (HasExpression(a) || HasExpression(ReportText.Prepare(a)))
                {
                    Lexem what = (Lexem)ExpressionParser.Parse(ReportText.Normalize(ReportFields.GetExpression(((ReportNameDictionary<string, IXRARIX.Entities.REPORT_NAME>)this).Filter(a))));
                    ReportDefinition where = new ReportDefinition();
                    ExpressionWhere.Build(what, where);
                    // Parameters collected from the expression's where clauses go into the context
                    // before it runs.
                    c.AddParams(where);
                    c.CheckInParams(false);
                    string retVal = ResultHandler.HandleResult(ExpressionRunner.Run(what, c, null));
                    // Strips each underline control character from the result.
                    foreach (char ch in ControlSigns.UnderlineControlSign())
                    {
                        string cs = ch.ToString();
                        retVal = TextUtil.SubstituteControlSign(retVal, cs, string.Empty);
                    }
                    return retVal;
                }   
                return a;
            }
            finally
            {
                ReportLock.IesUnlocker(this);
            }
        }
    }
}
