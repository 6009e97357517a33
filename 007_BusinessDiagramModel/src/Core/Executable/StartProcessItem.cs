/*
 * Process step type that adds nothing to ProcessItem; since it has no DoProcess override,
 * RunProcess only reports status and copies UserFinished.
 */
using System.Reflection;

namespace BusinessDiagramModel.Core.Executable
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class StartProcessItem : ProcessItem
    {
        public StartProcessItem(BaseProcessItem other) : base(other)
        {
        }

        public StartProcessItem() : this(new BaseProcessItem())
        {
        }
    }
}
