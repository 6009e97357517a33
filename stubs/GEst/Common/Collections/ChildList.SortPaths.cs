// Stand-in for the framework's ChildList.Sort by a paths list: as Sort by the same paths as a lexem list.
using GEst.Expression;

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		public void Sort(PathsList keys)
		{
			Sort(new LexemList(keys));
		}
	}
}
