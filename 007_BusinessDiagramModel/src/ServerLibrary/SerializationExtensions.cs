/*
 * Adds BinaryWriter and BinaryReader helpers that put a Boolean presence flag before a string or
 * byte array, so null and empty values stay distinct. A byte array also carries an Int32 length
 * before its raw bytes, and long arrays are read in chunks.
 */
using System;
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.ServerLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    static class SerializationExtensions
    {
        public static void WriteNullableString(this BinaryWriter writer, string value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value);
            }
        }

        public static void WriteNullableByteArray(this BinaryWriter writer, byte[] value)
        {
            writer.Write(value != null);
            if (value != null)
            {
                writer.Write(value.Length);
                writer.Write(value);
            }
        }

        public static string ReadNullableString(this BinaryReader reader)
        {
            var hasValue = reader.ReadBoolean();
            if (hasValue)
            {
                return reader.ReadString();
            }

            return null;
        }

        public static byte[] ReadNullableByteArray(this BinaryReader reader)
        {
            var hasValue = reader.ReadBoolean();
            if (hasValue)
            {
                var length = reader.ReadInt32();
                return ReadBytesInChunks(reader, length);
            }

            return null;
        }

        /// <summary>
        /// Lengths up to 81920 bytes are read in one call. Longer ones grow a MemoryStream chunk by
        /// chunk, so memory follows the bytes actually present rather than the declared length. For
        /// 200000 bytes the reads are 81920, 81920 and 36160. If the stream ends early, the loop
        /// stops and returns a shorter array.
        /// </summary>
        private static byte[] ReadBytesInChunks(BinaryReader reader, int length)
        {
            const int chunkSize = 81920;
            if (length <= chunkSize)
                return reader.ReadBytes(length);

            using (var buffer = new MemoryStream())
            {
                while (buffer.Length < length)
                {
                    var chunk = reader.ReadBytes((int)Math.Min(chunkSize, length - buffer.Length));
                    if (chunk.Length == 0)
                        break;
                    buffer.Write(chunk, 0, chunk.Length);
                }

                return buffer.ToArray();
            }
        }
    }
}
