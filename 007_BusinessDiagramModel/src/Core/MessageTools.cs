/*
 * Shared helpers for the model. They hold the converter used by paths and parameters, provide JSON
 * text helpers for FileMetadata, and offer Pack and Unpack, which run a model serializer over an
 * in-memory stream and use JSON by default.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

using Newtonsoft.Json.Linq;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public static class MessageTools
    {
        /// <summary>
        /// Must be assigned before any path or parameter is serialized or deserialized, because
        /// those call it without a null check.
        /// </summary>
        public static IConverter Converter
        {
            get; set;
        }




        internal static string ToJson(object obj)
        {
            if (obj == null)
                return null;

            return JToken.FromObject(obj).ToString();
        }


        internal static object FromJson(string json)
        {
            try
            {
                // Any parse failure is swallowed and the original text returned: "abc" stays a
                // string, while {"a":1} becomes a JObject.
                return JToken.Parse(json);
            }
            catch
            {
                return json;
            }
        }




        public static byte[] Pack<T>(T @object)
        {
            return Pack(@object, new JsonModelSerializer());
        }


        public static byte[] Pack<T>(T @object, IModelSerializer serializer)
        {
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(@object, stream);

                // ToArray copies all written bytes, whatever the stream position.
                return stream.ToArray();
            }
        }




        public static T Unpack<T>(byte[] bytes)
        {
            return Unpack<T>(bytes, new JsonModelSerializer());
        }


        public static T Unpack<T>(byte[] bytes, IModelSerializer serializer)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return serializer.Deserialize<T>(stream);
            }
        }




        /// <summary>
        /// UTF-8. Converter uses it to encode dictionary XML before reading it.
        /// </summary>
        public static Encoding DefaultEncoding { get; } = Encoding.UTF8;
    }
}
