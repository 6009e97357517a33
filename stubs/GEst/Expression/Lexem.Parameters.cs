// Stand-in for the framework's expression evaluation with call parameters (GEst.Expression.Lexem.Evaluate(obj, parameters)):
// the lexems here take no parameters, so the value is the one evaluated on the object.
using System.Collections;

namespace GEst.Expression
{
	public abstract partial class Lexem
	{
		public object Evaluate(object mainObj, Hashtable parameters)
		{
			return Evaluate(mainObj);
		}
	}
}
