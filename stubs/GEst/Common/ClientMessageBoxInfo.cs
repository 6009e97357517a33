// Stands in for the framework's message-box request (GEst.Common.ClientMessageBoxInfo): what a server handler
// asks the client to show, sent as the start object of a "GenerateMessageBoxOnClient" process in an output.
using System;

namespace GEst.Common
{
    [Serializable]
    public partial class ClientMessageBoxInfo
    {
        public string Caption { get; set; }
        public string Text { get; set; }
        public GEst.Common.UI.MessageBoxIcon Icon { get; set; }
        public GEst.Common.UI.MessageBoxButtons Buttons { get; set; }
    }
}
