// Stand-in for the framework's GEst.Expression.VariableLexem and ITree: a named variable of a formula
// (a tariff parameter or an earlier function's result), and an expression made of others.
using System.Collections.Generic;

namespace GEst.Expression
{
	[System.Serializable]
	public partial class VariableLexem : Lexem
	{
		public VariableLexem(string variableName)
		{
			VariableName = variableName;
		}

		public string VariableName { get; private set; }

		public override string ToString()
		{
			return VariableName;
		}
	}

	/// <summary>An expression made of others, which it enumerates.</summary>
	public partial interface ITree : IEnumerable<ILexem>
	{
	}

	public partial class LexemList : ITree
	{
	}
}
