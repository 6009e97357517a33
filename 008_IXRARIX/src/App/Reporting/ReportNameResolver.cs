/*
 * Turns a report name into a resolved string. When the base check accepts the name, or the form of
 * it returned by fbg, the matching REPORT_NAME entry is turned into a Lexem, bound to the caller's
 * context and evaluated. Otherwise the name comes back unchanged.
 */
using System;
using System.IdentityModel.Tokens;
using System.Data.Common;
using IXRARIX.Entities;
using GEst.Expression;
using RaldaVia.Entities;

namespace App.Reporting
{
	public class ReportNameResolver: aa4a5f11ceef4279addc219c10b1c1b1.__n15e0006ecada1632a749ab88<string, IXRARIX.Entities.REPORT_NAME>
	{
		public ReportNameResolver() {h.bxm.ece34a5211814eebaef6bbeae9845a4e(this, "");e0ba9c58a86146f286c261951c308c7a = "IES.REPORT_NAME"; b22d8df54a0e459fa5365ec64ff1a5b2 = this;}

		protected override __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be __n086f9eac5252067311254664()
		{
			// Takes the base parameter set and passes it to gwo with one extra value before
			// returning it.
			__nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be parameters = base.__n086f9eac5252067311254664();
			h.c15161be5feb45b1b0245121be2e8d83.gwo(parameters, __nd9b4ff4e94a1d2d6f2145cf7.f9103df14efb458f97c42363f12e7b35.__nb2208fbe4510c9bd02959f11);
			return parameters;
		}

		protected override string ed7b19fb29b044de9c08167f8ba6c463(IXRARIX.Entities.REPORT_NAME entry)
		{
			return h.c22115f9ca154cd2bad3fe848ec95d13.ggi(h.cbn.oot(entry));
		}
		
		public string ResolveName(string name, e7b510d6781a47119c9fdc21411677c6.__n2d8b7265e868fcb755a56868 context)
		{
			// This call is paired with the call in the finally block, so that second call still
			// runs if evaluation throws.
			h.ahg.da159ae03e7b4538911846f2cedb3531(this);
			try
			{
				if (base.__na34b3d1b1c6c71dfedef5d48(name) || base.__na34b3d1b1c6c71dfedef5d48(h.c0861f1c8ff347f68b6f0fe2fc227391.fbg(name)))
				{
					GEst.Expression.Lexem lexem = (GEst.Expression.Lexem)(object)h.ajt.ceff2203668649fab27dfda8227bba76(h.c22115f9ca154cd2bad3fe848ec95d13.ggi(h.cbn.oou(((__nde15977f2387e2a78361c152.__n1b667f05851f2c335a0cdd44<string, IXRARIX.Entities.REPORT_NAME>)this).cd42d06c04fd4ad187c0140bfc4dbf08(name))));
					__nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be parameters=new __nb44d0becb5c56872529412e7.__ncc1519f51a0e35403241d8be();
					// The parameters come from the lexem and are handed to the context before
					// evaluation.
					h.c3926c7bb1d64ad9b486e0ce8647e7e6.ise(lexem, parameters);
					h.afd.huk(context, parameters);
					h.afe.e67a9f12c7bf41c88997ec48d468d777(context, false);
					string result = h.cfc46ce2206a42e1b2661b9b025fd0f9.ewb(h.aoz.b5b797d96c7a4072ae4e3d1e679e40a1(lexem, context, null)); 
					// Each character from lqr is passed to jkl as a one-character string, with
					// string.Empty, and jkl's output replaces result.
					foreach (char c in h.c1af0043fc6041dc8eb8c60137d6cbef.lqr())
					{
						String s = c.ToString();
						result = h.ano.jkl(result, s, string.Empty);
					}
					return result;
				}
				return name;
			}
			finally
			{
				h.ahg.d5e624c6d09e447cae9d5a8b6b605d3b(this);
			}
		}
	}
}
