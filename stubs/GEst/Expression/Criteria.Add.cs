// Stands in for the framework's short forms of a criterion (GEst.Expression): Criteria.Add(step, ..., step,
// ConditionOperator, value) compares the path of the steps with a value; Add(step, value, equal) tests one attribute.
using System;
using System.Linq;

namespace GEst.Expression
{
	public enum ConditionOperator
	{
		Equal = CriterionOperator.Equal
	}

	public partial class Criteria
	{
		public void Add(ILexem first, params object[] rest)
		{
			if (rest.Length >= 2 && rest[rest.Length - 2] is ConditionOperator op)
			{
				var steps = new[] { first }.Concat(rest.Take(rest.Length - 2).Cast<ILexem>()).ToArray();
				Add(new Criterion(new Path(steps), new ConstOperand(rest[rest.Length - 1]), (CriterionOperator)op));
			}
			else if (rest.Length == 2 && rest[1] is bool equal)
				Add(new Criterion(new Path(first), new ConstOperand(rest[0]), !equal));
			else
				throw new ArgumentException("Неверная форма условия", nameof(rest));
		}
	}
}
