// Stand-in for the framework's navigation-command description (GEst.Common.Commands): a list entry a
// module describes (its caption, the entity listed, a condition on the objects), turned into the menu
// command that opens that list.
using GEst.Expression;
using RaldaVia.Client;

namespace GEst.Common.Commands
{
    public partial class CommandDescription
    {
        public string Name { get; set; }
        /// <summary>The entity listed.</summary>
        public string Context { get; set; }
        public string Reference { get; set; }
        public string ColorField { get; set; }
        public bool Enable { get; set; }
        /// <summary>The objects shown: those matching it (all when null).</summary>
        public ILexem Condition { get; set; }
    }

    public static partial class CommandTokenHelper
    {
        /// <summary>The command opening the described list.</summary>
        public static RaldaVia.Commands.Command FromDescription(CommandDescription description)
        {
            return new OpenListCommand(description.Name, description.Context) { Condition = description.Condition };
        }
    }

    public static partial class NavigationCommandHelper
    {
        /// <summary>The command as the navigation panel shows it (enabled, no further decoration here).</summary>
        public static RaldaVia.Commands.Command Prepare(RaldaVia.Commands.Command command)
        {
            return command;
        }
    }
}
