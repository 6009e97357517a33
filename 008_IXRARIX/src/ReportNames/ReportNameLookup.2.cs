/*
 * Turns a report name into a filter string using a keyed lookup of report-name entities. When the
 * name or its alternate key form is stored, that entity's expression is parsed, the options it
 * carries are applied to the query context, and the evaluated result is returned with excluded
 * characters removed.
 */
namespace ReportNames
{
    public class ReportNameLookup : EntityLookup<string, IXRARIX.Entities.REPORT_NAME>
    {

        public ReportNameLookup() 
        {
            ServerRuntime.Tracking.Attach(this, "");
            this.EntityTypeName = "IES.REPORT_NAME";
            base.Provider = this;
        }

        protected override QueryOptions CreateDefaults()
        {
            QueryOptions options = base.CreateDefaults();
            ServerRuntime.Defaults.Apply(options, ReportNameSettings.Values.DefaultFields);

            return options;
        }

        protected override string ToKey(IXRARIX.Entities.REPORT_NAME p)
        {
            return ServerRuntime.Keys.Normalize(ServerRuntime.Entities.GetKey(p));
        }
        public string BuildFilter(string v, QueryContext c)
        {
            // Enter and Exit bracket the whole lookup and evaluation on this instance, and the
            // finally block runs Exit even if parsing or evaluation throws.
            ServerRuntime.Sync.Enter(this);
            try
            {
                if (base.ContainsKey(v) || base.ContainsKey(ServerRuntime.KeyForms.Alternate(v)))
                {
                    // The key exactly as given wins; the alternate form is used only when the
                    // exact key is absent.
                    GEst.Expression.Lexem lx = ServerRuntime.Parser.Parse(ServerRuntime.Keys.Normalize(ServerRuntime.Entities.GetExpression(((IEntityQuery.IKeyedSource<string, IXRARIX.Entities.REPORT_NAME>)this).FindByKey(base.ContainsKey(v) ? v : ServerRuntime.KeyForms.Alternate(v)))));
                    QueryOptions pex = new QueryOptions();
                    ServerRuntime.Options.Collect(lx, pex);
                    ServerRuntime.ContextSetup.ApplyOptions(c, pex);
                    ServerRuntime.ContextFlags.SetFlag(c, false);
                    string result = ServerRuntime.Formatter.Format(ServerRuntime.Evaluator.Evaluate(lx, c, null));
                    // Every occurrence of each excluded character is stripped from the result.
                    foreach (char ch in ServerRuntime.Characters.GetExcluded())
                    {
                        string chS = ch.ToString();
                        result = ServerRuntime.Strings.Replace(result, chS, string.Empty);
                    }
                    return result;
                }
                // An unknown name is returned unchanged rather than treated as an error.
                return v;
            } finally
            {
                ServerRuntime.Sync.Exit(this);
            }
        }
    }
}
