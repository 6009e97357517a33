// Stand-in for the framework's starter, client side (GEst.Common.Starter, SchemaStarter): Add registers
// a type under a key, as a client schema starter's entityTypes.Add does; a schema starter is told when
// the client stops.
using System;
using RaldaVia.Common;

namespace GEst.Common
{
    public partial class Starter
    {
        public void Add(ComponentKey key, Type type)
        {
            AddComponent(key, type);
        }
    }

    public abstract partial class SchemaStarter
    {
        public virtual void BeforeStop() { }

        public virtual void Stop() { }
    }
}
