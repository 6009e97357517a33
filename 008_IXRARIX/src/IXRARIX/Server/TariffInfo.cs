/*
 * Value type describing the tariff an agreement chose for an object: either a fixed amount in
 * Tariff_ or an expression evaluated per object, plus flags and names passed on to the caller.
 * IsFind tells a real match apart from the default instance Agreement returns when nothing
 * applies.
 */
using System;
using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Server
{
    /// <summary>
    /// Информация о тарифе.
    /// </summary>
    public struct TariffInfo
    {
        /// <summary>
        /// Тариф.
        /// </summary>
        public decimal Tariff_;
        /// <summary>
        /// В днях?
        /// </summary>
        public Boolean IsDays;
        /// <summary>
        /// Название.
        /// </summary>
        public String Name;
        /// <summary>
        /// Найден ли тариф?
        /// </summary>
        public Boolean IsFind;
        /// <summary>
        /// Без применения коэффициентов?
        /// </summary>
        public Boolean IsNoCoeffs;
        /// <summary>
        /// Тип тарифа.
        /// </summary>
        public Int32 TariffType;
        /// <summary>
        /// Использовать ли тарифное выражение.
        /// </summary>
        public Boolean IsLexemTariff;
        /// <summary>
        /// Тарифное выражение.
        /// </summary>
        public ILexem TariffLexem;
        /// <summary>
        /// Название тарифного соглашения
        /// </summary>
        public string TarifAgrementName;
        public string Comment;

        /// <summary>
        /// schetTariffType fills TariffType, and isLexem makes Tariff evaluate TariffLexem instead
        /// of returning Tariff_.
        /// </summary>
        public TariffInfo(decimal tariff, Boolean isDays, String name, Int32 schetTariffType, Boolean isNoCoeffs, bool isLexem, ILexem tariffLexem, string tarifAgrementName, string comment)
        {
            this.Tariff_ = tariff;
            this.IsDays = isDays;
            this.Name = name;
            // Starts false here; Agreement sets IsFind after a match.
            this.IsFind = false;
            this.TariffType = schetTariffType;
            this.IsNoCoeffs = isNoCoeffs;
            this.IsLexemTariff = isLexem;
            this.TariffLexem = tariffLexem;
            this.TarifAgrementName = tarifAgrementName;
            this.Comment = comment;
        }
        /// <summary>
        /// Returns Tariff_ for fixed tariffs. Otherwise it evaluates TariffLexem against bo: for
        /// example, a double 1250.5 gives 1250.5m and a null result gives 0.
        /// </summary>
        public decimal Tariff(BaseObject bo)
        {
            if (IsLexemTariff)
            {
                try
                {
                    object res = TariffLexem.Evaluate(bo);

                    if (res == null)
                    {
                        return 0m;
                    }

                    double? dres = res as double?;
                    if (dres != null)
                    {
                        return (decimal)dres;
                    }

                    decimal dec;
                    // Results that are not doubles are parsed from their text with the current
                    // culture; text that fails to parse yields 0.
                    if (decimal.TryParse(res.ToString(), out dec))
                    {
                        return dec;
                    }

                    return 0;
                }
                catch (Exception ex)
                {
                    // Evaluation errors are rethrown with the tariff name, keeping the original as
                    // inner exception.
                    throw new Exception("Ошибка в получении тарифа " + Name, ex);
                }
            }

            return Tariff_;
        }
    }
}
