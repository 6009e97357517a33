// Stand-in for the framework's names of a list form's history panels (RaldaVia.Client.TablePanels),
// which a module may take from an object's commands.
namespace RaldaVia.Client
{
    public static partial class TablePanels
    {
        public const string HistoryForwardPanel = "HistoryForwardPanel";
        public const string HistoryBackPanel = "HistoryBackPanel";
    }
}
