/*
 * Indexes REPORT_NAME entities by normalized NAME and expands a report-name expression into JSON.
 * ExpandReportName locks the instance and returns unrecognized input unchanged. Otherwise it
 * parses the query built from the input, evaluates it against the given context and strips special
 * characters from the resulting JSON.
 */
using System;
using System.Threading;

using GEst.Expression;

using RaldaVia.Expressions;

using IXRARIX.Entities;
using IXRARIX.Server.Db.Expression;


namespace ReportNames
{
    public class ReportNameLookup: EntityIndexBase<string, REPORT_NAME>
    {
        public ReportNameLookup() 
        {
            this.node_array = String.Empty;

            this.json_code = "IES.REPORT_NAME";

            this.self_key = this;
        }


        #region Вспомогательные методы

        protected override Evaluation CreateMapping()
        {
            Evaluation th = base.CreateMapping();
            // Adds NCLASSIFIER to the fields that the base mapping collects.
            th.CollectField(TypeCodeList.NCLASSIFIER);

            return th;
        }

        
        protected override string FormatKey(REPORT_NAME l)
        {
            // Keys are the normalized NAME, so lookups match only after the same normalization.
            return IXRARIX.Expressions.Operat.NormalizeText(l.NAME);
        }

        #endregion

        /// <summary>
        /// Преобразует список имен отчетов в JSON представление.
        /// </summary>
        public string ExpandReportName(string node_array, ReportContext wk) 
        {
            Monitor.Enter(this);

            try
            {
                // Input is processed if either its raw form or its unescaped form is a node array.
                if (!IsNodeArray(node_array) && !IsNodeArray(IXRARIX.Expressions.Operat.Unescape(node_array)))
                {
                    return node_array;
                }

                Lexem l = (Lexem)IXRARIX.Expressions.Operat.Parse(IXRARIX.Expressions.Operat.NormalizeText(BaseCoreLib._URLDecode(((IEntityIndex<string, REPORT_NAME>)this).CreateStringQuery(node_array))));

                Evaluation th = new Evaluation();

                RaldaVia.Expressions.TreeHelper.ToMultitree(l, th);

                // The context takes its work flags from the multitree built from the parsed lexem
                // before calculation.
                RaldaVia.Expressions.AsObject.SetWorkFlags(wk, th);

                RaldaVia.Expressions.AsObject.SetAllFields(wk, false);

                string r_json = IXRARIX.Expressions.Operat.ToJson(RaldaVia.Expressions.ClientHandler.Calculate(l, wk, null));

                foreach (char sym in IXRARIX.Expressions.Operat.GetSpecialChars())
                {
                    string s_sym = sym.ToString();

                    r_json = r_json.Replace(s_sym, string.Empty);
                }

                return r_json;


            }
            finally
            {
                // Runs in finally, so an exception during parsing or calculation does not leave
                // the instance locked.
                Monitor.Exit(this);
            }
        }
    }
}
