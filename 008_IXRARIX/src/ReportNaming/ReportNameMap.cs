namespace ReportNaming {
    using System;
    using System.Linq;
    using PriteTra.Expression;
    using PriteTra.Expression.ExpressionEvaluator;
    using PriteTra.Expression.ExpressionProxy;
    using PriteTra.Expression.Helpers;
    using PriteTra.Expression.Impl;
    using PriteTra.Expression.Lexer;
    using PriteTra.Expression.Parser;
    using PriteTra.Expression.Lexer.Lanuages.PELDAZO;
    using IXRARIX.Entities;
    
    
    /// <summary>
    /// Service class for report name records.
    /// </summary>
    public class ReportNameMap : EntityService<string, IXRARIX.Entities.REPORT_NAME> {
        
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public ReportNameMap() {
            datasource("");
            entityFullName = "IES.REPORT_NAME";

            _self = this;
        }
        
        
        /// <summary>
        /// Builds the configured context and includes the signers of each record.
        /// </summary>
        protected override EvaluationResult CreateConfiguredContext() {
            var query = base.CreateConfiguredContext();
            // Signers are loaded together with each record, so every record the service returns
            // carries its signers.
            query.Include(i => i.SIGNERS);
            return query;
        }
        
        /// <summary>
        /// Maps the entity instance to its service key.
        /// </summary>
        /// <param name="entityInstance">
        /// Source instance of the entity.
        /// </param>
        /// <returns>
        /// Key of the passed entity instance.
        /// </returns>
        protected override string FormatKey(REPORT_NAME entityInstance) {
            return REPORT_NAME.NAME(entityInstance);
        }
        
        /// <summary>
        /// Evaluates the name template of the record with the given id in the
        /// passed context and removes invalid characters from the result.
        /// </summary>
        public string EvaluateTemplate(string id, ExecutionScope context) {
            // Paired with BarrierDisable in the finally block, so the barrier is disabled even
            // when parsing or evaluation throws.
            this.BarrierRelease();
            try {
                // Blank or whitespace-only ids skip evaluation, and the id itself is returned
                // unchanged.
                if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(id.Trim())) {
                    // The record's name is the template parsed here, so the same value also serves
                    // as the service key in FormatKey.
                    var expression = Parsers.PELDAZO.Parse(REPORT_NAME.NAME(this.GetRecordById(id)));
                    var executionContext = new EvaluationResult();
                    ExpressionProxy.Create(expression, executionContext);
                    Context.FillContext(context, executionContext);
                    // The calling context is stored to the session only after it has been filled
                    // from the proxied expression context.
                    ExecutionContext.SetToSession(context, false);
                    var res = ExpressionEvaluator.Evaluate(expression, context, null).ToString();
                    // Each invalid character is removed rather than replaced, so the result can be
                    // shorter than the evaluated text and can end up empty.
                    foreach (var i in char_helper.InavalidChars()) {
                        var cs = i.ToString();
                        res = res.Replace(cs, string.Empty);
                    }
                    return res;
                }
                return id;
            }
            finally {
                this.BarrierDisable();
            }
        }
    }
}
