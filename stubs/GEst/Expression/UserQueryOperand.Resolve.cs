// Stands in for the framework's GEst.Expression.UserQueryOperand.ResolveUserQueryOperands, which asks the user
// for the operands' values: the dialog is not rebuilt, so the values are those the operands already carry,
// by operand name (an operand without a value gives none).
using System.Collections.Generic;

namespace GEst.Expression
{
	public partial class UserQueryOperand
	{
		public static Dictionary<string, ILexem> ResolveUserQueryOperands(List<UserQueryOperand> operands)
		{
			var resolved = new Dictionary<string, ILexem>();
			foreach (var operand in operands)
				if (operand.Name != null && operand.Value != null)
					resolved[operand.Name] = operand.Value;
			return resolved;
		}
	}
}
