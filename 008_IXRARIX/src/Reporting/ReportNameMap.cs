/*
 * Maps string keys to REPORT_NAME entries through a cached entity base, and expands the entry for
 * an ID as a template. ExpandTemplate turns the stored value into a Lexem, evaluates it against
 * the caller's TemplateContext with new ExpressionOptions, then removes a set of characters from
 * the resulting text.
 */
using IXRARIX.Entities;

namespace Reporting {
	using GEst.Expression;

	public class ReportNameMap : EntityCacheBase.__n15e0006ecada1632a749ab88<string, REPORT_NAME> {
		public ReportNameMap() {
			cd.bxo.b0c323ebde15436e9721d06e34e09a70(this, "");
			e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME";
			b22d8df54a0e459fa5365ec64ff1a5b2 = this;
		}

		protected override __nb44d0becb5c56872529412e7.ExpressionOptions __n086f9eac5252067311254664() {
			var options = base.__n086f9eac5252067311254664();
			cd.f4c00da014e745ffbb41074056962c10.gwi(options, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
			return options;
		}
		protected override string FormatKey(REPORT_NAME file) {
			return cd.a661caf0a686480ea0cddda36c7902f5.ggn(cd.c56ea829b2e444ad8209e6d8ba7ec0b3.ddbfec8089b940dc885b57c19995879c(file));
		}

		public string ExpandTemplate(string fileID, TemplateNamespace.TemplateContext paramsTemplate) {
			// This is paired with the call in finally, so the closing call still runs when parsing
			// or evaluation throws.
			cd.aht.igy(this);
			try {
				// When neither fileID nor its converted form passes the check, fileID is returned
				// unchanged.
				if(__na34b3d1b1c6c71dfedef5d48(fileID) || __na34b3d1b1c6c71dfedef5d48(cd.sa.fbl(fileID))) {
					var exp = (Lexem)cd.akh.a86dd2bab81f47fd9e56c01e807a7841(cd.a661caf0a686480ea0cddda36c7902f5.ggn(cd.c56ea829b2e444ad8209e6d8ba7ec0b3.a4020d6b337a4ce389d8ce1626590a03(((CacheAccessNamespace.IEntityAccessor<string, REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(fileID))));
					// These options are built fresh on each call rather than taken from the
					// overridden options method.
					var reporterParams = new __nb44d0becb5c56872529412e7.ExpressionOptions();
					cd.aki.irj(exp, reporterParams);
					cd.be4dd4f537a14e928da03e1d66a8893f.hul(paramsTemplate, reporterParams);
					cd.afq.huo(paramsTemplate, false);
					string res = cd.rc.evz(cd.apd.jpd(exp, paramsTemplate, null));
					// Every occurrence of each character is removed; if the sequence holds 'x',
					// "axb" becomes "ab".
					foreach (char ch in cd.bed.lpq()) {
						string s = ch.ToString();
						res = cd.anw.jji(res, s, string.Empty);
					}
					return res;
				} else
					return fileID;
			}
			finally {
				cd.aht.igz(this);
			}
		}
	}
}
