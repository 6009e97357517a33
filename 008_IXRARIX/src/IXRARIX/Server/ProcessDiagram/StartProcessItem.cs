/*
 * A start node that adds nothing, so it runs the base pass-through step.
 */
namespace IXRARIX.Server.ProcessDiagram
{
    public class StartProcessItem : ProcessItem
    {
        public StartProcessItem()
        {
        }
    }
}
