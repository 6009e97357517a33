// Stands in for the framework's GEst.Expression.LexemList (part): a list of one path (a path is itself a list
// of steps, so the one-lexem form is named for it).
namespace GEst.Expression
{
	public partial class LexemList
	{
		public LexemList(Path path) : this(new ILexem[] { path }) { }
	}
}
