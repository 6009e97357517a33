/*
 * Adds nothing to DC_NETEntityChangedHandler. Its only constructor just calls the base
 * constructor.
 */
namespace IXRARIX.Entities
{
    public class DiagramRequiredContext : DC_NETEntityChangedHandler
    {
        public DiagramRequiredContext() : base()
        {
        }
    }
}
