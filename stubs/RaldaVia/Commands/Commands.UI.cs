// Stand-in for the framework's menu tree (RaldaVia.Commands.Commands): named client commands added to a
// submenu or a toolbar, a collection found by its path.
using RaldaVia.Client.UI;

namespace RaldaVia.Commands
{
    public partial class Commands
    {
        public void AddCommand(Command command)
        {
            Add(command);
        }

        /// <summary>A command on a toolbar, its image an embedded resource of the assembly (not drawn here).</summary>
        public void AddCommand(Command command, string assembly, string resource, CommandDisplayMode mode)
        {
            Add(command);
        }

        public Commands GetCollection(string path)
        {
            return AddCommand(path);
        }
    }
}
