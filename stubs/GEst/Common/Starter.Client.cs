// Stand-in for the framework's starter, client side (GEst.Common.Starter): Add registers a type under
// a key, as a client schema starter's entityTypes.Add does.
using System;

namespace GEst.Common
{
    public partial class Starter
    {
        public void Add(object key, Type type)
        {
            AddComponent(key, type);
        }
    }
}
