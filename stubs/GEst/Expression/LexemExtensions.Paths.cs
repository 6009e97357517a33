// Stands in for the framework's expression helpers (GEst.Expression.LexemExtensions): a path continued from a
// step, and paths written as text (attribute names joined by dots; several separated by commas or semicolons).
using System.Linq;

namespace GEst.Expression
{
	public static partial class LexemExtensions
	{
		/// <summary>The path of the step followed by the others.</summary>
		public static Path P(this Step first, params ILexem[] next)
		{
			return new Path(new ILexem[] { first }.Concat(next));
		}

		public static Path ParseToPath(this string text)
		{
			return LexemProcessor.ParseToPath(text);
		}

		public static PathsCollection ParseToPathsCollection(this string text)
		{
			var paths = new PathsCollection();
			if (!string.IsNullOrWhiteSpace(text))
				foreach (Path path in LexemProcessor.ParseToPathsList(text))
					paths.Add(path);
			return paths;
		}
	}
}
