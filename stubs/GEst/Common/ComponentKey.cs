// Stands in for the framework's component registry keys (GEst.Common.ComponentKey, ComponentInfo):
// a component is a class a schema adds to the starter under (schema, name); the starter creates it at start.
using System;

namespace GEst.Common
{
    [Serializable]
    public partial class ComponentKey : IEquatable<ComponentKey>
    {
        public ComponentKey(string schema, string name)
        {
            Schema = schema;
            Name = name;
        }

        public string Schema { get; }
        public string Name { get; }

        public bool Equals(ComponentKey other)
        {
            return other != null && other.Schema == Schema && other.Name == Name;
        }

        public override bool Equals(object obj) { return Equals(obj as ComponentKey); }

        public override int GetHashCode() { return (Schema + "." + Name).GetHashCode(); }

        public override string ToString() { return Schema + "." + Name; }
    }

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
