/*
 * Holds one tariff's fixed amount and settings, and Evaluate turns it into a decimal, either by
 * returning that fixed amount or by evaluating the stored lexem against the given context and
 * converting the result.
 */
namespace Tariffs {
    public partial struct Tariff {
        public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, Lexems.Lexem tariffLexem, string tarifAgrementName, string comment) {
            TariffValue = tariff;
            IsDays = isDays;
            Name = name;
            // IsApplied always starts false, whatever the caller passes.
            IsApplied = false;
            SchetTariffType = schetTariffType;
            IsNoCoeffs = isNoCoeffs;
            IsLexem = isLexem;
            TariffLexem = tariffLexem;
            TarifAgrementName = tarifAgrementName;
            Comment = comment;
        }
        public decimal Evaluate(EvaluationContext context) {
            object result;
            System.Nullable<double> doubleResult;
            decimal parsed = default;
            // When IsLexem is false, the context is ignored and TariffValue is returned unchanged.
            if (IsLexem) {
                try {
                    result = LexemEvaluator.Evaluate(TariffLexem, context, null);
                    if (result == null) {
                        return decimal.Zero;
                    }
                    // A double result is converted directly; any other non-null result is turned
                    // into text and parsed, and zero is returned if parsing fails.
                    doubleResult = result as System.Nullable<double>;
                    if (doubleResult.HasValue) {
                        return DecimalConverter.FromDouble(doubleResult.Value);
                    }
                    if (NumericParser.TryParseDecimal(TypeNames.ConvertToString(result), ref parsed)) {
                        return parsed;
                    }
                    return decimal.Zero;
                } catch (System.Exception ex) {
                    // Any failure in evaluation or conversion is rethrown with a message formatted
                    // from Name, keeping the original exception as the inner one.
                    throw new System.Exception(Messages.Format("", Name), ex);
                }
            } else {
                return TariffValue;
            }
        }
    }
}
