/*
 * Declares a ClientModuleBase subclass whose only members are two public string constants that
 * other code can reference.
 */
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;

namespace IXRARIX.Client
{
	public class FOMSPolicyPacketsClientModule : ClientModuleBase
	{
		public const string ALRITOAnalisationCtx = "ALRITOAnalisationContextName";

		public const string NotCreateNewContext = "NotCreateNewContext";
	}
}
