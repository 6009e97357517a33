/*
 * Holds a tariff's fixed Value and settings; Evaluate computes a lexem tariff from TariffLexem and
 * the given context, otherwise it returns Value.
 */
using System;


namespace App.Tariffs
{
	/// <summary>
	/// Тариф
	/// </summary>
	public partial struct Tariff
    {
		public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, TariffLexem tariffLexem, string tarifAgrementName, string comment)
		{
			Value = tariff;
			IsDays = isDays;
			Name = name;
			// IsAveraged always starts false, since no argument sets it.
			IsAveraged = false;
			SchetTariffType = schetTariffType;
			IsNoCoeffs = isNoCoeffs;
			IsLexem = isLexem;
			TariffLexem = tariffLexem;
			TarifAgrementName = tarifAgrementName;
			Comment = comment;
		}

		public decimal Evaluate(EvaluationContext a)
        {
			if (IsLexem)
            {
				try
				{
					var result = aw.ayi.lgt(TariffLexem, a, null);
					// A null result yields a zero tariff.
					if (result == null)
						return 0;

					var resultNumeric = result as double?;
					if (resultNumeric != null)
						return aw.azv.lmf(resultNumeric.Value);

					// Non-double results are converted to decimal, giving zero when the conversion
					// fails.
					decimal convertedTariff = default;
					if (aw.azw.b88ef10e725b49b7ae6aeecbfac082ab(aw.tx.hea(result), ref convertedTariff))
						return convertedTariff;
						
					return 0;
				}
				catch (Exception e)
				{
					// The original exception is kept as the inner exception, and the message
					// includes the tariff Name.
					throw new Exception(aw.ya.hoo("", Name), e);
				}
			}
            else
            {
				return Value;
            }
        }
	}
}
