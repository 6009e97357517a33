// Stands in for the framework's condition builders on lexems (RaldaVia.Extensions.Lexem): a criterion or criteria of the operands.
using GEst.Expression;

namespace RaldaVia.Extensions.Lexem
{
	public static partial class LexemExtensions
	{
		/// <summary>left = right.</summary>
		public static Criterion Equality(this ILexem left, ILexem right)
		{
			return new Criterion(left, right, CriterionOperator.Equal);
		}

		/// <summary>left is one of the values of right.</summary>
		public static Criterion In(this ILexem left, ILexem right)
		{
			return new Criterion(left, right, CriterionOperator.In);
		}

		/// <summary>Both conditions.</summary>
		public static Criteria And(this ILexem left, ILexem right)
		{
			var criteria = new Criteria(ConditionType.And);
			criteria.Add(left);
			criteria.Add(right);
			return criteria;
		}
	}
}
