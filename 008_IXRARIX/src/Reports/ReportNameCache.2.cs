using System;

using GEst.Expression;

using IXRARIX.Entities;

namespace Reports {
  public class ReportNameCache : EntityCache<string, IXRARIX.Entities.REPORT_NAME> {
    public ReportNameCache() : base() {
      CacheSetup.Initialize(this, "");
      factoryCode = "IES.REPORT_NAME";
      ItemFactory = this;
    } // ReportNameCache ...

    protected override EvaluationContext
    BuildStateInfo() {
      var result = base.BuildStateInfo();
      StateInfoSetup.SetMode(result, StateInfoMode.Default);
      return result;
    } // BuildStateInfo ...

		/// <summary>
		/// Keys come from each item's name after TextHelper.Normalize, not from report_id, which is
		/// why lookups below try both the raw and the KeyHelper-normalized id.
		/// </summary>
		protected override string ToCacheKey(IXRARIX.Entities.REPORT_NAME item) {
                    return TextHelper.Normalize(ReportNameFields.GetName(item));
         }

    /// <summary>
    /// Returns report_id unchanged when neither form of it is a key; otherwise parses the item's
    /// stored expression, evaluates it against context and returns the text.
    /// </summary>
    public string ResolveReportName(string report_id, RenderContext context)
    {
      // Lookup and evaluation run under the cache lock, which the finally block releases even when
      // parsing or evaluation throws.
      CacheLock.Enter(this);
      try
      {
        if (base.ContainsKey(report_id) || base.ContainsKey(KeyHelper.NormalizeKey(report_id)))
        {
          // The item is fetched by the raw id when it is a key, otherwise by the normalized key.
          Lexem expression = ExpressionParser.Parse(TextHelper.Normalize(ReportNameFields.GetExpression(((EntityCacheAccessor<string, IXRARIX.Entities.REPORT_NAME>)this).GetItem(base.ContainsKey(report_id) ? report_id : KeyHelper.NormalizeKey(report_id)))));
          var evalContext = new EvaluationContext();
          LexemBinder.Bind(expression, evalContext);
          // These settings are written into the caller's context and remain there after the method
          // returns.
          RenderContextSetup.SetEvaluationContext(context, evalContext);
          RenderContextSetup.SetStrictMode(context, false);
          string name = ValueConverter.ToText(ExpressionEvaluator.Evaluate(expression, context, null));
          // Strips every character FileNameHelper reports as invalid from the evaluated name.
          foreach (char ch in FileNameHelper.GetInvalidChars())
          {
            string sch = ch.ToString();
            name = TextHelper.Replace(name, sch, string.Empty);
          }
          return name;
        } // if
        // Unknown ids are returned without the invalid-character stripping.
        return report_id;
      }
      finally {
        CacheLock.Exit(this);
      }
    }

  } /* ReportNameCache */
} /* Reports */
