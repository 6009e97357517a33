/*
 * Value type describing one coefficient matched from an agreement: its fixed value or the
 * expression that calculates it, rounding and priority settings, and descriptive fields. Agreement
 * creates these with any calculation still pending and calls GetCoefficient once per object. The
 * result carries the computed value with the calculation cleared, or 1 with IsIgnore set when the
 * expression gives nothing usable.
 */
using GEst.Expression;
using System;

namespace IXRARIX.Server
{
    /// <summary>
    /// Информация о коэффициенте.
    /// </summary>
    public struct CoefficentInfo
    {
        /// <summary>
        /// Коэффициент.
        /// </summary>
        public decimal Coefficent;
        /// <summary>
        /// РДОП.
        /// </summary>
        public Boolean IsRdop;
        /// <summary>
        /// ВРЕДН.
        /// </summary>
        public Boolean IsRvreat;
        /// <summary>
        /// МТР.
        /// </summary>
        public bool IsMTR;
        /// <summary>
        /// Название.
        /// </summary>
        public String Name;
        /// <summary>
        /// Округлять?
        /// </summary>
        public Boolean IsRound;
        /// <summary>
        /// Кол-во знаков после запятой
        /// </summary>
        public Int32 Decimals;
        /// <summary>
        /// Приоритет
        /// </summary>
        public int Priority;
        /// <summary>
        /// Может, нужно расчетное значение коэффициента?
        /// </summary>
        public Boolean IsCalcCoefficent;
        /// <summary>
        /// Нужно расчетное значение коэффициента?
        /// </summary>
        public ILexem CalcCoefficent;
        /// <summary>
        /// Информация
        /// </summary>
        public String Info;
        /// <summary>
        /// Название группы
        /// </summary>
        public String GroupName;
        /// <summary>
        /// Set by GetCoefficient when the expression result is null or cannot be read as a number;
        /// Coefficent is then 1.
        /// </summary>
        public bool IsIgnore;

        public bool IsKSLP;
        public string Comment;

        public bool IsNotMultiply;
        public bool IsSum;
        /// <summary>
        /// Название тарифного соглашения
        /// </summary>
        public string TarifAgrementName;

        public string CoefficientType;

        /// <summary>
        /// isLexem fills IsCalcCoefficent and prioriry fills Priority; all optional arguments
        /// default to false, 0 or null.
        /// </summary>
        public CoefficentInfo(decimal coef, Boolean isRdop, Boolean isRvreat, Boolean isMtr, String name, Boolean isRound, Int32 decimals, Boolean isLexem, ILexem calcCoefficent, String info, String groupName, Boolean isIgnore = false, string comment = null, bool isKSLP = false, bool isNotMultiply = false, bool isSum = false, int prioriry = 0, string tarifAgrementName = null, string coefficientType = null)
        {
            this.Name = name;
            this.Coefficent = coef;
            this.IsRdop = isRdop;
            this.IsRvreat = isRvreat;
            this.IsMTR = isMtr;
            this.IsRound = isRound;
            this.Decimals = decimals;
            this.IsCalcCoefficent = isLexem;
            this.CalcCoefficent = calcCoefficent;
            this.Info = info;
            this.GroupName = groupName;
            this.IsIgnore = isIgnore;
            this.Comment = comment;
            this.IsKSLP = isKSLP;
            this.IsNotMultiply = isNotMultiply;
            this.IsSum = isSum;
            this.Priority = prioriry;
            this.TarifAgrementName = tarifAgrementName;
            this.CoefficientType = coefficientType;
        }

        /// <summary>
        /// Copies every field except the value and the calculation: IsCalcCoefficent becomes false
        /// and CalcCoefficent null, so GetCoefficient on the copy returns it unchanged.
        /// </summary>
        public CoefficentInfo CopyWithNewCoefAndWithoutCalc(decimal coefficient, Boolean ignore = false)
        {
            return new CoefficentInfo(coefficient, this.IsRdop, this.IsRvreat, this.IsMTR, this.Name, this.IsRound, this.Decimals, false, null, this.Info,
                                      this.GroupName, ignore, this.Comment, this.IsKSLP, this.IsNotMultiply, this.IsSum, this.Priority, this.TarifAgrementName, this.CoefficientType);
        }

        public CoefficentInfo GetCoefficient(GEst.Common.BaseObject ss)
        {
            if (!IsCalcCoefficent) //Если данный коэффициент фиксированный выходим!
            {
                return this;
            }

            object coef = CalcCoefficent.Evaluate(ss);//Вычисляем данный коэффициент!

            if (coef != null)
            {
                // A double result is converted directly; for example, 1.15 gives Coefficent 1.15
                // with the calculation cleared.
                double? dcoef = coef as double?;
                if (dcoef != null)
                {
                    return CopyWithNewCoefAndWithoutCalc((decimal)dcoef, false);
                }

                decimal dec;

                // Any other result is parsed from its text using the current culture's number
                // format.
                if (decimal.TryParse(coef.ToString(), out dec))
                {
                    return CopyWithNewCoefAndWithoutCalc(dec, false);
                }
            }

            // A null or unparseable result falls back to 1 and is marked IsIgnore.
            return CopyWithNewCoefAndWithoutCalc(1, true);
        }
    }
}
