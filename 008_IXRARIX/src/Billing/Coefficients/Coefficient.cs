/*
 * Holds one billing coefficient as an immutable value. The constructor stores every setting, and
 * Evaluate turns a lexem-based coefficient into a fixed copy by running CalcCoefficient against an
 * entity item through ScriptExecution.DynamicEvaluation. WithCoefficient builds that copy.
 * Coefficients with IsLexem false pass through Evaluate unchanged.
 */
using Services2;

namespace Billing.Coefficients
{
    public partial struct Coefficient
    {
        public Coefficient(decimal coef, bool isRdop, bool isRvreat, bool isMtr, string name, bool isRound, int decimals, bool isLexem, ExpressionCore.PathSegment calcCoefficent, string info, string groupName, bool isIgnore = false, string comment = null, bool isKSLP = false, bool isNotMultiply = false, bool isSum = false, int prioriry = 0)
        {
            Name = name;
            IsRound = isRound;
            Decimals = decimals;
            Coef = coef;
            IsRdop = isRdop;
            IsRvreat = isRvreat;
            IsMtr = isMtr;
            IsLexem = isLexem;
            CalcCoefficient = calcCoefficent;
            Info = info;
            GroupName = groupName;
            IsIgnore = isIgnore;
            Comment = comment;
            IsKslp = isKSLP;
            IsNotMultiply = isNotMultiply;
            IsSum = isSum;
            Priority = prioriry;
        }

        /// <summary>
        /// Copies every setting but the value, and clears IsLexem and the expression so the copy is
        /// never evaluated again; b becomes IsIgnore.
        /// </summary>
        public Coefficient WithCoefficient(decimal a, bool b = false) => new Coefficient(a, IsRdop, IsRvreat, IsMtr, Name, IsRound, Decimals, false, null, Info, GroupName, b, Comment, IsKslp, IsNotMultiply, IsSum, Priority);

        public Coefficient Evaluate(Evaluation.EntityItem a)
        {
            if (!IsLexem)
                return this;

            var coefV = ScriptExecution.DynamicEvaluation(CalcCoefficient, a, null);

            if (coefV != null)
            {
                decimal d;
                // A double result is cast directly. Any other non-null result is parsed from its
                // ToString text with the current culture, so "1.25" gives 1.25m.
                double? c = coefV as double?;
                if (c.HasValue)
                    return WithCoefficient((decimal)c.Value, false);
                else if (decimal.TryParse(coefV.ToString(), out d))
                    return WithCoefficient(d, false);
            }
            // A null or unparsable result falls back to 1, which is neutral in multiplication, and
            // is marked IsIgnore.
            return WithCoefficient(decimal.One, true);
        }
    }
}
