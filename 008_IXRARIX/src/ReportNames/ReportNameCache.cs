/*
 * Turns a report name into display text by looking it up in a string-keyed cache of REPORT_NAME
 * entities. When the name, or a transformed form of it, passes the base check, the matching entity
 * is turned into an expression. That expression is evaluated against the caller's context with
 * extra criteria, and a set of characters is stripped from the result. Names that fail both checks
 * pass through untouched.
 */
namespace ReportNames {
    public class ReportNameCache : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, IXRARIX.Entities.REPORT_NAME> {
        public ReportNameCache() {
            d168c2b6c7ed42d3bc698bf759bf8e14.cau.c1d06346b7a54c21aa5d50358f031375(this, "");
            this.EntityName = "IES.REPORT_NAME";
            this.Instance = this;
        }
        
        protected override __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be CreateCriteria() {
            __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be criteria = base.CreateCriteria();
            // The base criteria gets one more setting before it is returned, so every load through
            // this cache carries it.
            d168c2b6c7ed42d3bc698bf759bf8e14.adg.f9c4414161b44f12ab863a874a17e921(criteria, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return criteria;
        }
        
        /// <summary>
        /// Cache entries are stored and found under this string, which is derived from the entity
        /// itself.
        /// </summary>
        protected override string GetEntityKey(IXRARIX.Entities.REPORT_NAME reportName) {
            return d168c2b6c7ed42d3bc698bf759bf8e14.b6691373d68f4656828df22408f76604.f21afdb39be04a66aaa43c499325288d(d168c2b6c7ed42d3bc698bf759bf8e14.cfe.ec97b70546e7458a97dde46552498201(reportName));
        }
        
        public string SanitizeName(string name, e7b510d6781a47119c9fdc21411677c6.__n2d8b7265e868fcb755a56868 context) {
            // Paired with the call in the finally block, so it is undone even if evaluation
            // throws.
            d168c2b6c7ed42d3bc698bf759bf8e14.fd8817276a6d41df9e12802e2bc2c2ab.ipw(this);
            try {
                // The name is tried as given first, then in transformed form; whichever passes
                // first becomes the lookup key.
                if (base.__na34b3d1b1c6c71dfedef5d48(name) || base.__na34b3d1b1c6c71dfedef5d48(d168c2b6c7ed42d3bc698bf759bf8e14.uj.dc40eebb042842da80c87853b060992c(name))) {
                    GEst.Expression.Lexem lexem = ((GEst.Expression.Lexem)(d168c2b6c7ed42d3bc698bf759bf8e14.alq.jab(d168c2b6c7ed42d3bc698bf759bf8e14.b6691373d68f4656828df22408f76604.f21afdb39be04a66aaa43c499325288d(d168c2b6c7ed42d3bc698bf759bf8e14.cfe.pjs(((__nde15977f2387e2a78361c152.__n1b667f05851f2c335a0cdd44<string, IXRARIX.Entities.REPORT_NAME>)(this)).cd42d06c04fd4ad187c0140bfc4dbf08(base.__na34b3d1b1c6c71dfedef5d48(name) ? name : d168c2b6c7ed42d3bc698bf759bf8e14.uj.dc40eebb042842da80c87853b060992c(name)))))));
                    __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be criteria = new __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be();
                    d168c2b6c7ed42d3bc698bf759bf8e14.alr.jad(lexem, criteria);
                    // The context is changed here and is not restored afterwards.
                    d168c2b6c7ed42d3bc698bf759bf8e14.b41f101febb343abb4dad4333828b90d.d6a0b1b5295045139372d6052f681422(context, criteria);
                    d168c2b6c7ed42d3bc698bf759bf8e14.ahi.f966a142e5514d75a1163d1eee672a9e(context, false);
                    string result = d168c2b6c7ed42d3bc698bf759bf8e14.sv.fdg(d168c2b6c7ed42d3bc698bf759bf8e14.aqh.jwv(lexem, context, null));
                    // Each listed character is replaced with an empty string, so none of them can
                    // appear in the returned text.
                    foreach (char invalidChar in d168c2b6c7ed42d3bc698bf759bf8e14.bhk.a13dae6344ac4cacba3cc2b11b9ebada()) {
                        string invalidText = invalidChar.ToString();
                        result = d168c2b6c7ed42d3bc698bf759bf8e14.e5e9446458fc470cac52e1ea12e6e4f1.jrp(result, invalidText, string.Empty);
                    }
                    return result;
                }
                // A name that fails both checks is returned exactly as passed in.
                return name;
            }
            finally {
                d168c2b6c7ed42d3bc698bf759bf8e14.fd8817276a6d41df9e12802e2bc2c2ab.ipx(this);
            }
        }
    }
}
