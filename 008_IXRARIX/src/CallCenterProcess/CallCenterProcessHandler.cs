/*
 * Registers the call-center process kind for call-center info documents and provides a helper that
 * copies a stream into a byte array.
 */
using System.Collections.Generic;
using System.IO;
using ProcessCore;
using ProcessModel;
using Handlers;

namespace CallCenterProcess
{
    /// <summary>
    /// Обработчик процесса колл-центра
    /// </summary>
    internal class CallCenterProcessHandler : ProcessHandlerBase
    {
        private static readonly HandlerKey processKey;

        static CallCenterProcessHandler()
        {
            processKey = new HandlerKey("IES", "CallCenterProcessHandler");
        }

        /// <summary>
        /// Создает список ассоциаций обработчика процесса
        /// </summary>
        public override List<ProcessDescriptor> GetProcessRegistrations()
        {
            // Returns a fresh list instead of extending the base one, so this handler registers
            // only the CallCenterProcess entry.
            return new List<ProcessDescriptor>
            {
                new ProcessDescriptor("CallCenterProcess", "IES.CALL_CENTER_INFO")
            };
        }

        /// <summary>
        /// Считывает поток целиком в массив байт
        /// </summary>
        /// <param name="stream">Исходный поток</param>
        /// <returns>Содержимое потока</returns>
        public static byte[] ReadStreamFully(Stream stream)
        {
            byte[] buffer = new byte[4096];
            using (var memory = new MemoryStream())
            {
                int read;
                // Reads 4096-byte chunks from the current position until Read returns 0; a
                // 10000-byte stream might arrive as 4096, 4096 and 1808 bytes, giving a 10000-byte
                // array, and an empty stream gives an empty array.
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    memory.Write(buffer, 0, read);
                }
                return memory.ToArray();
            }
        }
    }
}
