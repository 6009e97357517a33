// Stand-in for the framework's named client command (RaldaVia.Client.UI.Command): how a menu shows the
// command's text.
namespace RaldaVia.Client.UI
{
    public partial class Command
    {
        public CommandTextMode TextMode { get; private set; }

        public void SetDisplayMode(CommandTextMode mode)
        {
            TextMode = mode;
        }
    }

    public enum CommandTextMode
    {
        MenuText
    }
}
