// Stands in for the framework's report menu of the web API (RaldaVia.WebApi.Scoped.Holders.ReportMenuHolder):
// the user query operands a report asks for, filled from the values the web client passed by name.
using System.Collections.Generic;
using System.Linq;
using GEst.Expression;
using RaldaVia.Common;

namespace RaldaVia.WebApi.Scoped.Holders
{
    public partial class ReportMenuHolder : HolderBase
    {
        public static readonly ComponentKey Key = new ComponentKey("WebApi", nameof(ReportMenuHolder));

        public string Description { get; set; }

        /// <summary>
        /// The operands of the report's condition (the process object's lexem); those the table names get its value.
        /// </summary>
        protected virtual IEnumerable<UserQueryOperand> CollectOrResolveUqos(Process process, Dictionary<string, ILexem> uqoTable = null)
        {
            var uqos = new List<UserQueryOperand>();
            if (process.Object is ILexem lexem)
                UserQueryOperand.CollectUserQueryOperands(lexem, uqos);
            if (uqoTable != null)
                foreach (var uqo in uqos.Where(u => uqoTable.ContainsKey(u.Name)))
                    uqo.Value = uqoTable[uqo.Name] as Lexem;
            return uqos;
        }
    }
}
