/*
 * Gives one tariff's amount for a data record: the fixed TariffValue, or, when IsLexem is set, the
 * value from evaluating TariffLexem against that record.
 */
namespace Tariffs;

public partial struct Tariff
{
    public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, EntityModel.EntityField tariffLexem, string tarifAgrementName, string comment)
    {
        TariffValue = tariff;
        IsDays = isDays;
        Name = name;
        // Every newly built tariff starts out marked as unchanged.
        IsChanged = false;
        SchetTariffType = schetTariffType;
        IsNoCoeffs = isNoCoeffs;
        IsLexem = isLexem;
        TariffLexem = tariffLexem;
        TarifAgrementName = tarifAgrementName;
        Comment = comment;
    }

    public decimal CalculateAmount(DataModel.DataRecord record)
    {
        if (IsLexem)
        {
            try
            {
                object? num = AppServices.ExpressionEvaluator.Evaluate(TariffLexem, record, null);
                if (num == null)
                {
                    return 0m;
                }

                // A boxed double is converted directly, and any other result goes through its
                // string form.
                double? num2 = num as double?;
                if (num2.HasValue)
                {
                    double value = num2.Value;
                    return AppServices.NumberConverter.ToDecimal(value);
                }

                if (AppServices.DecimalParser.TryParse(AppServices.StringConverter.ConvertToString(num), out var value2))
                {
                    return value2;
                }

                // A result that is neither a double nor parsable text yields zero rather than an
                // error.
                return 0m;
            }
            catch (Exception innerException)
            {
                // Evaluation failures are rethrown wrapped with the tariff's Name, and the
                // original exception is kept as the inner one.
                throw new Exception(AppServices.Messages.Format("", Name), innerException);
            }
        }

        return TariffValue;
    }
}
