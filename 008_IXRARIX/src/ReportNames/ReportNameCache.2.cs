/*
 * Caches report-name entities keyed by their name field and turns a report name into output text.
 * ResolveReportName looks the name up in raw and normalized form, evaluates the stored expression
 * against the caller's context and removes forbidden characters from the result. Names found in
 * neither form are returned unchanged.
 */
namespace ReportNames
{
    using Caching;
    using Context;
    using GEst.Expression;
    using Querying;
    using QueryModes;
    using Shared;
    
    public class ReportNameCache : EntityCacheBase<string, IXRARIX.Entities.REPORT_NAME>
    {
        
        public ReportNameCache()
        {
            Helpers.CacheSetup.Initialize(this, "");
            EntitySetName = "IES.REPORT_NAME";
            Self = this;
        }
        
        protected override QueryOptions CreateDefaultOptions()
        {
            QueryOptions options;
            options = base.CreateDefaultOptions();
            Helpers.QueryOptionsHelper.SetMode(options, QueryMode.ReadOnly);
            return options;
        }

        /// <summary>
        /// The name field is the key, so ResolveReportName matches on it.
        /// </summary>
        protected override string ToKey(IXRARIX.Entities.REPORT_NAME entity)
        {
            return Helpers.Values.AsString(Helpers.ReportNameFields.GetName(entity));
        }
        
        public string ResolveReportName(string name, ReportContext context)
        {
            string result;
            // The lock covers lookup, parsing and evaluation and is released in finally even if
            // any of them throws.
            Helpers.Locking.Enter(this);
            try
            {
                if (base.ContainsKey(name) || base.ContainsKey(Helpers.Strings.Normalize(name)))
                {
                    Lexem expression;
                    // The raw name wins when both forms are keys, so a name and its normalized
                    // form cached as separate entries resolve to the raw entry's expression.
                    expression = ((Lexem)(object)(Helpers.ExpressionParser.Parse(Helpers.Values.AsString(Helpers.ReportNameFields.GetExpression(((EntityCache<string, IXRARIX.Entities.REPORT_NAME>)(this)).Find(base.ContainsKey(name) ? name : Helpers.Strings.Normalize(name)))))));
                    QueryOptions options;
                    options = new QueryOptions();
                    Helpers.LexemOptions.Apply(expression, options);
                    // The options and the non-strict flag stay on the caller's context after the
                    // method returns.
                    Helpers.ReportContexts.SetQueryOptions(context, options);
                    Helpers.ReportContexts.SetStrict(context, false);
                    result = Helpers.Values.ToText(Helpers.ExpressionEvaluator.Evaluate(expression, context, null));
                    foreach (char ch in Helpers.ReportNameChars.Forbidden())
                    {
                        string text;
                        text = ch.ToString();
                        result = Helpers.Strings.Replace(result, text, @"");
                    }
                    return result;
                }
                // This path does no evaluation and no character stripping.
                return name;
            }
            finally
            {
                Helpers.Locking.Exit(this);
            }
        }
    }
}
