// Stands in for the framework's RaldaVia.Common.Utilities: the expression helpers under the name the server handlers call.
using GEst.Expression;

namespace RaldaVia.Common
{
	public static partial class Utilities
	{
		/// <summary>Adds the paths the expression reads.</summary>
		public static void CollectRequiredAttributes(ILexem lexem, PathsCollection attributes)
		{
			GEst.Expression.Utilities.CollectRequiredAttributes(lexem, attributes);
		}
	}
}
