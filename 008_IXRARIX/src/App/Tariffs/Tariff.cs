/*
 * Holds one tariff and computes its amount for a child item, either as the stored fixed value or
 * by evaluating a lexem expression against the item and turning the result into a decimal.
 */
using System;

namespace App.Tariffs
{
    public partial struct Tariff
    {
        public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, LexemNamespace.Lexem tariffLexem, string tarifAgrementName, string comment)
        {
            TariffValue = tariff;
            IsDays = isDays;
            Name = name;
            // A new tariff always starts unchecked, whatever the other arguments are.
            IsChecked = false;
            SchetTariffType = schetTariffType;
            IsNoCoeffs = isNoCoeffs;
            IsLexem = isLexem;
            TariffLexem = tariffLexem;
            TarifAgrementName = tarifAgrementName;
            Comment = comment;
        }
        public decimal GetAmount(ContextNamespace.ChildItem item)
        {
            try
            {
                if (IsLexem)
                {
                    // The lexem result can be null, a double or some other value, and each case is
                    // handled below.
                    var result = BusinessRules.ExpressionEvaluator.Evaluate(TariffLexem, item, null);
                    if (result == null)
                        return decimal.Zero;
                    var number = result as double?;
                    if (number != null)
                        return BusinessRules.DoubleConverter.ToDecimal(number.Value);
                    decimal amount;
                    // Any other result is converted to text and parsed, and text that does not
                    // parse gives zero rather than an error.
                    if (BusinessRules.DecimalParser.TryParse(BusinessRules.ValueText.ToText(result), out amount))
                        return amount;
                    return decimal.Zero;
                }
                else
                    return TariffValue;
            }
            catch (Exception exception)
            {
                // Any failure, including one from evaluation, is rethrown with a message built
                // from Name, and the original exception is kept as the inner exception.
                throw new Exception(BusinessRules.ErrorMessages.Format("", Name), exception);
            }
        }
    }
}
