/*
 * Turns lexeme text into a resolved report name by looking up an entry and evaluating its stored
 * NAME expression. ResolveExpression parses the trimmed NAME with GPath and collects its
 * requirements into a new QueryRequirement. It then initializes the caller's expModel from those
 * requirements, executes the expression and strips every separator from the result. Each lookup is
 * bracketed by BeginDictRequest and EndDictRequest, and text with no matching entry is returned
 * unchanged.
 */
using System;
using System.Data.Common;

using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using static IXRARIX.Server.Tables;

namespace Reports.Resolution
{
    public class ReportNameResolver : EntityDictionary<string, REPORT_NAME>
    {

        public ReportNameResolver()
        {
            Update("");
            BaseTableName = "IES.REPORT_NAME";
            Instance = this;
        }

        protected override QueryRequirement CreateQueryOptions()
        {
            var result = base.CreateQueryOptions();
            Assign(result, TriState.True);
            return result;
        }

        protected override string SerializeReportName(REPORT_NAME item)
        {
            return Trim(item.CODE);
        }

        public string ResolveExpression(string LexemText, GEst.EntityMetaStorage expModel)
        {
            BeginDictRequest();
            try
            {
                // A hit on CompatKey alone indexes this[CompatKey(LexemText)], so the lookup below
                // uses whichever key matched.
                if (ContainsKey(LexemText) || ContainsKey(ReportNameResolver.CompatKey(LexemText)))
                {
                    // The cast expects the parser to return a Lexem. Any other result throws
                    // InvalidCastException, and the finally block still ends the request.
                    var Expr = (Lexem)GPath.Parser.Parse(Trim(this[ContainsKey(LexemText) ? LexemText : ReportNameResolver.CompatKey(LexemText)].NAME));
                    QueryRequirement qr = new QueryRequirement();
                    GPath.Applicator.Apply(Expr, qr);
                    // This changes the caller's expModel: its contexts now reflect this
                    // expression's requirements and stay that way after the call returns.
                    expModel.InitContexts(qr);
                    expModel.IsSyntheticName = false;
                    var res = Trim(GPath.LexAuxAlgorithms.Execute(Expr, expModel, null));
                    // Separators are removed one after another, so the returned text contains none
                    // of them.
                    foreach (var Spec in SpecificEntityTypeIdentificationHelper.GetSeparators())
                    {
                        string sep = Spec.ToString();
                        res = res.Replace(sep, string.Empty);
                    }
                    return res;
                }
                else
                {
                    return LexemText;
                }
            }
            finally
            {
                // Runs even when parsing or execution throws, so every BeginDictRequest is
                // matched.
                EndDictRequest();
            }
        }
    }
}
