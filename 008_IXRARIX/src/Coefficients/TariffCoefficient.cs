using IXRARIX.Entities;

namespace Coefficients
{
    /*
     структура для хранения коэффициконта для вычислений
     */
    /// <summary>
    /// Структура, используемая для формирования массива коэфициентов, для применения в алгоритмах вычисления платы, тарифа, нормы
    /// </summary>
    public partial struct TariffCoefficient
    {
        ///<summary>
        /// Конструктор структуры TariffCoefficient
        ///</summary>
        ///<param name="coef">Значение коэфициента</param>
        ///<param name="isRdop">Применяется для расчета дополнительных услуг и комунальных услухуг</param>
        ///<param name="isRvreat">Применяется для расчета холодной воды и водоотведения</param>
        ///<param name="isMtr">Применяется для расчета платы ПУ</param>
        ///<param name="isRound">Округлять или нет</param>
        ///<param name="decimals">Число знаков для округления</param>
        ///<param name="isLexem">Является лексемой</param>
        ///<param name="calcCoefficent">Лексема для вычисления коэффициента</param>
        ///<param name="info">Информация о значении применения коэффициента</param>
        ///<param name="groupName">Название группы коэффициентов</param>
        public TariffCoefficient(decimal coef, bool isRdop, bool isRvreat, bool isMtr, string name, bool isRound, int decimals, bool isLexem, __n52f5fdb874bb66eac355e7c1.__nd22ced5b9aa22bf219317cea calcCoefficent, string info, string groupName, bool isIgnore = false, string comment = null, bool isKSLP = false, bool isNotMultiply = false, bool isSum = false, int prioriry = 0)
        {
            ruleName = name;
            coefficient = coef;
            this.isRdop = isRdop;
            isRevalued = isRvreat;
            isMeterBased = isMtr;
            isRounded = isRound;
            decimalPlaces = decimals;
            usesLexem = isLexem;
            coefficientCalc = calcCoefficent;
            this.info = info;
            this.groupName = groupName;
            isIgnored = isIgnore;
            this.comment = comment;
            isKslp = isKSLP;
            isNotMultiplied = isNotMultiply;
            this.isSum = isSum;
            priority = prioriry;
        }
        public TariffCoefficient WithCoefficient(decimal value, bool ignore = false)
        {
            return new TariffCoefficient(value, isRdop, isRevalued, isMeterBased, ruleName, isRounded, decimalPlaces, false, null, info, groupName, ignore, comment, isKslp, isNotMultiplied, isSum, priority);
        }
        public TariffCoefficient ResolveCoefficient(e7b510d6781a47119c9fdc21411677c6.__n2d8b7265e868fcb755a56868 context)
        {
            if (!usesLexem)
            {
                return this;
            }
            var value = e27e7ddd409b432cac9a7948cd07fbbe.akx.cffa34864df14ad4ae4de516aa0fcf66(coefficientCalc, context, null);
            if (value != null)
            {
                decimal result = default(decimal);
                double? number = value as double?;
                if (number.HasValue)
                {
                    return WithCoefficient(e27e7ddd409b432cac9a7948cd07fbbe.alr.jer(number.Value), false);
                }
                else
                if (e27e7ddd409b432cac9a7948cd07fbbe.als.a5f7b27ebdbd40a7bd0d3b327441f33b(e27e7ddd409b432cac9a7948cd07fbbe.dfb4c335cfdf4544a543d309c3b2a0ca.ezx(value), ref result))
                {
                    return WithCoefficient(result, false);
                }
            }
            return WithCoefficient(decimal.One, true);
        }
    }
}
