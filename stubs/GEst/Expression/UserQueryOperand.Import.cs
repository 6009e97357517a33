// Stands in for the framework's GEst.Expression.UserQueryOperand.ImportResolvedUserQueries: the user query
// operands of an expression take the values the user gave, by operand name.
using System.Collections.Generic;

namespace GEst.Expression
{
	public partial class UserQueryOperand
	{
		public static void ImportResolvedUserQueries(ILexem lexem, Dictionary<string, ILexem> resolved)
		{
			if (lexem == null || resolved == null)
				return;
			var operands = new List<UserQueryOperand>();
			CollectUserQueryOperands(lexem, operands);
			foreach (var operand in operands)
				if (operand.Name != null && resolved.TryGetValue(operand.Name, out var value))
					operand.Value = value as Lexem;
		}
	}
}
