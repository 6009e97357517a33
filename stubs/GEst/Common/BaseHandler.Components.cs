// Stands in for the framework's GEst.Common.BaseHandler, its component half: the starter hands each handler
// made as a component its ComponentInfo, through which it finds the components it uses.
namespace GEst.Common
{
    public abstract partial class BaseHandler
    {
        public virtual void Initialize(ComponentInfo info) { CI = info; }
    }
}
