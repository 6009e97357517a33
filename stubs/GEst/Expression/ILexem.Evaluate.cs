// Stands in for the framework's GEst.Expression.ILexem, the member IES.Server's coefficients call: a lexem
// evaluated on an object (Lexem's Evaluate does it).
namespace GEst.Expression
{
	public partial interface ILexem
	{
		object Evaluate(object mainObj);
	}
}
