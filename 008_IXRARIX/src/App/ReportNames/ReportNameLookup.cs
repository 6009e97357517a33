/*
 * Turns a report key into a name by looking up a REPORT_NAME entry, evaluating its stored
 * expression against a caller-supplied context, and removing unwanted characters from the output.
 * Entries are keyed by the entity's key rendered as text, and keys that are not found come back
 * unchanged. Each evaluation runs between SyncHelper.Enter and Exit on this instance.
 */
namespace App.ReportNames {
    #pragma warning disable
    using System;
    using System.Linq;
    using System.ServiceModel;
    #pragma warning restore

    public class ReportNameLookup : Lookups.LookupBase<string, IXRARIX.Entities.REPORT_NAME> {
        public ReportNameLookup() {
            ServiceHub.LookupInit.SetTitle(this, "");
            this.EntityTypeName = "IES.REPORT_NAME";
            this.Instance = this;
        }
        protected override Lookups.LookupOptions CreateOptions() {
            Lookups.LookupOptions options = base.CreateOptions();
            // Adds the Cacheable flag on top of whatever the base options already set.
            ServiceHub.OptionsHelper.AddFlag(options, Lookups.LookupSettings.LookupFlag.Cacheable);
            return options;
        }
        protected override string SerializeKey(IXRARIX.Entities.REPORT_NAME entity) {
            return ServiceHub.TextHelper.ToText(ServiceHub.ReportNameFields.GetKey(entity));
        }
        public string EvaluateExpression(string key, Expressions.EvaluationContext context) {
            ServiceHub.SyncHelper.Enter(this);
            try {
                // A key matches if either its raw form or its normalized form is present.
                if (base.ContainsKey(key) || base.ContainsKey(ServiceHub.KeyHelper.Normalize(key))) {
                    GEst.Expression.Lexem lexem = (GEst.Expression.Lexem)ServiceHub.ExpressionParser.Parse(ServiceHub.TextHelper.ToText(ServiceHub.ReportNameFields.GetExpression(((Lookups.ILookup<string, IXRARIX.Entities.REPORT_NAME>)this).Get(key))));
                    // A new options object is filled from the parsed expression and then attached
                    // to the context.
                    Lookups.LookupOptions options = new Lookups.LookupOptions();
                    ServiceHub.ExpressionSetup.Prepare(lexem, options);
                    ServiceHub.ContextSetup.SetOptions(context, options);
                    ServiceHub.ContextSetup.SetStrict(context, false);
                    string result = ServiceHub.ValueFormatter.Format(ServiceHub.ExpressionEvaluator.Evaluate(lexem, context, null));
                    // Every character from GetInvalidChars is removed from the result.
                    foreach (char invalidChar in ServiceHub.FileNameHelper.GetInvalidChars()) {
                        string invalidText = invalidChar.ToString();
                        result = ServiceHub.TextHelper.Replace(result, invalidText, string.Empty);
                    }
                    return result;
                }
                // For example, an unknown key "Q1" is returned as "Q1".
                return key;
            }
            finally {
                // Exit sits in finally, so it still runs when parsing or evaluation throws.
                ServiceHub.SyncHelper.Exit(this);
            }
        }
    }
}
