/*
 * Specializes a generic base class over string keys and REPORT_NAME values and turns a key into
 * rendered text. RenderExpression picks the key or a derived form of it, builds a lexem from the
 * matching entry, fills new QueryParameters from it into the caller's context and evaluates; keys
 * that fail both checks come back unchanged.
 */
using GEst.Expression;
using IXRARIX.Entities;

namespace App.Reports {
    public class ReportNameCache : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, REPORT_NAME> {
        public ReportNameCache() {
            ap.bvn.ntp(this, "");
            e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }
        protected override QueryParameters CreateConfiguration() {
            // Extends the base configuration rather than replacing it, so whatever the base sets
            // up stays in place.
            QueryParameters configuration = base.CreateConfiguration();
            ap.abi.grx(configuration, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return configuration;
        }
        protected override string ConvertToKey(REPORT_NAME reportName) {
            // Derives the string key for an entity through two chained calls.
            return ap.za.f04ab8f3924e42e5be26b195a44d9429(ap.byz.f4132c40334044ba94d8fc558ec49762(reportName));
        }
        public string RenderExpression(string key, QueryContext context) {
            // Paired with the call in the finally block, so the closing call runs even if lookup
            // or evaluation throws.
            ap.a43627c945574882ab6ea38bc570147f.ba2ee755a1bb4f679d833455ff2cc999(this);
            try {
                if (base.__na34b3d1b1c6c71dfedef5d48(key) || base.__na34b3d1b1c6c71dfedef5d48(ap.rz.exx(key))) {
                    // The raw key wins when both forms pass, so the derived form is only a
                    // fallback.
                    string lookupKey = base.__na34b3d1b1c6c71dfedef5d48(key) ? key : ap.rz.exx(key);
                    Lexem lexem = (Lexem)ap.ajf.imj(ap.za.f04ab8f3924e42e5be26b195a44d9429(ap.byz.ohu(((IEntityLookup<string, REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(lookupKey))));
                    // A new parameter set is created on each call and filled from the lexem before
                    // being handed to the context.
                    QueryParameters parameters = new QueryParameters();
                    ap.f2ee53fd07914f1192115eb8a99bf8a7.iml(lexem, parameters);
                    ap.afa.hpy(context, parameters);
                    ap.bbd297c28bf84738bf6b90996d0a790c.f1648a59b5a6449ba52fce1fa5bbc1f9(context, false);
                    string result = ap.a92bb9d0b3b64c87a4d211c1f6cb1796.eso(ap.anz.ce9f41a366044696815919bc8d659afc(lexem, context, null));
                    // Each character from the sequence is applied in turn as a one-character
                    // string alongside an empty string, feeding each result into the next call.
                    foreach (char ch in ap.cd927b2314ea40d9917f46b11d1a92b2.lll()) {
                        string text = ch.ToString();
                        result = ap.amr.jee(result, text, string.Empty);
                    }
                    return result;
                }
                // Keys that pass neither check are returned as given, without evaluation.
                return key;
            } finally {
                ap.a43627c945574882ab6ea38bc570147f.cb6860c2475b462ea787a2d0aacacced(this);
            }
        }
    }
}
