// Stand-in for the framework's GEst.Expression.ParamHolderParam: an operand whose value is the request
// parameter that the server's parameters holder keeps under a step (e.g. ParametersHolder.StepCurrentDate).
using System;
using System.Linq;
using GEst.Common;
using GEst.Server.Holders;

namespace GEst.Expression
{
	[Serializable]
	public partial class ParamHolderParam : Lexem
	{
		public ParamHolderParam(ILexem step)
		{
			Step = step;
		}

		public ILexem Step { get; private set; }

		public override object Evaluate(object mainObj)
		{
			var holder = Starter.CurrentStarter?.Components.Select(c => c.Instance).OfType<ParametersHolder>().FirstOrDefault() ?? new ParametersHolder();
			return holder.GetRequestAttribute(Step);
		}
	}
}
