/*
 * Maps string keys to REPORT_NAME entities and turns a name into display text. ResolveName checks
 * the given name, then a form derived from it by Host.ry.ezk, against the map. On a match it looks
 * up the entry, converts it into a Lexem, evaluates that in the caller's context, formats the
 * outcome and strips a set of characters from it. Otherwise it returns the name unchanged.
 */
namespace ReportLookup
{
    using IXRARIX.Entities;

    public class ReportNameMap : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, REPORT_NAME>
    {
        public ReportNameMap()
        {
            Host.bvp.nwk(this, "");
            this.e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            this.b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }

        protected override ParameterSet CreateDescriptor()
        {
            ParameterSet descriptor = base.CreateDescriptor();
            Host.aag.guc(descriptor, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return descriptor;
        }

        protected override string GetEntityKey(REPORT_NAME reportName)
        {
            return Host.cb6e100c9723484187c18dcb9a6929fc.gds(Host.bzf.okq(reportName));
        }

        public string ResolveName(string name, ResolveContext context)
        {
            // This is paired with the call in the finally block, so the matching call runs on
            // every return and on exceptions.
            Host.c15dc323d91540b9ac404733ee05e8a5.ifm(this);
            try
            {
                // The raw name is tried first; the lookup below repeats this order, so the raw
                // name wins when both forms match.
                if (this.__na34b3d1b1c6c71dfedef5d48(name) || this.__na34b3d1b1c6c71dfedef5d48(Host.ry.ezk(name)))
                {
                    var lexem = (GEst.Expression.Lexem)Host.ajb.aa22a4d0948f4fd294895aeaa02804fd(Host.cb6e100c9723484187c18dcb9a6929fc.gds(Host.bzf.okr(((INameSource<string, REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(this.__na34b3d1b1c6c71dfedef5d48(name) ? name : Host.ry.ezk(name)))));
                    ParameterSet lex = new ParameterSet();
                    Host.ajc.iqa(lexem, lex);
                    Host.aet.hsu(context, lex);
                    Host.aeu.hsx(context, false);
                    string result = Host.Formatter.etu(Host.ans.joc(lexem, context, null));
                    // Each character is handed to Host.amo.jie with an empty string in turn, so
                    // each pass works on the previous pass's output.
                    foreach (char re in Host.f49c9c2019674a4a94d4771d750250be.lox())
                    {
                        string rem = re.ToString();
                        result = Host.amo.jie(result, rem, string.Empty);
                    }

                    return result;
                }
                else
                {
                    // Unmatched names are passed through as given.
                    return name;
                }
            }
            finally
            {
                Host.c15dc323d91540b9ac404733ee05e8a5.d34add554be14eb8876f6843ccf6eb72(this);
            }
        }
    }
}
