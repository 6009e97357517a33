// Stand-in for the framework's main window (RaldaVia.Client.UserInterface.MainForm): the key a schema
// registers its own main window type under.
using RaldaVia.Common;

namespace RaldaVia.Client.UserInterface
{
    public partial class MainForm
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", "MainForm");
    }
}
