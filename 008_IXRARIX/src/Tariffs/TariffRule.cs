/*
 * Holds one tariff rule whose value is either a fixed decimal amount or a lexem expression
 * evaluated against an evaluation context. The constructor stores all arguments, and Evaluate
 * returns the fixed amount unless the lexem flag is set, in which case it evaluates the stored
 * lexem and turns the result into a decimal.
 */
using System;

namespace Tariffs
{
    public partial struct TariffRule
    {
        public TariffRule(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, __nbfbad6157f3dbe5fb38a484f.__n5eccd9fb477b37c375800932 tariffLexem, string tarifAgrementName, string comment)
        {
            fe09751fadd64c6ea2c4ff799a1d4778 = tariff;
            fkf = isDays;
            fedb51b844b342539e642910889dd6b1 = name;
            // This flag starts false whatever arguments are passed.
            fkg = false;
            fki = schetTariffType;
            fkh = isNoCoeffs;
            bc26b0c784df4f0686fd4632331c578c = isLexem;
            ab461b625b7b4ce1ab0281163ef98ebd = tariffLexem;
            a262103142b54c76b8ff6d1a0e759be2 = tarifAgrementName;
            fkj = comment;
        }

        public decimal Evaluate( f7295130fdba4d4dab482be8e3932704.EvaluationContext context )
        {
            if ((bc26b0c784df4f0686fd4632331c578c))
            {
                try
                {
                    var result = ProcessHelpers.LexemEvaluator.ljy( ab461b625b7b4ce1ab0281163ef98ebd, context, null );
                    if ((result == null)) { return 0; }
                    // A double result is converted directly. Any other non-null result is
                    // converted to another form and then parsed.
                    var doubleValue = result as double?;
                    if ((doubleValue != null))
                    {
                        return ProcessHelpers.DecimalConverter.lpv( doubleValue.Value );
                    }

                    decimal decimalValue = default;
                    if ((ProcessHelpers.DecimalParser.lpx( ProcessHelpers.ValueConverter.e5dae91cd70c4d40a32998b2234eeb2a( result ), ref decimalValue )))
                    {
                        return decimalValue;
                    }

                    // A non-null result that cannot be parsed yields 0 instead of throwing.
                    return 0;
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown with the rule's name in the message, keeping the
                    // original as the inner exception.
                    throw new Exception( ProcessHelpers.ErrorMessages.hrn( "", fedb51b844b342539e642910889dd6b1 ), ex );
                }
            }

            // The context is ignored for non-lexem rules.
            return fe09751fadd64c6ea2c4ff799a1d4778;
        }
    }
}
