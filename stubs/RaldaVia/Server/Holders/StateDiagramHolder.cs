// Stands in for the framework's state diagram holder (RaldaVia.Server.Holders.StateDiagramHolder), which the IES
// starter registers under its key when the server's StateDiagramEnabled setting is on: a plain stand-in, as no
// caller uses more than its key (the client side registers the framework's editor under the same name).
using RaldaVia.Common;

namespace RaldaVia.Server.Holders
{
    public partial class StateDiagramHolder : HolderBase
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(StateDiagramHolder));
    }
}
