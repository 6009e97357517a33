/*
 * Subclasses ModuleStarter, overriding its before- and after-initialization hooks with empty
 * bodies, so neither does any work.
 */
using IXRARIX.Client.ModuleComponents;

namespace IXRARIX.Client
{
    public class SchemaClientStarter : ModuleStarter
    {
        public override void AfterStarterInitialized()
        {
        }

        public override void BeforeStarterInitialized()
        {
        }
    }
}
