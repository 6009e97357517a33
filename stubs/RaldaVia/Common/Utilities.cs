// Stands in for the framework's RaldaVia.Common.Utilities: expression helpers
// (the entities and server handlers import both GEst.Expression and RaldaVia.Common and call it unqualified).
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
