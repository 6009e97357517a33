// Stand-in for the framework's GEst.Expression.PathsCollection.AddPath and the Path(steps) shorthand on a
// step: a path added once it is checked against the entity's description.
using System;
using GEst.Description;

namespace GEst.Expression
{
	public partial class PathsCollection
	{
		/// <summary>Adds the path when it leads to an attribute of the entity; otherwise throws, or (throwIfNotFound false) skips it.</summary>
		public void AddPath(IObjectDescription od, Path path, bool throwIfNotFound)
		{
			if (od.GetAttributeDescription(path) == null)
			{
				if (throwIfNotFound)
					throw new ArgumentException("Путь " + path + " не найден в " + od.Name);
				return;
			}
			Add(path);
		}
	}

	public static partial class LexemExtensions
	{
		/// <summary>The path of the step followed by the others.</summary>
		public static Path Path(this Step step, params ILexem[] more)
		{
			var steps = new ILexem[more.Length + 1];
			steps[0] = step;
			more.CopyTo(steps, 1);
			return new Path(steps);
		}
	}
}
