/*
 * Holds one tariff as a value. GetAmount returns the stored TariffValue, or for a lexem tariff
 * evaluates TariffLexem against the entity item and converts the result to decimal. The
 * constructor always starts IsApplied as false.
 */
using Services2;
using System;

namespace Billing.Tariffs
{
    public partial struct Tariff
    {
        public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, ExpressionCore.PathSegment tariffLexem, string tarifAgrementName, string comment)
        {
            TariffValue = tariff;
            IsDays = isDays;
            Name = name;
            IsApplied = false;
            SchetTariffType = schetTariffType;
            IsNoCoeffs = isNoCoeffs;
            IsLexem = isLexem;
            TariffLexem = tariffLexem;
            TarifAgrementName = tarifAgrementName;
            Comment = comment;
        }

        public decimal GetAmount(Evaluation.EntityItem a)
        {
            if (IsLexem)
            {
                try
                {
                    var tarifValue = ScriptExecution.DynamicEvaluation(TariffLexem, a, null);
                    // A null result gives 0 rather than an error.
                    if (tarifValue == null)
                        return 0;

                    var vvalue = tarifValue as double?;
                    if (vvalue.HasValue)
                        return (decimal)vvalue.Value;
                    decimal vv = 0;
                    if (decimal.TryParse(tarifValue.ToString(), out vv))
                        return vv;

                    // Unparsable results also give 0, so a returned 0 does not tell a real zero
                    // from a failed conversion.
                    return 0;
                }
                catch (Exception ex)
                {
                    // Any failure in evaluation or conversion is rethrown as a new Exception with
                    // the original kept as the inner exception.
                    throw new Exception(string.Format("", Name), ex);
                }
            }
            else
                return TariffValue;
        }
    }
}
