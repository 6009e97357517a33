// Stands in for the framework's connection manager (RaldaVia.Server.Holders.ConnectionManagerHolder): the holder
// of the clients' connections, which a plug-in overrides to name the components it needs started before it.
using RaldaVia.Common;

namespace RaldaVia.Server.Holders
{
    public partial class ConnectionManagerHolder : HolderBase
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(ConnectionManagerHolder));
    }
}
