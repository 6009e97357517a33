/*
 * Declares a partial internal ClientModuleBase subclass holding four private context-name strings;
 * because they are private, they can be used only inside this class.
 */
namespace IXRARIX.Client
{
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Expressions;

    internal partial class PolicyERZClientModule : ClientModuleBase
    {
        private const string CreateZP2Context = "CreateZP2";
        private const string CreateZP3Context = "CreateZP3";
        private const string CreateZP4Context = "CreateZP4";
        private const string CreateZP6Context = "CreateZP6";
    }
}
