/*
 * Maps string keys to REPORT_NAME entities and turns a stored name into text by evaluating it as
 * an expression. EvaluateName checks the name, parses the matching entry into a lexem, fills a new
 * ExpressionContext from it, attaches that context to the request context and evaluates. It then
 * strips a set of characters from the result. Names that pass neither check are returned
 * unchanged.
 */
using aa4a5f11ceef4279addc219c10b1c1b1;
using an;
using IXRARIX.Entities;
using __nb44d0becb5c56872529412e7;
using __nd9b4ff4e94a1d2d6f2145cf7;
using __nde15977f2387e2a78361c152;
using e7b510d6781a47119c9fdc21411677c6;

namespace Reporting
{
    public class ReportNameMap : __n15e0006ecada1632a749ab88<string, REPORT_NAME>
    {
        public ReportNameMap()
        {
            bwd.nvi(this, "");
            e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }
        protected override ExpressionContext CreateExpressionContext()
        {
            ExpressionContext context = base.CreateExpressionContext();
            abf.gtz(context, f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return context;
        }
        protected override string SerializeKey(REPORT_NAME reportName)
        {
            return yq.gdo(caf.ojw(reportName));
        }
        public string EvaluateName(string name, RequestContext requestContext)
        {
            // Paired with the call in the finally block, so that call runs after either return and
            // after any exception.
            aht.ies(this);
            try
            {
                // The name is checked both as given and after ry.eyx, but the lookup below still
                // uses the untransformed name.
                if (base.__na34b3d1b1c6c71dfedef5d48(name) || base.__na34b3d1b1c6c71dfedef5d48(ry.eyx(name)))
                {
                    GEst.Expression.Lexem lexem = (GEst.Expression.Lexem)(object)ajv.ipa(yq.gdo(caf.ojx(((EntityStore<string, REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(name))));
                    ExpressionContext dictionary = new ExpressionContext();
                    ajw.c4be1d4a572a4ffbbba6da767b89c33b(lexem, dictionary);
                    afp.hsj(requestContext, dictionary);
                    afq.hsm(requestContext, false);
                    string text = e6ed76bbd1cc4f6cbf08f6ec0d6e472c.b9977f9b1f2f474794e1933084cd34ab(aoj.jnj(lexem, requestContext, null));
                    // Each character in this sequence is passed to anl.jhh with an empty
                    // replacement.
                    foreach (char value in bdm.f8a365168fd447e2ab205989c64937c0())
                    {
                        string oldValue = value.ToString();
                        text = anl.jhh(text, oldValue, string.Empty);
                    }
                    return text;
                }
                return name;
            }
            finally
            {
                aht.iet(this);
            }
        }
    }
}
