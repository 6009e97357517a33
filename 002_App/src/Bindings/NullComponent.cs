/*
 * A component type with an empty body, so it inherits everything unchanged from ComponentBase.
 */
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Common;
using RaldaVia.Entities;


namespace Bindings
{
    public class NullComponent : ComponentBase
    {
    }
}
