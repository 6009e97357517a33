/*
 * Caches REPORT_NAME entities under an identifier made from each entity's key text. It resolves a
 * template key to a report name by parsing the cached entity's template text as an expression,
 * evaluating it against the caller's scope, and stripping filtered characters from the result.
 * Evaluation runs between a guard's Enter and Leave calls.
 */
using IXRARIX.Entities;
using GEst.Expression;
using System;
using System.Linq;

namespace ReportNames {
    public class ReportNameCache : CachedEntityService<string, REPORT_NAME> {
        public ReportNameCache() {
            ObjectRegistry.Register(this, "");
            tableName = "IES.REPORT_NAME";
            ReportNameService = this;
        }
        protected override EvaluationContext CreateContext() {
            EvaluationContext row = base.CreateContext();
            ContextBuilder.AddProperty(row, RecordFlags.RecordKind.RN_TEMP);
            return row;
        }
        protected override string GetKeyFromEntity( REPORT_NAME entity ) {
            return StringFormatter.MakeLegalIdentifier(EntityConverter.ToKeyText(entity));
        }
        public string EvaluateReportName(string templateString, ExpressionModel.ExpressionScope context) {
            EvaluationScopeGuard.Enter(this);
            try {
                // The key is tried as given, then with its first letter upper-cased, so "summary"
                // falls back to "Summary" if only that is cached.
                if (base.HasTemplateString(templateString) || base.HasTemplateString(NameNormalizer.ToUpperFirstLetter(templateString))) {
                    Lexem lexem = (Lexem)LexemFactory.Parse(StringFormatter.MakeLegalIdentifier(EntityConverter.ToTemplateText(((CacheAccess.ReportNameStore<string, REPORT_NAME>)this).Select(base.HasTemplateString(templateString) ? templateString : NameNormalizer.ToUpperFirstLetter(templateString)))));
                    EvaluationContext expressionContext = new EvaluationContext();
                    LexemBinder.ConstructProperties(lexem, expressionContext);
                    ContextPopulator.ConstructParameters(context, expressionContext);
                    ContextFlagger.ConstructReportFreeExpressionParameters(context, false);
                    string result = ResultStringifier.ToText(ExpressionEvaluator.Evaluate(lexem, context, null));
                    // Removes every character that FilterCharSource returns from the evaluated
                    // text.
                    foreach (char c in FilterCharSource.GetChars()) {
                        string charAsString = c.ToString();
                        result = StringReplacer.Replace(result, charAsString, string.Empty);
                    }
                    return result;
                }
                // Keys that match neither form return the template string unchanged, without
                // evaluation.
                return templateString;
            } finally {
                EvaluationScopeGuard.Leave(this);
            }
        }
    }
}
