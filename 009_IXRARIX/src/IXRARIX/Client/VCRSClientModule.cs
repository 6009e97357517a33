/*
 * Declares an internal ClientModuleBase subclass that adds no members of its own.
 */
namespace IXRARIX.Client
{
    using System.Runtime.CompilerServices;
    using RaldaVia.Client;
    using RaldaVia.Expressions;

    internal class VCRSClientModule : ClientModuleBase
    {
    }
}
