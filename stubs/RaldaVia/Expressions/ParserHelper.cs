// Stands in for the framework's expression helpers (RaldaVia.Expressions.ParserHelper, RaldaVia.Common.Collections
// .PathArray, GEst.Expression.Lexem.Calculate): the attribute paths an expression reads, found through its parts,
// and an expression's value on an object.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GEst.Expression;

namespace RaldaVia.Common.Collections
{
	public partial class PathArray : List<Path>
	{
	}
}

namespace RaldaVia.Expressions
{
	public static partial class ParserHelper
	{
		/// <summary>The paths read by the expression and by every expression inside it.</summary>
		public static void RecursiveFindValue(ILexem lexem, out RaldaVia.Common.Collections.PathArray paths)
		{
			paths = new RaldaVia.Common.Collections.PathArray();
			Collect(lexem, paths, new HashSet<object>());
		}

		private static void Collect(object lexem, RaldaVia.Common.Collections.PathArray paths, HashSet<object> seen)
		{
			if (lexem == null || !seen.Add(lexem))
				return;
			if (lexem is Path path)
			{
				if (!paths.Contains(path))
					paths.Add(path);
				return;
			}
			if (lexem is StepString step)
			{
				Collect(new Path(step), paths, seen);
				return;
			}
			if (lexem is IEnumerable<ILexem> items)
				foreach (ILexem item in items)
					Collect(item, paths, seen);
			foreach (PropertyInfo property in lexem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length > 0)
					continue;
				if (typeof(ILexem).IsAssignableFrom(property.PropertyType))
					Collect(property.GetValue(lexem), paths, seen);
				else if (typeof(IEnumerable<ILexem>).IsAssignableFrom(property.PropertyType))
					foreach (ILexem item in (IEnumerable<ILexem>)property.GetValue(lexem) ?? Enumerable.Empty<ILexem>())
						Collect(item, paths, seen);
			}
		}
	}
}

namespace GEst.Expression
{
	public abstract partial class Lexem
	{
		/// <summary>The expression's value on the object.</summary>
		public object Calculate(object mainObj)
		{
			return Operand.Values(mainObj as GEst.Common.BaseObject, this).FirstOrDefault();
		}
	}
}
