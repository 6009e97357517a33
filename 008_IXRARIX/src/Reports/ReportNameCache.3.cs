/*
 * Caches report name entities keyed by their normalized CODE, loaded through a query that requires
 * the IES_ALL_READ permission. ResolveReportText looks up a name, parses the stored expression,
 * evaluates it against the supplied data sets and returns the result as text.
 */
using WELTELIN.Server;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Threading;

namespace Reports
{
    public class ReportNameCache : EntityCache<string, IXRARIX.Entities.REPORT_NAME>
    {
        #region Setup

        #region Construction

        public ReportNameCache()
            : base()
        {
            Filter = "";
            EntityName = "IES.REPORT_NAME";
            Instance = this;
        }
        #endregion


        #region Query
        protected override QueryDefinition CreateQueryDefinition()
        {
            QueryDefinition def = base.CreateQueryDefinition();
            def.RequirePermission(Permissions.IES_ALL_READ);
            return def;
        }
        #endregion

        #endregion

        #region Keys

        protected override string ToKey(IXRARIX.Entities.REPORT_NAME z)
        {
            return StringTools.Normalize(z.CODE);
        }


        #endregion

        #region Resolution

        public string ResolveReportText(string expr, DataSets rows)
        {
            // The lock on this instance is held for the whole lookup, parse and evaluation, and
            // the finally block releases it even if parsing or evaluation throws.
            Monitor.Enter(this);
            try
            {
                // The raw text is tried first, then its canonical form. Find is called with the
                // form that matched.
                if (ContainsKey(expr) || ContainsKey(KeyTools.ToCanonical(expr)))
                {
                    Lexem lexem = ExpressionParser.Parse(StringTools.Normalize(((IEntityLookup<string, IXRARIX.Entities.REPORT_NAME>)this).Find(ContainsKey(expr) ? expr : KeyTools.ToCanonical(expr)).EXPRESSION));
                    QueryDefinition definition = new QueryDefinition();
                    // Defaults taken from the parsed expression are applied to rows before
                    // Prepare, so evaluation sees those parameters.
                    LexemTools.FillDefaults(lexem, definition);
                    rows.ApplyParameters(definition);
                    rows.Prepare(false);
                    var error = ValueFormatter.ToText(lexem.Evaluate(rows, null));
                    // Every '[' and ']' is removed from the formatted text, so "[Total]" becomes
                    // "Total".
                    foreach (var c in "[]")
                    {
                        string s = c.ToString();
                        error = error.Replace(s, string.Empty);
                    }
                    return error;
                }
                // An unknown name is returned unchanged rather than raising an error.
                return expr;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        #endregion
    }
}
