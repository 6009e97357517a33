// Stands in for the framework's Query.AddLexemToOrderBy: the objects sorted by the lexem, after the lexems added before
namespace GEst.Expression
{
	public partial class Query
	{
		public void AddLexemToOrderBy(ILexem lexem)
		{
			(OrderBy = OrderBy ?? new LexemList()).Add(lexem);
		}
	}
}
