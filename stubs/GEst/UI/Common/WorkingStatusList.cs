// Stands in for the framework's list-form data (GEst.UI.Common): WorkingStatusList, the conditions that choose
// the working statuses a list offers, and BindingPropertyKey, the path of the object a list binds a column to.
using System.Collections.Generic;
using GEst.Expression;

namespace GEst.UI.Common
{
	public partial class WorkingStatusList : List<ILexem>
	{
		public void AddCondition(ILexem condition)
		{
			Add(condition);
		}
	}

	public partial class BindingPropertyKey
	{
		public BindingPropertyKey(params ILexem[] steps)
		{
			Path = new Path(steps);
		}

		public Path Path { get; private set; }
	}
}
