/*
 * XmlSerializer-based counterpart of the JSON model serializer. It runs the same SerializableModel
 * hooks before writing and after reading.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class XmlModelSerializer : IModelSerializer
    {
        public void Serialize<T>(T @object, Stream stream)
        {
            // Built for the declared T, not for the runtime type of the object.
            var serializer = new XmlSerializer(typeof(T));

            (@object as SerializableModel)?.SerializeProperties();

            serializer.Serialize(stream, @object);
        }


        public T Deserialize<T>(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(T));

            var model = (T)serializer.Deserialize(stream);

            var serialModel = model as SerializableModel;

            // Types that are not models are returned as read, without hooks.
            if (serialModel == null)
                return model;

            serialModel.DeserializeProperties();

            return model;
        }
    }
}
