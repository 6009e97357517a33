// Stands in for the framework's RaldaVia.Common.Utilities: the paths an expression reads.
using GEst.Expression;

namespace RaldaVia.Common
{
	public static partial class Utilities
	{
		/// <summary>Adds the paths the expression reads.</summary>
		public static void CollectRequiredAttributes(ILexem lexem, PathsCollection attributes)
		{
			attributes.Add(LexemProcessor.GetRequiredAttributes(lexem));
		}
	}
}
