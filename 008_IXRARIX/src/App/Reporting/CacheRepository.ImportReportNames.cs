/*
 * Keeps a cache of REPORT_NAME entities keyed by their normalized names, and turns a cached
 * entry's template into text. The constructor registers the cache with CacheSetup, and BuildKey
 * supplies each entry's key. ExpandName works under a lock on the instance. It parses the entry's
 * template, binds the template's parameters to the request context, evaluates it, and strips the
 * characters returned by GetInvalidChars. Unknown names come back unchanged.
 */
using System.Threading;
using IXRARIX.Entities;
using aa4a5f11ceef4279addc219c10b1c1b1;
using __nb44d0becb5c56872529412e7;
using __nde15977f2387e2a78361c152;
using e7b510d6781a47119c9fdc21411677c6;

namespace App.Reporting
{
    public class ReportNameResolver : CacheRepositoryDictionaries<string, REPORT_NAME>
    {
        public ReportNameResolver()
        {
            AppServices.CacheSetup.Initialize(this, "");

            this.facilityLexemTag = "IXRARIX.REPORT_NAME";
            this.facilityLexemSource = this;
        }

        protected override QueryParameters CreateDefinition()
        {
            QueryParameters result = base.CreateDefinition();
            // Adds the ReportName key to the base definition.
            AppServices.ParameterRegistry.Register(result, ReportParameterKeys.ReportName);
            return result;
        }

        protected override string BuildKey(REPORT_NAME a)
        {
            return AppServices.KeyNormalizer.Normalize(AppServices.ReportNameAccessor.GetName(a));
        }

        public string ExpandName(string a, RequestContext c)
        {
            // The lock serializes expansions on this shared cache, and the finally block releases
            // it even if parsing or evaluation throws.
            Monitor.Enter(this);

            try
            {
                if (base.HasKey(a) || base.HasKey(AppServices.NameVariants.GetAlternate(a)))
                {
                    GEst.Expression.Lexem rootLexem = (GEst.Expression.Lexem)AppServices.ExpressionParser.Parse(AppServices.KeyNormalizer.Normalize(AppServices.ReportNameAccessor.GetTemplate(((IEntityCache<string, REPORT_NAME>)this).GetItem(a))));
                    QueryParameters lexemContext = new QueryParameters();

                    // Parameters found in the parsed template are gathered here so that only those
                    // get bound from the request context.
                    AppServices.ParameterCollector.Collect(rootLexem, lexemContext);

                    AppServices.ContextBinder.Bind(c, lexemContext);

                    AppServices.ContextOptions.SetFlag(c, false);

                    string result = AppServices.VersionFormatter.ToText(AppServices.ExpressionEvaluator.Evaluate(rootLexem, c, null));
                    // Each invalid character is removed wherever it appears in the evaluated text.
                    foreach (char d in AppServices.FileNameChars.GetInvalidChars())
                    {
                        string d1 = d.ToString();
                        result = result.Replace(d1, string.Empty);
                    }

                    return result;
                }

                // Names with no cached entry pass through as given.
                return a;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
