/*
 * Subclasses ProjectContext without adding members; its parameterless constructor has an empty
 * body.
 */
namespace IXRARIX.Entities
{
    public class DiagramRequiredContext : ProjectContext
    {
        public DiagramRequiredContext()
        {
        }
    }
}
