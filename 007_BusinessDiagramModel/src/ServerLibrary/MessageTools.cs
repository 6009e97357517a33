/*
 * Frames messages by alias. Pack writes the MessageAlias string and then the message fields.
 * Unpack reads the alias, looks up its type in MessageTypes, creates an instance and lets it read
 * its own fields. Nested messages use the same framing, so each type that can appear on the wire
 * must be registered under the exact string its MessageAlias returns.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public static class MessageTools
    {
        /// <summary>
        /// This public mutable field can be changed at run time. An alias missing from it makes
        /// Unpack throw KeyNotFoundException.
        /// </summary>
        public static IDictionary<string, Type> MessageTypes;

        public static string ToJson(object obj)
        {
            return JToken.FromObject(obj).ToString();
        }

        /// <summary>
        /// Returns a JToken when the text parses as JSON; otherwise it returns the same string
        /// unchanged.
        /// </summary>
        public static object FromJson(string json)
        {
            try
            {
                return JToken.Parse(json);
            }
            catch { }

            return json;
        }

        static MessageTools()
        {
            MessageTypes = new Dictionary<string, Type>
            {
                // Основные классы
                ["WrappedID"] = typeof(WrappedID),
                ["WrappedMessage"] = typeof(WrappedMessage),
                ["WrappedMessageList"] = typeof(WrappedMessageList),
                ["AckedMessage"] = typeof(AckedMessage),

                // Метаданные
                ["FileMetadata"] = typeof(FileMetadata),

                //Диаграмма                
                ["BaseProcessItem"] = typeof(BaseProcessItem),
                ["BaseProcessItemParameter"] = typeof(BaseProcessItemParameter),
                ["BaseProcessItemPath"] = typeof(BaseProcessItemPath),
                ["DiagramScheme"] = typeof(DiagramScheme)
                
            };
        }

        public static byte[] Pack(IMessage message)
        {

            using (var ms = new MemoryStream())
            {
                using (var writer = new BinaryWriter(ms))
                {
                    Pack(writer, message);
                }

                // Disposing the writer first flushes it, and MemoryStream still returns its
                // contents after being closed.
                return ms.ToArray();
            }
        }

        public static void Pack(BinaryWriter writer, IMessage message)
        {
            writer.Write(message.MessageAlias);
            message.Pack(writer);
        }

        public static IMessage Unpack(byte[] bytes)
        {

            using (var ms = new MemoryStream(bytes))
            {
                using (var reader = new BinaryReader(ms))
                {
                    return Unpack(reader);
                }
            }
        }

        public static IMessage Unpack(BinaryReader reader)
        {
            var messageTypeString = reader.ReadString();
            // Activator.CreateInstance needs a public parameterless constructor, which all nine
            // registered types have.
            var message = (IMessage)Activator.CreateInstance(MessageTypes[messageTypeString]);
            message.Unpack(reader);
            return message;
        }
    }
}
