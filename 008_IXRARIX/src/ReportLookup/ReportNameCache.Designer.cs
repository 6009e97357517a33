using __nb44d0becb5c56872529412e7;
using __nde15977f2387e2a78361c152;

namespace ReportLookup
{
    public class ReportNameCache : aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, IXRARIX.Entities.REPORT_NAME>
    {
        public ReportNameCache()
        {
            db58a503e0f0440ebdffa73fa4d2f1bc.bwb.nvt(this, "");
            e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
            b22d8df54a0e459fa5365ec64ff1a5b2 = this;
        }
    
        protected override QueryCriteria CreateSelector()
        {
            QueryCriteria pdfieldList = base.CreateSelector();
    
            db58a503e0f0440ebdffa73fa4d2f1bc.aat.gut(pdfieldList, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
    
            return pdfieldList;
        }
    
        protected override string FormatEntityKey(IXRARIX.Entities.REPORT_NAME pR)
        {
            return db58a503e0f0440ebdffa73fa4d2f1bc.yo.ffddfd579203442fb852153e6673b1b9(db58a503e0f0440ebdffa73fa4d2f1bc.caa.okf(pR));
        }
    
        public string SanitizeName(string pData, e7b510d6781a47119c9fdc21411677c6.ExecutionContext pCultureInfo)
        {
            db58a503e0f0440ebdffa73fa4d2f1bc.agw.a502ce71ea3c45938610b391dd00ae10(this);
            try
            {
                if (base.__na34b3d1b1c6c71dfedef5d48(pData) || base.__na34b3d1b1c6c71dfedef5d48(db58a503e0f0440ebdffa73fa4d2f1bc.rt.ezv(pData)))
                {
                    GEst.Expression.Lexem lv_expression = (GEst.Expression.Lexem)db58a503e0f0440ebdffa73fa4d2f1bc.d6166ee4f59f4d948d2da16ec7250560.e21bf974ff2b4262bdf0498c129a9559(db58a503e0f0440ebdffa73fa4d2f1bc.yo.ffddfd579203442fb852153e6673b1b9(db58a503e0f0440ebdffa73fa4d2f1bc.caa.okg(((KeyedCacheWrapper<string, IXRARIX.Entities.REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(base.__na34b3d1b1c6c71dfedef5d48(pData) ? pData : db58a503e0f0440ebdffa73fa4d2f1bc.rt.ezv(pData)))));
                    QueryCriteria lv_dbData = new QueryCriteria();
                    db58a503e0f0440ebdffa73fa4d2f1bc.aja.d92cacba5a3d4a4fa261e44045a03366(lv_expression, lv_dbData);
                    db58a503e0f0440ebdffa73fa4d2f1bc.add27d7f89f2430a8c6aca8adc7943a2.hsu(pCultureInfo, lv_dbData);
                    db58a503e0f0440ebdffa73fa4d2f1bc.aet.hsx(pCultureInfo, false);
                    string res = db58a503e0f0440ebdffa73fa4d2f1bc.VersionFormatter.euh(db58a503e0f0440ebdffa73fa4d2f1bc.anh.jmz(lv_expression, pCultureInfo, null));
                    foreach (char del in db58a503e0f0440ebdffa73fa4d2f1bc.bdb.b181856f7eaf491d99b23a692f9fe6c2())
                    {
                        string del_ = del.ToString();
                        res = db58a503e0f0440ebdffa73fa4d2f1bc.amf.jha(res, del_, string.Empty);
                    }
                    return res;
                }
                else 
                {
                    return pData;
                }
            }
            finally
            {
                db58a503e0f0440ebdffa73fa4d2f1bc.agw.db1f8ab96d174a78a305724a8206411c(this);
            }
        }
    }
}
