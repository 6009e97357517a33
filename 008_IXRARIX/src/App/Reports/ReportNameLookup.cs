/*
 * Resolves a report name to display text through a lookup of report-name records keyed by their
 * name field. If the name matches a record, raw or normalized, that record's expression is parsed,
 * applied to a fresh query set on the request context, evaluated against that context, and
 * stripped of certain characters. Otherwise the name is returned unchanged.
 */
namespace App.Reports {
    using System;
    
    
    public class ReportNameLookup : App.Lookups.EntityLookup<string, IXRARIX.Entities.REPORT_NAME> {
        
        public ReportNameLookup() {
            RaldaViaRuntime.Objects.SetName(this, "");
            this.__className = "IES.REPORT_NAME";
            this.__self = this;
        }
        
        /// <summary>
        /// The base query is narrowed to the report-name table, so only those records fill the
        /// lookup.
        /// </summary>
        protected override App.Data.Query CreateQuery() {
            App.Data.Query a = base.CreateQuery();
            RaldaViaRuntime.Queries.SetTable(a, App.Metadata.EntityTables.ReportName);
            return a;
        }
        
        protected override string ToKey(IXRARIX.Entities.REPORT_NAME a) {
            return RaldaViaRuntime.Strings.ToStr(RaldaViaRuntime.ReportNameFields.GetName(a));
        }
        
        public string ResolveName(string a, App.Runtime.RequestContext c) {
            RaldaViaRuntime.Functions.EnterFunction(this);
            try {
                // The raw name is tried before its normalized form, so an exact key wins.
                if ((base.ContainsKey(a) || base.ContainsKey(RaldaViaRuntime.Names.Normalize(a)))) {
                    // FindByKey is passed the raw name when it matched, otherwise the normalized form.
                    GEst.Expression.Lexem s = ((GEst.Expression.Lexem)(RaldaViaRuntime.Expressions.Parse(RaldaViaRuntime.Strings.ToStr(RaldaViaRuntime.ReportNameFields.GetExpression(((App.Lookups.Contracts.IKeyLookup<string, IXRARIX.Entities.REPORT_NAME>)this).FindByKey(base.ContainsKey(a) ? a : RaldaViaRuntime.Names.Normalize(a)))))));
                    App.Data.Query d = new App.Data.Query();
                    RaldaViaRuntime.Lexems.ApplyLexem(s, d);
                    // The context is given the new query and check flag before Evaluate runs, so
                    // evaluation sees this state.
                    RaldaViaRuntime.Contexts.SetQuery(c, d);
                    RaldaViaRuntime.Contexts.SetCheckStack(c, false);
                    string e = RaldaViaRuntime.Strings.ToStr(RaldaViaRuntime.Evaluator.Evaluate(s, c, null));
                    // Every character listed by CharsToRemove is deleted from the evaluated text.
                    foreach (char i in RaldaViaRuntime.Names.CharsToRemove()) {
                        string str = i.ToString();
                        e = RaldaViaRuntime.Strings.Replace(e, str, string.Empty);
                    }
                    return e;
                }
                // Unmatched names pass through as given.
                return a;
            }
            finally {
                // Runs even when parsing or evaluation throws, so each EnterFunction gets its
                // LeaveFunction.
                RaldaViaRuntime.Functions.LeaveFunction(this);
            }
        }
    }
}
