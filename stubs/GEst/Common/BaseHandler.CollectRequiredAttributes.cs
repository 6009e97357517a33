// Stand-in for the framework's GEst.Common.BaseHandler (part): a handler collects the attributes an
// expression reads (as RaldaVia.Common.Utilities does).
using GEst.Expression;

namespace GEst.Common
{
	public abstract partial class BaseHandler
	{
		protected static void CollectRequiredAttributes(ILexem lexem, PathsCollection attributes)
		{
			RaldaVia.Common.Utilities.CollectRequiredAttributes(lexem, attributes);
		}
	}
}
