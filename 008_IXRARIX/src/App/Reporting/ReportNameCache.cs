/*
 * Caches REPORT_NAME records under string keys and turns a name string into resolved text. When
 * the input passes a check, its cached record is parsed into a Lexem, evaluated against the
 * caller's context and then rewritten character by character. Otherwise the input comes back
 * unchanged.
 */
using aa4a5f11ceef4279addc219c10b1c1b1;
using __nb44d0becb5c56872529412e7;
using __nde15977f2387e2a78361c152;
using e7b510d6781a47119c9fdc21411677c6;
using d60310631de142e9a7e03b9cbd8f6306;
using IXRARIX.Entities;
using GEst.Expression;

namespace App.Reporting
{
    public class ReportNameCache : __n15e0006ecada1632a749ab88<string, REPORT_NAME>
    {
        public ReportNameCache()
        {
            bws.nxz(this, "");
            e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }

        protected override __ncc1519f51a0e35403241d8be CreateCacheEntry()
        {
            __ncc1519f51a0e35403241d8be a = base.CreateCacheEntry();
            // Every entry built by the base cache gets this one fixed setting before it is
            // returned.
            aca.ee04c91989df4a26ba4cb7260dce9e7d(a, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return a;
        }

        protected override string GetCacheKey(REPORT_NAME a)
        {
            return za.gff(acdefc6426614b2882fc806c215a78b9.fcbcbb5f03b44f89adc6a16bb721d20b(a));
        }

        public string ResolveName(string a, __n2d8b7265e868fcb755a56868 c)
        {
            // This call is paired with the one in finally, so the closing call runs even if
            // lookup, parsing or evaluation throws.
            ahz.ed3acf1a995c46fb882f2da3fd535c68(this);
            try
            {
                // Only input passing this check, either as given or after conversion, is resolved.
                if (__na34b3d1b1c6c71dfedef5d48(a) || __na34b3d1b1c6c71dfedef5d48(e607b9083108451fbae40d662fcc86bd.fat(a)))
                {
                    // Looks the input up through the base's string-keyed interface and parses the
                    // found record's text into a Lexem.
                    Lexem s = (Lexem)akj.d14172e50ab141bca980758002555b97(za.gff(acdefc6426614b2882fc806c215a78b9.omh(((__n1b667f05851f2c335a0cdd44<string, REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(a))));
                    // A new entry is passed to both the Lexem and context c before evaluation.
                    __ncc1519f51a0e35403241d8be d = new __ncc1519f51a0e35403241d8be();
                    akk.irc(s, d);
                    afu.bceaee3edfb043979d6829c5fd6ec6c5(c, d);
                    dbde452ec4804026b618d28ec0409f4d.bc3176cf1b014464aab09cf82896c404(c, false);
                    // Evaluates the Lexem against c, with null as the third argument, and takes
                    // the result as a string.
                    string e = rd.ccee4c3f263d430e8757ebf2c1cd1122(dee3a6bd5e5345ef8343fc061d38dc2f.d450fa2d80f54789b08ac6a24565b301(s, c, null));
                    // e is rebuilt once per character of this sequence, with that character as a
                    // string and an empty string.
                    foreach (char p in bdv.aa4f30b9ea424a0aabe37473d61d6617())
                    {
                        string q = p.ToString();
                        e = ef8596c8492a4300b3061cd8804d8d0d.e877c1383f9148e1b2f6a0b59844d5da(e, q, string.Empty);
                    }
                    return e;
                }
                return a;
            }
            finally
            {
                ahz.ad5697e76f3847ac95d1aaa48df0e1db(this);
            }
        }
    }
}
