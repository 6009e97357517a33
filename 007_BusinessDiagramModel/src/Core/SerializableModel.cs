/*
 * Base for models with two overridable hooks that do nothing here. Both model serializers call
 * SerializeProperties before writing and DeserializeProperties after reading, and the overrides
 * call the base first.
 */
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract class SerializableModel
    {
        public virtual void SerializeProperties()
        {
        }


        public virtual void DeserializeProperties()
        {
        }
    }
}
