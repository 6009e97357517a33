/*
 * Maps report names to string keys and turns reference text into an evaluated string.
 * ResolveExpression checks whether the text is a reference, either as given or after one
 * transform. If it is, the method looks up the text, evaluates the result as a Lexem against the
 * caller's context and strips a set of characters from the output. Otherwise it returns the text
 * as it came in.
 */
using GEst.Expression;
using IXRARIX.Entities;

namespace Reporting
{
    public class ReportNameResolver : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, REPORT_NAME>
    {
        public ReportNameResolver()
        {
            be29c1f72cf24e7f93ee4ac3f572484b.f47530526eee45dab6a5da426460724e.a8c5a197d21143b08dbd9c696e112bf0(this, "");
            idInformationObjects = "IES.REPORT_NAME";
            instance = this;
        }
        protected override __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be CreateDefinition()
        {
            __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be definition = base.CreateDefinition();
            be29c1f72cf24e7f93ee4ac3f572484b.e822b5bb10c74621bff75fc1d0399480.gui(definition, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return definition;
        }
        /// <summary>
        /// Supplies the string key that the base class pairs with each REPORT_NAME, built by two
        /// chained conversions of the report name.
        /// </summary>
        protected override string ToKey(REPORT_NAME a)
        {
            return be29c1f72cf24e7f93ee4ac3f572484b.yb.ec39b99528784e31a59805764441c49a(be29c1f72cf24e7f93ee4ac3f572484b.bzw.b1f1cdc6463b475e802dd51744f76e44(a));
        }
        public string ResolveExpression(string text, e7b510d6781a47119c9fdc21411677c6.__n2d8b7265e868fcb755a56868 context)
        {
            // The matching call in the finally block runs even when lookup or evaluation throws,
            // so the two calls on this always come in pairs.
            be29c1f72cf24e7f93ee4ac3f572484b.d69551b7223a4d54b6213d5a9cf6eb83.ae355895df6e4774b6b391d6c74576c6(this);
            try
            {
                // Both the raw text and its transformed form are tested, so text that only becomes
                // a reference after the transform is still evaluated.
                if (isReference(text) || isReference(be29c1f72cf24e7f93ee4ac3f572484b.rw.ezf(text)))
                {
                    Lexem lexem = (Lexem)be29c1f72cf24e7f93ee4ac3f572484b.ajb.df37a22d80914abf93daa4a7f9611817(be29c1f72cf24e7f93ee4ac3f572484b.yb.ec39b99528784e31a59805764441c49a(be29c1f72cf24e7f93ee4ac3f572484b.bzw.okw(((__nde15977f2387e2a78361c152.__n1b667f05851f2c335a0cdd44<string, REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(text))));

                    // This fresh definition is filled from the lexem before being handed to the
                    // context, separate from the one CreateDefinition returns.
                    __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be definition = new __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be();
                    be29c1f72cf24e7f93ee4ac3f572484b.ajc.cff12b023143476f931ca382173ac62b(lexem, definition);
                    be29c1f72cf24e7f93ee4ac3f572484b.b52034ead52442c8b118e5a935d58ebb.hsj(context, definition);
                    be29c1f72cf24e7f93ee4ac3f572484b.fd8710acee3444a1bccade7da4cea2cf.hsm(context, false);
                    string result = be29c1f72cf24e7f93ee4ac3f572484b.re.eud(be29c1f72cf24e7f93ee4ac3f572484b.d5cce2b31c7b4f16a2e9f8ffa4df55ea.jnu(lexem, context, null));

                    // Each character in the returned sequence is removed from result by replacing
                    // it with an empty string, so one pass runs per character.
                    foreach (char symbol in be29c1f72cf24e7f93ee4ac3f572484b.bcn.lon())
                    {
                        string removed = symbol.ToString();
                        result = be29c1f72cf24e7f93ee4ac3f572484b.amk.bca3191e187443fa888c54f63f7cc04c(result, removed, string.Empty);
                    }
                    return result;
                }
                else
                {
                    return text;
                }
            }
            finally
            {
                be29c1f72cf24e7f93ee4ac3f572484b.d69551b7223a4d54b6213d5a9cf6eb83.ifd(this);
            }
        }
    }
}
