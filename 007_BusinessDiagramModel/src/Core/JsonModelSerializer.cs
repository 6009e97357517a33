/*
 * Model serializer built on the JSON library, with indented output. Models deriving from
 * SerializableModel have their string fields filled before writing and their typed fields rebuilt
 * after reading.
 */
using System.IO;
using System.Reflection;

using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class JsonModelSerializer : IModelSerializer
    {
        public void Serialize<T>(T @object, Stream stream)
        {
            var serializer = new JsonSerializer();

            // Reference loops are skipped instead of raising an error.
            serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            serializer.Formatting = Formatting.Indented;

            // The writers are not disposed, so the caller's stream stays open.
            var writer = new JsonTextWriter(new StreamWriter(stream));

            (@object as SerializableModel)?.SerializeProperties();

            serializer.Serialize(writer, @object);

            // Pushes buffered text into the stream before returning. Without it, MessageTools.Pack
            // would copy an incomplete array.
            writer.Flush();
        }


        public T Deserialize<T>(Stream stream)
        {
            var serializer = new JsonSerializer();

            serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            serializer.Formatting = Formatting.Indented;

            var reader = new JsonTextReader(new StreamReader(stream));

            var model = (T)serializer.Deserialize(reader, typeof(T));

            var serialModel = model as SerializableModel;

            // Types that are not models are returned as read.
            if (serialModel == null)
                return model;

            serialModel.DeserializeProperties();

            return model;
        }
    }
}
