// Stands in for the framework's other spelling of path steps (GEst.Expression): StaticInfo.All (every attribute
// of the object reached, Step.All), PropertyName (an attribute step by name) and Path(Path) (a copy of a path).
using System.Collections.Generic;

namespace GEst.Expression
{
	public static partial class StaticInfo
	{
		public static readonly Step All = Step.All;
	}

	[System.Serializable]
	public partial class PropertyName : StepString
	{
		public PropertyName(string name) : base(name) { }
	}

	public partial class Path
	{
		public Path(Path path) : this((IEnumerable<ILexem>)path) { }
	}
}
