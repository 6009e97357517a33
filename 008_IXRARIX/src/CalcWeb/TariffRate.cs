/*
 * Holds one tariff's settings and computes its amount, either the fixed base amount or the value
 * of a stored lexem expression evaluated against an ExpertContext.
 */
#pragma warning disable CS0162 // Обнаружен недостижимый код
using System;
using System.Linq.Expressions;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Expressions.Entities;
using RaldaVia.Expressions.Language;
using RaldaVia.Tools;
using RaldaVia.WebApi.Dto;

namespace CalcWeb {
	public struct TariffRate {
		public decimal baseAmount;
		public bool isDays;
		public string name;
		public bool isCalculated;
		public int schetTariffType;
		public bool isNoCoeffs;
		public bool isLexem;
		public LexemOp tariffLexem;
		public string tarifAgrementName;
		public string comment;

		public TariffRate(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem,
			LexemOp tariffLexem, string tarifAgrementName, string comment) {
			baseAmount = tariff;
			this.isDays = isDays;
			this.name = name;
			isCalculated = false;
			this.schetTariffType = schetTariffType;
			this.isNoCoeffs = isNoCoeffs;
			this.isLexem = isLexem;
			this.tariffLexem = tariffLexem;
			this.tarifAgrementName = tarifAgrementName;
			this.comment = comment;
		}

		public decimal GetAmount(ExpertContext a) {
			// When isLexem is false the lexem is never evaluated and baseAmount is returned as is.
			if (isLexem) {
				try {
					object v = tariffLexem.Eval(FunctionDefinitions.Unoins, a);
					if (v == null)
						return decimal.Zero;
					switch (v) {
						// A double is cast directly; NaN, infinity or out-of-range values throw
						// OverflowException, which is caught below.
						case double d:
							return (decimal)d;
						default: {
							decimal res;
							// Any other result goes through its string form; text that fails to
							// parse yields zero rather than an error.
							if (TF<decimal?>.DecimalTryParse(Convert.ToString(v), out res))
								return res;
							else
								return decimal.Zero;
						}
					}
				}
				catch (Exception e) {
					// Wraps every evaluation or conversion failure with the tariff name, keeping
					// the original as the inner exception.
					throw new Exception($"TarifSd.value id { name}", e);
				}
			} else
				return baseAmount;
		}
	}
}
#pragma warning restore CS0162 // Обнаружен недостижимый код
