/*
 * Holds a tariff that is either a fixed decimal amount or a lexem evaluated against a calculation
 * context; Evaluate chooses between them by the lexem flag and returns a decimal.
 */
namespace Tariffs {
	public partial struct Tariff {

		public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, c80c90c1a48d4c4baa1ef4cabb3b3df0.Lexem tariffLexem, string tarifAgrementName, string comment) {

			fjc = tariff;
			fjd = isDays;
			fje = name;
			ac0b41eaeca8493da6801211707f25a9 = false;
			a8fe252d0d434634abcb87e8214b904f = schetTariffType;
			e7f5547b0fdd4ea383f4d8afd993046c = isNoCoeffs;
			fjf = isLexem;
			f2e84c911be0407fbbe824daa209117a = tariffLexem;
			fjg = tarifAgrementName;
			fjh = comment;
		}

		public decimal Evaluate(Calculation.CalcContext context) {

			// When the flag is false, the lexem and context are ignored.
			if (fjf) {
				try {
					var z = m.ayi.lfe(f2e84c911be0407fbbe824daa209117a, context, null);
					if (z == null) {
						return decimal.Zero;
					}
					// A double result goes through m.azv.llc; any other result is passed through
					// m.tx.hdy and tried by m.azw.lle, and gives zero if that fails.
					var zd = z as double?;
					if (zd.HasValue) {
						return m.azv.llc(zd.Value);
					}
					decimal zd2 = default(decimal);
					if (m.azw.lle(m.tx.hdy(z), ref zd2)) {
						return zd2;
					} else {
						return decimal.Zero;
					}
				} catch (System.Exception ex) {
					// Rethrows with the original as inner exception and a message built from a
					// fixed text and the tariff name.
					throw new System.Exception(m.ya.d4f8c888c3fd4584b9abe0e7e46b8ca1("Ошибка в получении тарифа ", fje), ex);
				}
			} else {
				return fjc;
			}
		}
	}
}
