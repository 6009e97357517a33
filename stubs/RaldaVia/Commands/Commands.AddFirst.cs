// Stand-in for the framework's menu command tree (RaldaVia.Commands): a command put first in its
// submenu or toolbar (ReExpertise's toolbar buttons).
namespace RaldaVia.Commands
{
    public partial class Commands
    {
        public void AddFirst(Command command)
        {
            items.Insert(0, command);
        }
    }
}
