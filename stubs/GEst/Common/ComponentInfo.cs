// Stands in for the framework's component record (GEst.Common.ComponentInfo): the class a schema added to
// the starter under a ComponentKey, and the component the starter made from it at start.
using System;
using RaldaVia.Common;

namespace GEst.Common
{
    public partial class ComponentInfo
    {
        public ComponentInfo(ComponentKey key, Type type)
        {
            Key = key;
            ComponentType = type;
        }

        public ComponentKey Key { get; }
        public Type ComponentType { get; internal set; }

        /// <summary>
        /// The component made by the starter at start (null before).
        /// </summary>
        public object Instance { get; internal set; }
    }
}
