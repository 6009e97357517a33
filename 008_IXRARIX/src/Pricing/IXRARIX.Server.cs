/*
 * Two partial structs, Coefficient and Tariff, each hold either a fixed decimal or a path-segment
 * expression that is resolved against a CalcContext when IsLexem is set. Coefficient.Evaluate
 * passes the expression and context to FormulaEvaluator.izj, takes a double result directly or
 * otherwise parses the result's text form, and returns a fixed copy built by WithValue.
 * Tariff.GetAmount follows the same steps but returns a plain decimal, falls back to zero, and
 * wraps failures with the tariff name.
 */
using System;

namespace Pricing
{ 
    public partial struct Coefficient
    {
        public Coefficient(decimal coef, bool isRdop, bool isRvreat, bool isMtr, string name, bool isRound, int decimals, bool isLexem,
            __n52f5fdb874bb66eac355e7c1.PathSegment calcCoefficent, string info, string groupName, bool isIgnore = false, string? comment = null, bool isKSLP = false, bool isNotMultiply = false, bool isSum = false, int prioriry = 0)
        {
            Name = name;
            Coef = coef;
            IsRdop = isRdop;
            IsRvreat = isRvreat;
            IsMtr = isMtr;
            IsRound = isRound;
            Decimals = decimals;
            IsLexem = isLexem;
            CalcCoefficent = calcCoefficent;
            Info = info;
            GroupName = groupName;
            IsIgnore = isIgnore;
            Comment = comment;
            IsKSLP = isKSLP;
            IsNotMultiply = isNotMultiply;
            IsSum = isSum;
            Prioriry = prioriry;
        }
        /// <summary>
        /// The second argument becomes IsIgnore, so any IsIgnore set earlier is dropped unless c is
        /// true.
        /// </summary>
        public Coefficient WithValue(decimal a, bool c = false)
        {
            // IsLexem is cleared and the expression is set to null, so calling Evaluate again on
            // the copy returns it unchanged.
            return new Coefficient(a, this.IsRdop, this.IsRvreat, this.IsMtr, this.Name, this.IsRound, this.Decimals, isLexem: false, null, this.Info, this.GroupName, c, this.Comment, this.IsKSLP, IsNotMultiply, IsSum, Prioriry);
        }
        public Coefficient Evaluate(e7b510d6781a47119c9fdc21411677c6.CalcContext vars)
        {
            // Fixed coefficients are returned as they are, including their own IsIgnore flag.
            if (!this.IsLexem)
                return this;
            object? oo = BillingServices.FormulaEvaluator.izj(this.CalcCoefficent, vars, null);
            decimal d = default;
            if (oo != null)
            {
                if (oo is double z)
                    return WithValue(BillingServices.NumberConverter.jew(z));
                else if (BillingServices.DecimalParser.a115829ed84a4f5eb0e22c6437d220d7(BillingServices.CodeFormatter.a77253887aac4984956ac050b4546214(oo), ref d))
                    return WithValue(d);
            }
            // When the result is null, or is neither a double nor parsable, the value is 1 with
            // IsIgnore set.
            return WithValue(decimal.One, true);
        }
    }
}
namespace Tariffs
{
    public partial struct Tariff 
    {
        public Tariff(decimal tariff, bool isDays, string name, int schetTariffType, bool isNoCoeffs, bool isLexem, __n52f5fdb874bb66eac355e7c1.PathSegment tariffLexem, string tarifAgrementName, string comment)
        {
            this.TariffValue = tariff;
            this.IsDays = isDays;
            this.Name = name;
            // No constructor parameter sets CorrectBuh, so a new tariff always starts with it
            // false.
            this.CorrectBuh = false;
            this.SchetTariffType = schetTariffType;
            this.IsNoCoeffs = isNoCoeffs;
            this.IsLexem = isLexem;
            this.TariffLexem = tariffLexem;
            this.TariffAgrementName = tarifAgrementName;
            this.Comment = comment;
        }

        public decimal GetAmount(e7b510d6781a47119c9fdc21411677c6.CalcContext vars)
        {
            if (IsLexem)
            {
                try
                {
                    object? oo = BillingServices.FormulaEvaluator.izj(this.TariffLexem, vars, null);
                    decimal d = default;
                    // A null result gives zero here, whereas Coefficient gives 1 with IsIgnore
                    // set.
                    if (oo == null)
                        return decimal.Zero;
                    if (oo is double z)
                        return BillingServices.NumberConverter.jew(z);
                    else if (BillingServices.DecimalParser.a115829ed84a4f5eb0e22c6437d220d7(BillingServices.CodeFormatter.a77253887aac4984956ac050b4546214(oo), ref d))
                        return d;
                    else return decimal.Zero;
                }
                catch (Exception e)
                {
                    // Any exception from evaluation or conversion is rethrown with the tariff Name
                    // in its message and the original exception as the inner one.
                    throw new Exception($"Выполняется {Name}", e);
                }
            }
            else
                return this.TariffValue;
        }
    }
}
