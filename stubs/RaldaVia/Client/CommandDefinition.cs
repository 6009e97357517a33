// Stand-in for the framework's object command definition (RaldaVia.Client.CommandDefinition): a command
// (caption, process) that a module's DefineCommands adds to an object's menu, with its check mark; where
// the process runs (PstType) is the client's process pipeline either way.
using GEst.Common;

namespace RaldaVia.Client
{
    public enum PstType
    {
        Client,
        Server
    }

    public partial class CommandDefinition : ProcessCommand
    {
        public CommandDefinition(string caption, string processName) : base(caption, processName)
        {
        }

        /// <summary>Shown as a check box, ticked when true.</summary>
        public bool? IsChecked { get; set; }

        /// <summary>Not run for a group of objects at once.</summary>
        public bool DisableAggregatedCommands { get; set; }

        public static CommandDefinition Create(string caption, string processName, PstType type)
        {
            return new CommandDefinition(caption, processName);
        }
    }
}
