using System;
using System.Linq;
using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Entities.PlanFact
{
	/// <summary>
	/// A classifier's filter or condition with the values it is applied with: the first lexem is the body, the
	/// others the values given for it (a classifier's filter values, the run's date window). Evaluated on an
	/// object it gives the body's value, a condition's truth.
	/// </summary>
	[Serializable]
	public class Method : Lexem
	{
		public Method(LexemList arguments)
		{
			Arguments = arguments;
		}

		public LexemList Arguments { get; private set; }

		public override object Evaluate(object mainObj)
		{
			ILexem body = Arguments.FirstOrDefault();
			if (body is ICondition condition && mainObj is BaseObject bo)
				return condition.Matches(bo);
			return body?.Evaluate(mainObj);
		}
	}
}
