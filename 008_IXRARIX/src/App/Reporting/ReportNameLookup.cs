/*
 * Caches report-name entities keyed by their name field and turns template report names into
 * concrete names. SanitizeReportName holds a lock on the instance while it looks up the matching
 * entity, parses its template as an expression, evaluates it against the caller's context, and
 * strips characters that are invalid in file names.
 */
namespace App.Reporting
{
    public class ReportNameLookup : EntityServices.CachedEntityService<string, IXRARIX.Entities.REPORT_NAME>
    {
        public ReportNameLookup()
        {
            AppServices.ObjectInitializer.Initialize(this, "");
            FullName = "IES.REPORT_NAME";
            Dependencies = this;
        }
        protected override QueryParameters CreateParameters()
        {
            QueryParameters parameters = base.CreateParameters();
            AppServices.QueryParameterSetup.SetOption(parameters, QuerySettings.QueryOption.Default);
            return parameters;
        }
        protected override string GetEntityKey(IXRARIX.Entities.REPORT_NAME entity)
        {
            // The entity's name field, converted to a string, is the cache key, so the FindByKey
            // call in SanitizeReportName matches on that name.
            return AppServices.ValueConverter.AsString(AppServices.ReportNameFields.GetName(entity));
        }
        public string SanitizeReportName(string reportName, ExecutionContext context)
        {
            // The gate is entered on this instance and released in the finally block, so it is
            // freed even when parsing or evaluation throws.
            AppServices.SyncGate.Enter(this);
            try
            {
                // A name counts as a template if either the raw or the normalized form matches.
                // Any other name is returned unchanged.
                if (base.IsTemplate(reportName) || base.IsTemplate(AppServices.TextNormalizer.Normalize(reportName)))
                {
                    GEst.Expression.Lexem expression =
            (GEst.Expression.Lexem)AppServices.ExpressionParser.Parse(AppServices.ValueConverter.AsString(AppServices.ReportNameFields.GetTemplate(((EntityContracts.IEntityLookup<string, IXRARIX.Entities.REPORT_NAME>)this).FindByKey(reportName))));
                    QueryParameters parameters =
            new QueryParameters();
                    AppServices.ExpressionBinder.CollectParameters(expression, parameters);
                    AppServices.ContextParameters.Apply(context, parameters);
                    AppServices.ContextSettings.Configure(context, false);
                    string result =
            AppServices.ResultFormatter.Format
                (AppServices.ExpressionEvaluator.Evaluate(expression, context, null));
                    // Each invalid character is removed rather than replaced. For example, if ':'
                    // is in the set, "A:B" becomes "AB".
                    foreach (char invalidChar in
            AppServices.FileNames.GetInvalidChars())
                    {
                        string text = invalidChar.ToString();
                        result =
                AppServices.TextReplacer.Replace
                    (result, text,
                      string.Empty);
                    }
                    return result;
                }
                return reportName;
            }
            finally
            {
                AppServices.SyncGate.Exit(this);
            }
        }
    }
}
