// Stands in for the framework's GEst.Expression.LexemList: a copy of another list, a lexem put at a place;
// PathsList read as a lexem list.
using System.Collections.Generic;
using System.Linq;

namespace GEst.Expression
{
	public partial class LexemList
	{
		public LexemList(LexemList items) : this((IEnumerable<ILexem>)items)
		{
		}

		public void Insert(int index, ILexem item)
		{
			items.Insert(index, item);
		}
	}

	public partial class PathsList
	{
		public static explicit operator LexemList(PathsList paths)
		{
			return new LexemList(paths.Cast<ILexem>());
		}
	}
}
