/*
 * Resolves report-name expressions for an entity query keyed by strings over REPORT_NAME entities.
 * ResolveExpression tests the raw text, or a transformed form of it, with an inherited predicate.
 * On a match it looks the text up through the query and turns the result into a Lexem. It then
 * binds that Lexem to a fresh ParseContext and the caller's RenderContext, evaluates it and
 * post-processes the result character by character. The constructor stores "IES.REPORT_NAME" and
 * assigns this instance to a base field, and the two overrides supply the parse context and the
 * string form of a REPORT_NAME.
 */
using aa4a5f11ceef4279addc219c10b1c1b1;
using __nde15977f2387e2a78361c152;
using __nb44d0becb5c56872529412e7;
using e7b510d6781a47119c9fdc21411677c6;

namespace Reports {
    public class ReportNameResolver : __n15e0006ecada1632a749ab88<
        string,
        IXRARIX.Entities.REPORT_NAME
    > {
        public ReportNameResolver() {
            Runtime.bxh.c5e8095332fd4a6e9a5b9aed197c0257(this, "");
            e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }

        protected override ParseContext CreateParseContext() {
            // Starts from the base class's context and passes it, with one extra value, to a
            // runtime call before returning the same object.
            var r = base.CreateParseContext();
            Runtime.b4aab28c887240cebcb2abad6a25564f.gvp(
                r,
                __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11
            );
            return r;
        }

        protected override string FormatReportName(
            IXRARIX.Entities.REPORT_NAME r
        ) {
            return Runtime.d0174588b6fb40298be2c01c4ccfeeac.f80b87d654e34d36806f3b5bedc0edd4(
                Runtime.d462d04b2fcb4a9d8887b1f5e1565728.omb(r)
            );
        }

        public string ResolveExpression(
            string stringExpression,
            RenderContext cbCallback
        ) {
            // Paired with the call in finally, which runs on every exit, including when evaluation
            // throws.
            Runtime.ahh.ifv(this);
            try {
                if (
                    base.__na34b3d1b1c6c71dfedef5d48(
                        stringExpression
                    )
                    ||
                    base.__na34b3d1b1c6c71dfedef5d48(
                        Runtime.db0ef8635069405b8514670e8d00c8a5.fam(
                            stringExpression
                        )
                    )
                ) {
                    // Uses the raw expression when the predicate accepts it, otherwise the
                    // transformed form; the predicate is evaluated again here instead of reusing
                    // the condition's result.
                    var lxemRunner = (GEst.Expression.Lexem)Runtime.ajr.iqr(
                        Runtime.d0174588b6fb40298be2c01c4ccfeeac.f80b87d654e34d36806f3b5bedc0edd4(
                            Runtime.d462d04b2fcb4a9d8887b1f5e1565728.omc(
                                ((EntityQueryBase<string, IXRARIX.Entities.REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(
                                    base.__na34b3d1b1c6c71dfedef5d48(stringExpression) ? stringExpression : Runtime.db0ef8635069405b8514670e8d00c8a5.fam(stringExpression)
                                )
                            )
                        )
                    );

                    // Created with new on each call, not through CreateParseContext.
                    var containerDictionary = new ParseContext();

                    Runtime.ajs.iqt(
                        lxemRunner,
                        containerDictionary
                    );

                    Runtime.afg.hth(cbCallback, containerDictionary);

                    Runtime.afh.htk(
                        cbCallback,
                        false
                    );

                    var result = Runtime.a0d2d36a6c3549f4a9283f3dd30424e3.f3b7915e1fde459ab94d4b22b60119b5(
                        Runtime.aod.jpb(
                            lxemRunner,
                            cbCallback,
                            null
                        )
                    );

                    // For each character from lqr, jiz gets the running result, that character and
                    // an empty string, and its output feeds the next call.
                    foreach (char cc in Runtime.bdk.lqr())
                        result = Runtime.amv.jiz(result, cc.ToString(), string.Empty);

                    return result;
                }

                // Neither form matched, so the input is returned as given.
                return stringExpression;
            } finally {
                Runtime.ahh.ifw(this);
            }
        }
    }
}
