/*
 * Caches report-name records keyed by their trimmed NAME and turns a report name into display text
 * by evaluating its stored formula. BuildSelection adds the Formula field to the base selection so
 * cached records carry FORMULA. ResolveFormula holds CacheLock while it finds the entry, parses
 * and prebinds the formula, evaluates it against the caller's context and strips zero-width
 * characters; names without an entry come back unchanged.
 */
using System;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using GEst.Expression;
using IXRARIX.Entities;

namespace Reports
{
    public class ReportNameCache : EntityCache<string, IXRARIX.Entities.REPORT_NAME>
    {
        public ReportNameCache()
        {
            Condition = "";

            ThisRef = "IES.REPORT_NAME";

            Instance = this;
        }

        protected override QueryListener BuildSelection()
        {
            QueryListener output = base.BuildSelection();

            output.AddField(ReportNameFields.Formula);

            return output;
        }

        protected override string GetKey(REPORT_NAME input)
        {
            // Keys are trimmed, but ResolveFormula does not trim its input, so "Sales " will not
            // match.
            return input.NAME.Trim();
        }

        // Метод для получения наименования отчёта с разрешением всех обращений.
        public string ResolveFormula(string input_ReportName, Entity xpath_Context)
        {
            // The finally block releases the lock even when parsing or evaluation throws.
            CacheLock.Enter(this);

            try
            {
                if (IsQL(input_ReportName) || IsQL(input_ReportName.ToUpper()))
                {
                    // The exact spelling wins; "sales" falls back to a "SALES" entry only when
                    // "sales" itself is absent.
                    string matched_Key = IsQL(input_ReportName) ? input_ReportName : input_ReportName.ToUpper();

                    GEst.Expression.Lexem lexem_Prebind = (GEst.Expression.Lexem)ExpressionParser.Parse(((IEntityCache<string, REPORT_NAME>)this).Get(matched_Key).FORMULA.Trim());

                    QueryListener preBindInfo = new QueryListener();

                    lexem_Prebind.Prebind(preBindInfo);

                    // The context gets the prebound listener and has caching turned off before
                    // Evaluate runs.
                    xpath_Context.SetListener(preBindInfo);

                    xpath_Context.SetCaching(false);

                    string report_name = Convert.ToString(lexem_Prebind.Evaluate(xpath_Context, null));

                    foreach (char zero_Width_Simbol in TextUtils.ZeroWidthChars())
                    {
                        string s_zero_Width_Simbol = zero_Width_Simbol.ToString();

                        report_name = report_name.Replace(s_zero_Width_Simbol, string.Empty);
                    }

                    return report_name;
                }

                return input_ReportName;
            }
            finally
            {
                CacheLock.Exit(this);
            }
        }
    }
}
