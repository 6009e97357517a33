/*
 * Holds one tariff, which is either fixed or computed from an expression. CalculateTariff returns
 * _tariff for a fixed tariff. Otherwise it evaluates TariffLexem with Compiler.Evalute, casts a
 * double directly, parses any other result as text, and returns 0 for null or unparsable results.
 */
using IXRARIX.Server.Accounting;
using System;

namespace Tariffs
{
    public partial struct TariffItem
    {
        public TariffItem(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, CoefficientFunction tariffLexem, string tarifAgrementName, string comment)
        {
            _tariff = tariff;
            IsDays = isDays;
            Name = name;
            // IsNoRounding always starts false from this constructor.
            IsNoRounding = false;
            _schetTariffType = schetTariffType;
            _isNoCoeffs = isNoCoeffs;
            IsLexem = isLexem;
            TariffLexem = tariffLexem;
            TarifAgrementName = tarifAgrementName;
            _comment = comment;
        }


        public decimal CalculateTariff(Evaluation.EvaluationContext cd)
        {
            if (IsLexem)
            {
                try
                {
                    object loc_tarifResult = Compiler.Evalute(TariffLexem, cd);

                    if (loc_tarifResult == null) return 0M;

                    double? loc_res = loc_tarifResult as double?;
                    if (loc_res != null)
                    {
                        // A NaN, infinite or out-of-range double throws OverflowException here,
                        // which the catch below wraps.
                        return (decimal)loc_res;
                    }

                    decimal loc_decimal;
                    if (decimal.TryParse(loc_tarifResult.ToString(), out loc_decimal))
                    {
                        return loc_decimal;
                    }


                    return 0M;

                }
                catch (Exception e)
                {

                    // Any evaluation or conversion error is rethrown with the tariff name, keeping
                    // the original as the inner exception.
                    throw new Exception("Ошибка в получении тарифа " + Name, e);
                }

            }
            else
            {
                return _tariff;

            }


        }
    }




}
