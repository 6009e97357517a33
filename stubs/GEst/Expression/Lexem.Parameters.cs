// Stand-in for the framework's expression evaluation with call parameters (GEst.Expression.Lexem.Evaluate(obj, parameters)):
// a lexem that takes no parameters has the value evaluated on the object; a variable reads the table, and the lexems
// made of others (Plus, MathOperator, IsNull, Cast, functions) pass it on to their parts.
using System.Collections;

namespace GEst.Expression
{
	public abstract partial class Lexem
	{
		public virtual object Evaluate(object mainObj, Hashtable parameters)
		{
			return Evaluate(mainObj);
		}
	}

	public partial class VariableLexem
	{
		public override object Evaluate(object mainObj, Hashtable parameters)
		{
			return GetValue(parameters);
		}
	}
}
