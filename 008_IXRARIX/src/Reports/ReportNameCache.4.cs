/*
 * Caches report-name entities by their converted entity key and turns a name into text by
 * evaluating the expression stored on its matching entry. Lookup tries the raw name first, then
 * its formatted form. Names with neither form cached come back unchanged.
 */
using System;
using CacheFramework;
using Collections2;
using Evaluation;
using E = IXRARIX.Entities;


namespace Reports
{
  public class ReportNameCache : CacheFramework.ObjectService<string, E.REPORT_NAME>
  {
    public ReportNameCache()
    { Engine.Registry.Init(this, ""); ActionName = "IES.REPORT_NAME"; Instance = this; }

    protected override ExpressionContext CreateContext()
    {
      ExpressionContext criteria = base.CreateContext();
      Engine.ContextExtensions.SetFetchMode(criteria, ContextOptions.FetchMode.Eager);
      return criteria;
    }

    protected override string GetEntityKey(E.REPORT_NAME item)
    { return Engine.TextConverter.Convert(Engine.EntityKeys.GetKey(item)); }

    public string EvaluateExpression(string value, EvaluationContext callContext)
    {
      // Paired with Leave in the finally block, so Leave runs even when lookup or evaluation
      // throws.
      Engine.AuxRoutines.Assert(this);

      try
      {
        if (base.ContainsKey(value) || base.ContainsKey(Engine.KeyFormatter.Format(value)))
        {
          // If both the raw and formatted keys are cached, the raw key wins; the formatted key is
          // used only when the raw one is absent.
          var statment = (GEst.Expression.Lexem)Engine.ExpressionChecker.CheckExpression(Engine.TextConverter.Convert(Engine.EntityKeys.GetExpression(((LookupTable<string, E.REPORT_NAME>)this).Get(base.ContainsKey(value) ? value : Engine.KeyFormatter.Format(value)))));
          ExpressionContext messages = new ExpressionContext();
          Engine.ExprExt.Bind(statment, messages);
          Engine.SessionContext.Attach(callContext, messages);
          Engine.SessionOptions.SetStrict(callContext, false);
          var valueAlias = Engine.Results.AsString(Engine.Evaluator.Evaluate(statment, callContext, null));
          // Each character in the ignored set is stripped from the result, one replace per
          // character.
          foreach (var ch in Engine.Characters.GetIgnored())
          {
            string atomLine = ch.ToString();
            valueAlias = Engine.StringOps.Replace(valueAlias, atomLine, String.Empty);
          }
          return valueAlias;
        }
        return value;
      }
      finally { Engine.AuxRoutines.Leave(this); }
    }
  }
}
