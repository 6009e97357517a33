namespace Utilities {
    
    
    /// <summary>
    /// Вспомогательные методы для работы с потоками
    /// </summary>
    internal class StreamHelper : ServerComponent {
        
        /// <summary>
        /// Копирует данные из потока во внутренний буфер памяти
        /// </summary>
        /// <param name="input">Входной поток, данные из которрого нужно скопировать во внутренний буфер памяти</param>
        /// <returns>Массив байтов, полученный при копировании данных из входного потока</returns>
        public static byte[] ReadFully(global::System.IO.Stream input) {
            // Reads in 4096-byte chunks. For example, a 10000-byte stream takes reads of 4096,
            // 4096 and 1808, then a read of 0 ends the loop.
            byte[] buffer = new byte[4096];
            global::System.IO.MemoryStream memory = new System.IO.MemoryStream();
            try {
                int read;
                // Loops until Read returns 0, because one Read may return fewer bytes than asked
                // before the end is reached.
                while (((read = input.Read(buffer, 0, buffer.Length)) > 0)) {
                    memory.Write(buffer, 0, read);
                }
                // ToArray copies the written bytes, so the result is still valid after the memory
                // stream is disposed. The input stream is left open.
                return memory.ToArray();
            }
            finally {
                if ((memory != null)) {
                    memory.Dispose();
                }
            }
        }
    }
}
