// Stand-in for the framework's client configuration of where a menu command is shown
// (GEst.Client.Configuration.CommandPlacements, GEst.Client.ClientModules.CommandPlacement): the
// placements the modules register (command text, the panel it goes to, its path there), one per text.
using System.Collections.Generic;
using GEst.Client.ClientModules;

namespace GEst.Client.ClientModules
{
    public partial class CommandPlacement
    {
        public CommandPlacement(string commandText, string panel, string path)
        {
            CommandText = commandText;
            Panel = panel;
            Path = path;
        }

        public string CommandText { get; private set; }
        public string Panel { get; private set; }
        public string Path { get; private set; }
    }
}

namespace GEst.Client.Configuration
{
    public static partial class CommandPlacements
    {
        static readonly List<CommandPlacement> placements = new List<CommandPlacement>();

        /// <summary>Registers the placement; a later one for the same command text replaces it.</summary>
        public static void Add(CommandPlacement placement)
        {
            placements.RemoveAll(p => p.CommandText == placement.CommandText);
            placements.Add(placement);
        }
    }
}
