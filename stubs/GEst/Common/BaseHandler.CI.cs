// Stands in for the framework's GEst.Common.BaseHandler (part): CI, the component's own ComponentInfo (its key),
// kept when the starter initializes it.
namespace GEst.Common
{
    public abstract partial class BaseHandler
    {
        public ComponentInfo CI { get; private set; }
    }
}
