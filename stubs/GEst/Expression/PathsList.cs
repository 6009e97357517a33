// Stand-in for the framework's GEst.Expression.PathsList: a list of paths, one made of each lexem given.
using System.Collections.Generic;
using System.Linq;

namespace GEst.Expression
{
	public partial class PathsList : List<Path>
	{
		public PathsList(params ILexem[] lexems) : base(lexems.Select(l => l as Path ?? new Path(l)))
		{
		}
	}
}
