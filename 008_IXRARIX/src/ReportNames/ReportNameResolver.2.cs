/*
 * Resolves a report name into a display string, keyed by string over REPORT_NAME entities.
 * ResolveDisplayName tests the name, or a form of it from os.ib, and if either passes it gets an
 * expression text from a stored procedure, parses it, and evaluates it with the query parameters.
 * Every character listed by Utilities.g_.lnc() is then removed from the result.
 */
using PriteTra.Expression;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Tools;

namespace ReportNames
{
    public class ReportNameResolver : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, REPORT_NAME>
    {
        public ReportNameResolver() : base("")
        {
            e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            this.b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }

        protected override __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be CreateConfiguredCriteria()
        {
            __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be result = base.CreateConfiguredCriteria();

            zc.b853ba7194284f9e96aaa427bda7c878.cb41971230ea4a52adebea1f6af35826(result, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);

            return result;
        }

        protected override string GetKeyFromEntity(REPORT_NAME item)
        {
            // The key is the stored-procedure result for the call that HL.g_.oip builds from the
            // entity.
            return DBManager.g_.ExecuteProc(HL.g_.oip(item));
        }

        public string ResolveDisplayName(string ReportName, PriteTra.Report.Designer.__n2d8b7265e868fcb755a56868 oQueryParams)
        {
            // Paired with EndDoNotChangeDB in the finally block, so the guard is released on every
            // return or exception.
            DBManager.g_.DoNotChangeDB(this);

            try
            {
                if (__na34b3d1b1c6c71dfedef5d48(ReportName) || __na34b3d1b1c6c71dfedef5d48(os.ib.d946356fd3fd4be5a9909271eef426d0(ReportName)))
                {
                    // The untouched name is preferred whenever it passes the check; the os.ib form
                    // is used only when it does not.
                    Lexem lex = (Lexem) SQLExpressionParser.ParseExpression(DBManager.g_.ExecuteProc(HL.g_.oiq(this.cd42d06c04fd4ad187c0140bfc4dbf08(__na34b3d1b1c6c71dfedef5d48(ReportName) ? ReportName : os.ib.d946356fd3fd4be5a9909271eef426d0(ReportName)))));

                    __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be paramsValue = new __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be();
                    // Parameters are read from the parsed expression first, so they can be merged
                    // into oQueryParams before evaluation.
                    ex.iom(lex, paramsValue);
                    j.acd54948b7db404790e62f406bd3983f.c04cfbc5bd1f4f6280c13346098e2c53(oQueryParams, paramsValue);
                    j.aeg.hrz(oQueryParams, false);

                    string res = j.cad124cdfc2e4aac863d14fcf863747e.etu(RaldaVia.Expressions.xmldocument.g_.jna(lex, oQueryParams, null));

                    foreach (char ch in Utilities.g_.lnc())
                    {
                        string sCh = ch.ToString();

                        // Each pass feeds its output into the next, so the removals add up.
                        res = os.bea7b6982a59464ba57e69fc2d7fd8c5.jhb(res, sCh, string.Empty);
                    }

                    return res;
                }

                // The name comes back unchanged when neither form passes the check.
                return ReportName;
            }
            finally
            {
                DBManager.g_.EndDoNotChangeDB(this);
            }
        }
    }
}
