/*
 * Declares an ExecutionContext subtype that adds nothing to its base and only calls the
 * parameterless base constructor.
 */
namespace IXRARIX.Entities
{
    using GEst.Expression;
    using IXRARIX.Common;
    using RaldaVia.Common;
    using RaldaVia.Expressions.Common;

    public class DiagramRequiredContext : ExecutionContext
    {
        public DiagramRequiredContext() 
            : base()
        {
            // empty
        }
    }
}
