/*
 * Holds one tariff rate and returns its value for a context. The value is either the stored
 * tariffValue or, when usesLexem is set, the result of the call made with lexem and the context,
 * turned into a decimal.
 */
using System;
using IXRARIX.Entities;

namespace TariffRates
{
    public partial struct TariffRate
    {
        public TariffRate(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, __n52f5fdb874bb66eac355e7c1.__nd22ced5b9aa22bf219317cea tariffLexem, string tarifAgrementName, string comment)
        {
            tariffValue = tariff;
            this.isDays = isDays;
            rateName = name;
            // isSkipped is not a constructor argument, so every rate built here starts out not
            // skipped.
            isSkipped = false;
            meterTariffType = schetTariffType;
            skipsCoefficients = isNoCoeffs;
            usesLexem = isLexem;
            lexem = tariffLexem;
            agreementName = tarifAgrementName;
            notes = comment;
        }
        public decimal Evaluate(e7b510d6781a47119c9fdc21411677c6.__n2d8b7265e868fcb755a56868 context)
        {
            if (usesLexem)
            {
                try
                {
                    var value = e27e7ddd409b432cac9a7948cd07fbbe.akx.cffa34864df14ad4ae4de516aa0fcf66(lexem, context, null);
                    // A null result yields 0 instead of an exception.
                    if (value == null)
                        return 0;
                    var number = value as double?;
                    if (number.HasValue)
                    {
                        return e27e7ddd409b432cac9a7948cd07fbbe.alr.jer(number.Value);
                    }
                    else
                    {
                        // A result that is not a double is converted to a string-like form and
                        // parsed by the ref call. If that parse reports failure, control reaches
                        // the final return 0.
                        decimal tryDecimal = default(decimal);
                        if (e27e7ddd409b432cac9a7948cd07fbbe.als.a5f7b27ebdbd40a7bd0d3b327441f33b(e27e7ddd409b432cac9a7948cd07fbbe.dfb4c335cfdf4544a543d309c3b2a0ca.ezx(value), ref tryDecimal))
                            return tryDecimal;
                    }
                }
                catch (Exception err)
                {
                    // Any failure while computing the value is rethrown as a new Exception that
                    // wraps the original. Its message is built from rateName, so the failing rate
                    // can be identified.
                    throw new Exception(e27e7ddd409b432cac9a7948cd07fbbe.un.fia(string.Empty, rateName), err);
                }
                return 0;
            }
            else
            {
                // Without a lexem, the stored tariff is returned as is and the context is not
                // used.
                return tariffValue;
            }
        }
    }
}
