// Stand-in for the framework's link box with a hidden filter (GEst.UI.DbcLinkBox2): a DbcLinkBox whose
// choice of objects is narrowed by HiddenFilter, a condition the user does not see.
using GEst.Expression;

namespace GEst.UI
{
    public partial class DbcLinkBox2 : DbcLinkBox
    {
        public ILexem HiddenFilter { get; set; }

        protected override ILexem Condition
        {
            get { return HiddenFilter; }
        }
    }
}
