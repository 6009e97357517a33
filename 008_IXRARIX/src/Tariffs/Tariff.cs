/*
 * Holds one tariff entry as a mutable value type and resolves its amount: a fixed tariff returns
 * Value directly, while a lexeme tariff is evaluated against a calculation context and its result
 * converted to decimal.
 */
using System;
using Core;

namespace Tariffs
{
    public struct Tariff
    {
        public decimal Value;
        public bool IsDays;
        public string Name;
        public bool IsMarked;
        public int SchetTariffType;
        public bool IsNoCoeffs;
        public bool IsLexem;
        public Lexemes.LexemDescriptor TariffLexem;
        public string TarifAgrementName;
        public string Comment;

        public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, Lexemes.LexemDescriptor tariffLexem, string tarifAgrementName, string comment)
        {
            Value = tariff;
            IsDays = isDays;
            Name = name;
            // IsMarked always starts false, because the constructor takes no argument for it.
            IsMarked = false;
            SchetTariffType = schetTariffType;
            IsNoCoeffs = isNoCoeffs;
            IsLexem = isLexem;
            TariffLexem = tariffLexem;
            TarifAgrementName = tarifAgrementName;
            Comment = comment;
        }

        public decimal ResolveAmount(Calculation.CalcContext context)
        {
            if (!IsLexem)
                return Value;

            try
            {
                object result = Evaluator.Evaluate(TariffLexem, context, null);
                if (result == null)
                    return decimal.Zero;

                // A double result is converted directly; any other type is formatted as text and
                // parsed, and a null or unparseable result yields zero.
                double? number = result as double?;
                if (number.HasValue)
                    return DecimalConverter.FromDouble(number.Value);

                decimal parsed = default;
                if (NumberParser.TryParse(ValueFormatter.Format(result), ref parsed))
                    return parsed;

                return decimal.Zero;
            }
            catch (Exception ex)
            {
                // Failures from evaluation or conversion are rethrown wrapped, with Name passed to
                // the message and the original exception kept as the inner one.
                throw new Exception(Messages.Format("", Name), ex);
            }
        }
    }
}
