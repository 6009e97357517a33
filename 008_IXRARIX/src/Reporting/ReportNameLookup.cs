/*
 * Resolves a report name to its cached REPORT_NAME entry and returns the text of evaluating that
 * entry's stored expression; unknown names come back unchanged.
 */
using System;
using RaldaVia.Entities;
using WELTELIN.Entities;
using GEst.Expression;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using RaldaVia.Tools;
using Lookups;
using Caching;
using Searching;
using Evaluation;
namespace Reporting{public class ReportNameLookup:

CachedLookup<string,REPORT_NAME>{public ReportNameLookup():
base(){
AppServices.Tables.SetTable(this, "");TableName=$"IES.REPORT_NAME";
Instance=this;}
/// <summary>
/// Adds the report-name target to the base search context.
/// </summary>
protected override SearchContext CreateSearchContext(){var A=base.CreateSearchContext();AppServices.Contexts.AddScope(A,SearchTargets.Entries.ReportName);return A;}
protected override string ToKey(REPORT_NAME obj){return AppServices.Text.ToText(AppServices.ReportNames.GetName(obj));}

/// <summary>
/// The lock is released in finally, even when parsing or evaluation throws.
/// </summary>
public string EvaluateExpression(string s, EvaluationContext context){AppServices.Locks.Enter(this);try{
if(ContainsKey(s)||ContainsKey(AppServices.Text.Normalize(s))){Lexem fld=(Lexem)AppServices.Parser.Parse(AppServices.Text.ToText(AppServices.ReportNames.GetExpression(((IKeyedCache<string,REPORT_NAME>)this).Find(s))));
// The parsed expression is bound to a fresh search context, which becomes the evaluation scope,
// and evaluation is set non-strict.
var exp=new SearchContext();AppServices.Lexems.Bind(fld,exp);AppServices.Evaluation.SetScope(context,exp);AppServices.Evaluation.SetStrict(context,false);
// Strips every character from GetRemovedChars out of the evaluated text.
string result=AppServices.Results.ToText(AppServices.Evaluator.Evaluate(fld, context, null));foreach(var c in AppServices.Text.GetRemovedChars())
{string cs=c.ToString();result=AppServices.Text.Replace(result,cs,string.Empty);}
return result;
}
return s;}finally{AppServices.Locks.Exit(this);}}}}
