/*
 * Stores REPORT_NAME entities keyed by string. EvaluateExpression takes a key whose base check
 * passes, parses the stored entry into a lexem, evaluates it against the caller's context and
 * strips a set of characters from the text; any other input comes back unchanged.
 */
namespace App.ReportNames
{
    public class ReportNameStore:aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, IXRARIX.Entities.REPORT_NAME>
    {
        public ReportNameStore()
        {
            AppServices.bxq.edc5dda6fa254d54a67215f56d9165bd(this, "");
            e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }
        protected override ResultBag CreateResultBag()
        {
            ResultBag bag=base.CreateResultBag();
            // The base bag is kept and extended rather than replaced.
            AppServices.abn.gup(bag, ReportFields.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
            return bag;
        }
        protected override string ConvertToString(IXRARIX.Entities.REPORT_NAME result)
        {
            return AppServices.zj.geo(AppServices.caz.oni(result));
        }

	    /// <summary>
	    /// The ifj/ifk pair brackets the body in try/finally, so ifk runs on every exit, including
	    /// an exception. The context receives a fresh bag and a false flag before evaluation. Each
	    /// character from the returned set is then removed, e.g. a result of "a;b" with ';' listed
	    /// becomes "ab".
	    /// </summary>
	    public string EvaluateExpression(string value,ExpressionContext context){ AppServices.ahu.ifj(this);try { if (base.__na34b3d1b1c6c71dfedef5d48(value)||base.__na34b3d1b1c6c71dfedef5d48(AppServices.si.ezv(value))){GEst.Expression.Lexem lexem= (GEst.Expression.Lexem)AppServices.f4cf0979556d432ea6878035afc2853f.ipx(AppServices.zj.geo(AppServices.caz.onj(((KeyedEntityMap<string, IXRARIX.Entities.REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(value))));ResultBag bag=new ResultBag();AppServices.e0d7ae6a6a8c4f5e928d07bda25a11a9.f4eda7ef5d9941f092abbf15dbe4bcd2(lexem,bag);AppServices.b039a07f9aaa4e13a247bcf954ecb89c.hsr(context,bag);AppServices.afr.hsu(context,false);string result=AppServices.a812770298794974a3b02fdec209ae40.euy(AppServices.f34272a2e24c444883810cdd6128ff20.jop(lexem,context,null));foreach(char del in AppServices.d71582f0f8724697a54b5cd5bbda7ed5.b61950b1269a4fcfa42a98ca864bf59f()){string sdel=del.ToString();result=AppServices.anp.c098103399ce46f5abacd4d04350060f(result,sdel,string.Empty);}return result;}return value; } finally { AppServices.ahu.ifk(this); } }
    }
}
