/*
 * Turns one named coefficient into a fixed decimal value. ResolveCoefficient evaluates the stored
 * expression with Compiler.Evalute when IsLexem is set, then converts the result to a decimal.
 * WithCoefficient builds the resolved copy: it keeps the flags and labels, clears IsLexem and
 * drops the expression. A result that is null or cannot be read as a number becomes 1 and is
 * marked with IsIgnore.
 */
using IXRARIX.Server.Accounting;
using System;

namespace Coefficients
{
    public partial struct CoefficientItem
    {
        public CoefficientItem(decimal coef, bool isRdop, bool isRvreat, bool isMtr, string name, bool isRound, int decimals, bool isLexem, CoefficientFunction calcCoefficent, string info, string groupName, bool isIgnore = false, string comment = null, bool isKSLP = false, bool isNotMultiply = false, bool isSum = false, int prioriry = 0)
        {
            Name = name;
            this.coef = coef;
            IsRdop = isRdop;
            IsRvreat = isRvreat;
            IsMTR = isMtr;
            IsRound = isRound;
            Decimals = decimals;
            IsLexem = isLexem;
            CalcCoefficent = calcCoefficent;
            Info = info;
            GroupName = groupName;
            IsIgnore = isIgnore;
            _comment = comment;
            _isKSLP = isKSLP;
            IsNotMultiply = isNotMultiply;
            IsSum = isSum;
            Prioriry = prioriry;
        }


        /// <summary>
        /// Every field is copied except three: the coefficient takes a, IsLexem is forced false and
        /// CalcCoefficent is set to null, so ResolveCoefficient returns the copy unchanged; b
        /// becomes IsIgnore.
        /// </summary>
        public CoefficientItem WithCoefficient(decimal a, bool b = false)
        {
            return new CoefficientItem(a, IsRdop, IsRvreat, IsMTR, Name, IsRound, Decimals, false,
                null,
                Info,
                GroupName,
                b, _comment, _isKSLP, IsNotMultiply, IsSum, Prioriry);
        }


        public CoefficientItem ResolveCoefficient(Evaluation.EvaluationContext a)
        {
            if (!IsLexem) return this;

            object result = null;
            
            result = Compiler.Evalute(CalcCoefficent, a);

            if (result != null)
            {
                // A double is cast directly, and a NaN, infinite or out-of-range double throws
                // OverflowException, which is not caught here. Any other result goes through
                // ToString and culture-dependent TryParse; for example, a boxed int 2 gives "2"
                // and then 2m.
                double? loc_res = result as double?;
                if (loc_res != null)
                {
                    return WithCoefficient((decimal)loc_res, false);
                }
                decimal loc_decimal;
                if (Decimal.TryParse(result.ToString(), out loc_decimal))
                {
                    return WithCoefficient(loc_decimal, false);
                }
            }


            // Reached on a null or unparsable result; the neutral value 1 is returned with
            // IsIgnore set to true.
            return WithCoefficient(1m, true);            
        }
    }
}
