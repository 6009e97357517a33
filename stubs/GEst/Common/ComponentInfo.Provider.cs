// Stands in for the framework's GEst.Common.ComponentInfo, members the handlers call: the component as its
// class, and the starter's record found by key (info.Provider.GetComponentInfo).
namespace GEst.Common
{
    public partial class ComponentInfo
    {
        public T Get<T>() where T : class
        {
            return (T)Instance;
        }
    }

    public partial class Starter
    {
        public ComponentInfo GetComponentInfo(RaldaVia.Common.ComponentKey key)
        {
            ComponentInfo info;
            return TryGetComponentInfo(key, out info) ? info : null;
        }
    }
}
